/*
 * Declares the user32 RegisterHotKey and UnregisterHotKey calls, which report success as bool and
 * set the last Win32 error.
 */
using System;
using System.Runtime.InteropServices;

namespace MacroRecorder
{
	internal static class NativeMethods
	{
		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
	}
}
