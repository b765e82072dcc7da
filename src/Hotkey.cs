/*
 * Wraps one RegisterHotKey registration for a window handle. Each instance takes the next id from
 * a static counter and adds itself as an application message filter when it is constructed.
 * PreFilterMessage then matches WM_HOTKEY messages by that id, raises Pressed and swallows the
 * message. Register reads the control's handle, so the window must be able to create one, and
 * GetCanRegister reports false once registered or when no key is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// A system-wide hotkey of a window. Raises Pressed when its WM_HOTKEY message passes the program's message loop
	/// </summary>
	public class Hotkey : IMessageFilter
	{
		/// <summary>
		/// The values of Windows' MOD_ flags
		/// </summary>
		[Flags]
		public enum HotkeyModifiers
		{
			None = 0,
			Alt = 1,
			Control = 2,
			Shift = 4,
			Windows = 8
		}

		internal const int WM_HOTKEY = 0x0312;
		private static int _lastId;
		/// <summary>
		/// Ids start at 1 and each instance gets a new one, so two hotkeys on the same window use
		/// distinct ids.
		/// </summary>
		private readonly int _id = ++_lastId;
		private readonly Control _windowControl;
		private IntPtr _handle;

		public event HandledEventHandler Pressed;

		public Keys KeyCode { get; set; }

		public HotkeyModifiers Modifiers { get; set; }

		public bool Registered { get; private set; }

		public Hotkey(Keys keyCode, HotkeyModifiers modifiers, Control windowControl)
		{
			KeyCode = keyCode;
			Modifiers = modifiers;
			_windowControl = windowControl;
			Application.AddMessageFilter(this);
		}

		public bool GetCanRegister()
		{
			return KeyCode != Keys.None && !Registered;
		}

		public void Register()
		{
			_handle = _windowControl.Handle;
			// Registered stays false when the call fails, for example when the key combination is
			// already registered.
			Registered = NativeMethods.RegisterHotKey(_handle, _id, (uint)Modifiers, (uint)KeyCode);
		}

		public void Unregister()
		{
			NativeMethods.UnregisterHotKey(_handle, _id);
			Registered = false;
		}

		public bool PreFilterMessage(ref Message m)
		{
			if(m.Msg != WM_HOTKEY || m.WParam != (IntPtr)_id)
				return false;
			if(Pressed != null)
				Pressed(this, new HandledEventArgs());
			return true;
		}

		/// <summary>
		/// Gets a shortcut text such as Ctrl+Alt+End
		/// </summary>
		public static string GetStringRepresentation(Keys keyCode, HotkeyModifiers modifiers)
		{
			string text = "";
			if((modifiers & HotkeyModifiers.Control) != 0)
				text += "Ctrl+";
			if((modifiers & HotkeyModifiers.Alt) != 0)
				text += "Alt+";
			if((modifiers & HotkeyModifiers.Shift) != 0)
				text += "Shift+";
			if((modifiers & HotkeyModifiers.Windows) != 0)
				text += "Win+";
			return text + keyCode;
		}
	}
}
