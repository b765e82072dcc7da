using System.Windows.Forms;

namespace MacroRecorder
{
	public static class ClipboardHelper
	{
		public static string GetText()
		{
			return Clipboard.GetText();
		}

		/// <summary>
		/// Puts the value's text on the clipboard on the owner's thread; with copy set it stays after the program exits
		/// </summary>
		public static void SetClipboardValue(object value, bool copy, Control owner)
		{
			owner.Invoke(new MethodInvoker(() => Clipboard.SetDataObject(value.ToString(), copy)));
		}
	}
}
