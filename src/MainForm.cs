using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// The main window: the macro hotkeys, and the commands of the selected hotkey's macro file
	/// </summary>
	public class MainForm : Form
	{
		internal readonly ListView HotkeyList = NewList("Hotkey", "Macro file");
		internal readonly ListView CommandList = NewList("Command", "Value");
		private readonly ListViewSorter _sorter = new ListViewSorter();
		private readonly MacroHotkeyCollection _hotkeys;
		private ListViewItem _newHotkeyItem;
		private string _macroPath;

		public MainForm()
		{
			Text = "Macro hotkeys";
			Width = 600;
			HotkeyList.Dock = DockStyle.Top;
			CommandList.Dock = DockStyle.Fill;
			Controls.AddRange(new Control[] { CommandList, HotkeyList });

			_hotkeys = new MacroHotkeyCollection(this);
			foreach(MacroHotkey hotkey in _hotkeys)
			{
				var item = new ListViewItem();
				hotkey.FormatListItem(item);
				HotkeyList.Items.Add(item);
			}
			AddNewHotkeyItem();

			HotkeyList.MouseDoubleClick += (s, e) => EditHotkey(HotkeyList.GetItemAt(e.X, e.Y));
			HotkeyList.ColumnClick += (s, e) => SortHotkeys(e.Column);
			HotkeyList.SelectedIndexChanged += (s, e) => ShowCommands();
			CommandList.MouseDoubleClick += (s, e) => EditCommand(CommandList.GetItemAt(e.X, e.Y));
			Load += (s, e) => _hotkeys.RegisterAllHotkeys();
		}

		private static ListView NewList(params string[] columns)
		{
			var list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
			foreach(string column in columns)
				list.Columns.Add(column, 280);
			return list;
		}

		/// <summary>
		/// Appends the row whose hotkey is added to the collection once it is edited
		/// </summary>
		private void AddNewHotkeyItem()
		{
			_newHotkeyItem = HotkeyList.Items.Add(new ListViewItem("Add new hotkey") { Tag = new MacroHotkey(this) { MacroHotkeyCollection = _hotkeys } });
		}

		internal void EditHotkey(ListViewItem item)
		{
			if(item == null || ((MacroHotkey)item.Tag).OpenForEditing(this, item) != DialogResult.OK)
				return;
			if(item == _newHotkeyItem)
			{
				_hotkeys.Add((MacroHotkey)item.Tag);
				AddNewHotkeyItem();
			}
			_hotkeys.SaveHotkeysToRegistry();
			ShowCommands();
		}

		/// <summary>
		/// Sorts the hotkeys by a column: ascending, or descending when they are sorted by it ascending already
		/// </summary>
		internal void SortHotkeys(int column)
		{
			_sorter.Order = column == _sorter.SortColumn && _sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			_sorter.SortColumn = column;
			HotkeyList.ListViewItemSorter = _sorter;
			HotkeyList.Sort();
		}

		/// <summary>
		/// Lists the commands of the selected hotkey's macro file
		/// </summary>
		private void ShowCommands()
		{
			CommandList.Items.Clear();
			_macroPath = HotkeyList.SelectedItems.Count == 1 ? ((MacroHotkey)HotkeyList.SelectedItems[0].Tag).Macropath : null;
			if(!File.Exists(_macroPath))
				return;
			foreach(MacroCommand command in MacroCommand.ReadCommandsFromFile(_macroPath))
			{
				var item = new ListViewItem();
				command.FormatListItem(item);
				CommandList.Items.Add(item);
			}
		}

		/// <summary>
		/// Edits a command and writes the macro file again
		/// </summary>
		internal void EditCommand(ListViewItem item)
		{
			if(item != null && ((MacroCommand)item.Tag).OpenForEditing(this, item) == DialogResult.OK)
				File.WriteAllLines(_macroPath, CommandList.Items.Cast<ListViewItem>().Select(i => i.Tag.ToString()));
		}
	}
}
