/*
 * Handles the form's buttons for a page-layout tool built on a C1PrintDocument: filter settings,
 * pasting into the rich text box, drawing text and images, deleting items, saving, loading and
 * printing. Each time an item is added to Body.Children, listRender gets a matching entry by
 * index, and the delete and clear handlers remove from both at the same index. Handlers that
 * change the page call Generate or Reflow, and most of them restore the preview scroll position
 * afterwards. Saving writes the document plus a .C1L list file and, when printer settings exist, a
 * .C1W file. The btnRenderLoad handler reads the same files back. Font, line and spacing settings
 * are packed into and parsed from strings with fields separated by "_".
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using C1.C1Preview;
using System.Reflection;
using System.Drawing.Imaging;
using GdiPlusLib;
using System.IO;
using System.Drawing.Printing;
using System.Printing;



namespace toScrapBook
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form {
		/// <summary>
		/// Copies twelve filter fields into filterDialog, and copies them back only when the dialog
		/// returns OK.
		/// </summary>
		private void btnBaseCond(object sender , EventArgs e)
		{
			filterDialog dlg = new filterDialog();
			dlg.r1 = r1;
			dlg.g1 = g1;
			dlg.b1 = b1;
			dlg.r2 = r2;
			dlg.g2 = g2;
			dlg.b2 = b2;
			dlg.th = th;
			dlg.ga = ga;
			dlg.a1 = a1;
			dlg.a2 = a2;
			dlg.filterbtnNum = filterbtnNum;
			dlg.grey = grey;
			
			// On Cancel the form's fields are left exactly as they were before the dialog opened.
			if (dlg.ShowDialog (this ) == DialogResult.OK) {
				r1 = dlg.r1;
				g1 = dlg.g1;
				b1 = dlg.b1;
				r2 = dlg.r2;
				g2 = dlg.g2;
				b2 = dlg.b2;
				th = dlg.th;
				ga = dlg.ga;
				a1 = dlg.a1;
				a2 = dlg.a2;
				filterbtnNum = dlg.filterbtnNum;
				grey = dlg.grey;
			}
			dlg.Dispose();

		}
		/// <summary>
		/// Tries clipboard formats in a fixed order: RTF, HTML, EnhancedMetafile, Dib, Dif, Bitmap,
		/// Text, UnicodeText. The first one the box can paste is used, so RTF wins over plain text
		/// when both are present.
		/// </summary>
		private void btnClipToRich(object sender , EventArgs e)
		{
			// 適切な形式を取得
			DataFormats.Format format = DataFormats.GetFormat(
				DataFormats.Rtf);
			// 貼り付け可能か？
			if (richTextBox1.CanPaste(format))
			{
				// 貼り付け
				richTextBox1.Paste(format);
			}
			else
			{
				// 適切な形式を取得
				format = DataFormats.GetFormat(
					DataFormats.Html);
				// 貼り付け可能か？
				if (richTextBox1.CanPaste(format))
				{
					// 貼り付け
					richTextBox1.Paste(format);
				}
				else
				{
					format = DataFormats.GetFormat(
						DataFormats.EnhancedMetafile);
					// 貼り付け可能か？
					if (richTextBox1.CanPaste(format))
					{
						// 貼り付け
						richTextBox1.Paste(format);
					}
					else
					{
						// 適切な形式を取得
						format = DataFormats.GetFormat(
							DataFormats.Dib);
						// 貼り付け可能か？
						if (richTextBox1.CanPaste(format))
					{
						// 貼り付け
						richTextBox1.Paste(format);
					}
					else
					{
						// 適切な形式を取得
						format = DataFormats.GetFormat(
							DataFormats.Dif);
						// 貼り付け可能か？
						if (richTextBox1.CanPaste(format))
						{
							// 貼り付け
							richTextBox1.Paste(format);
						}
						else
						{
							// 適切な形式を取得
							format = DataFormats.GetFormat(
								DataFormats.Bitmap);
							// 貼り付け可能か？
							if (richTextBox1.CanPaste(format))
							{
								// 貼り付け
								richTextBox1.Paste(format);
							}
							else
							{
								// 適切な形式を取得
								format = DataFormats.GetFormat(
									DataFormats.Text);
								// 貼り付け可能か？
								if (richTextBox1.CanPaste(format))
								{
									// 貼り付け
									richTextBox1.Paste(format);
								}
								else
								{
									// 適切な形式を取得
									format = DataFormats.GetFormat(
										DataFormats.UnicodeText);
									// 貼り付け可能か？
									if (richTextBox1.CanPaste(format))
									{
										// 貼り付け
										richTextBox1.Paste(format);
									}
										else
									{
										// Reached only when none of the eight formats can be
										// pasted.
										MessageBox.Show("この形式はクリップボードからペースト出来ません。");
									}
								}
							}
							
							
						
						}
					}
				}
			}
		}
		}
		/// <summary>
		/// Resets the rectangle inputs to the whole page: top-left at 0,0 and bottom-right at the
		/// page size in mm, read after setPrinterMax has run.
		/// </summary>
		private void btnMaxArea(object sender , EventArgs e) {
			setPrinterMax();
			numericUpDown1.Value = 0;
			numericUpDown2.Value = 0;
			numericUpDown3.Value = (decimal)tomm(c1PrintDocument1.PageLayout.PageSettings.Width).Value;
			numericUpDown4.Value = (decimal)tomm(c1PrintDocument1.PageLayout.PageSettings.Height).Value;
		}
		/// <summary>
		/// Draws the rich text box contents through RenText inside the Render rectangle, then
		/// regenerates the preview. Alignments 3 to 6 first rebuild the text for vertical layout.
		/// </summary>
		private void btnRenderText(object sender , EventArgs e) {
			c1PrintDocument1.PageLayout.Overlay = null;
			string tempString = "";
			// Shift-click only opens AlignDialog and updates the button label; it returns without
			// drawing anything.
			if ((ModifierKeys & Keys.Shift) == Keys.Shift)
				{
					AlignDialog dlg = new AlignDialog();
					dlg.C1align = C1alignment;
					dlg.C1angle = C1angle;
					if (dlg.ShowDialog (this ) == DialogResult.OK) {
						C1alignment = dlg.C1align;
						C1angle = dlg.C1angle;
					}
					dlg.Dispose();
					// For 0 to 4 the label shows the alignment and the angle; for 5 and 6 it shows
					// no angle; for any other value the label is left unchanged.
					switch (C1alignment) {
							case 0:
							button11.Text = "文字列描画\r左揃　" + Convert.ToString(C1angle);
							break;
							case 1:
							button11.Text = "文字列描画\r中揃　" + Convert.ToString(C1angle);
							break;
							case 2:
							button11.Text = "文字列描画\r右揃　" + Convert.ToString(C1angle);
							break;
							case 3:
							button11.Text = "文字列描画\r縦左　" + Convert.ToString(C1angle);
							break;
							case 4:
							button11.Text = "文字列描画\r縦右　" + Convert.ToString(C1angle);
							break;
							case 5:
							button11.Text = "文字列描画\r一行縦変換";
							break;
							case 6:
							button11.Text = "文字列描画\r一行縦下揃";
							break;
					}
					return;
				}
			else 
				{
					// Nothing is drawn when the box is empty.
					if (richTextBox1.Text == "") return;
			}
			DialogResult fResult;
			// Compares the requested rectangle with the allowed area RenderAX..RenderAX2,
			// RenderAY..RenderAY2. The user can agree to shrink it or cancel.
			if ((RenderX.Value < RenderAX.Value || RenderY.Value < RenderAY.Value || RenderX2.Value > RenderAX2.Value || RenderY2.Value > RenderAY2.Value)) {
						
						fResult = MessageBox.Show("指定された矩形がマージン外です。\r 矩形を縮小して続けますか？" , "範囲外" ,MessageBoxButtons.YesNo);
						if (fResult == DialogResult.No) {
							return;
						}
			}
			// Clamps each edge into the allowed area. Example: RenderX 5mm with RenderAX 10mm
			// becomes "10mm"; RenderX2 200mm with RenderAX2 190mm becomes "190mm".
			RenderX = Math.Max(RenderX.Value , RenderAX.Value) + "mm";
			RenderY = Math.Max(RenderY.Value , RenderAY.Value )  + "mm";
			RenderX2 = Math.Min(RenderX2.Value , RenderAX2.Value)  + "mm";
			RenderY2 = Math.Min(RenderY2.Value , RenderAY2.Value)  + "mm";
			// Width and height are recomputed from the clamped edges, so they always match the
			// rectangle that is drawn.
			RenderWidth = Math.Abs(RenderX2.Value - RenderX.Value)  + "mm";
			RenderHeight = Math.Abs(RenderY2.Value - RenderY.Value)  + "mm";
			// Alignments 3 to 6 go through a character grid: one row per text line and one column
			// per character position. Other alignments pass the text through unchanged.
			if ((C1alignment == 3 || C1alignment == 4 || C1alignment == 5 || C1alignment == 6)) {
			int maxLength = 0;
			int i = 0;
			int lineLength,j,rowCount;
			if (C1alignment != 5 || C1alignment != 6) {
				
				for (i = 0; i < richTextBox1.Lines.Length; i++) 
				{
				lineLength = richTextBox1.Lines[i].Length;
				maxLength = Math.Max(lineLength , maxLength);
				}
			
			rowCount = richTextBox1.Lines.Length;
				}
			else
				{
				rowCount = 1;
				maxLength = richTextBox1.Lines[0].Length;
				}
			// The grid is rowCount by maxLength, the length of the longest line.
			char[,] chars = new char[rowCount , maxLength];
			if (C1alignment != 5 || C1alignment != 6) {
				for (i = 0; i < richTextBox1.Lines.Length; i++) 
				{
				for (j = 0; j < maxLength; j++) {
					// Every cell is first set to a full-width space, so shorter lines are padded
					// out to maxLength.
					chars[i,j] = '　';
					}
				}
			} else {
				for (j = 0; j < maxLength; j++) {
					chars[0,j] = '　';
					}
			}
			if (C1alignment != 5 || C1alignment != 6) {
				for (i = 0; i < richTextBox1.Lines.Length; i++) 
				{
				for (j = 0; j < richTextBox1.Lines[i].Length; j++) {
					// Cell j takes character j of the hanToZen result for that line.
					chars[i,j] = Convert.ToChar(hanToZen(richTextBox1.Lines[i]).Substring(j , 1));
					}
				}
			}else {
				for (j = 0; j < richTextBox1.Lines[0].Length; j++) {
					chars[0,j] = Convert.ToChar(hanToZen(richTextBox1.Lines[0]).Substring(j , 1));
					}
			}
			if (C1alignment == 4) {
				for (int k = 0 ; k < maxLength ; k++) {
					for (int l = richTextBox1.Lines.Length-1 ; l > -1 ; l--) {
						if (l != 0) {
						tempString = tempString + chars[l,k];
						} else 
						{
							tempString = tempString + chars[l,k] + "\r" ;
						}
					}
				}
			C1alignmentflag = 0;
			RenText(tempString);
			} else if (C1alignment == 3) {
				for (int k = 0 ; k < maxLength ; k++) {
					for (int l = 0 ; l < richTextBox1.Lines.Length  ; l++) {
						if (l != richTextBox1.Lines.Length-1) {
						tempString = tempString + chars[l,k];
						} else 
						{
							tempString = tempString + chars[l,k] + "\r" ;
						}
					}
				}
			C1alignmentflag = 0;
			RenText(tempString);
			}else {
				// Alignments 5 and 6 use only the first line. ofRich1 places each character
				// followed by "\r", one per row. ofRich2 holds one cell per character with no
				// breaks.
				ofRich1 = new char[richTextBox1.Lines[0].Length * 2];
				ofRich2 = new char[richTextBox1.Lines[0].Length];
				for (int k = 0 ;  k < richTextBox1.Lines[0].Length ; k++) {
					
					ofRich1[2 * k] = chars[0,k];
					ofRich1[2 * k + 1] = '\r';
					// A character found in Zen1R is blanked in ofRich1. In ofRich2 it becomes the
					// Zen2R character at the same index, and every other position in ofRich2 is a
					// full-width space.
					for (int l = 0 ; l < Zen1R.Length ; l++) {
						if (chars[0,k] == Zen1R[l]) {
						ofRich1[2 * k] = '　';
						}
					}
					
				}
				for (int k = 0 ;  k < richTextBox1.Lines[0].Length ; k++) {
					
					ofRich2 [k] = '　';
					for (int l = 0 ; l < Zen1R.Length ; l++) {
						if (chars[0,k] == Zen1R[l]) {
						ofRich2[k] = Zen2R[l];
						}
					}
				}
				// Both strings are drawn, with C1alignmentflag set to 1 and then 2 for RenText.
				// The flag is reset to 0 afterwards so later calls are unaffected.
				C1alignmentflag = 1;
				RenText(new String(ofRich1));
				C1alignmentflag = 2;
				RenText(new String(ofRich2));
				C1alignmentflag = 0;
			}
			}else {
				C1alignmentflag = 0;
				RenText(richTextBox1.Text);
			}
				// Generate re-lays out the preview, so the scroll position is read first and
				// written back afterwards.
				System.Drawing.PointF currentPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				c1PrintDocument1.Generate();
				c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = currentPosition;
		}
		/// <summary>
		/// Loads an image file sized to the whole page. Holding Shift runs it through OutImage
		/// first. The user then places it either as the page watermark or as a body item.
		/// </summary>
		private void btnLoadImageFilter(object sender , EventArgs e) {
			bool fltNon = true;
			if ((ModifierKeys & Keys.Shift) != Keys.Shift)
				{
					fltNon = true;
			}
			else
				{
					fltNon = false;
				}
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.InitialDirectory = Gdip.GetAppPath();
			ofd.Filter = "Bitmap file (*.bmp)|*.bmp|TIFF file (*.tif)|*.tif|JPEG file (*.jpg)|*.jpg|PNG file (*.png)|*.png|GIF file (*.gif)|*.gif|All files (*.*)|*.*";
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;
			if (ofd.ShowDialog() != DialogResult.OK) {
				ofd.Dispose();
				return;
			}
			RenderImage BaseImage = new RenderImage();
			string fName = ofd.FileName;
			ofd.Dispose();
			// The cast assumes Image.FromFile returns a Bitmap for the chosen file.
			System.Drawing.Bitmap img = (System.Drawing.Bitmap)Image.FromFile(fName);
			if (fltNon)
				{
					// The loaded bitmap becomes the image of BaseImage, so it is not disposed
					// here. In the filtered branch only the source bitmap is disposed, after
					// OutImage has used it.
					BaseImage.Image = img;
					renderType ="画像全面　　　　";
				}
			else
				{
					renderType = "画像フィルタ全面";
					BaseImage.Image = OutImage(img);
					img.Dispose();
				
				}
			// The image always starts at 0,0 and covers the full page width and height.
			BaseImage.X = "0mm";
			BaseImage.Y = "0mm";
			BaseImage.Height = tomm(c1PrintDocument1.PageLayout.PageSettings.Height);
			BaseImage.Width = tomm(c1PrintDocument1.PageLayout.PageSettings.Width);
			
			BaseH = BaseImage.Height;
			BaseW = BaseImage.Width;
			RenderX = BaseImage.X;
			RenderY = BaseImage.Y;
			RenderHeight = BaseImage.Height;
			RenderWidth = BaseImage.Width;
			// The right and bottom edges are origin plus size in mm. Example: X 0mm with width
			// 210mm gives RenderX2 "210mm".
			RenderX2 = RenderX.Value + tomm((Unit)RenderWidth.Value).Value + "mm";
			RenderY2 = RenderY.Value + tomm((Unit)RenderHeight.Value).Value + "mm";
			numericUpDown1.Value = (decimal)RenderX.Value;
			numericUpDown2.Value = (decimal)BaseImage.Y.Value;
			numericUpDown3.Value = (decimal)(BaseImage.X.Value + BaseW.Value);
			numericUpDown4.Value = (decimal)(BaseImage.Y.Value + BaseH.Value);
			// Yes makes it the watermark, which is neither added to Body nor recorded in
			// listRender. No adds it to Body and records it with RenderNumAdd.
			DialogResult = MessageBox.Show("下絵ですか？","下絵？",MessageBoxButtons.YesNo);
				if (DialogResult == DialogResult.Yes) {
					c1PrintDocument1.PageLayout.Watermark = BaseImage;
				}else {
					c1PrintDocument1.Body.Children.Add(BaseImage);
					RenderNumAdd(renderType);
				}
				System.Drawing.PointF currentPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				c1PrintDocument1.Generate();
				c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = currentPosition;
		}
		/// <summary>
		/// Removes the items the user picks in FormList from both Body.Children and listRender,
		/// then reflows the document.
		/// </summary>
		private void btnDeleteRend(object sender , EventArgs e) 
		{
			if (c1PrintDocument1.Body.Children.Count == 0) 
			{
				MessageBox.Show("消去出来るデータが有りません。");
				return;
			}
			FormList frmList = new FormList();
			frmList.listRender = listRender;
			frmList.btn1name = "該当データ消去";
			if  (frmList.ShowDialog (this ) != DialogResult.Yes) {
				frmList.Dispose();
				return;
			}
			if (frmList.returnValue == -1) {
				frmList.Dispose();
				return;
			}
			// Walks returnList from its last entry. When the entries are ascending, each removal
			// happens above the remaining indices, so those indices stay valid in both lists.
			for (int i = frmList.returnList.Count-1; i > -1 ; i-- ) {
				c1PrintDocument1.Body.Children.RemoveAt(frmList.returnList[i]);
				listRender.RemoveAt(frmList.returnList[i]);
			}
			c1PrintDocument1.Reflow();
			frmList.Dispose();
		}
		
		/// <summary>
		/// Cuts the name at its last dot. For example, "C:\x\page.v2.C1D" with ".C1L" gives
		/// "C:\x\page.v2.C1L".
		/// </summary>
		private string companionName(string fileName, string extension)
		{
			string dir = Path.GetDirectoryName(fileName);
			string name = Path.GetFileName(fileName);
			int dot = name.LastIndexOf(".");
			// A name without a dot keeps its full name, so "page" with ".C1L" gives "page.C1L".
			if (dot >= 0) name = name.Substring(0 , dot);
			return Path.Combine(dir, name) + extension;
		}
		
		/// <summary>
		/// Saves the document to the chosen .C1D file. Beside it goes a .C1L file with one
		/// listRender entry per line and, when psr is set, a .C1W file holding the
		/// binary-serialized printer settings.
		/// </summary>
		private void btnRenderSave(object sender , EventArgs e) 
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.InitialDirectory = Gdip.GetAppPath();
			sfd.Filter =
				"C1D file (*.C1D) |*.C1D|All Files(*.*)|*.*";
			sfd.Title = "手順セーブ";
			sfd.FilterIndex = 1;
			sfd.RestoreDirectory = true;
			if(sfd.ShowDialog() == DialogResult.OK){
				c1PrintDocument1.Save(sfd.FileName);
				string tempFileName = sfd.FileName;
				string listFileName = companionName(tempFileName, ".C1L");
				// The .C1L file is overwritten rather than appended to, and is written in code
				// page 932. btnRenderLoad reads it back with the same encoding.
				StreamWriter sw = new StreamWriter(listFileName, false, System.Text.Encoding.GetEncoding(932));
				for (int i = 0 ; i <= listRender.Count - 1; i++) {
					sw.WriteLine(listRender[i]);
				}
				sw.Close();
				MessageBox.Show("セーブしました。");
				// The .C1W file is written after the success message. A SerializationException is
				// reported to the user, and the stream is closed in every case.
				if (psr != null)
				{
					FileStream afs = new FileStream(companionName(tempFileName, ".C1W"), FileMode.Create);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfmat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					try
					{
						bfmat.Serialize(afs,psr);
					}
					catch (System.Runtime.Serialization.SerializationException exc)
					{
						MessageBox.Show("エラーが発生しました(prtSetWO)　　" + exc.Message);
					}
					finally
					{
						afs.Close();
					}
				}
			}
		}
		
		private void btnClearAll(object sender , EventArgs e) 
		{
			if (c1PrintDocument1.Body.Children.Count == 0) 
			{
				MessageBox.Show("消去できるデータは有りません。");
				return;
			}
			DialogResult result = MessageBox.Show("データ全部消去しますか？", "データ消去",
				MessageBoxButtons.YesNo);
			if (result == DialogResult.No) return;
			int i = c1PrintDocument1.Body.Children.Count;
			for (int j = i-1 ; j >= 0; j--) {
				c1PrintDocument1.Body.Children.RemoveAt(j);
				listRender.RemoveAt(j);
			}
			
			c1PrintDocument1.Reflow();
		}
		private string UnitToRenderNum (Unit a) {
			return string.Format("{0:000.0}",a.Value) + "mm";
		}
		private string toLeftString(string s , int num) {
			string a;
			a = s.Substring(0 , num);
			return a;
		}
		
		/// <summary>
		/// Used by btnRenderLoad to limit which types BinaryFormatter may create while reading a
		/// .C1W file.
		/// </summary>
		private sealed class PrinterSettingsBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only types in the System.Drawing assembly and the System.Drawing.Printing
				// namespace resolve. Any other type in the .C1W stream throws
				// SerializationException, so no printer settings are loaded.
				if (assemblyName != null && typeName != null
					&& assemblyName.StartsWith("System.Drawing,", StringComparison.Ordinal)
					&& typeName.StartsWith("System.Drawing.Printing.", StringComparison.Ordinal))
				{
					// Joins type and assembly into an assembly-qualified name. The comma in
					// "System.Drawing," means an assembly whose name only begins with
					// System.Drawing does not match.
					return Type.GetType(typeName + ", " + assemblyName);
				}
				throw new System.Runtime.Serialization.SerializationException("読み込めない型です: " + typeName);
			}
		}
		
		/// <summary>
		/// Replaces the current document with a saved one. It rebuilds listRender from the .C1L
		/// file, restores psr from the .C1W file when that file exists, then applies the printer
		/// maximum and reflows.
		/// </summary>
		private void btnRenderLoad(object sender, EventArgs e) 
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.InitialDirectory = Gdip.GetAppPath();
			ofd.Filter =
				"C1D file (*.C1D) |*.C1D|All Files(*.*)|*.*";
			ofd.Title = "手順ロード";
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;
			if(ofd.ShowDialog() == DialogResult.OK)
			{
				// Body and listRender are cleared together so they start empty and stay aligned
				// before loading.
				c1PrintDocument1.Body.Children.Clear();
				listRender.Clear();
				c1PrintDocument1.Load(ofd.FileName);
				string tempFilename = ofd.FileName;
				string listFileName = companionName(tempFilename, ".C1L");
				// The .C1L file must exist; StreamReader throws if it is missing. Each line
				// becomes one listRender entry in the order it was saved.
				StreamReader sr = new StreamReader(listFileName, System.Text.Encoding.GetEncoding(932));
		
				while(sr.Peek() > -1)
				{
						listRender.Add(sr.ReadLine());
				}
				sr.Close();
				// The .C1W file is optional. Without it, psr keeps its current value.
				if (File.Exists(companionName(tempFilename, ".C1W")))
				{
					FileStream afs = new FileStream(companionName(tempFilename, ".C1W"), FileMode.Open );
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfmat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					bfmat.Binder = new PrinterSettingsBinder();
					// psr is set to null before reading, so a failed deserialization leaves no
					// printer settings at all.
					psr = null;
					try
						{
						psr = (PrinterSettings)bfmat.Deserialize (afs);
						}
					catch (System.Runtime.Serialization.SerializationException exc)
						{
						MessageBox.Show("エラーが発生しました(prtSet)　　" + exc.Message);
						}
					finally
						{
						 afs.Close();
						}
					}
				    // setPrinterMax runs whether or not printer settings were read.
				    setPrinterMax();
					MessageBox.Show("ロードしました。");
				c1PrintDocument1.Reflow();
				}
	
		}
		
		/// <summary>
		/// Makes every pixel either white or a grey matching its brightness, depending on a
		/// threshold. Returns false for pixel formats other than 24bpp, and 32bpp ARGB is converted
		/// first. Because bmp is passed by ref, the caller receives the converted bitmap.
		/// </summary>
		private bool SetWB(ref System.Drawing.Bitmap bmp, double ikichi) {
			// The threshold is a fraction of 255. Example: 0.5 gives 127.
			int th2 = (int)(ikichi * 255.0);
			if (bmp.PixelFormat == PixelFormat.Format32bppArgb)
				bmp = Gdip.F32to24(bmp);
			if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
				return false;
            int w = bmp.Width;    // 画像の幅
            int h = bmp.Height;   // 画像の高さ

            BmpProc24 bp = new BmpProc24(bmp);

	            // 画像の左上から順番に各ピクセルの色を取得していきます
	            for (int y = 0; y < h; y++)
	            {
	                int p;
	                for (int x = 0; x < w; x++)
	                {

	                    //ピクセルの色を取得
	                    p = bp.IndexR(x,y);
	                    // The bytes at p, p-1 and p-2 are weighted 0.299, 0.587 and 0.114, the
	                    // usual luminance weights for red, green and blue.
	                    byte b3 = (byte)(bp[p] * 0.299 + bp[p-1] * 0.587 + bp[p-2] * 0.114);

	                    // Brightness above the threshold turns the pixel white; anything else
	                    // becomes grey at its own brightness. Example with threshold 127: grey 200
	                    // becomes 255, while grey 100 stays 100.
	                    if (b3 > th2)
	                    {
	                    bp[p] = bp[p - 1] = bp[p - 2] = 255;
	                    }
	                    else
	                    {
	                    	bp[p] = bp[p - 1] = bp[p - 2] = b3;
	                    }
                }
            }

          		bp.Dispose();
            // ピクセル情報の取得終了
            return true;
	}
		/// <summary>
		/// Returns 255 when the value reaches 255 times th, and otherwise returns it unchanged.
		/// Example: th 0.8 gives a cutoff of 204, so 210 becomes 255 and 150 stays 150.
		/// </summary>
		private byte setIkichi(byte a) {
			byte b = 255;
			if (a  >= 255.0f * th) {
				b = 255;
			} else {
				b = a;
			}
			
			return b;
		}
		/// <summary>
		/// Opens the scanner form without blocking this form.
		/// </summary>
		private void buttonScanner_Click(object sender, System.EventArgs e)
		{
			scanner scannerForm = new scanner();
			scannerForm.Show();
		}


		/// <summary>
		/// Shift-click only picks printer settings and stores them in psr. A normal click prints,
		/// but only when the body has items, and it clears the overlay first.
		/// </summary>
		private void btnPrint(object sender, System.EventArgs e)
		{
			if ((ModifierKeys & Keys.Shift) == Keys.Shift)
				{
					printDialog1.PrinterSettings = psr;
					if (printDialog1.ShowDialog () != DialogResult.OK) return;
						
					psr = printDialog1.PrinterSettings;
			}
			else
				{
				if (c1PrintDocument1.Body.Children.Count == 0) return;
				c1PrintDocument1.PageLayout.Overlay = null;
				printDialog1.PrinterSettings = psr;
				if (printDialog1.ShowDialog () != DialogResult.OK) return;
				psr = printDialog1.PrinterSettings;
				OutputRange outputRange = new OutputRange(1);
				c1PrintDocument1.Print(psr , outputRange , true);
				}
		}
		private void text2_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("この欄は変更出来ません");
		}

		private void text1_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("この欄は変更出来ません");
		}
		/// <summary>
		/// Returns the typed answer, or "" on Cancel, so callers cannot tell Cancel apart from an
		/// empty answer.
		/// </summary>
		private string inputAnswer(String question ,String title, String def, ImeMode ime) 
			
		{
			string str;
			inputDialog dlg = new inputDialog();
			dlg.imm = ime;
			dlg.Text = title;
			dlg.labelstring = question;
			dlg.def = def;
			if (dlg.ShowDialog (this ) == DialogResult.OK) {
				str = dlg.answerstring;
			} else {
				str = "";
			}
			dlg.Dispose();
			return str;
		}
		/// <summary>
		/// Same as the overload above, but with the IME switched off.
		/// </summary>
		private string inputAnswer(String question ,String title, String def) 
			
		{
			string str;
			inputDialog dlg = new inputDialog();
			dlg.imm = ImeMode.Off;
			dlg.Text = title;
			dlg.labelstring = question;
			dlg.def = def;
			if (dlg.ShowDialog (this ) == DialogResult.OK) {
				str = dlg.answerstring;
			} else {
				str = "";
			}
			dlg.Dispose();
			return str;
		}

		/// <summary>
		/// Empties the text box and removes the overlay, then regenerates the preview at the same
		/// scroll position.
		/// </summary>
		private void btnRichBoxClear(object sender , EventArgs e) {
			richTextBox1.Clear();
			System.Drawing.PointF currentPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
			c1PrintDocument1.PageLayout.Overlay = null;
			c1PrintDocument1.Generate();
			c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = currentPosition;
		}

	
		/// <summary>
		/// Hides this form while formClip is shown modally, then places the clipboard image,
		/// filtered by OutImage, in the current Render rectangle.
		/// </summary>
		private void btnFromClipPart(object sender, System.EventArgs e)
		{
			this.Hide();
			formClip ifc = new formClip();
			ifc.ShowDialog();
			this.Show();
			// Nothing is placed unless the clipboard holds an image once formClip closes.
			if (!Clipboard.ContainsImage()) {
				MessageBox.Show("ClipBoard にイメージデータが存在しません。");
				return;
			}
			RenderImage BaseImage = new RenderImage();
			Bitmap ClipImage = (Bitmap)Clipboard.GetImage();
			BaseImage.Image = OutImage(ClipImage);
			// Unlike btnLoadImageFilter, the image takes the current Render rectangle rather than
			// the full page.
			BaseImage.X = RenderX;
			BaseImage.Y = RenderY;
			BaseImage.Height = RenderHeight;
			BaseImage.Width = RenderWidth;
			DialogResult = MessageBox.Show("下絵ですか？","下絵？",MessageBoxButtons.YesNo);
				if (DialogResult == DialogResult.Yes) {
					c1PrintDocument1.PageLayout.Watermark = BaseImage;
				}else {
					c1PrintDocument1.Body.Children.Add(BaseImage);
					renderType ="画像フィルタ全面";
					RenderNumAdd(renderType);
				}
				System.Drawing.PointF currentPosition = this.c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
				c1PrintDocument1.Generate();
				c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = currentPosition;
			ClipImage.Dispose();
			// The clipboard is cleared so the same image is not placed again by accident.
			Clipboard.Clear();
			}
		/// <summary>
		/// Finds the first listRender entry containing "Page" plus a two-digit number; for example,
		/// page 3 looks for "Page03". Returns 0 for page 0 and also when nothing matches.
		/// </summary>
		int pagePos(int pageNumber) {
			int a = 0;
			if (pageNumber == 0) 
			{
				a = 0;
				return a;
			}
			for (int i = 0 ; i < listRender.Count ; i++) 
			{
				if (listRender[i].Contains("Page" + string.Format("{0:00}",pageNumber))) {
					a = i;
					break;
				}
			}
			return a;
		}
		/// <summary>
		/// Example: p 1 gives -8, and p 3 gives -8 - 2272 = -2280.
		/// </summary>
		float previewPos(int p) {
			float a = -8 - 1136 * (p-1);
			return a;
		}
			
		/// <summary>
		/// Joins line spacing, character spacing and character width with "_". gridToChar reads
		/// them back in the same order.
		/// </summary>
		string charToGrid() {
			String rString = C1lineSpacing + "_" + (String)C1charSpacing + "_" + C1charWidth;
			return rString;
		}
			
		/// <summary>
		/// Builds width, "R,G,B", dash-style text and radius joined with "_", in the field order
		/// that gridToLine and gridLineToText3 read.
		/// </summary>
		string lineToGrid() {
			String rString = (String)C1lfWidth + "_" + Convert.ToString(C1lfColor.R) + ","
				+ Convert.ToString(C1lfColor.G) + "," + Convert.ToString(C1lfColor.B)
					+ "_" + mesOfDashStyle(C1lfDashStyle) + "_" + (String)C1Radius;
			return rString;
		}
		/// <summary>
		/// Parses a lineToGrid string into the M1 fields, not the C1 ones. No field may contain "_"
		/// or the split shifts the fields.
		/// </summary>
		void gridToLine(string grid) {
					string[] fields = grid.Split('_');
					M1lfWidth = fields[0];
					string[] rgb = fields[1].Split(',');
					M1lfColor = Color.FromArgb(Convert.ToInt32(rgb[0]) , Convert.ToInt32(rgb[1]) , Convert.ToInt32(rgb[2]));
					M1lfDashStyle = dashStylefromDash(fields[2]);
					M1Radius = fields[3];
			
		}
		/// <summary>
		/// Parses a charToGrid string into M1lineSpacing, M1charSpacing and M1charWidth.
		/// </summary>
		void gridToChar(string grid) {
					string[] fields = grid.Split('_');
					M1lineSpacing = Convert.ToInt32(fields[0]);
					M1charSpacing = (Unit)Convert.ToString(fields[1]);
					M1charWidth = Convert.ToInt32(fields[2]);
			
		}
		
		/// <summary>
		/// Turns a lineToGrid string into a labelled display line, and returns "" for empty input.
		/// </summary>
		string gridLineToText3(string grid) {
			if (grid == "") return "";
					string[] fields = grid.Split('_');
					string[] rgb = fields[1].Split(',');
					string dString ="線幅:" + fields[0] + " 線色:" + rgb[0] + "," + rgb[1] + "," + rgb[2] + 
						" 線種:" + fields[2] + " 角半径:" + fields[3];
					return dString;
		}
		// text<kankaku>_<charKankaku>_<charWidth>
		
		string gridCharToText3(string grid) {
			// Empty input gives "". Otherwise the fields are labelled in charToGrid order, with
			// "%" after line spacing and character width.
			if (grid == "") return "";
					string[] fields = grid.Split('_');
					string dString2 ="行間:" + fields[0] + "% 文字間:" + fields[1] + " 文字幅:" + fields[2] + "%" ;
					return dString2;
		}
		
		
		
		
		
		//text<FontName>_<size>_<color>_<bold>_<italic>_<under>_<strique>
		string fontToGrid() {
			// Each style flag is a two-letter tag or two spaces, so all seven fields are always
			// present. Example: "name_10.5_255,0,0_BL_  _UL_  ".
			string a;
			string strUnderL;
			string strItalic;
			string strS;
			string strB;
			if (C1fontBold) {
				strB = "BL";
			} else {
				strB = "  ";
			}
			if (C1fontItalic) {
				strItalic = "IT";
			} else {
				strItalic = "  ";
			}
			if (C1fontUnderline) {
				strUnderL = "UL";
			} else {
				strUnderL = "  ";
			}
			if (C1fontStrikeout) {
				strS = "SO";
			} else {
				strS = "  ";
			}
			a = C1fontName + "_" + C1fontSize + "_" + Convert.ToString(C1fontColor.R) + ","
				+ Convert.ToString(C1fontColor.G) + "," + Convert.ToString(C1fontColor.B)
				+ "_" + strB + "_" + strItalic + "_" + strUnderL + "_" + strS;
				return a;
		}
		
		
		/// <summary>
		/// Reads a fontToGrid string into the M1 font fields. The font name must not contain "_",
		/// or every later field shifts.
		/// </summary>
		void gridToFont(string grid) {
					string[] fields = grid.Split('_');
					M1fontName = fields[0];
					M1fontSize = Convert.ToSingle(fields[1]);
					string[] rgb = fields[2].Split(',');
					M1fontColor = Color.FromArgb(Convert.ToInt32(rgb[0]) , Convert.ToInt32(rgb[1]) , Convert.ToInt32(rgb[2]));
					// Any non-blank text in a flag field counts as true; the tag letters
					// themselves are not checked.
					if (fields[3].Trim() == "")  
					{
						M1fontBold = false;
						} 
					else 
					{
						M1fontBold = true;
					}
					if (fields[4].Trim() == "") 
					{
						M1fontItalic = false;
					} 
					else 
					{
						M1fontItalic = true;
					}
					if (fields[5].Trim() == "") 
					{
						M1fontUnderline = false;
					} 
					else 
					{
						M1fontUnderline = true;
					}
					if (fields[6].Trim() == "") 
					{
						M1fontStrikeout = false;
					} 
					else 
					{
						M1fontStrikeout = true;
					}
				
			
		}
	}
}
