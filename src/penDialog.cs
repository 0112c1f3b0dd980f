using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.C1Preview;

namespace toScrapBook
{
	/// <summary>
	/// 線幅・線色・線種・矩形角半径の設定。
	/// </summary>
	public class penDialog : Form
	{
		/// <summary>
		/// Index i matches item i of comboDash, so the two lists must keep the same order.
		/// </summary>
		private static readonly DashStyle[] dashStyles = { DashStyle.Solid, DashStyle.Dot, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot };
		private NumericUpDown numWidth;
		private Button btnColor;
		private ComboBox comboDash;
		private NumericUpDown numRadius;

		public penDialog()
		{
			Text = "ライン設定";
			numWidth = DialogParts.AddNumber(this, "線幅 (mm)", 0, 0M, 50M, 2);
			DialogParts.AddLabel(this, "線色 (クリックで選択)", 1);
			btnColor = DialogParts.AddField(this, new Button(), 1);
			btnColor.Click += new EventHandler(btnColor_Click);
			DialogParts.AddLabel(this, "線種", 2);
			comboDash = DialogParts.AddField(this, new ComboBox(), 2);
			comboDash.DropDownStyle = ComboBoxStyle.DropDownList;
			comboDash.Items.AddRange(new object[] { "実線", "点線", "破線", "一点鎖線", "二点鎖線" });
			numRadius = DialogParts.AddNumber(this, "矩形角半径 (mm)", 3, 0M, 100M, 1);
			DialogParts.AddOkCancel(this, 4);
		}

		public Unit C1lfWidth
		{
			// The number goes out as text with "mm": 0.35 gives "0.35mm". The setter takes the
			// number without its unit, so it expects mm.
			get { return Convert.ToString(numWidth.Value) + "mm"; }
			set { numWidth.Value = (decimal)value.Value; }
		}

		public Color C1lfColor
		{
			get { return btnColor.BackColor; }
			set { btnColor.BackColor = value; }
		}

		public DashStyle C1lfDashStyle
		{
			// Throws while nothing is selected (index -1), so C1lfDashStyle has to be set before
			// it is read.
			get { return dashStyles[comboDash.SelectedIndex]; }
			// A style missing from dashStyles selects Solid.
			set { comboDash.SelectedIndex = Math.Max(0, Array.IndexOf(dashStyles, value)); }
		}

		public Unit C1Radius
		{
			get { return Convert.ToString(numRadius.Value) + "mm"; }
			set { numRadius.Value = (decimal)value.Value; }
		}

		private void btnColor_Click(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = btnColor.BackColor;
			if (colorDialog.ShowDialog(this) == DialogResult.OK)
				btnColor.BackColor = colorDialog.Color;
			colorDialog.Dispose();
		}
	}
}
