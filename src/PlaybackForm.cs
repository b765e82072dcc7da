using System;
using System.Drawing;
using System.Windows.Forms;

namespace MacroRecorder
{
	public delegate void PlaybackFinishedEventHandler(object sender, int lastCmdPlayed);

	/// <summary>
	/// A small window that plays its commands once it is shown
	/// </summary>
	public class PlaybackForm : Form
	{
		public MacroCommandsCollection cmdCollection;

		/// <summary>
		/// Close the form right after playback
		/// </summary>
		public bool AutoCloseAfterPlayback { get; set; }

		public event PlaybackFinishedEventHandler PlaybackFinished;

		public PlaybackForm()
		{
			Text = "Playing macro";
			ClientSize = new Size(240, 0);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			int lastCmdPlayed = -1;
			for(int i = 0; i >= 0 && i < cmdCollection.Count; )
			{
				lastCmdPlayed = i;
				i = cmdCollection[i].ProcessCommand() ?? i + 1;
			}
			if(AutoCloseAfterPlayback)
				Close();
			if(PlaybackFinished != null)
				PlaybackFinished(this, lastCmdPlayed);
		}
	}
}
