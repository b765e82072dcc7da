using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// A command of a macro. A macro file holds one a line as its ToString() writes it, "NAME : Value"
	/// </summary>
	public abstract class MacroCommand
	{
		/// <summary>
		/// The macro being played that holds this command
		/// </summary>
		public MacroCommandsCollection PlayList { get; set; }

		public abstract string CommandName { get; }

		/// <summary>
		/// Runs the command; gives the index of the command to play next, or null for the one after this
		/// </summary>
		public abstract int? ProcessCommand();

		/// <summary>
		/// The type of the dialog that edits this command; its constructor takes the command
		/// </summary>
		protected abstract Type EditFormClass { get; }

		protected abstract void FormatListItemInternal(ListViewItem item);

		/// <summary>
		/// Formats the list item according to this command
		/// </summary>
		public void FormatListItem(ListViewItem item)
		{
			item.SubItems.Clear();
			item.Text = CommandName;
			item.Tag = this;
			FormatListItemInternal(item);
		}

		/// <summary>
		/// Opens the command's edit dialog and updates its list item after editing
		/// </summary>
		public DialogResult OpenForEditing(IWin32Window owner, ListViewItem item)
		{
			using(var dlg = (Form)Activator.CreateInstance(EditFormClass, this))
			{
				DialogResult result = dlg.ShowDialog(owner);
				if(result == DialogResult.OK)
					FormatListItem(item);
				return result;
			}
		}

		/// <summary>
		/// Reads a macro file; a line whose CommandName no command class has is skipped
		/// </summary>
		public static List<MacroCommand> ReadCommandsFromFile(string path)
		{
			var commands = new List<MacroCommand>();
			Type[] commandTypes = typeof(MacroCommand).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MacroCommand)) && !t.IsAbstract).ToArray();
			foreach(string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { ':' }, 2);
				MacroCommand command = commandTypes.Select(t => (MacroCommand)Activator.CreateInstance(t)).FirstOrDefault(c => c.CommandName == parts[0].Trim());
				if(command == null)
					continue;
				var value = command.GetType().GetProperty("Value");
				if(value != null && parts.Length > 1)
					value.SetValue(command, Convert.ChangeType(parts[1].Trim(), value.PropertyType, CultureInfo.InvariantCulture));
				commands.Add(command);
			}
			return commands;
		}
	}
}
