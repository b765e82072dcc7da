/*
 * Adds Value to an integer read from the clipboard during playback and writes the sum back; also
 * supplies the command's list row, display name and edit form.
 */
using System;
using System.Windows.Forms;

namespace MacroRecorder
{
	public class IncrementClpbrdCommand : MacroCommand
	{
		public int Value{ get; set; }

        public override string CommandName
        {
            get { return "INCREMENT CLIPBOARD"; }
        }

        public override string ToString()
		{
            return "INCREMENT CLIPBOARD : " + Value.ToString();
		}

        protected override void FormatListItemInternal(ListViewItem item)
        {
            item.ImageIndex = 16;
            item.SubItems.Add(Value.ToString());
        }

		public override int? ProcessCommand()
		{
			string clipValue = ClipboardHelper.GetText();
			int clipAsInt = 0;
			// Clipboard text that is not a whole number leaves the clipboard unchanged; for
			// example, "41" with Value 1 becomes 42.
			if(!Int32.TryParse(clipValue, out clipAsInt))
			{
				return null;
			}

            ClipboardHelper.SetClipboardValue(clipAsInt + Value, true, PlayList.PlaybackForm);
			return null;
		}

        protected override Type EditFormClass
        {
            get
            {
                return typeof(EditIncrClipForm);
            }
        }
    }
}
