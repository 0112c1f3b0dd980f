using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// 字間・字幅・行間の設定。
	/// </summary>
	public class jikanDialog : Form
	{
		private NumericUpDown numSpacing;
		private NumericUpDown numWidth;
		private NumericUpDown numLine;

		public jikanDialog()
		{
			Text = "字間・行間設定";
			numSpacing = DialogParts.AddNumber(this, "字間 (mm)", 0, -10M, 50M, 2);
			numWidth = DialogParts.AddNumber(this, "字幅 (%)", 1, 10M, 400M, 0);
			numLine = DialogParts.AddNumber(this, "行間 (%)", 2, 10M, 400M, 0);
			DialogParts.AddOkCancel(this, 3);
		}

		/// <summary>
		/// Each setter throws ArgumentOutOfRangeException for a value outside its up-down's Minimum
		/// and Maximum, as NumericUpDown.Value does.
		/// </summary>
		public float charSpacing
		{
			get { return (float)numSpacing.Value; }
			set { numSpacing.Value = (decimal)value; }
		}

		public int charWidth
		{
			// The cast drops any fraction: 99.6 reads as 99.
			get { return (int)numWidth.Value; }
			set { numWidth.Value = value; }
		}

		public int lineSpacing
		{
			get { return (int)numLine.Value; }
			set { numLine.Value = value; }
		}
	}
}
