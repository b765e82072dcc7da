/*
 * Starts the program by running MainForm on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace MacroRecorder
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
