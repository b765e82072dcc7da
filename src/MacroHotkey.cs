using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// A wrapper class for a hotkey bound to a macro file.
	/// Handles replay, hotkey registration (via a referenced Hotkey object) and keeps hotkey and macro association
	/// </summary>
	public class MacroHotkey
	{
		private Control _windowControl;
		private bool _isEnabled;
		private Hotkey _hotkey;

		public string Macropath { get; set; }

		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				if(value)
					RegisterHotkey();
				else
					UnregisterHotkey();
			}
		}

		public Keys KeyCode
		{
			get { return _hotkey.KeyCode; }
			set { _hotkey.KeyCode = value; }
		}

		public Hotkey.HotkeyModifiers Modifiers
		{
			get { return _hotkey.Modifiers; }
			set { _hotkey.Modifiers = value; }
		}

		public MacroHotkeyCollection MacroHotkeyCollection { get; set; }


		public override string ToString()
		{
			return Hotkey.GetStringRepresentation(_hotkey.KeyCode, _hotkey.Modifiers);
		}

		/// <summary>
		/// Registers the hotkey
		/// </summary>
		public void RegisterHotkey()
		{
			if(_hotkey.GetCanRegister())
				_hotkey.Register();
		}

		/// <summary>
		/// Unregisters the hotkey
		/// </summary>
		public void UnregisterHotkey()
		{
			if(_hotkey.Registered)
			{ _hotkey.Unregister(); }
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public MacroHotkey(Keys keyCode, Hotkey.HotkeyModifiers modifiers, string macroPath, bool isEnabled, Control windowControl)
		{
			_hotkey = new Hotkey(keyCode, modifiers, windowControl);
			_hotkey.Pressed += _hotkey_Pressed;

			Macropath = macroPath;
			_isEnabled = isEnabled;
			_windowControl = windowControl;
		}

		/// <summary>
		/// Contructor without parameters for the "Add new hotkey" item in a list
		/// </summary>
		public MacroHotkey(Control windowControl)
			: this(Keys.None, Hotkey.HotkeyModifiers.None, "", true, windowControl)
		{
		}

		private void _hotkey_Pressed(object sender, HandledEventArgs e)
		{
			if(IsEnabled)
				Replay();
		}

		/// <summary>
		/// Replays a hotkey's macro file
		/// </summary>
		public void Replay()
		{
			if(!File.Exists(Macropath))
				return;

			// Do not trigger other hotkeys during the replay
			MacroHotkeyCollection.UnregisterAllHotkeys();

            // Play macro
            var playbackForm = new PlaybackForm();
			playbackForm.AutoCloseAfterPlayback = true; // close the form right after replay
			playbackForm.PlaybackFinished += frmPlay_PlaybackFinished;
			playbackForm.cmdCollection = LoadFromFile(playbackForm);
			playbackForm.Show();

			// Process window messages to ensure correct display of the play window
			Application.DoEvents();
		}

		/// <summary>
		/// Occurs when the replay of a hotkey's macro file is finished
		/// </summary>
		private void frmPlay_PlaybackFinished(object sender, int lastCmdPlayed)
		{
			((Form)sender).Dispose();
			MacroHotkeyCollection.RegisterAllHotkeys();
		}

		/// <summary>
		/// Loads a macro from a file and associates a form with child macro calls
		/// </summary>
		private MacroCommandsCollection LoadFromFile(PlaybackForm playForm)
		{
			return new MacroCommandsCollection(playForm, MacroCommand.ReadCommandsFromFile(Macropath));
		}

		/// <summary>
		/// Gets a string shortcut representation of a hotkey, e.g. Ctrl+Alt+End
		/// </summary>
		public string TextRepresentation
		{
			get { return Hotkey.GetStringRepresentation(this.KeyCode, this.Modifiers); }
		}


        /// <summary>
        /// Opens a hotkey for editing. Unregisters all hotkeys and registers back after the "edit hotkey" dialog is closed.
        /// Updates the macro hotkey list after editing.
        /// </summary>
        public DialogResult OpenForEditing(MainForm mainForm, ListViewItem item)
        {
			MacroHotkeyCollection.UnregisterAllHotkeys();

            var dlg = new EditHotkeyForm() { EditedMacroHotkey = this };
            DialogResult result = dlg.ShowDialog(mainForm);
            dlg.Dispose();

			if(result == DialogResult.OK)
				FormatListItem(item);

			MacroHotkeyCollection.RegisterAllHotkeys();
			return result;
        }

		/// <summary>
		/// Formats the list item according to this hotkey's properties
		/// </summary>
		public void FormatListItem(ListViewItem item)
		{
			item.SubItems.Clear();
			item.Text = TextRepresentation;
			item.SubItems.Add(Macropath);
			item.Tag = this;
		}
	}
}
