using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// listRender の項目（複数行の項目もそのまま）を並べ、選ばれた項目を返す。
	/// ボタンは DialogResult.Yes で閉じ、それ以外の閉じ方は別の結果になる。
	/// </summary>
	public class FormList : Form
	{
		private ListBox listBox1;
		private Button button1;

		public List<string> listRender;
		/// <summary>選ばれた最初の番号、無ければ -1</summary>
		public int returnValue = -1;
		/// <summary>選ばれた番号（昇順）</summary>
		public List<int> returnList = new List<int>();

		public FormList()
		{
			listBox1 = new ListBox();
			listBox1.Location = new Point(8, 8);
			listBox1.Size = new Size(560, 360);
			listBox1.SelectionMode = SelectionMode.MultiExtended;
			listBox1.DrawMode = DrawMode.OwnerDrawVariable;
			listBox1.MeasureItem += new MeasureItemEventHandler(listBox1_MeasureItem);
			listBox1.DrawItem += new DrawItemEventHandler(listBox1_DrawItem);
			button1 = new Button();
			button1.Location = new Point(348, 376);
			button1.Size = new Size(120, 28);
			button1.Click += new EventHandler(button1_Click);
			Button cancel = new Button();
			cancel.Text = "キャンセル";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(476, 376);
			cancel.Size = new Size(92, 28);
			Controls.Add(listBox1);
			Controls.Add(button1);
			Controls.Add(cancel);
			CancelButton = cancel;
			ClientSize = new Size(576, 412);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public string btn1name
		{
			get { return button1.Text; }
			set { button1.Text = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			listBox1.Items.AddRange(listRender.ToArray());
			base.OnLoad(e);
		}

		private void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			e.ItemHeight = (int)e.Graphics.MeasureString(listRender[e.Index].Replace("\r", ""), listBox1.Font).Height + 4;
		}

		private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
				return;
			e.DrawBackground();
			using (Brush brush = new SolidBrush(e.ForeColor))
				e.Graphics.DrawString(listRender[e.Index].Replace("\r", ""), e.Font, brush, e.Bounds.X + 2, e.Bounds.Y + 2);
			e.DrawFocusRectangle();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			foreach (int index in listBox1.SelectedIndices)
				returnList.Add(index);
			returnList.Sort();
			returnValue = returnList.Count > 0 ? returnList[0] : -1;
			DialogResult = DialogResult.Yes;
		}
	}
}
