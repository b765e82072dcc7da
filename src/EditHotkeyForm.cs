/*
 * Lets the user edit one MacroHotkey in a modal dialog. OnLoad copies the hotkey's keys, file path
 * and enabled flag into the controls and into _keyCode and _modifiers. Key presses in the
 * read-only hotkey box replace those two fields, and only a click on OK writes all four values
 * back to EditedMacroHotkey, so Cancel leaves the hotkey as it was. EditedMacroHotkey must be set
 * before the dialog is shown, because both OnLoad and the OK handler dereference it.
 */
using System;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// Dialog that edits a macro hotkey: its keys, which are pressed in the hotkey box, its macro file and whether it is enabled
	/// </summary>
	public class EditHotkeyForm : Form
	{
		private readonly TextBox _hotkeyBox = new TextBox { ReadOnly = true, Left = 90, Top = 10, Width = 300 };
		private readonly TextBox _pathBox = new TextBox { Left = 90, Top = 40, Width = 300 };
		private readonly CheckBox _enabledBox = new CheckBox { Text = "Enabled", Left = 90, Top = 70 };
		/// <summary>
		/// The captured key and modifiers are kept apart from the box, whose text is only their
		/// display form.
		/// </summary>
		private Keys _keyCode;
		private Hotkey.HotkeyModifiers _modifiers;

		public MacroHotkey EditedMacroHotkey { get; set; }

		public EditHotkeyForm()
		{
			Text = "Edit hotkey";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(400, 140);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 230, Top = 105 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 315, Top = 105 };
			Controls.AddRange(new Control[] { new Label { Text = "Hotkey:", Left = 10, Top = 13, AutoSize = true }, _hotkeyBox,
				new Label { Text = "Macro file:", Left = 10, Top = 43, AutoSize = true }, _pathBox, _enabledBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			_hotkeyBox.KeyDown += HotkeyBox_KeyDown;
			// This handler runs before ShowDialog returns OK, so the caller sees the edited
			// values.
			ok.Click += (s, e) =>
			{
				EditedMacroHotkey.KeyCode = _keyCode;
				EditedMacroHotkey.Modifiers = _modifiers;
				EditedMacroHotkey.Macropath = _pathBox.Text;
				EditedMacroHotkey.IsEnabled = _enabledBox.Checked;
			};
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_keyCode = EditedMacroHotkey.KeyCode;
			_modifiers = EditedMacroHotkey.Modifiers;
			_hotkeyBox.Text = EditedMacroHotkey.TextRepresentation;
			_pathBox.Text = EditedMacroHotkey.Macropath;
			_enabledBox.Checked = EditedMacroHotkey.IsEnabled;
		}

		private void HotkeyBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Shift, Ctrl and Alt alone make no hotkey
			if(e.KeyCode >= Keys.ShiftKey && e.KeyCode <= Keys.Menu)
				return;
			_keyCode = e.KeyCode;
			// The Windows modifier is never set here. For example, Ctrl+Shift+F5 gives
			// Control|Shift = 6 and the text Ctrl+Shift+F5.
			_modifiers = (e.Alt ? Hotkey.HotkeyModifiers.Alt : 0) | (e.Control ? Hotkey.HotkeyModifiers.Control : 0) | (e.Shift ? Hotkey.HotkeyModifiers.Shift : 0);
			_hotkeyBox.Text = Hotkey.GetStringRepresentation(_keyCode, _modifiers);
			// This keeps the key from being handled as typing in the box.
			e.SuppressKeyPress = true;
		}
	}
}
