// Stand-in for Windows' user32 hotkey calls RegisterHotKey and UnregisterHotKey (src/NativeMethods.cs),
// compiled in their place on other systems. It keeps the registrations and turns a key press in a window
// of this program that matches one into that registration's WM_HOTKEY message.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MacroRecorder
{
	internal static class NativeMethods
	{
		/// <summary>
		/// The WM_HOTKEY message of each registration; its LParam holds the modifiers (low word) and the key (high word)
		/// </summary>
		private static readonly List<Message> _registered = new List<Message>();

		static NativeMethods()
		{
			Application.AddMessageFilter(new KeyPressFilter());
		}

		public static bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk)
		{
			var lParam = (IntPtr)(fsModifiers | vk << 16);
			if(_registered.Exists(m => m.LParam == lParam))
				return false;
			_registered.Add(Message.Create(hWnd, Hotkey.WM_HOTKEY, (IntPtr)id, lParam));
			return true;
		}

		public static bool UnregisterHotKey(IntPtr hWnd, int id)
		{
			return _registered.RemoveAll(m => m.HWnd == hWnd && m.WParam == (IntPtr)id) > 0;
		}

		private class KeyPressFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				// WM_KEYDOWN, WM_SYSKEYDOWN
				if(m.Msg != 0x0100 && m.Msg != 0x0104)
					return false;
				Keys mods = Control.ModifierKeys;
				Hotkey.HotkeyModifiers modifiers = ((mods & Keys.Alt) != 0 ? Hotkey.HotkeyModifiers.Alt : 0) | ((mods & Keys.Control) != 0 ? Hotkey.HotkeyModifiers.Control : 0) | ((mods & Keys.Shift) != 0 ? Hotkey.HotkeyModifiers.Shift : 0);
				var lParam = (IntPtr)((int)modifiers | ((int)m.WParam & 0xFFFF) << 16);
				int index = _registered.FindIndex(h => h.LParam == lParam);
				if(index < 0)
					return false;
				Message hotkey = _registered[index];
				return Application.FilterMessage(ref hotkey);
			}
		}
	}
}
