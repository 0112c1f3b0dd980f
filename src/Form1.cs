/*
 * Builds the print document from the form. Two corners, typed into numericUpDown1 to 4 or picked
 * by Shift+clicks on the preview pane, become a millimetre rectangle, and the render methods place
 * text, evenly spaced characters, rich text, lines and rectangles inside it in the body of
 * c1PrintDocument1. SetRenderSize fills the shared RenderX, RenderY, RenderX2, RenderY2,
 * RenderWidth and RenderHeight fields that the render methods read, so it must run after the
 * corners change and before drawing. Each render method then calls RenderNumAdd, which adds a row
 * describing the item to listRender. The start X change handler turns millimetres back into
 * picture box pixels to redraw crosshairs, and OutImage applies gamma and a colour matrix to a
 * bitmap.
 */
using System;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Management;

using OpenCvSharp;


namespace toScrapBook
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Adds str as one text block in the current rectangle, styled from the C1 fields, and logs
		/// it. C1alignment picks the horizontal alignment. Cases 0 to 4 take the angle from
		/// C1angle. Cases 5 and 6 turn the text to 270 degrees when C1alignmentflag is 2 or 3 and
		/// keep it level otherwise. Any other value leaves the block's own angle. Case 3 lays out
		/// like case 0, and case 4 like case 2.
		/// </summary>
		private void RenText(string str)
		{
			C1.C1Preview.RenderText renText = new C1.C1Preview.RenderText();
			// With splitting set to Never, the block is kept whole rather than broken across a
			// page.
			renText.SplitVertBehavior=C1.C1Preview.SplitBehaviorEnum.Never;
			switch(C1alignment){
				case 0: //左揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					renText.Style.TextAngle=C1angle;
					break;
				case 1: //中央揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Center;
					renText.Style.TextAngle=C1angle;
					break;
				case 2: //右揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Right;
					renText.Style.TextAngle=C1angle;
					break;
				case 3: //均等割付
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					renText.Style.TextAngle=C1angle;
					break;
				case 4: //均等割付
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Right;
					renText.Style.TextAngle=C1angle;
					break;
				case 5: //均等割付
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
						if(C1alignmentflag==2 || C1alignmentflag==3 ){
							renText.Style.TextAngle=270;
						}
						else{
							renText.Style.TextAngle=0;
						}
					break;
				case 6: //中央揃え（上下中央）
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
						if(C1alignmentflag==2 || C1alignmentflag==3 ){
							renText.Style.TextAngle=270;
						}
						else{
							renText.Style.TextAngle=0;
						}
					break;
				default:
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					break;
			}
			renText.Style.FontName=C1fontName;
			renText.Style.FontSize=C1fontSize;
			renText.Style.TextColor=C1fontColor;
			renText.Style.FontBold=C1fontBold;
			renText.Style.FontItalic=C1fontItalic;
			renText.Style.FontStrikeout=C1fontStrikeout;
			renText.Style.FontUnderline=C1fontUnderline;
			renText.Style.CharSpacing=C1charSpacing;
			renText.Style.CharWidth=(float)C1charWidth;
			renText.Style.LineSpacing=(float)C1lineSpacing;
			renText.Style.WordWrap=false;
			// Word wrap is on only when C1Japanese is false.
			if(!(C1Japanese)){
				renText.Style.WordWrap=true;
			}
			renText.X=RenderX;

			// For alignment 6, each character counts as one line, size in points × 25.4/72 mm ×
			// C1lineSpacing/100 tall. Flags 2 and 3 end that run at the rectangle bottom, and
			// other flags subtract only half of it. Example: 10 pt, spacing 100 and 5 characters
			// give 3.528 mm each, 17.64 mm in all, so Y becomes Y + height − 17.64 mm, or − 8.82
			// mm for other flags.
			if(C1alignment!=6){
				renText.Y=RenderY;
			}
			else{ //上下中央揃え
				if(C1alignmentflag==2 || C1alignmentflag==3){
					renText.Y=System.Convert.ToString(RenderY.Value+RenderHeight.Value-C1fontSize*25.4*C1lineSpacing/7200*str.Length)+"mm";
				}
				else{
					renText.Y=System.Convert.ToString(RenderY.Value+RenderHeight.Value-C1fontSize*25.4*C1lineSpacing/7200*str.Length/2)+"mm";
				}
			}

			renText.Width=RenderWidth;
			renText.Height=RenderHeight;
			renText.Style.JustifyLastLine=false;
			renText.Text=str;
			c1PrintDocument1.Body.Children.Add(renText);
			// The list label depends only on C1alignmentflag, not on C1alignment: 1, 2 or 3, or
			// anything else.
			if(C1alignmentflag==1){renderType="文字縦１列　　　";
			}else if(C1alignmentflag==2 || C1alignmentflag==3){renderType="文字縦２列　　　";
			}else{renderType="文字列　　　　　";}
			RenderNumAdd(renderType);
			// Flag 2 moves the start X box left by one font height, size × 25.4/72 mm, so 12 pt
			// gives 4.233 mm. Setting the box fires numericUpDown1_ValueChanged, which clamps
			// below zero to 0. Outside linked editing it also redraws the cross and calls
			// SetRenderSize, so the next block uses the shifted rectangle.
			if(C1alignmentflag==2){ //下に行替えを追加
				double fontHeight=C1fontSize*25.4/72;
				numericUpDown1.Value=(decimal)((double)numericUpDown1.Value-fontHeight);
			}
		}

		/// <summary>
		/// Works like RenText, but type replaces C1alignment and the M1 fields replace the C1
		/// style. C1alignmentflag still picks the rotation, the vertical placement for type 6 and
		/// the list label. Types 3 and 4 fall to the default, left and level. Word wrap stays off
		/// and the start X is not moved.
		/// </summary>
		private void RenTextMacro(string str,int type)
		{
			C1.C1Preview.RenderText renText = new C1.C1Preview.RenderText();
			renText.SplitVertBehavior=C1.C1Preview.SplitBehaviorEnum.Never;
			switch(type){
				case 0: //左揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					renText.Style.TextAngle=0;
					break;
				case 1: //中央揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Center;
					renText.Style.TextAngle=0;
					break;
				case 2: //右揃え
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Right;
					renText.Style.TextAngle=0;
					break;
				case 5: //均等割付
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					if(C1alignmentflag==2 || C1alignmentflag==3 ){
						renText.Style.TextAngle=270;
					}
					else{
						renText.Style.TextAngle=0;
					}
					break;
				case 6: //中央揃え（上下中央）
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					if(C1alignmentflag==2 || C1alignmentflag==3 ){
						renText.Style.TextAngle=270;
					}
					else{
						renText.Style.TextAngle=0;
					}
					break;
				default:
					renText.Style.TextAlignHorz=C1.C1Preview.AlignHorzEnum.Left;
					renText.Style.TextAngle=0;
					break;
			}
			renText.Style.FontName=M1fontName;
			renText.Style.FontSize=M1fontSize;
			renText.Style.TextColor=M1fontColor;
			renText.Style.FontBold=M1fontBold;
			renText.Style.FontItalic=M1fontItalic;
			renText.Style.FontStrikeout=M1fontStrikeout;
			renText.Style.FontUnderline=M1fontUnderline;
			renText.Style.CharSpacing=M1charSpacing;
			renText.Style.CharWidth=(float)M1charWidth;
			renText.Style.LineSpacing=(float)M1lineSpacing;
			renText.Style.WordWrap=false;
			renText.X=RenderX;
			if(type!=6){
				renText.Y=RenderY;
			}
			else{ //上下中央揃え
				// Uses the same run height formula as RenText, but with the M1 font size and line
				// spacing.
				if(C1alignmentflag==2 || C1alignmentflag==3){
					renText.Y=System.Convert.ToString(RenderY.Value+RenderHeight.Value-M1fontSize*25.4*M1lineSpacing/7200*str.Length)+"mm";
				}
				else{
					renText.Y=System.Convert.ToString(RenderY.Value+RenderHeight.Value-M1fontSize*25.4*M1lineSpacing/7200*str.Length/2)+"mm";
				}
			}
			renText.Width=RenderWidth;
			renText.Height=RenderHeight;
			renText.Style.JustifyLastLine=false;
			renText.Text=str;
			c1PrintDocument1.Body.Children.Add(renText);
			if(C1alignmentflag==1){renderType="文字縦１列　　　";
			}else if(C1alignmentflag==2 || C1alignmentflag==3){renderType="文字縦２列　　　";
			}else{renderType="文字列　　　　　";}
			RenderNumAdd(renderType);
		}

		/// <summary>
		/// Adds one row to listRender: the label, the four corners as formatted by UnitToRenderNum,
		/// and a preview. For the three text labels, the preview is the first line of richTextBox1
		/// cut by to11String, or execStr when execFlag is set. Any other label repeats itself as
		/// the preview. Reading richTextBox1.Lines[0] needs the box to hold at least one line.
		/// </summary>
		private void RenderNumAdd(string b){ //リストの番号と種類等を追加
			string str;
			if(!execFlag){
				switch(b){
					case "文字列　　　　　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					case "リッチテキスト　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					case "均等文字列　　　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					default:
						str=b;
						break;
				}
			}
			else{
				switch(b){
					case "文字列　　　　　":
						str=execStr.Substring(0,Math.Min(execStr.Length,11));
						str=to11String(execStr);
						break;
					case "リッチテキスト　":
						str=to11String(execStr);
						break;
					case "均等文字列　　　":
						str=to11String(execStr);
						break;
					default:
						str=b;
						break;
				}
			}
			listRender.Add(b+" ｜ "+UnitToRenderNum(RenderX)+" ｜ "+UnitToRenderNum(RenderY)+" ｜ "+UnitToRenderNum(RenderX2)+" ｜ "+UnitToRenderNum(RenderY2)+" ｜ "+str);
		}

		//string の11文字に変換
		private string to11String(string text){
			// Keeps at most 11 characters from the start of text. The limit is the length after CR
			// and LF are trimmed from both ends, so "abc\r\n" gives "abc" and a 20-character line
			// gives its first 11. Any exception, such as null text, returns the fixed fallback
			// label.
			try{
				return text.Substring(0,Math.Min(text.Trim("\n\r".ToCharArray()).Length,11));
			}
			catch{
				return "イメージデータ";
			}
		}

		//文字列の途中への挿入
		private void RenderNumAdd(int i,string b){
			// Builds the same row as RenderNumAdd(string) but inserts it at index i, and labels
			// other than the three text kinds get an empty preview.
			string str;
			if(!execFlag){
				switch(b){
					case "文字列　　　　　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					case "リッチテキスト　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					case "均等文字列　　　":
						str=to11String(richTextBox1.Lines[0]);
						break;
					default:
						str="";
						break;
				}
			}
			else{
				switch(b){
					case "文字列　　　　　":
						str=to11String(execStr);
						break;
					case "リッチテキスト　":
						str=to11String(execStr);
						break;
					case "均等文字列　　　":
						str=to11String(execStr);
						break;
					default:
						str="";
						break;
				}
			}
			listRender.Insert(i,b+" ｜ "+UnitToRenderNum(RenderX)+" ｜ "+UnitToRenderNum(RenderY)+" ｜ "+UnitToRenderNum(RenderX2)+" ｜ "+UnitToRenderNum(RenderY2)+" ｜ "+str);
		}

		/// <summary>
		/// Places the whole RTF of richTextBox1, formatting included, in the current rectangle. The
		/// overload below takes its RTF from the caller, and both log under the rich text label.
		/// </summary>
		private void RenRichText()
		{
			C1.C1Preview.RenderRichText renRtext = new C1.C1Preview.RenderRichText();
			renRtext.SplitVertBehavior=C1.C1Preview.SplitBehaviorEnum.Never;
			renRtext.Rtf = richTextBox1.Rtf;
			renRtext.X=RenderX;
			renRtext.Y=RenderY;
			renRtext.Width=RenderWidth;
			renRtext.Height=RenderHeight;
			c1PrintDocument1.Body.Children.Add(renRtext);
			renderType="リッチテキスト　";
			RenderNumAdd(renderType);
		}

		private void RenRichText(string rtf)
		{
			C1.C1Preview.RenderRichText renRtext = new C1.C1Preview.RenderRichText();
			renRtext.SplitVertBehavior=C1.C1Preview.SplitBehaviorEnum.Never;
			renRtext.Rtf = rtf;
			renRtext.X=RenderX;
			renRtext.Y=RenderY;
			renRtext.Width=RenderWidth;
			renRtext.Height=RenderHeight;
			c1PrintDocument1.Body.Children.Add(renRtext);
			renderType="リッチテキスト　";
			RenderNumAdd(renderType);
		}

		private void RenLine()
		{
			// The line style comes from the C1lf width, colour and dash fields, which RenRectangle
			// shares.
			C1.C1Preview.LineDef lineDef = new C1.C1Preview.LineDef(C1lfWidth, C1lfColor, C1lfDashStyle);
			// SetRenderSize orders the corners, so a line picked from bottom left to top right (or
			// the other way) runs from the bottom left corner of the rectangle.
			bool rising=(numericUpDown1.Value<numericUpDown3.Value)!=(numericUpDown2.Value<numericUpDown4.Value);
			C1.C1Preview.RenderLine renLine = new C1.C1Preview.RenderLine(RenderX, rising?RenderY2:RenderY,RenderX2, rising?RenderY:RenderY2, lineDef);
			c1PrintDocument1.Body.Children.Add(renLine);
			renderType="直線　　　　　　";
			RenderNumAdd(renderType);
		}

		private void RenRectangle()
		{
			C1.C1Preview.LineDef lineDef = new C1.C1Preview.LineDef(C1lfWidth, C1lfColor, C1lfDashStyle);
			// A radius equal to 0 mm gives a plain rectangle. Any other radius gives a rounded
			// one, using that radius for both ellipse width and height. Both kinds have a
			// transparent fill, so only the outline prints.
			if(C1Radius==(C1.C1Preview.Unit)"0mm"){
				C1.C1Preview.RenderRectangle renRect = new C1.C1Preview.RenderRectangle();
				renRect.X=RenderX;
				renRect.Y=RenderY;
				renRect.Width=RenderWidth;
				renRect.Height=RenderHeight;
				renRect.Style.ShapeLine = lineDef;
				renRect.Style.ShapeFillColor = Color.Transparent;
				c1PrintDocument1.Body.Children.Add(renRect);
				renderType="矩形　　　　　　";
				RenderNumAdd(renderType);
			}
			else{ //角丸四角形
				C1.C1Preview.RenderRoundRectangle renRoundRect= new C1.C1Preview.RenderRoundRectangle();
				renRoundRect.X=RenderX;
				renRoundRect.Y=RenderY;
				renRoundRect.Width=RenderWidth;
				renRoundRect.Height=RenderHeight;
				renRoundRect.Style.ShapeLine = lineDef;
				renRoundRect.Style.ShapeFillColor = Color.Transparent;
				renRoundRect.RoundRectangle.EllipseHeight=C1Radius;
				renRoundRect.RoundRectangle.EllipseWidth=C1Radius;
				c1PrintDocument1.Body.Children.Add(renRoundRect);
				renderType="角丸矩形　　　　";
				RenderNumAdd(renderType);
			}
		}

		/// <summary>
		/// Spreads the first C1numEvenText characters of str across the rectangle, one text block
		/// per equal cell, and adds one list row per character. cellWidth equals the X step used
		/// below, because SetRenderSize makes the width exactly X2 − X.
		/// </summary>
		private void RenEvenText(string str)
		{
			int j;
			double cellWidthMm=System.Convert.ToDouble(RenderWidth.Value)/C1numEvenText;
			C1.C1Preview.Unit cellWidth= System.Convert.ToString(cellWidthMm)+"mm";

			for(j = 0;j < C1numEvenText;j++){
		
				C1.C1Preview.RenderText renText = new C1.C1Preview.RenderText();
				renText.Text=str.Substring(j,1);
				renText.Style.FontName=C1fontName;
				renText.Style.FontSize=C1fontSize;
				renText.Style.TextColor=C1fontColor;
				renText.Style.FontBold=C1fontBold;
				renText.Style.FontItalic=C1fontItalic;
				renText.Style.FontUnderline=C1fontUnderline;
				renText.Style.CharSpacing=C1charSpacing;
				renText.Style.CharWidth=(float)C1charWidth;
				renText.Style.LineSpacing=(float)C1lineSpacing;
				renText.Style.WordWrap=false;
				// Each character cell starts at X + (X2 - X) * j / n. For example, X 10, X2 70 and
				// n 4 give 10, 25, 40 and 55 mm, each 15 mm wide. SetRenderSize keeps X2 right of X.
				// str must hold at least n characters, or Substring throws.
				renText.X=System.Convert.ToString(RenderX.Value+(RenderX2.Value-RenderX.Value)*j/C1numEvenText)+"mm";
				renText.Y=RenderY;
				renText.Width=cellWidth;
				renText.Height=RenderHeight;
				c1PrintDocument1.Body.Children.Add(renText);
				renderType="均等文字列　　　";
				RenderNumAdd(renderType);
			}
		}

		/// <summary>
		/// Works like RenEvenText, but takes the count and style from the M1 fields; the cell
		/// arithmetic is the same.
		/// </summary>
		private void RenEvenTextMacro(string str)
		{
			int j;
			double cellWidthMm=System.Convert.ToDouble(RenderWidth.Value)/M1numEvenText;
			C1.C1Preview.Unit cellWidth= System.Convert.ToString(cellWidthMm)+"mm";

			for(j = 0;j < M1numEvenText;j++){
		
				C1.C1Preview.RenderText renText = new C1.C1Preview.RenderText();
				renText.Text=str.Substring(j,1);
				renText.Style.FontName=M1fontName;
				renText.Style.FontSize=M1fontSize;
				renText.Style.TextColor=M1fontColor;
				renText.Style.FontBold=M1fontBold;
				renText.Style.FontItalic=M1fontItalic;
				renText.Style.FontUnderline=M1fontUnderline;
				renText.Style.CharSpacing=M1charSpacing;
				renText.Style.CharWidth=(float)M1charWidth;
				renText.Style.LineSpacing=(float)M1lineSpacing;
				renText.X=System.Convert.ToString(RenderX.Value+(RenderX2.Value-RenderX.Value)*j/M1numEvenText)+"mm";
				renText.Y=RenderY;
				renText.Width=cellWidth;
				renText.Height=RenderHeight;
				c1PrintDocument1.Body.Children.Add(renText);
				renderType="均等文字列　　　";
				RenderNumAdd(renderType);
			}
		}

		private void SetRenderSize(){ //座標値と描画サイズの設定
			// Example: boxes 1 to 4 at 50, 20, 10 and 80 give X 10, Y 20, X2 50 and Y2 80 mm, with
			// width 40 and height 60. The render methods read these fields, so they match the
			// boxes only as of the last call.
			RenderX=System.Math.Min(numericUpDown1.Value,numericUpDown3.Value)+"mm";
			RenderY=System.Math.Min(numericUpDown2.Value,numericUpDown4.Value)+"mm";
			RenderX2=System.Math.Max(numericUpDown1.Value,numericUpDown3.Value)+"mm";
			RenderY2=System.Math.Max(numericUpDown2.Value,numericUpDown4.Value)+"mm";
			// The corners may be picked in either order: X and Y are the top left corner, X2 and
			// Y2 the bottom right one.
			RenderWidth=System.Math.Abs(numericUpDown3.Value-numericUpDown1.Value)+"mm";
			RenderHeight=System.Math.Abs(numericUpDown4.Value-numericUpDown2.Value)+"mm";
		}

		/// <summary>
		/// The components container is disposed only on explicit disposal; the base form is
		/// disposed after it in every case.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void PreviewPane_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e){
			// Plain wheel scrolling is left alone; only Shift+wheel zooms. Turning forward, by a
			// notch or less, zooms out, and turning back zooms in.
			if((ModifierKeys & Keys.Shift)!=Keys.Shift){return;}
			if(e.Delta>0){
				c1PrintPreviewControl1.PreviewPane.DoZoomOut();
			}else{
				c1PrintPreviewControl1.PreviewPane.DoZoomIn();
			}
		}
		/// <summary>
		/// Shift+left click sets the start corner in boxes 1 and 2, and Shift+right click sets the
		/// end corner in boxes 3 and 4. The pane's document point, in pixels, becomes millimetres
		/// as value × 25.4 / DPI, so 378 at 96 DPI gives 100.01 mm. Setting the boxes fires their
		/// ValueChanged handlers.
		/// </summary>
		private void PreviewPane_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e){
			if((ModifierKeys & Keys.Shift)!=Keys.Shift){return;}
			int page;
			switch(e.Button){
				case MouseButtons.Left:
					c1PrintPreviewControl1.PreviewPane.ClientToDocument(new Point(e.X,e.Y),out page,out pointFStart);
					numericUpDown1.Value=(decimal)(pointFStart.X*25.4f/(float)c1PrintPreviewControl1.PreviewPane.DpiX);
					numericUpDown2.Value=(decimal)(pointFStart.Y*25.4f/(float)c1PrintPreviewControl1.PreviewPane.DpiY);
					break;
				case MouseButtons.Right:
					c1PrintPreviewControl1.PreviewPane.ClientToDocument(new Point(e.X,e.Y),out page,out pointFEnd);
					numericUpDown3.Value=(decimal)(pointFEnd.X*25.4f/(float)c1PrintPreviewControl1.PreviewPane.DpiX);
					numericUpDown4.Value=(decimal)(pointFEnd.Y*25.4f/(float)c1PrintPreviewControl1.PreviewPane.DpiY);
					break;
			}
			// Generate rebuilds the preview. The scroll position is saved before it and put back
			// after, so the view stays on the same spot. Any Shift click, the middle button
			// included, regenerates.
			PointF viewOffset = c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = viewOffset;
		}

		/// <summary>
		/// Redraws the crosshairs through grOnPic after clearing to the picture box's back colour.
		/// A horizontal and a vertical line go through pointStart with penCrossL and through
		/// pointEnd with penCrossR. Nothing happens while ExcelMacro is set.
		/// </summary>
		private void DrawCrossOnPicture(){
			if(ExcelMacro){return;}
			grOnPic.Clear(pictureBox1.BackColor);
			grOnPic.DrawLine(penCrossL,0,pointStart.Y,pictureBox1.Width,pointStart.Y);
			grOnPic.DrawLine(penCrossL,pointStart.X,0,pointStart.X,pictureBox1.Height);
			grOnPic.DrawLine(penCrossR,0,pointEnd.Y,pictureBox1.Width,pointEnd.Y);
			grOnPic.DrawLine(penCrossR,pointEnd.X,0,pointEnd.X,pictureBox1.Height);
			// The picture box is refreshed only when a caller has set crossFlag, and the flag is
			// reset afterwards. A refresh failure is shown in a message box.
			if(crossFlag){
				try{
					pictureBox1.Refresh();
				}catch(Exception ex){
					System.Windows.Forms.MessageBox.Show(ex.ToString());
				}
				crossFlag=false;
			}
		}
		/// <summary>
		/// Maps the start X box in mm to the crosshair. mm × DPI / 25.4 gives the document point,
		/// which is converted to pane client, then screen, then picture box client coordinates,
		/// plus picOffX.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e){
			Point pointPicture;
			// In linked editing the end X box follows, keeping the width from the last
			// SetRenderSize; X 10 and width 40 put box 3 at 50. This branch neither sets
			// crossFlag, redraws the cross nor calls SetRenderSize.
			if(groupNumEdit){ //リンク編集状態
				numericUpDown3.Value=numericUpDown1.Value+System.Convert.ToDecimal(RenderWidth.Value);
				// Negative values are clamped to 0, and setting Value re-enters this handler with
				// the clamped value.
				if(numericUpDown1.Value<0){
					numericUpDown1.Value = 0;
				}
				pointFStart.X = (float)numericUpDown1.Value*(float)c1PrintPreviewControl1.PreviewPane.DpiX/25.4f;
				pointPicture=c1PrintPreviewControl1.PreviewPane.DocumentToClient(0,pointFStart);
				pointScreen=PointToScreen(pointPicture);
				pointClient=pictureBox1.PointToClient(pointScreen);
				pointStart.X=pointClient.X+picOffX;
			}
			else{ //単数編集状態
				if(numericUpDown1.Value<0){
					numericUpDown1.Value = 0;
				}
				pointFStart.X = (float)numericUpDown1.Value*(float)c1PrintPreviewControl1.PreviewPane.DpiX/25.4f;
				pointPicture=c1PrintPreviewControl1.PreviewPane.DocumentToClient(0,pointFStart);
				pointScreen=PointToScreen(pointPicture);
				pointClient=pictureBox1.PointToClient(pointScreen);
				pointStart.X=pointClient.X+picOffX;
				crossFlag=true;
				DrawCrossOnPicture();
				SetRenderSize();
			}
		}
		/// <summary>
		/// Each corner box calls setPrinterMax on focus, then selects its whole text so typing
		/// replaces the value. Box 5 only selects.
		/// </summary>
		private void numericUpDown1_GotFocus(object sender, System.EventArgs e){
			setPrinterMax();
			numericUpDown1.Select(0,numericUpDown1.Text.Length);
		}
		/// <summary>
		/// Shift+click toggles linked editing. The start X and Y boxes turn aquamarine when it is
		/// on and white when it is off.
		/// </summary>
		private void numericUpDown1_Click(object sender, System.EventArgs e){
			if((ModifierKeys & Keys.Shift) == Keys.Shift){
				if(!groupNumEdit){
					groupNumEdit=true;
					numericUpDown1.BackColor=Color.Aquamarine;
					numericUpDown2.BackColor=Color.Aquamarine;
				}
				else{
					groupNumEdit=false;
					numericUpDown1.BackColor=Color.White;
					numericUpDown2.BackColor=Color.White;
				}			
			}
		}
		private void numericUpDown2_GotFocus(object sender, System.EventArgs e){
			setPrinterMax();
			numericUpDown2.Select(0,numericUpDown2.Text.Length);
		}
		private void numericUpDown3_GotFocus(object sender, System.EventArgs e){
			setPrinterMax();
			numericUpDown3.Select(0,numericUpDown3.Text.Length);
		}
		private void numericUpDown4_GotFocus(object sender, System.EventArgs e){
			setPrinterMax();
			numericUpDown4.Select(0,numericUpDown4.Text.Length);
		}
		private void numericUpDown5_GotFocus(object sender, System.EventArgs e){
			numericUpDown5.Select(0,numericUpDown5.Text.Length);
		}
		/// <summary>
		/// Returns a new bitmap of the same size, with the source drawn through a gamma setting and
		/// a 5×5 colour matrix. With grey false, the entries of the top three rows that feed other
		/// colour channels are zero, so each colour channel comes from its own input plus the
		/// bottom row. With grey true, those rows also carry into the other two colour channels.
		/// The wait cursor shows meanwhile. The caller owns the result, and sourceImage is left
		/// undisposed.
		/// </summary>
		private Bitmap OutImage(Bitmap sourceImage)
		{
			float greyR,greyG,greyB;
			if(grey){
				greyR=r1;
				greyG=g1;
				greyB=b1;
			}
			else{
				greyR=0F;
				greyG=0F;
				greyB=0F;
			}
			float[][] ptsArray ={ //	コントラスト変換式
									new float[]{r1, 	greyR,		greyR,		   a1,0},
									new float[]{greyG,  g1,		greyG,		   a1,0},
									new float[]{greyB,  greyB,	   b1,            a1,0},
									new float[]{ 0,		0,		    0,             1,0},
									new float[]{ r2,	g2,			b2,            a2,1}};
			Cursor.Current = Cursors.WaitCursor;

			ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix(ptsArray);
			ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
			// Gamma and matrix both target bitmaps, so both take effect in the DrawImage below.
			imgAttributes.SetGamma(ga,System.Drawing.Imaging.ColorAdjustType.Bitmap);
			imgAttributes.SetColorMatrix(clrMatrix,System.Drawing.Imaging.ColorMatrixFlag.Default,System.Drawing.Imaging.ColorAdjustType.Bitmap);

			int width = sourceImage.Width;
			int height = sourceImage.Height;
			//コントラスト変換画像
			Bitmap filteredImage = new Bitmap(width,height);
			Graphics g = Graphics.FromImage(filteredImage);
			g.DrawImage(sourceImage,new Rectangle(0,0,width,height),0,0,width,height,System.Drawing.GraphicsUnit.Pixel,imgAttributes);
			g.Dispose();
			imgAttributes.Dispose();

			if(th<1 && th>0){
				IplImage image_rgb;
				image_rgb = Cv.CreateImage(Cv.Size(filteredImage.Width,filteredImage.Height), BitDepth.U8, 3);
				BitmapConverter.ToIplImage(filteredImage,image_rgb);
				Cv.ReleaseImage(image_rgb);
			}
			Cursor.Current = Cursors.Default;
			return filteredImage;
		}
	}
}
