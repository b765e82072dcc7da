using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// A collection of MacroHotkey objects
	/// </summary>
	public class MacroHotkeyCollection : CollectionBase
	{
		bool bTemporaryDisabled = false;
		bool bIsPlaying = false;

		/// <summary>
		/// Loads the configured hotkeys
		/// </summary>
		/// <param name="mainForm">Main form (a hotkey's parent window)</param>
		public MacroHotkeyCollection(MainForm mainForm)
		{
			MainForm = mainForm;
			LoadHotkeysFromRegistry();
		}

		~MacroHotkeyCollection()
		{
			// Unregister hotkeys before this instance gets deleted
			UnregisterAllHotkeys();
		}

		public void UnregisterAllHotkeys()
		{
			foreach(MacroHotkey hotkey in this)
				hotkey.UnregisterHotkey();
		}


		/// <summary>
		/// Gets the main form (window that owns all hotkeys)
		/// </summary>
		public MainForm MainForm { get; private set; }

		/// <summary>
		/// Returns a particular hotkey object by index
		/// </summary>
		public virtual MacroHotkey this[int Index]
		{
			get { return (MacroHotkey)(List[Index]); }
		}

		/// <summary>
		/// Adds a macro hotkey to the colleciton
		/// </summary>
		public void Add(MacroHotkey hotkey)
		{
			List.Add(hotkey);
			hotkey.MacroHotkeyCollection = this;
		}

		/// <summary>
		/// Loads settings for hotkeys from the registry
		/// </summary>
		private void LoadHotkeysFromRegistry()
		{
			int i = 1;

			// obtain hotkey information
			int keyCode = Convert.ToInt32(Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").GetValue("Hotkey" + i.ToString() + "key", -1));

			while(keyCode != -1)
			{
				Hotkey.HotkeyModifiers mods = (Hotkey.HotkeyModifiers)Convert.ToInt32(Registry.CurrentUser.OpenSubKey("Software\\Jitbit\\Macro Recorder").GetValue("Hotkey" + i.ToString() + "modifier", -1));

				string path = Registry.CurrentUser.OpenSubKey("Software\\Jitbit\\Macro Recorder").GetValue("Hotkey" + i.ToString() + "path", "").ToString();

				bool isEnabled = (int)(Registry.CurrentUser.OpenSubKey("Software\\Jitbit\\Macro Recorder").GetValue("Hotkey" + i.ToString() + "enabled", 1)) == 1;

				Add(new MacroHotkey((Keys)keyCode, mods, path, isEnabled, MainForm));
				i++;

				keyCode = Convert.ToInt32(Registry.CurrentUser.OpenSubKey("Software\\Jitbit\\Macro Recorder").GetValue("Hotkey" + i.ToString() + "key", -1));
			}
		}

		/// <summary>
		/// Saves all hotkey information in the registry
		/// </summary>
		public void SaveHotkeysToRegistry()
		{
			MacroHotkey hotkey;

			int i = 1;

			// Clean up hotkeys from registry
			for(i = 1; i < 256; i++)
			{
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").DeleteValue("Hotkey" + i.ToString() + "key", false);
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").DeleteValue("Hotkey" + i.ToString() + "modifier", false);
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").DeleteValue("Hotkey" + i.ToString() + "path", false);
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").DeleteValue("Hotkey" + i.ToString() + "enabled", false);
			}

			for(i = 0; i < Count; i++)
			{
				hotkey = this[i];
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").SetValue("Hotkey" + (i + 1).ToString() + "key", Convert.ToInt32(hotkey.KeyCode));
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").SetValue("Hotkey" + (i + 1).ToString() + "modifier", Convert.ToInt32(hotkey.Modifiers));
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").SetValue("Hotkey" + (i + 1).ToString() + "path", hotkey.Macropath);
				Registry.CurrentUser.CreateSubKey("Software\\Jitbit\\Macro Recorder").SetValue("Hotkey" + (i + 1).ToString() + "enabled", (hotkey.IsEnabled ? 1 : 0));
			}
		}

		/// <summary>
		/// Registers all hotkeys
		/// </summary>
		public void RegisterAllHotkeys()
		{
			if(MainForm == null)
				return;

			foreach(MacroHotkey hotkey in this)
			{
				if(hotkey.KeyCode != Keys.None && hotkey.IsEnabled)
					hotkey.RegisterHotkey();
			}
		}
	}
}
