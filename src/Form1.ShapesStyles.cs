/*
 * Event handlers for the main form that let the user place shapes, rich text and images on a
 * C1PrintDocument page and set the font and line style used for them. Numeric boxes hold the
 * selection rectangle in millimetres. Their handlers convert each edge to preview pixels, then
 * through screen coordinates into pictureBox1 client coordinates, so DrawCrossOnPicture can mark
 * the selection over the preview. Shape handlers append a render object to Body.Children and call
 * RenderNumAdd; the erase handlers remove Body.Children and listRender entries at the same index.
 * Each shape handler then calls Generate and keeps the preview's scroll position. Font and line
 * settings live in form fields, are edited through FontDialog, penDialog and jikanDialog, are
 * summarised by fontDetailShow, and can be saved to or loaded from six numbered ini sections.
 */
using System;
using System.Collections.Generic;
using C1.C1Preview;
using C1.Win.C1Preview;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Handles a change of the selection's top edge in millimetres. When groupNumEdit is set,
		/// the bottom edge in numericUpDown4 is moved to top plus RenderHeight, so the rectangle
		/// keeps its height: a top of 30 with a 50 mm height sets the bottom to 80. That branch
		/// only updates pointStart.Y and returns. The cross redraw and SetRenderSize are left to
		/// numericUpDown4's handler, which runs when its value actually changes.
		/// </summary>
		private void numericUpDown2_ValueChanged(object sender, System.EventArgs e)
		{
			if(groupNumEdit)
			{
				this.numericUpDown4.Value = this.numericUpDown2.Value + System.Convert.ToDecimal(RenderHeight.Value);

				// Negative values are pulled back to 0. Assigning Value raises this handler again,
				// which then runs with the clamped value.
				if(this.numericUpDown2.Value < 0)
				{
					this.numericUpDown2.Value = 0;
				}
				// Millimetres become preview pixels by dividing by 25.4 mm per inch and
				// multiplying by the pane's DPI, so 10 mm at 96 DPI gives about 37.8.
				this.pointFStart.Y = (float)this.numericUpDown2.Value * this.c1PrintPreviewControl1.PreviewPane.DpiY / 25.4F;
				// DocumentToClient maps the point for page index 0. The result goes through the
				// form's PointToScreen and then into pictureBox1's client space, and picOffY is
				// added to give the Y at which the cross is drawn.
				System.Drawing.Point pointDc = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFStart);
				this.pointScreen = this.PointToScreen(pointDc);
				this.pointClient = this.pictureBox1.PointToClient(pointScreen);
				this.pointStart.Y = pointClient.Y + picOffY;

				return;
			}
			// Without grouped editing only the top edge moves, so the height changes. crossFlag is
			// set and the cross redrawn, then SetRenderSize is called.
			if(this.numericUpDown2.Value < 0)
			{
				this.numericUpDown2.Value = 0;
			}
			this.pointFStart.Y = (float)this.numericUpDown2.Value * this.c1PrintPreviewControl1.PreviewPane.DpiY / 25.4F;
			System.Drawing.Point pointD = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFStart);
			this.pointScreen = this.PointToScreen(pointD);
			this.pointClient = this.pictureBox1.PointToClient(pointScreen);
			this.pointStart.Y = pointClient.Y + picOffY;

			crossFlag = true;
			DrawCrossOnPicture();

			SetRenderSize();
		}

		/// <summary>
		/// Right edge: the same millimetre-to-pixel chain as the top edge, but on the X axis with
		/// DpiX and picOffX, updating pointEnd.X.
		/// </summary>
		private void numericUpDown3_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numericUpDown3.Value < 0)
			{
				this.numericUpDown3.Value = 0;
			}
			this.pointFEnd.X = (float)this.numericUpDown3.Value * this.c1PrintPreviewControl1.PreviewPane.DpiX / 25.4F;
			System.Drawing.Point pointDc = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFEnd);
			this.pointScreen = this.PointToScreen(pointDc);
			this.pointClient = this.pictureBox1.PointToClient(pointScreen);
			this.pointEnd.X = pointClient.X + picOffX;

			crossFlag = true;
			DrawCrossOnPicture();

			SetRenderSize();
		}

		/// <summary>
		/// Bottom edge. This handler is also reached when grouped editing of the top edge moves
		/// numericUpDown4, so in that case it is where the cross gets redrawn.
		/// </summary>
		private void numericUpDown4_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numericUpDown4.Value < 0)
			{
				this.numericUpDown4.Value = 0;
			}
			this.pointFEnd.Y = (float)this.numericUpDown4.Value * this.c1PrintPreviewControl1.PreviewPane.DpiY / 25.4F;
			System.Drawing.Point pointDc = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFEnd);
			this.pointScreen = this.PointToScreen(pointDc);
			this.pointClient = this.pictureBox1.PointToClient(pointScreen);
			this.pointEnd.Y = pointClient.Y + picOffY;

			crossFlag = true;
			DrawCrossOnPicture();

			SetRenderSize();
		}

		private void numericUpDown5_ValueChanged(object sender, System.EventArgs e)
		{
			// The decimal value is narrowed to float and applied as the rich text box's zoom.
			this.richTextBox1.ZoomFactor = (float)(numericUpDown5.Value);
		}

		/// <summary>
		/// Keeps the cross aligned with the page when the preview is zoomed or scrolled. All four
		/// edges are recomputed from their millimetre boxes, because their pixel positions change
		/// while the millimetre values do not.
		/// </summary>
		private void c1PrintPreviewControl1_PreviewPane_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The pixel chain below needs pictureBox1, so nothing is done while it is null.
			if(this.pictureBox1 == null)
			{
				return;
			}
			// Any other property change leaves the pixel positions as they were.
			if(e.PropertyName == "ZoomFactor" || e.PropertyName == "PreviewScrollPosition")
			{
				this.pointFStart.X = (float)this.numericUpDown1.Value * this.c1PrintPreviewControl1.PreviewPane.DpiX / 25.4F;
				this.pointFStart.Y = (float)this.numericUpDown2.Value * this.c1PrintPreviewControl1.PreviewPane.DpiY / 25.4F;
				this.pointFEnd.X = (float)this.numericUpDown3.Value * this.c1PrintPreviewControl1.PreviewPane.DpiX / 25.4F;
				this.pointFEnd.Y = (float)this.numericUpDown4.Value * this.c1PrintPreviewControl1.PreviewPane.DpiY / 25.4F;

				// The start and end corners go through the same page-0, screen and pictureBox1
				// conversion and share the picOffX and picOffY offsets.
				System.Drawing.Point pointDc = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFStart);
				this.pointScreen = this.PointToScreen(pointDc);
				this.pointClient = this.pictureBox1.PointToClient(pointScreen);
				this.pointStart.X = pointClient.X + picOffX;
				this.pointStart.Y = pointClient.Y + picOffY;

				pointDc = this.c1PrintPreviewControl1.PreviewPane.DocumentToClient(0, this.pointFEnd);
				this.pointScreen = this.PointToScreen(pointDc);
				this.pointClient = this.pictureBox1.PointToClient(pointScreen);
				this.pointEnd.X = pointClient.X + picOffX;
				this.pointEnd.Y = pointClient.Y + picOffY;

				// crossFlag is not set here, so the redraw uses whatever value the edit handlers
				// left.
				DrawCrossOnPicture();
			}

		}

		/// <summary>
		/// Asks for confirmation, saves the print settings, clears the page overlay and watermark,
		/// disposes wb and closes the form. Cancel returns before any of this.
		/// </summary>
		private void btnQuit(object sender, System.EventArgs e)
		{
			// 終了
			DialogResult prgQuitResult = MessageBox.Show("プログラムを終了します。", "終了", MessageBoxButtons.OKCancel);

            if (prgQuitResult != DialogResult.OK)
            {
                return;
            }

            if (psr != null)
            {
                // Copies is set to 1 before saving, so the stored settings always hold a copy
                // count of 1.
                psr.Copies = 1;

                // FileMode.Create replaces any existing prtSet.dat in the application folder, so
                // the file holds only the latest settings.
                System.IO.FileStream fsPrt = new System.IO.FileStream(GdiPlusLib.Gdip.GetAppPath() + "\\prtSet.dat", System.IO.FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binPrt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                try
                {

                    binPrt.Serialize(fsPrt, psr);
                }
                catch (System.Runtime.Serialization.SerializationException se)
                {
                    // Only SerializationException is reported here. The finally block closes the
                    // stream whether or not serialization succeeded.
                    MessageBox.Show(@"エラーが発生しました(prtSetWO)　　" + se.Message);
                }
                finally
                {
                    fsPrt.Close();
                }
            }

			// The overlay and watermark are detached from the page layout before the form closes.
			c1PrintDocument1.PageLayout.Overlay = null;
			c1PrintDocument1.PageLayout.Watermark = null;

			if(wb != null)
				wb.Dispose();

			this.Close();
		}

		/// <summary>
		/// RenRectangle adds the shape, and Generate then rebuilds the pages so the shape shows in
		/// the preview.
		/// </summary>
		private void btnRectangle(object sender, System.EventArgs e)
		{
			// 矩形

			RenRectangle();

			// スクロール位置を記憶、再描画時に元に戻す
			System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
		}

		private void btnWhiteRectangle(object sender, System.EventArgs e)
		{	
			// 白塗り枠線無矩形　Format BkC
			if((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
			{
				// shiftキーが押されてない場合
				// Without Shift the outline is white as well, so the rectangle covers what lies
				// beneath with no visible border. With Shift, outline and fill both use the
				// current line colour.
				LineDef C1ldWhite = new LineDef("0.1mm", System.Drawing.Color.White);
				
				// The white fill is set both as ShapeFillBrush and as ShapeFillColor. The shape
				// takes the current render rectangle's position and size.
				C1.C1Preview.RenderRectangle shape = new C1.C1Preview.RenderRectangle();
				shape.X = RenderX;
				shape.Y = RenderY;
				shape.Width = RenderWidth;
				shape.Height = RenderHeight;
				shape.Style.ShapeLine = C1ldWhite;
				SolidBrush brush = new SolidBrush(System.Drawing.Color.White);
				shape.Style.ShapeFillBrush = brush;
				shape.Style.ShapeFillColor = System.Drawing.Color.White;
				c1PrintDocument1.Body.Children.Add(shape);
				// The label passed to RenderNumAdd is what tells the white and the coloured
				// variants apart in the render list.
				renderType = "塗潰白色矩形　　";
				RenderNumAdd(renderType);
			}
			else
			{
				// shiftキーが押された場合
				LineDef C1ldColor = new LineDef("0.1mm", this.C1lfColor);
				
				// Same rectangle, but the outline, brush and fill colour all come from C1lfColor,
				// with a 0.1 mm outline.
				C1.C1Preview.RenderRectangle shape = new C1.C1Preview.RenderRectangle();
				shape.X = RenderX;
				shape.Y = RenderY;
				shape.Width = RenderWidth;
				shape.Height = RenderHeight;
				shape.Style.ShapeLine = C1ldColor;
				SolidBrush brush = new SolidBrush(this.C1lfColor);
				shape.Style.ShapeFillBrush = brush;
				shape.Style.ShapeFillColor = this.C1lfColor;
				c1PrintDocument1.Body.Children.Add(shape);
				renderType = "塗潰指定色矩形　";
				RenderNumAdd(renderType);
			}

			// スクロール位置を記憶、再描画時に元に戻す
			System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
		}

		/// <summary>
		/// Lets the user choose the text font. Yes limits the dialog to fixed-pitch fonts, No shows
		/// all fonts, and Cancel stops before the dialog opens.
		/// </summary>
		private void btnFont(object sender, System.EventArgs e)
		{

			DialogResult fixOnly = MessageBox.Show("均等幅フォントだけ表示しますか？", "フォント選択", MessageBoxButtons.YesNoCancel);
			switch(fixOnly)
			{
				case DialogResult.Cancel:
					return;
                case DialogResult.Yes:
					this.fontDialog1.FixedPitchOnly = true;
					break;
				case DialogResult.No:
					this.fontDialog1.FixedPitchOnly = false;
					break;
			}
			this.fontDialog1.ShowColor = true;
			this.fontDialog1.AllowVerticalFonts = true;
			this.fontDialog1.ShowApply = false;
			this.fontDialog1.ShowEffects = true;
			this.fontDialog1.AllowSimulations = true;
			// The dialog starts from the stored name and size in Regular style, so bold, italic,
			// underline and strikeout are not preselected.
			System.Drawing.Font fnt = new System.Drawing.Font ( this.C1fontName, this.C1fontSize, FontStyle.Regular ); 
			this.fontDialog1.Font = fnt;

			// Any result other than Cancel is accepted. All seven font fields are copied back, the
			// summary is redrawn and the document style is updated.
			if(this.fontDialog1.ShowDialog() != DialogResult.Cancel)
			{
				this.C1fontName = this.fontDialog1.Font.Name;
				this.C1fontSize = this.fontDialog1.Font.Size;
				this.C1fontStrikeout = this.fontDialog1.Font.Strikeout;
				this.C1fontUnderline = this.fontDialog1.Font.Underline;
				this.C1fontBold = this.fontDialog1.Font.Bold;
				this.C1fontItalic = this.fontDialog1.Font.Italic;
				this.C1fontColor = this.fontDialog1.Color;

				fontDetailShow();

				SetDocFont();
				// GDI character set 128 is Shift JIS. Such a font switches C1Japanese on and turns
				// the editor's IME on; any other character set switches both off.
				if(this.fontDialog1.Font.GdiCharSet == 128)
				{
					this.C1Japanese = true;
					this.richTextBox1.ImeMode = ImeMode.On;
				}
				else
				{
					this.C1Japanese = false;
					this.richTextBox1.ImeMode = ImeMode.Off;
				}
			}
		}

		/// <summary>
		/// Copies the stored font fields onto the document-level Style. It reads only the fields,
		/// so they must be set first, as btnFont does.
		/// </summary>
		private void SetDocFont()
		{
			this.c1PrintDocument1.Style.FontBold = C1fontBold;
			this.c1PrintDocument1.Style.FontName = C1fontName;
			this.c1PrintDocument1.Style.FontSize = C1fontSize;
			this.c1PrintDocument1.Style.FontStrikeout = C1fontStrikeout;
			this.c1PrintDocument1.Style.FontUnderline = C1fontUnderline;
			this.c1PrintDocument1.Style.FontItalic = C1fontItalic;
			this.c1PrintDocument1.Style.TextColor = C1fontColor;
		}

		/// <summary>
		/// Maps the five standard dash styles to their Japanese labels. Custom or any other value
		/// gives an empty string.
		/// </summary>
		private string mesOfDashStyle(DashStyle ds)
		{
			switch(ds)
			{
				case DashStyle.Solid:
					return "実線";
				case DashStyle.Dot:
					return "点線";
				case DashStyle.Dash:
					return "破線";
				case DashStyle.DashDot:
					return "一点鎖線";
				case DashStyle.DashDotDot:
					return "二点鎖線";
    		}
			return "";
		}

		/// <summary>
		/// Refreshes the two summary boxes and the line sample from the current font and line
		/// fields. It is called after any dialog changes those fields.
		/// </summary>
		private void fontDetailShow()
		{

			this.textBox2.ForeColor = this.C1fontColor;
			string sBold;
			string sItalic;
			string sUnderL;
			string sOut;
			if(this.C1fontBold)
			{
				sBold =" Bold ";
			}
			else
			{
				sBold ="";
			}
			if(this.C1fontItalic)
			{
				sItalic = " Italic ";
			}
			else
			{
				sItalic = "";
			}
			if(this.C1fontUnderline)
			{
				sUnderL = " UnderL ";
			}
			else
			{
				sUnderL = "";
			}
			if(this.C1fontStrikeout)
			{
				sOut=" SOut ";
			}
			else
			{
				sOut="";
			}

			// The flag words each carry surrounding spaces, are joined in the order Bold, UnderL,
			// Italic, SOut, and are then trimmed. Bold with Italic gives "Bold  Italic", with two
			// spaces between the words.
			this.textBox2.Text = "フォント：" + this.C1fontName + " " + (sBold + sUnderL + sItalic + sOut).Trim();
			this.textBox2.Text += "\r\n";
			// The second line shows the size in points, the line spacing percent, the character
			// spacing as stored (with its unit text) and the character width percent.
			this.textBox2.Text += "　　" + this.C1fontSize + " Pt  ";
			this.textBox2.Text += "行間 " + this.C1lineSpacing + "% ";
			this.textBox2.Text += "字間 " + this.C1charSpacing;
			this.textBox2.Text += "　字幅　" + this.C1charWidth + "%";
			this.textBox2.Text += "\r\n";

			this.textBox1.ForeColor = this.C1lfColor;
			this.textBox1.Text = "ライン　：幅 " + (string)this.C1lfWidth + "  線種：" + mesOfDashStyle(C1lfDashStyle);
			this.textBox1.Text += " 矩形角半径 " + (string)this.C1Radius;

			// gr3 is cleared to pictureBox3's background colour before the sample is drawn: an
			// 84-pixel line at y = 3 in the current colour, width and dash style.
			gr3.Clear(this.pictureBox3.BackColor);

			// pen3 is created anew and disposed on every call, and Refresh then shows the new
			// drawing.
			pen3 = new Pen(this.C1lfColor);
			pen3.Width =  (float)this.C1lfWidth.Value;
			pen3.DashStyle = this.C1lfDashStyle;
			gr3.DrawLine(pen3, 0, 3, 84, 3);
			pen3.Dispose();
			pictureBox3.Refresh();
		}


		/// <summary>
		/// Deletes the most recent body object after a Yes answer. An empty body only shows a
		/// message.
		/// </summary>
		private void btnEraseLastRender(object sender, System.EventArgs e)
		{
			if(c1PrintDocument1.Body.Children.Count == 0)
			{
				MessageBox.Show("消去できるデータは有りません。");
				return;
			}
			DialogResult eraseRes = MessageBox.Show("最終データをデータ消去しますか？", "データ消去", MessageBoxButtons.YesNo);
			if(eraseRes == DialogResult.No)
				return;

			// The last index is removed from Body.Children and listRender together, which keeps
			// the two lists aligned entry for entry.
			int toDestroy = c1PrintDocument1.Body.Children.Count - 1;
			c1PrintDocument1.Body.Children.RemoveAt(toDestroy);
			this.listRender.RemoveAt(toDestroy);

			// スクロール位置を記憶、再描画時に元に戻す
			System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
		}

		/// <summary>
		/// Removes entries endnum down to midnum + 1 from both lists; midnum 3 and endnum 5 remove
		/// 5, then 4. Going from the top index down keeps the lower indices valid as items
		/// disappear, and the entry at midnum stays. Reflow lays out the document again afterwards.
		/// </summary>
		private void eraseLastRenders(int midnum, int endnum)
		{
			for (int i = endnum; i > midnum ;i--)
			{
				c1PrintDocument1.Body.Children.RemoveAt(i);
				this.listRender.RemoveAt(i);
			}
			c1PrintDocument1.Reflow();
		}

		
		/// <summary>
		/// Places the rich text from richTextBox1. With Shift held it only previews: the text is
		/// shown as the page overlay with an AliceBlue background, and nothing is added to the
		/// body. Without Shift the text is added as a body object through RenRichText.
		/// </summary>
		private void btnRenderRichText(object sender, System.EventArgs e)
		{
		
			if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				// 仮選択
				if(this.richTextBox1.Text.Trim() == "")
				{
					this.c1PrintDocument1.PageLayout.Overlay = null;
					return;
				}
				// The rectangle is clamped to the RenderA bounds by taking the larger start and
				// the smaller end. X 5 with RenderAX 10 gives 10, and X2 200 with RenderAX2 190
				// gives 190, so the width is 180. The values are rebuilt as Units with "mm"
				// appended, so they are read as millimetres.
				RenderX = (C1.C1Preview.Unit)(Math.Max(RenderX.Value, RenderAX.Value) + "mm");
				RenderY = (C1.C1Preview.Unit)(Math.Max(RenderY.Value, RenderAY.Value) + "mm");
				RenderX2 = (C1.C1Preview.Unit)(Math.Min(RenderX2.Value, RenderAX2.Value) + "mm");
				RenderY2 = (C1.C1Preview.Unit)(Math.Min(RenderY2.Value, RenderAY2.Value) + "mm");

				// Width and height come from the clamped corners. Math.Abs keeps them positive
				// even when an end lies before its start.
				RenderWidth = (C1.C1Preview.Unit)(Math.Abs(RenderX2.Value - RenderX.Value) + "mm");
				RenderHeight = (C1.C1Preview.Unit)(Math.Abs(RenderY2.Value - RenderY.Value) + "mm");

				C1.C1Preview.RenderRichText  shape = new C1.C1Preview.RenderRichText ();
				// Never keeps the text block from being split across pages.
				shape.SplitVertBehavior = SplitBehaviorEnum.Never;
				shape.Rtf	= this.richTextBox1.Rtf;
				shape.X		= RenderX;
				shape.Y		= RenderY;
				shape.Width	 = RenderWidth;
				shape.Height = RenderHeight;
				// 仮選択
				shape.Style.BackColor = System.Drawing.Color.AliceBlue;
				this.c1PrintDocument1.PageLayout.Overlay = shape;

				// スクロール位置を記憶、再描画時に元に戻す
				System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				c1PrintDocument1.Generate();
				c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
			}
			else
			{
				this.c1PrintDocument1.PageLayout.Overlay = null;
				// A rectangle reaching past any bound needs confirmation before it is shrunk. No
				// cancels the placement, after the preview overlay has already been cleared.
				if(	RenderX.Value < RenderAX.Value || RenderY.Value < RenderAY.Value ||
					RenderX2.Value > RenderAX2.Value || RenderY2.Value > RenderAY2.Value)
				{
					DialogResult RenderXYres = MessageBox.Show("指定された矩形がマージン外です。\r 矩形を縮小して続けますか？", "範囲外", MessageBoxButtons.YesNo);
					if(RenderXYres == DialogResult.No)
						return;
				}

				RenderX = (C1.C1Preview.Unit)(Math.Max(RenderX.Value, RenderAX.Value) + "mm");
				RenderY = (C1.C1Preview.Unit)(Math.Max(RenderY.Value, RenderAY.Value) + "mm");
				RenderX2 = (C1.C1Preview.Unit)(Math.Min(RenderX2.Value, RenderAX2.Value) + "mm");
				RenderY2 = (C1.C1Preview.Unit)(Math.Min(RenderY2.Value, RenderAY2.Value) + "mm");

				RenderWidth = (C1.C1Preview.Unit)(Math.Abs(RenderX2.Value - RenderX.Value) + "mm");
				RenderHeight = (C1.C1Preview.Unit)(Math.Abs(RenderY2.Value - RenderY.Value) + "mm");

				RenRichText();

				// スクロール位置を記憶、再描画時に元に戻す
				System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				c1PrintDocument1.Generate();
				c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
			}
		}
	
		private void btnRenderLine(object sender, System.EventArgs e)
		{
			// RenLine adds the line. The generate-and-restore steps that follow match the other
			// shape handlers.
			RenLine();
			// スクロール位置を記憶、再描画時に元に戻す
			System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;
		}

		/// <summary>
		/// Edits width, colour, dash style and corner radius in penDialog. The values are copied
		/// back only on OK, and the dialog is disposed either way.
		/// </summary>
		private void btnLineStyle(object sender, System.EventArgs e)
		{
			penDialog pdlg = new penDialog();

			pdlg.C1lfWidth		= this.C1lfWidth;
			pdlg.C1lfColor		= this.C1lfColor;
			pdlg.C1lfDashStyle = this.C1lfDashStyle;
			pdlg.C1Radius		= this.C1Radius;	

			if(pdlg.ShowDialog(this) == DialogResult.OK)
			{
				this.C1lfWidth		= pdlg.C1lfWidth;
				this.C1lfColor		= pdlg.C1lfColor;
				this.C1lfDashStyle	= pdlg.C1lfDashStyle;
				this.C1Radius		= pdlg.C1Radius;
				fontDetailShow();
			}
			pdlg.Dispose();
		}

		/// <summary>
		/// Character spacing is passed to jikanDialog as a number and stored back as text with an
		/// "mm" suffix, so 0.5 becomes "0.5mm". Width and line spacing are copied as they are.
		/// </summary>
		private void btnCharSpace(object sender, System.EventArgs e)
		{
			jikanDialog jdlg = new jikanDialog();

			jdlg.charSpacing = (float)this.C1charSpacing.Value;
			jdlg.charWidth = this.C1charWidth;
			jdlg.lineSpacing = this.C1lineSpacing;	

			if(jdlg.ShowDialog(this) == DialogResult.OK)
			{
				this.C1charSpacing = System.Convert.ToString(jdlg.charSpacing) + "mm";
				this.C1charWidth = jdlg.charWidth;
				this.C1lineSpacing = jdlg.lineSpacing;
				fontDetailShow();
			}
			jdlg.Dispose();
		}


		/// <summary>
		/// Shows the six stored font and line sets (ini sections fonts0 to fonts5) in FormList.
		/// With Shift held, the chosen slot index and a typed name go to saveFontsSet. Without
		/// Shift, the chosen slot goes to loadFontsSet.
		/// </summary>
		private void btnInitial(object sender, EventArgs e)
		{
			// シフトキー+呼出→設定を書き込む　普通キー呼出→設定を呼び出す

			if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{

				List<string> listFontSet = new List<string>(); 
                for (int i = 0;i < 6; i++)
                {
                    string strBold;
                    string strItalic;
                    string strOut;
                    string strUnderL;

                    // Each flag is read as text and converted with Convert.ToBoolean, which
                    // accepts True or False in any case and throws FormatException on any other
                    // text.
                    if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i),"fontBold")))
                    {
                        strBold = " Bold ";
                    }
                    else
                    {
                        strBold = "" ;
                    }
                    if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontItalic")))
                    {
                        strItalic = " Italic ";
                    }
                    else
                    {
                        strItalic = "" ;
                    }
                    if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontStrikeout")))
                    {
                        strOut = " SOut ";
                    }
                    else
                    {
                        strOut = "";
                    }
                    if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontUnderline")))
                    {
                        strUnderL = " UnderL ";
                    }
                    else
                    {
                        strUnderL = "";
                    }
                    // One list entry is built per slot from the raw ini text. It shows the number
                    // and name, then font, size and colour, then the spacing values, then line
                    // width, colour, dash style and corner radius.
                    listFontSet.Add(
                        "設定番号 " + 
                        System.Convert.ToString(i) + "  " + 
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "Name") + 
                        "\r\n　　フォント：" +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontName") + strBold +
                        strItalic +
                        strOut +
                        strUnderL +
                        "\r\n　　" +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontSize") +
                        " Pt  色 R,G,B(" +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontColor") +
                        ")  行間 " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "lineSpacing") +
                        " %  字間 " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "charSpacing") +
                        "  字幅 " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "charWidth") +
                        " %\r\n　　ライン　：幅 " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfWidth") +
                        "  色 R,G,B(" +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfCColor") +
                        ")  線種  " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "DashStyle") +
                        "  矩形角半径 " +
                        inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfRadius")
                        );
                }

                FormList frmList = new FormList();
                frmList.listRender = listFontSet;
                frmList.Text = "フォント/ライン設定リスト";
                frmList.btn1name = "セット登録";
                // Only a Yes result continues, and a returnValue of -1 means no slot was picked.
                if (frmList.ShowDialog(this) != DialogResult.Yes)
                {
                    frmList.Dispose();
                    return;
                }
                int ret = frmList.returnValue;
                if (ret == -1)
                {
                    frmList.Dispose();
                    return;
                }

                string setWord = this.inputAnswer("設定ワードは？", "フォント/ライン設定登録", "日本語環境");

                // saveFontsSet receives the chosen slot index and the text returned by
                // inputAnswer.
                saveFontsSet(ret, setWord);

                frmList.Dispose();
				return;
			}

			// データを読み込む
            List<string> listFontSet1 = new List<string>();
            // The load path builds the same six summaries as the save path.
            for (int i = 0; i < 6; i++)
            {
                string strBold;
                string strItalic;
                string strOut;
                string strUnderL;

                if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontBold")))
                {
                    strBold = " Bold ";
                }
                else
                {
                    strBold = "";
                }
                if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontItalic")))
                {
                    strItalic = " Italic ";
                }
                else
                {
                    strItalic = "";
                }
                if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontStrikeout")))
                {
                    strOut = " SOut ";
                }
                else
                {
                    strOut = "";
                }
                if (System.Convert.ToBoolean(inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontUnderline")))
                {
                    strUnderL = " UnderL ";
                }
                else
                {
                    strUnderL = "";
                }
                listFontSet1.Add(
                    "設定番号 " +
                    System.Convert.ToString(i) + "  " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "Name") +
                    "\r\n　　フォント：" +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontName") + strBold +
                    strItalic +
                    strOut +
                    strUnderL +
                    "\r\n　　" +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontSize") +
                    " Pt  色 R,G,B(" +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "fontColor") +
                    ")  行間 " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "lineSpacing") +
                    " %  字間 " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "charSpacing") +
                    "  字幅 " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "charWidth") +
                    " %\r\n　　ライン　：幅 " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfWidth") +
                    "  色 R,G,B(" +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfCColor") +
                    ")  線種  " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "DashStyle") +
                    "  矩形角半径 " +
                    inif.IniReadValue("fonts" + System.Convert.ToString(i), "lfRadius")
                    );
            }

            FormList frmList1 = new FormList();
            frmList1.listRender = listFontSet1;
            frmList1.Text = "フォント/ライン設定リスト";
            frmList1.btn1name = "呼び出し";
            if (frmList1.ShowDialog(this) != DialogResult.Yes)
            {
                frmList1.Dispose();
                return;
            }
            // The dialog is disposed before loadFontsSet applies the chosen slot.
            int ret1 = frmList1.returnValue;
            frmList1.Dispose();
            loadFontsSet(ret1);
		}

        /// <summary>
        /// Places an image file over the render rectangle. Without Shift the bitmap is used as
        /// loaded. With Shift it is passed through OutImage and the original bitmap is disposed.
        /// </summary>
        private void btnLoadImagePart(object sender, System.EventArgs e)
        {
            // 画像　　Format Image
            Boolean fltNon = true;
            if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                // shiftキーが押されてない場合
                fltNon = true;
            }
            else
            {
                // shiftキーが押された場合
                fltNon = false;
            }

            // ファイルを開く 
            
			OpenFileDialog imageCDlg			= new OpenFileDialog();
			imageCDlg.InitialDirectory			= GdiPlusLib.Gdip.GetAppPath();
			imageCDlg.Filter					= "Bitmap file (*.bmp)|*.bmp|TIFF file (*.tif)|*.tif|JPEG file (*.jpg)|*.jpg|PNG file (*.png)|*.png|GIF file (*.gif)|*.gif|All files (*.*)|*.*";
			// FilterIndex 1 makes the Bitmap filter the one selected when the dialog opens.
			imageCDlg.FilterIndex				= 1;
			imageCDlg.RestoreDirectory			= true;

			if(imageCDlg.ShowDialog() != DialogResult.OK)
				return;

			// イメージを追加
			C1.C1Preview.RenderImage shape	= new C1.C1Preview.RenderImage();
			string filename					= imageCDlg.FileName;
			// Image.FromFile keeps the file open for the image's lifetime. The cast to Bitmap
			// requires the decoded image to be a Bitmap.
			Bitmap bitmap					= (Bitmap)Image.FromFile(filename);

            if (fltNon)
            {
                shape.Image						= bitmap;
                renderType						= "画像範囲　　　　"; 
            }
            else
            {
                renderType						= "画像フィルタ範囲"; 
                shape.Image						= OutImage(bitmap);
                bitmap.Dispose();
            }

			shape.X							= RenderX;
			shape.Y							= RenderY;
			shape.Height					= RenderHeight;
			shape.Width						= RenderWidth;

			// Yes makes the image the page watermark, replacing any earlier one, and it is not
			// added to the body or the render list. No appends it as a body object with a
			// RenderNumAdd entry.
			DialogResult = MessageBox.Show("下絵ですか？", "下絵？", MessageBoxButtons.YesNo);

			if(DialogResult == DialogResult.Yes)
			{
				c1PrintDocument1.PageLayout.Watermark = shape;
			}
			else
			{
				c1PrintDocument1.Body.Children.Add(shape);
				RenderNumAdd(renderType);
			}


			// スクロール位置を記憶、再描画時に元に戻す
			System.Drawing.PointF prevPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = prevPosition;

		}
	}
}
