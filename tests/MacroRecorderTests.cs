/*
 * Exercises the program through its forms and the real registry, clipboard and message filters.
 * The tests save hotkeys with MacroHotkeyCollection and press a key by feeding a WM_KEYDOWN
 * message to Application.FilterMessage. They also drive a modal edit dialog from a timer and check
 * the clipboard arithmetic of the increment command.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MacroRecorder.Tests
{
	public class MacroRecorderTests
	{
		[Fact]
		public void SavedHotkeyIsListedAfterRestartAndSortsBothWays()
		{
			var hotkeys = new MacroHotkeyCollection(new MainForm());
			// First start: no settings key yet
			using(RegistryKey software = Registry.CurrentUser.CreateSubKey("Software"))
				foreach(string maker in software.GetSubKeyNames())
					software.DeleteSubKeyTree(maker + "\\Macro Recorder", false);
			Assert.Empty(new MacroHotkeyCollection(null));
			hotkeys.Add(new MacroHotkey(Keys.F5, Hotkey.HotkeyModifiers.Control | Hotkey.HotkeyModifiers.Shift, "a.mcr", true, null));
			hotkeys.SaveHotkeysToRegistry();
			try
			{
				var form = new MainForm();
				form.Show();
				ListViewItem[] rows = form.HotkeyList.Items.Cast<ListViewItem>().ToArray();
				// The stored hotkey is the second-to-last row, because MainForm appends the Add
				// new hotkey row after the loaded hotkeys; its two cells are the shortcut text and
				// the file.
				Assert.Equal(new[] { "Ctrl+Shift+F5", "a.mcr" }, rows[rows.Length - 2].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
				Assert.Equal("Add new hotkey", rows[rows.Length - 1].Text);
				form.SortHotkeys(0);
				// The first sort by column 0 is ascending and puts the Add new hotkey row ahead of
				// the stored one; the second sort by the same column reverses that.
				Assert.True(rows[rows.Length - 1].Index < rows[rows.Length - 2].Index);
				form.SortHotkeys(0);
				Assert.True(rows[rows.Length - 1].Index > rows[rows.Length - 2].Index);
			}
			finally
			{
				// Removes the hotkey added above and saves again, so the stored hotkeys no longer
				// hold it after the test.
				hotkeys.RemoveAt(hotkeys.Count - 1);
				hotkeys.SaveHotkeysToRegistry();
			}
		}

		[Fact]
		public void HotkeyPressReplaysItsMacroUnlessDisabledOrMissing()
		{
			string macro = Path.GetTempFileName();
			File.WriteAllLines(macro, new[] { "INCREMENT CLIPBOARD : 5", "INCREMENT CLIPBOARD : 2" });
			var form = new MainForm();
			var hotkeys = new MacroHotkeyCollection(form);
			var hotkey = new MacroHotkey(Keys.F5, Hotkey.HotkeyModifiers.None, macro, false, form);
			hotkeys.Add(hotkey);
			hotkey.IsEnabled = true;
			hotkeys.RegisterAllHotkeys();
			Clipboard.SetText("40");
			PressF5(form);
			// The macro adds 5 and then 2, so 40 becomes 47, and the next press makes it 54.
			Assert.Equal("47", Clipboard.GetText());
			PressF5(form);
			Assert.Equal("54", Clipboard.GetText());
			// Disabled, it does nothing and leaves its keys to another hotkey
			hotkey.IsEnabled = false;
			var sameKeys = new MacroHotkey(Keys.F5, Hotkey.HotkeyModifiers.None, macro, true, form);
			hotkeys.Add(sameKeys);
			hotkeys.RegisterAllHotkeys();
			PressF5(form);
			// 54 + 7 = 61 shows that exactly one of the two F5 hotkeys played the macro.
			Assert.Equal("61", Clipboard.GetText());
			sameKeys.Macropath = macro + ".missing";
			PressF5(form);
			// With its file missing the press changes nothing, so the clipboard stays at 61.
			Assert.Equal("61", Clipboard.GetText());
			hotkeys.UnregisterAllHotkeys();
		}

		private static void PressF5(Control window)
		{
			// WParam carries the virtual key and no modifier is held, matching the hotkey
			// registered with no modifiers.
			Message keyDown = Message.Create(window.Handle, 0x0100, (IntPtr)Keys.F5, IntPtr.Zero);
			Application.FilterMessage(ref keyDown);
		}

		[Fact]
		public void SelectedHotkeyListsItsCommandsAndAnEditIsWrittenToItsFile()
		{
			string macro = Path.GetTempFileName();
			// The second line names no command class, so only one command is listed.
			File.WriteAllLines(macro, new[] { "INCREMENT CLIPBOARD : 5", "NO SUCH COMMAND : 1" });
			var form = new MainForm();
			form.Show();
			ListViewItem row = form.HotkeyList.Items[form.HotkeyList.Items.Count - 1];
			((MacroHotkey)row.Tag).Macropath = macro;
			// Selecting the row raises SelectedIndexChanged, which reads the file into
			// CommandList.
			row.Selected = true;
			ListViewItem command = Assert.Single(form.CommandList.Items.Cast<ListViewItem>());
			Assert.Equal("INCREMENT CLIPBOARD", command.Text);
			Assert.Equal("5", command.SubItems[1].Text);

			// EditCommand blocks in ShowDialog, so a timer on the same message loop sets the value
			// to 7 and clicks OK from inside the modal dialog.
			var timer = new Timer { Interval = 100, Enabled = true };
			timer.Tick += (s, e) =>
			{
				timer.Dispose();
				Form dialog = Application.OpenForms.OfType<EditIncrClipForm>().Single();
				dialog.Controls.OfType<NumericUpDown>().Single().Value = 7;
				((Button)dialog.AcceptButton).PerformClick();
			};
			form.EditCommand(command);
			Assert.Equal("7", command.SubItems[1].Text);
			// The file is rewritten from the listed commands only, so the unknown line is dropped.
			Assert.Equal(new[] { "INCREMENT CLIPBOARD : 7" }, File.ReadAllLines(macro));
		}

		[Fact]
		public void IncrementLeavesClipboardTextThatIsNoWholeNumber()
		{
			Clipboard.SetText("4.5");
			new IncrementClpbrdCommand { Value = 5 }.ProcessCommand();
			Assert.Equal("4.5", Clipboard.GetText());
		}
	}
}
