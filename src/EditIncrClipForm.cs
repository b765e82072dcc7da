/*
 * Edits an IncrementClpbrdCommand's Value in a modal dialog. The number box starts at the current
 * value, and its value is cast to int and written back only when OK is clicked.
 */
using System.Windows.Forms;

namespace MacroRecorder
{
	/// <summary>
	/// Dialog that edits the number an INCREMENT CLIPBOARD command adds
	/// </summary>
	public class EditIncrClipForm : Form
	{
		public EditIncrClipForm(IncrementClpbrdCommand command)
		{
			Text = "Increment clipboard";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(260, 80);
			// The range spans every int value, so the cast on OK cannot overflow.
			var value = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue, Value = command.Value, Left = 90, Top = 10 };
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 90, Top = 45 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 175, Top = 45 };
			ok.Click += (s, e) => command.Value = (int)value.Value;
			Controls.AddRange(new Control[] { new Label { Text = "Add:", Left = 10, Top = 13, AutoSize = true }, value, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
