namespace toScrapBook
{
	partial class Form1
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.c1PrintDocument1 = new C1.C1Preview.C1PrintDocument();
			this.c1PrintPreviewControl1 = new C1.Win.C1Preview.C1PrintPreviewControl();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			this.button11 = new System.Windows.Forms.Button();
			this.button12 = new System.Windows.Forms.Button();
			this.button13 = new System.Windows.Forms.Button();
			this.button14 = new System.Windows.Forms.Button();
			this.button15 = new System.Windows.Forms.Button();
			this.button16 = new System.Windows.Forms.Button();
			this.button17 = new System.Windows.Forms.Button();
			this.button18 = new System.Windows.Forms.Button();
			this.button19 = new System.Windows.Forms.Button();
			this.button20 = new System.Windows.Forms.Button();
			this.button21 = new System.Windows.Forms.Button();
			this.button22 = new System.Windows.Forms.Button();
			this.button23 = new System.Windows.Forms.Button();
			this.button24 = new System.Windows.Forms.Button();
			this.button25 = new System.Windows.Forms.Button();
			this.button26 = new System.Windows.Forms.Button();
			this.button27 = new System.Windows.Forms.Button();
			this.button28 = new System.Windows.Forms.Button();
			this.button29 = new System.Windows.Forms.Button();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// c1PrintPreviewControl1
			// 
			this.c1PrintPreviewControl1.Document = this.c1PrintDocument1;
			this.c1PrintPreviewControl1.Location = new System.Drawing.Point(4, 4);
			this.c1PrintPreviewControl1.Size = new System.Drawing.Size(600, 772);
			this.c1PrintPreviewControl1.PreviewPane.ZoomFactor = 0.62F;
			this.c1PrintPreviewControl1.PreviewPane.Controls.Add(this.pictureBox1);
			this.c1PrintPreviewControl1.PreviewPane.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreviewPane_MouseDown);
			this.c1PrintPreviewControl1.PreviewPane.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PreviewPane_MouseWheel);
			this.c1PrintPreviewControl1.PreviewPane.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.c1PrintPreviewControl1_PreviewPane_PropertyChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.White;
			this.pictureBox3.Location = new System.Drawing.Point(1146, 305);
			this.pictureBox3.Size = new System.Drawing.Size(88, 8);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(612, 10);
			this.label1.Text = "X";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.DecimalPlaces = 1;
			this.numericUpDown1.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown1.Location = new System.Drawing.Point(630, 6);
			this.numericUpDown1.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown1.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.numericUpDown1.Size = new System.Drawing.Size(72, 22);
			this.numericUpDown1.Value = new decimal(new int[] { 20, 0, 0, 0 });
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			this.numericUpDown1.GotFocus += new System.EventHandler(this.numericUpDown1_GotFocus);
			this.numericUpDown1.Click += new System.EventHandler(this.numericUpDown1_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(710, 10);
			this.label3.Text = "Y";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.DecimalPlaces = 1;
			this.numericUpDown2.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown2.Location = new System.Drawing.Point(728, 6);
			this.numericUpDown2.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown2.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.numericUpDown2.Size = new System.Drawing.Size(72, 22);
			this.numericUpDown2.Value = new decimal(new int[] { 20, 0, 0, 0 });
			this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
			this.numericUpDown2.GotFocus += new System.EventHandler(this.numericUpDown2_GotFocus);
			this.numericUpDown2.Click += new System.EventHandler(this.numericUpDown2_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(806, 10);
			this.label4.Text = "X2";
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.DecimalPlaces = 1;
			this.numericUpDown3.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown3.Location = new System.Drawing.Point(830, 6);
			this.numericUpDown3.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown3.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.numericUpDown3.Size = new System.Drawing.Size(72, 22);
			this.numericUpDown3.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
			this.numericUpDown3.GotFocus += new System.EventHandler(this.numericUpDown3_GotFocus);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(910, 10);
			this.label5.Text = "Y2";
			// 
			// numericUpDown4
			// 
			this.numericUpDown4.DecimalPlaces = 1;
			this.numericUpDown4.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown4.Location = new System.Drawing.Point(934, 6);
			this.numericUpDown4.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDown4.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.numericUpDown4.Size = new System.Drawing.Size(72, 22);
			this.numericUpDown4.Value = new decimal(new int[] { 60, 0, 0, 0 });
			this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
			this.numericUpDown4.GotFocus += new System.EventHandler(this.numericUpDown4_GotFocus);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(1016, 7);
			this.label2.Size = new System.Drawing.Size(120, 20);
			this.label2.Text = "刻み 0.1 / 0.5 mm";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(612, 36);
			this.richTextBox1.Size = new System.Drawing.Size(622, 180);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(612, 227);
			this.label6.Text = "拡大";
			// 
			// numericUpDown5
			// 
			this.numericUpDown5.DecimalPlaces = 1;
			this.numericUpDown5.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown5.Location = new System.Drawing.Point(648, 223);
			this.numericUpDown5.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numericUpDown5.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numericUpDown5.Size = new System.Drawing.Size(60, 22);
			this.numericUpDown5.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown5.ValueChanged += new System.EventHandler(this.numericUpDown5_ValueChanged);
			this.numericUpDown5.GotFocus += new System.EventHandler(this.numericUpDown5_GotFocus);
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(716, 223);
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(518, 22);
			this.textBox3.Text = "Shift+左/右クリック：始点/終点　Shift+ホイール：拡大縮小";
			this.textBox3.Click += new System.EventHandler(this.textBox3_Click);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(612, 252);
			this.textBox2.Multiline = true;
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(622, 44);
			this.textBox2.Click += new System.EventHandler(this.text2_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(612, 300);
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(528, 22);
			this.textBox1.Click += new System.EventHandler(this.text1_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.button1,
				this.button2,
				this.button3,
				this.button4,
				this.button5,
				this.button6,
				this.button7,
				this.button8,
				this.button9,
				this.button10,
				this.button11,
				this.button12,
				this.button13,
				this.button14,
				this.button15,
				this.button16,
				this.button17,
				this.button18,
				this.button19,
				this.button20,
				this.button21,
				this.button22,
				this.button23,
				this.button24,
				this.button25,
				this.button26,
				this.button27,
				this.button28,
				this.button29});
			this.flowLayoutPanel1.Location = new System.Drawing.Point(610, 328);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(628, 448);
			// 
			// button1
			// 
			this.button1.Size = new System.Drawing.Size(118, 44);
			this.button1.Text = "フォント";
			this.button1.Click += new System.EventHandler(this.btnFont);
			// 
			// button2
			// 
			this.button2.Size = new System.Drawing.Size(118, 44);
			this.button2.Text = "字間・行間";
			this.button2.Click += new System.EventHandler(this.btnCharSpace);
			// 
			// button3
			// 
			this.button3.Size = new System.Drawing.Size(118, 44);
			this.button3.Text = "ライン設定";
			this.button3.Click += new System.EventHandler(this.btnLineStyle);
			// 
			// button4
			// 
			this.button4.Size = new System.Drawing.Size(118, 44);
			this.button4.Text = "文字サイズ";
			this.button4.Click += new System.EventHandler(this.btnSetFontSize);
			// 
			// button5
			// 
			this.button5.Size = new System.Drawing.Size(118, 44);
			this.button5.Text = "設定呼出";
			this.button5.Click += new System.EventHandler(this.btnInitial);
			// 
			// button6
			// 
			this.button6.Size = new System.Drawing.Size(118, 44);
			this.button6.Text = "全面範囲";
			this.button6.Click += new System.EventHandler(this.btnMaxArea);
			// 
			// button7
			// 
			this.button7.Size = new System.Drawing.Size(118, 44);
			this.button7.Text = "文字仮表示";
			this.button7.Click += new System.EventHandler(this.btnPreview);
			// 
			// button8
			// 
			this.button8.Size = new System.Drawing.Size(118, 44);
			this.button8.Text = "リッチ描画";
			this.button8.Click += new System.EventHandler(this.btnRenderRichText);
			// 
			// button9
			// 
			this.button9.Size = new System.Drawing.Size(118, 44);
			this.button9.Text = "クリップ貼付";
			this.button9.Click += new System.EventHandler(this.btnClipToRich);
			// 
			// button10
			// 
			this.button10.Size = new System.Drawing.Size(118, 44);
			this.button10.Text = "文字欄消去";
			this.button10.Click += new System.EventHandler(this.btnRichBoxClear);
			// 
			// button11
			// 
			this.button11.Size = new System.Drawing.Size(118, 44);
			this.button11.Text = "文字列描画\r左揃　0";
			this.button11.Click += new System.EventHandler(this.btnRenderText);
			// 
			// button12
			// 
			this.button12.Size = new System.Drawing.Size(118, 44);
			this.button12.Text = "直線描画";
			this.button12.Click += new System.EventHandler(this.btnRenderLine);
			// 
			// button13
			// 
			this.button13.Size = new System.Drawing.Size(118, 44);
			this.button13.Text = "矩形描画";
			this.button13.Click += new System.EventHandler(this.btnRectangle);
			// 
			// button14
			// 
			this.button14.Size = new System.Drawing.Size(118, 44);
			this.button14.Text = "白塗矩形";
			this.button14.Click += new System.EventHandler(this.btnWhiteRectangle);
			// 
			// button15
			// 
			this.button15.Size = new System.Drawing.Size(118, 44);
			this.button15.Text = "画像範囲";
			this.button15.Click += new System.EventHandler(this.btnLoadImagePart);
			// 
			// button16
			// 
			this.button16.Size = new System.Drawing.Size(118, 44);
			this.button16.Text = "画像全面";
			this.button16.Click += new System.EventHandler(this.btnLoadImageFilter);
			// 
			// button17
			// 
			this.button17.Size = new System.Drawing.Size(118, 44);
			this.button17.Text = "フィルタ条件";
			this.button17.Click += new System.EventHandler(this.btnBaseCond);
			// 
			// button18
			// 
			this.button18.Size = new System.Drawing.Size(118, 44);
			this.button18.Text = "下絵消去";
			this.button18.Click += new System.EventHandler(this.btnBaseClear);
			// 
			// button19
			// 
			this.button19.Size = new System.Drawing.Size(118, 44);
			this.button19.Text = "画面切取";
			this.button19.Click += new System.EventHandler(this.btnFromClipPart);
			// 
			// button20
			// 
			this.button20.Size = new System.Drawing.Size(118, 44);
			this.button20.Text = "クリップ消去";
			this.button20.Click += new System.EventHandler(this.btnClearClip);
			// 
			// button21
			// 
			this.button21.Size = new System.Drawing.Size(118, 44);
			this.button21.Text = "XPS読込";
			this.button21.Click += new System.EventHandler(this.btnFromXPS);
			// 
			// button22
			// 
			this.button22.Size = new System.Drawing.Size(118, 44);
			this.button22.Text = "スキャナ";
			this.button22.Click += new System.EventHandler(this.buttonScanner_Click);
			// 
			// button23
			// 
			this.button23.Size = new System.Drawing.Size(118, 44);
			this.button23.Text = "最終消去";
			this.button23.Click += new System.EventHandler(this.btnEraseLastRender);
			// 
			// button24
			// 
			this.button24.Size = new System.Drawing.Size(118, 44);
			this.button24.Text = "選択消去";
			this.button24.Click += new System.EventHandler(this.btnDeleteRend);
			// 
			// button25
			// 
			this.button25.Size = new System.Drawing.Size(118, 44);
			this.button25.Text = "全消去";
			this.button25.Click += new System.EventHandler(this.btnClearAll);
			// 
			// button26
			// 
			this.button26.Size = new System.Drawing.Size(118, 44);
			this.button26.Text = "セーブ";
			this.button26.Click += new System.EventHandler(this.btnRenderSave);
			// 
			// button27
			// 
			this.button27.Size = new System.Drawing.Size(118, 44);
			this.button27.Text = "ロード";
			this.button27.Click += new System.EventHandler(this.btnRenderLoad);
			// 
			// button28
			// 
			this.button28.Size = new System.Drawing.Size(118, 44);
			this.button28.Text = "印刷";
			this.button28.Click += new System.EventHandler(this.btnPrint);
			// 
			// button29
			// 
			this.button29.Size = new System.Drawing.Size(118, 44);
			this.button29.Text = "終了";
			this.button29.Click += new System.EventHandler(this.btnQuit);
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(1240, 780);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.c1PrintPreviewControl1,
				this.label1,
				this.numericUpDown1,
				this.label3,
				this.numericUpDown2,
				this.label4,
				this.numericUpDown3,
				this.label5,
				this.numericUpDown4,
				this.label2,
				this.richTextBox1,
				this.label6,
				this.numericUpDown5,
				this.textBox3,
				this.textBox2,
				this.textBox1,
				this.pictureBox3,
				this.flowLayoutPanel1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "toScrapBook";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private C1.C1Preview.C1PrintDocument c1PrintDocument1;
		private C1.Win.C1Preview.C1PrintPreviewControl c1PrintPreviewControl1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.NumericUpDown numericUpDown3;
		private System.Windows.Forms.NumericUpDown numericUpDown4;
		private System.Windows.Forms.NumericUpDown numericUpDown5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.Button button13;
		private System.Windows.Forms.Button button14;
		private System.Windows.Forms.Button button15;
		private System.Windows.Forms.Button button16;
		private System.Windows.Forms.Button button17;
		private System.Windows.Forms.Button button18;
		private System.Windows.Forms.Button button19;
		private System.Windows.Forms.Button button20;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.Button button22;
		private System.Windows.Forms.Button button23;
		private System.Windows.Forms.Button button24;
		private System.Windows.Forms.Button button25;
		private System.Windows.Forms.Button button26;
		private System.Windows.Forms.Button button27;
		private System.Windows.Forms.Button button28;
		private System.Windows.Forms.Button button29;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
	}
}
