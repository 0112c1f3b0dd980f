/*
 * Builds settings dialogs on a fixed grid in which each row is RowHeight pixels tall, labels sit
 * at x 12 and fields at x 150. AddOkCancel is called last with the row count, so the buttons land
 * below every row and the form is sized to fit.
 */
using System.Drawing;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// 設定ダイアログ共通の部品：行ごとのラベルと入力欄、OK/キャンセル。
	/// </summary>
	internal static class DialogParts
	{
		internal const int RowHeight = 30;

		internal static Label AddLabel(Form form, string text, int row)
		{
			Label label = new Label();
			label.Text = text;
			// Labels start 3 pixels lower than fields (15 against 12) so their text lines up with
			// the box; row 1 puts the label at y 45 and the field at 42.
			label.Location = new Point(12, 15 + row * RowHeight);
			label.AutoSize = true;
			form.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// ラベルの右に置く入力欄。
		/// </summary>
		internal static T AddField<T>(Form form, T field, int row) where T : Control
		{
			field.Location = new Point(150, 12 + row * RowHeight);
			field.Width = 130;
			form.Controls.Add(field);
			return field;
		}

		internal static NumericUpDown AddNumber(Form form, string text, int row, decimal min, decimal max, int decimals)
		{
			AddLabel(form, text, row);
			NumericUpDown number = AddField(form, new NumericUpDown(), row);
			number.Minimum = min;
			number.Maximum = max;
			number.DecimalPlaces = decimals;
			// Any non-zero decimals gets a step of 0.1, so two decimal places still step by 0.1.
			number.Increment = decimals == 0 ? 1M : 0.1M;
			return number;
		}

		/// <summary>
		/// rows 行の下に OK とキャンセルを置き、ダイアログの大きさを決める。
		/// </summary>
		internal static void AddOkCancel(Form form, int rows)
		{
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			// With 2 rows the buttons sit at y 80 and the client area is 120 high, leaving 40
			// pixels for them.
			ok.Location = new Point(110, 20 + rows * RowHeight);
			Button cancel = new Button();
			cancel.Text = "キャンセル";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(200, 20 + rows * RowHeight);
			form.Controls.Add(ok);
			form.Controls.Add(cancel);
			// Enter and Esc press these buttons, and their DialogResult closes a form shown with
			// ShowDialog and returns that result.
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ClientSize = new Size(300, 60 + rows * RowHeight);
		}
	}
}
