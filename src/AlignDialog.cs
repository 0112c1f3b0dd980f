/*
 * Modal form that builds an alignment drop-down and an angle field with DialogParts and lets the
 * caller preset and read both as integers.
 */
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// 文字列の揃え（0 左揃 … 6 一行縦下揃）と角度の設定。
	/// </summary>
	public class AlignDialog : Form
	{
		private ComboBox comboAlign;
		private NumericUpDown numAngle;

		public AlignDialog()
		{
			Text = "文字列の揃え";
			DialogParts.AddLabel(this, "揃え", 0);
			comboAlign = DialogParts.AddField(this, new ComboBox(), 0);
			comboAlign.DropDownStyle = ComboBoxStyle.DropDownList;
			comboAlign.Items.AddRange(new object[] { "左揃", "中揃", "右揃", "縦左", "縦右", "一行縦変換", "一行縦下揃" });
			numAngle = DialogParts.AddNumber(this, "角度 (度)", 1, -360M, 360M, 0);
			DialogParts.AddOkCancel(this, 2);
		}

		/// <summary>
		/// The value is the list position, 0 to 6; setting anything below -1 or above 6 throws, and
		/// -1 clears the selection.
		/// </summary>
		public int C1align
		{
			get { return comboAlign.SelectedIndex; }
			set { comboAlign.SelectedIndex = value; }
		}

		public int C1angle
		{
			// Setting a value outside -360 to 360 throws.
			get { return (int)numAngle.Value; }
			set { numAngle.Value = value; }
		}
	}
}
