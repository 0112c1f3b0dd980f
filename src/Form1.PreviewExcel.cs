/*
 * Lays text, XPS images and Excel content onto a C1PrintDocument preview and keeps the four
 * position spinners in step with it. Text from richTextBox1 becomes a RenderText built by
 * renTextPre and set as the page Overlay, while an imported XPS image becomes either the Watermark
 * or a child of the document body. btnPreview and btnFromXPS then call Generate and put back the
 * earlier preview scroll position. The shared Render* units hold the text rectangle in
 * millimetres, tomm turns page sizes into that unit, and setPrinterMax bounds the spinners by the
 * page. Excel is read through COM by getRangeObj, and through the C1Excel workbook wb by
 * cellString, cellStringN and cellSet3.
 */
namespace toScrapBook
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Windows.Forms;
    using C1.C1Preview;
    using C1.Win.C1Preview;
    using C1.C1Excel;
    using Microsoft.Office.Interop.Excel;
    using System.Drawing.Printing;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Turns an underscore-joined font description into a readable line; for example
        /// "Meiryo_12_Red_1__1_" gives "Meiryo 12Pt 色:Red 太字:Yes :No 下線:Yes 取消:No".
        /// </summary>
        private string gridFontToText3(string grid)
        {
            // Only the empty string is caught here; a null argument reaches Split and throws.
            if(grid == "")
            {
                return "";
            }
            string ret = "";
            string[] param = grid.Split('_');
            // Needs at least seven "_"-separated fields, or indexing throws. The flags are "Yes" for
            // any non-blank field, so "0" or "False" also shows as Yes.
            ret = param[0] + " " + param[1] + "Pt 色:" + param[2] + " 太字:" + toTrueFalse(param[3]) + " :" + toTrueFalse(param[4]) + " 下線:" + toTrueFalse(param[5]) + " 取消:" + toTrueFalse(param[6]);
            return ret;
        }

        /// <summary>
        /// Maps a mark code from 1 to 5 to the character drawn for it; any other value, including
        /// 0, gives an empty string, meaning no mark.
        /// </summary>
        private string toCheckChar(int i)
        {
            switch (i)
            {
                case 1:
                    return "x";
                case 2:
                    return "レ";
                case 3:
                    return "o";
                case 4:
                    return "*";
                case 5:
                    return "○";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Only blank or whitespace text counts as No; a null flag throws at Trim.
        /// </summary>
        private string toTrueFalse(string flag)
        {
            if (flag.Trim() == "")
            {
                return "No";
            }
            else
            {
                return "Yes";
            }
        }

        private void btnClearClip(object sender, EventArgs e)
        {
            Clipboard.Clear();

        }

        private void textBox3_Click(object sender, EventArgs e)
        {
            MessageBox.Show("この欄は変更出来ません");
        }

        /// <summary>
        /// Builds the text overlay from richTextBox1 and regenerates the preview; holding Shift
        /// removes the overlay instead.
        /// </summary>
        private void btnPreview(object sender, EventArgs e)
        {

            // The Shift path skips all the checks below and still reaches the Generate call at the
            // end, so the overlay disappears from the view.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                c1PrintDocument1.PageLayout.Overlay = null;
                c1PrintDocument1.Reflow();
            }
            else
            {
                // Alignments 5 and 6 stop here before any drawing, so the later branches that
                // mention them can only run for 3 and 4.
                if (C1alignment == 5 || C1alignment == 6)
                {
                    MessageBox.Show("縦書き変換有りの場合はプレビューできません。");
                    return;
                }
                // Blank text clears the overlay but returns before Generate, so the old text stays
                // on screen until the next regeneration.
                if (richTextBox1.Text.Trim() == "")
                {
                    c1PrintDocument1.PageLayout.Overlay = null;
                    return;
                }
                string str = "";
                // Takes the overlap of the Render rectangle and the RenderA rectangle. For
                // example, X 10 and AX 15 give 15mm, and X2 100 and AX2 90 give 90mm, so the width
                // becomes 75mm.
                RenderX = Math.Max(RenderX.Value, RenderAX.Value) + "mm";
                RenderY = Math.Max(RenderY.Value, RenderAY.Value) + "mm";
                RenderX2 = Math.Min(RenderX2.Value, RenderAX2.Value) + "mm";
                RenderY2 = Math.Min(RenderY2.Value, RenderAY2.Value) + "mm";
                RenderWidth = Math.Abs(RenderX2.Value - RenderX.Value) + "mm";
                RenderHeight = Math.Abs(RenderY2.Value - RenderY.Value) + "mm";
                // The vertical modes transpose the text: each column of characters becomes one
                // output line, so the grid must first be padded to a rectangle.
                if (C1alignment == 3 || C1alignment == 4 || C1alignment == 5 || C1alignment == 6)
                {
                    int lineLength;
                    int length = 0;
                    int index = 0;
                    // The longest line sets the grid width, and shorter lines are padded with
                    // full-width spaces so that every column has an entry in every row.
                    int lineCount = richTextBox1.Lines.Length;
                    while (index < lineCount)
                    {
                        lineLength = richTextBox1.Lines[index].Length;
                        length = Math.Max(lineLength, length);
                        index++;
                    }
                    int rowCount = richTextBox1.Lines.Length;
                    char[,] chars = new char[rowCount, length];
                    int lastRow = richTextBox1.Lines.Length - 1;
                    int i = 0;
                    while (i <= lastRow)
                    {
                        int lastCol = length - 1;
                        int j = 0;
                        while (j <= lastCol)
                        {
                            chars[i, j] = '　';
                            j++;
                        }
                        i++;
                    }
                    int lastLine = richTextBox1.Lines.Length - 1;
                    int row = 0;
                    while (row <= lastLine)
                    {
                        int lastChar = richTextBox1.Lines[row].Length - 1;
                        int k = 0;
                        while (k <= lastChar)
                        {
                            // Each character is taken from the hanToZen form of the line, while
                            // the loop bound comes from the raw line's length.
                            chars[row, k] = Convert.ToChar(this.hanToZen(richTextBox1.Lines[row]).Substring(k, 1));
                            k++;
                        }
                        row++;
                    }
                    if (C1alignment == 4)
                    {
                        int lastColumn = length - 1;
                        int col = 0;
                        while (col <= lastColumn)
                        {
                            int lastIndex = richTextBox1.Lines.Length - 1;
                            int line = lastIndex;
                            while (line >= 0)
                            {
                                if (line != 0)
                                {
                                    str = str + chars[line, col];
                                }
                                else
                                {
                                    str = str + chars[line, col] + "\r";
                                }
                                line --;
                            }
                            col++;
                        }
                        this.C1alignmentflag = 0;
                        this.renTextPre(str);
                    }
                    else if (C1alignment == 3)
                    {
                        int lastColumn = length - 1;
                        int col = 0;
                        while (col <= lastColumn)
                        {
                            int lastIndex = richTextBox1.Lines.Length - 1;
                            int line = 0;
                            while (line <= lastIndex)
                            {
                                if (line != (richTextBox1.Lines.Length - 1))
                                {
                                    str = str + chars[line, col];
                                }
                                else
                                {
                                    str = str + chars[line, col] + "\r";
                                }
                                line++;
                            }
                            col++;
                        }
                        this.C1alignmentflag = 0;
                        this.renTextPre(str);
                    }
                }
                else
                {
                    // Horizontal modes pass the text unchanged; renTextPre chooses the alignment
                    // from C1alignment.
                    this.C1alignmentflag = 0;
                    this.renTextPre(richTextBox1.Text);
                }
            }
            // Generate would otherwise reset the view, so the scroll position is saved first and
            // put back afterwards.
            PointF previewScrollPosition = c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
            c1PrintDocument1.Generate();
            c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = previewScrollPosition;
            c1PrintPreviewControl1.PreviewPane.UpdatePreview();
        }

        /// <summary>
        /// Lets the user pick an XPS page image and places it over the whole page, either as a
        /// background underlay or as document content.
        /// </summary>
        private void btnFromXPS(object sender, EventArgs e)
        {
            xps xps1 = new xps();
            xps1.pngFlag = false;

            if (xps1.ShowDialog(this) == DialogResult.OK)
            {
                RenderImage image1 = new RenderImage();
                image1.Image = (Bitmap)xps1.xpsImage;
                image1.X = "0mm";
                image1.Y = "0mm";
                // The page size is converted to millimetres so that the image rectangle and the
                // Render* fields share the spinners' unit.
                image1.Height = tomm(c1PrintDocument1.PageLayout.PageSettings.Height);
                image1.Width = tomm(c1PrintDocument1.PageLayout.PageSettings.Width);
                BaseH = image1.Height;
                BaseW = image1.Width;
                RenderX = image1.X;
                RenderY = image1.Y;
                RenderHeight = image1.Height;
                RenderWidth = image1.Width;
                // The far corner is the origin plus the size, so a page 210mm wide gives an X2 of
                // 210mm.
                RenderX2 = Convert.ToString(RenderX.Value + RenderWidth.Value) + "mm";
                RenderY2 = Convert.ToString(RenderY.Value + RenderHeight.Value) + "mm";

                // The handlers are detached while the spinners are loaded with the new rectangle,
                // so setting Value does not run them, and they are reattached afterwards.
                numericUpDown1.ValueChanged -= new System.EventHandler(this.numericUpDown1_ValueChanged);
                numericUpDown2.ValueChanged -= new System.EventHandler(this.numericUpDown2_ValueChanged);
                numericUpDown3.ValueChanged -= new System.EventHandler(this.numericUpDown3_ValueChanged);
                numericUpDown4.ValueChanged -= new System.EventHandler(this.numericUpDown4_ValueChanged);

                // NumericUpDown.Value throws outside Minimum to Maximum, and setPrinterMax sets
                // those bounds to the page size.
                numericUpDown1.Value = (decimal)RenderX.Value;
                numericUpDown2.Value = (decimal)RenderY.Value;
                numericUpDown3.Value = (decimal)RenderX2.Value;
                numericUpDown4.Value = (decimal)RenderY2.Value;

                numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
                numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
                numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
                numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);

                // Yes makes the image a Watermark, which btnBaseClear can remove later; No adds it
                // to the body and records it through RenderNumAdd.
                DialogResult = MessageBox.Show("下絵ですか？", "下絵？", MessageBoxButtons.YesNo);
                if (DialogResult == DialogResult.Yes)
                {
                    c1PrintDocument1.PageLayout.Watermark = image1;
                }
                else
                {
                    c1PrintDocument1.Body.Children.Add(image1);
                    renderType = "ＸＰＳ全面　　　";
                    RenderNumAdd(renderType);
                }
                // As in btnPreview, the scroll position survives the regeneration; the dialog is
                // disposed on both branches.
                PointF previewScrollPosition = c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition;
                c1PrintDocument1.Generate();
                c1PrintPreviewControl1.PreviewPane.PreviewScrollPosition = previewScrollPosition;
                xps1.Dispose();
            }
            else
            {
                xps1.Dispose();
            }

        }

        /// <summary>
        /// Links the font size to the height between the Y spinners: numericUpDown2 is the top and
        /// numericUpDown4 the bottom.
        /// </summary>
        private void btnSetFontSize(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Shift moves the top edge to fit the current size: with C1fontSize 24 and a
                // bottom of 20mm, the top becomes 20 - 10 = 10mm, which must stay within the
                // spinner's bounds.
                numericUpDown2.Value = (decimal)((float)numericUpDown4.Value - (C1fontSize / 2.4f));
            }
            else
            {
                // Without Shift the size follows the height: 10mm to 20mm gives 10 × 2.4 = 24, and
                // the cast to int drops any fraction.
                C1fontSize = (int)(Math.Abs(Convert.ToSingle(numericUpDown4.Value) - Convert.ToSingle(numericUpDown2.Value)) * 2.4f);
                fontDetailShow();
                SetDocFont();
            }
        }

        /// <summary>
        /// Parses text such as "c(Sheet1,A1-C3)", opens C1ExcelName in Excel through COM, copies
        /// that range and brings it in as RTF text or as a bitmap. It returns "Excel Range" or
        /// "ExcelImage" on success and "" on any failure.
        /// </summary>
        private string getRangeObj(string cellvalue)
        {
            if (cellvalue.Contains("-") == false)
            {
                return "";
            }


            if (cellvalue.StartsWith("c(") == false)
            {
                return "";
            }

            if (cellvalue.EndsWith(")") == false)
            {
                return "";
            }
            int i = cellvalue.IndexOf("c(");
            if (i == -1)
            {
                return "";
            }

            string args;
            try
            {
                // The part between the first "(" and the first ")" is taken out: for
                // "c(Sheet1,A1-C3)" the length is 14 - 1 - 1 = 12, which gives "Sheet1,A1-C3".
                args = cellvalue.Substring(2, (cellvalue.IndexOf(")")) - cellvalue.IndexOf("(") - 1);
            }
            catch
            {
                MessageBox.Show("エクセルのセルの指定が違います。");
                return "";
            }
            // param[0] is the sheet name and param[1] the range, so the text must contain a comma.
            string[] param = args.Split(',');


            objExcel = new Microsoft.Office.Interop.Excel.Application();

            try
            {
                // The third argument opens the workbook read-only. When opening fails, the new
                // Excel instance is quit and released before returning.
                objBook = objExcel.Workbooks.Open(C1ExcelName, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch
            {
                MessageBox.Show("EXCELのデータか確認して下さい。");
                openFileDialog1.Dispose();
                objExcel.Quit();
                Marshal.ReleaseComObject(objExcel);
                return "";
            }

            // getSheetIndex counts from 1 because the Interop Sheets collection is 1-based, and
            // gives 0 for a sheet name that the workbook does not hold.
            int sheetIndex = getSheetIndex(param[0], objBook.Sheets);
            if (sheetIndex == 0)
            {
                MessageBox.Show("エクセルのセルの指定が違います。");
                objBook.Close();
                objExcel.Quit();
                Marshal.ReleaseComObject(objExcel);
                return "";
            }
            objSheet = (Worksheet)objBook.Sheets[sheetIndex];
            // The range is split at "-" into its two corner cells, so "A1-C3" passes "A1" and "C3"
            // to get_Range.
            string[] rc = param[1].Split('-');
            objRange = objSheet.get_Range(rc[0], rc[1]);
            // Copy puts the range on the clipboard. The paste or GetImage below reads it before
            // the workbook is closed and Excel quits.
            objRange.Copy();

            richTextBox1.Clear();
            // excelImageflag chooses the form: false pastes the range as RTF into the cleared
            // richTextBox1, true keeps a bitmap in excelImage.
            if (excelImageflag == false)
            {
                if (richTextBox1.CanPaste(DataFormats.GetFormat(DataFormats.Rtf)))
                {
                    richTextBox1.Paste(DataFormats.GetFormat(DataFormats.Rtf));
                    objBook.Close();
                    objExcel.Quit();
                    Marshal.ReleaseComObject(objExcel);
                    return "Excel Range";
                }
                else
                {
                    MessageBox.Show("この形式はクリップボードからペースト出来ません。Rtf");
                    objBook.Close();
                    objExcel.Quit();
                    Marshal.ReleaseComObject(objExcel);
                    return "";
                }
            }
            excelImage = (Bitmap)Clipboard.GetImage();
            objBook.Close();
            objExcel.Quit();
            Marshal.ReleaseComObject(objExcel) ;
            return "ExcelImage";
        }

        /// <summary>
        /// Reads one cell from the C1Excel workbook wb, given text such as "c(Sheet1,B3)"; any
        /// format it cannot resolve gives "".
        /// </summary>
        private string cellString(string cellvalue)
        {
            if (cellvalue.StartsWith("c(") == false)
            {
                return "";
            }
            if (cellvalue.EndsWith(")") == false)
            {
                return "";
            }
            int i = cellvalue.IndexOf("c(");
            if (i == -1)
            {
                return "";
            }
            string args;
            try
            {
                args = cellvalue.Substring(2, (cellvalue.IndexOf(")")) - cellvalue.IndexOf("(") - 1);
            }
            catch
            {
                MessageBox.Show("エクセルのセルの指定が違います。");
                return "";
            }

            string[] param = args.Split(',');
            // A missing sheet gives a negative index, which is treated as no result rather than as
            // an error.
            int sheetIndex = wb.Sheets.IndexOf(param[0]);
            if(sheetIndex < 0)
            {
                return "";
            }

            // Only a single letter from A to Z is read as the column: "B3" gives column 1. A
            // two-letter column such as "AA1" leaves "A1" as the row text, which Convert.ToInt32
            // rejects.
            string columnLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int colnum = columnLetters.IndexOf(param[1].Substring(0, 1));
            if(colnum < 0)
            {
                return "";
            }
            int rownum = Convert.ToInt32(param[1].Substring(1, (param[1].Length) - 1));
            if (rownum < 1)
            {
                return "";
            }
            XLSheet wsheet = wb.Sheets[sheetIndex];
            XLRow xlRow = wsheet.Rows[rownum];
            XLColumn xlColumn = wsheet.Columns[colnum];
            // Rows are written 1-based but the cell indexer is 0-based, so "B3" reads wsheet[2,
            // 1]. An empty cell converts to "".
            XLCell cell = wsheet[rownum - 1, colnum];
            return Convert.ToString(cell.Value);
        }

        /// <summary>
        /// Removes only the underlay image; body content and the text overlay stay.
        /// </summary>
        private void btnBaseClear(object sender, EventArgs e)
        {
            c1PrintDocument1.PageLayout.Watermark = null;
            c1PrintDocument1.Reflow();
        }

        /// <summary>
        /// Builds the RenderText for the preview from the shared C1* font fields and the Render*
        /// rectangle, and sets it as the page Overlay. It does not regenerate; the caller runs
        /// Generate.
        /// </summary>
        private void renTextPre(string text)
        {
            RenderText text1 = new RenderText();
            // The old overlay is removed first, so at most one text block is previewed at a time.
            c1PrintDocument1.PageLayout.Overlay = null;
            switch (C1alignment)
            {
                case 0:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Left;
                    text1.Style.TextAngle = C1angle;
                    break;

                case 1:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Right;
                    text1.Style.TextAngle = C1angle;
                    break;

                case 2:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Center;
                    text1.Style.TextAngle = C1angle;
                    break;

                case 3:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Left;
                    text1.Style.TextAngle = C1angle;
                    break;

                case 4:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Center;
                    text1.Style.TextAngle = C1angle;
                    break;

                // Any other alignment value, including 5 and 6, gets left alignment and keeps the
                // default angle, because C1angle is only applied in the cases above.
                default:
                    text1.Style.TextAlignHorz = AlignHorzEnum.Left;
                    break;
            }
            text1.Style.FontName = C1fontName;
            text1.Style.FontSize = C1fontSize;
            text1.Style.TextColor = C1fontColor;
            text1.Style.FontBold = C1fontBold;
            text1.Style.FontItalic = C1fontItalic;
            text1.Style.FontStrikeout = C1fontStrikeout;
            text1.Style.FontUnderline = C1fontUnderline;
            text1.Style.CharSpacing = C1charSpacing;
            text1.Style.CharWidth = (float)C1charWidth;
            text1.Style.LineSpacing = (float)C1lineSpacing;
            text1.Style.BackColor = Color.AliceBlue;
            text1.Style.WordWrap = false;
            // Word wrap is on only when C1Japanese is false.
            if(C1Japanese == false)
            {
                text1.Style.WordWrap = true;
            }
            // These units come from btnPreview, which has already reduced the rectangle to the
            // overlap of the two areas.
            text1.X = RenderX;
            text1.Y = RenderY;
            text1.Width = RenderWidth;
            text1.Height = RenderHeight;
            text1.Style.JustifyLastLine = false;
            text1.Text = text;

            c1PrintDocument1.PageLayout.Overlay = text1;
        }

        /// <summary>
        /// Each click switches all four position spinners between 0.1mm and 0.5mm steps; the
        /// Aquamarine label shows that the 0.5 step is active.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {

            if (numSpeed == false)
            {
                this.numericUpDown1.Increment = 0.5M;
                this.numericUpDown2.Increment = 0.5M;
                this.numericUpDown3.Increment = 0.5M;
                this.numericUpDown4.Increment = 0.5M;
                label2.BackColor = Color.Aquamarine;
                numSpeed = true;
            }
            else
            {
                this.numericUpDown1.Increment = 0.1M;
                this.numericUpDown2.Increment = 0.1M;
                this.numericUpDown3.Increment = 0.1M;
                this.numericUpDown4.Increment = 0.1M;
                label2.BackColor = SystemColors.Control;
                numSpeed = false;

            }
        }
        /// <summary>
        /// The first sheet with an exactly matching name wins, and its position is returned
        /// 1-based.
        /// </summary>
        private int getSheetIndex(string sheetName, Sheets shs)
        {
            int ind = 0;
            foreach (Worksheet sh in shs)
            {
                if (sheetName == sh.Name)
                {
                    return (ind + 1);
                }
                ind = ind + 1;
            }
            return 0;

        }

        /// <summary>
        /// A Shift-click switches groupNumEdit, and the Aquamarine colour on the first two spinners
        /// shows when it is on.
        /// </summary>
        private void numericUpDown2_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                if (groupNumEdit == false)
                {
                    groupNumEdit = true;
                    numericUpDown1.BackColor = Color.Aquamarine;
                    numericUpDown2.BackColor = Color.Aquamarine;
                }
                else
                {
                    groupNumEdit = false;
                    numericUpDown1.BackColor = Color.White;
                    numericUpDown2.BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Reads a trimmed cell value from sheet C1SheetName of wb. The column letter is the
        /// character after the first comma in column, so "Name,C" reads column 2; with no comma,
        /// IndexOf gives -1 and the first character is used. rownum is 1-based, as in cellString.
        /// </summary>
        private string cellStringN(string column, int rownum)
        {

            int sheetIndex = wb.Sheets.IndexOf(C1SheetName);
            if (sheetIndex < 0)
            {
                return "";
            }

            string columnLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int colnum = columnLetters.IndexOf(column.Substring(column.IndexOf(",") + 1, 1));
            if (colnum < 0)
            {
                return "";
            }
            XLSheet wsheet = wb.Sheets[sheetIndex];
            XLRow xlRow = wsheet.Rows[rownum];
            XLColumn xlColumn = wsheet.Columns[colnum];
            XLCell cell = wsheet[rownum - 1, colnum];
            return Convert.ToString(cell.Value).Trim();
        }
        /// <summary>
        /// Writes an integer into sheet C1SheetName of wb, using the same column and row rules as
        /// cellStringN. An unknown sheet or column returns without writing anything.
        /// </summary>
        private void cellSet3(string column, int rownum, int data)
        {
            int sheetIndex = wb.Sheets.IndexOf(C1SheetName);
            if (sheetIndex < 0)
            {
                return;
            }

            string columnLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int colnum = columnLetters.IndexOf(column.Substring(column.IndexOf(",") + 1, 1));
            if (colnum < 0)
            {
                return;
            }
            XLSheet wsheet = wb.Sheets[sheetIndex];
            XLRow xlRow = wsheet.Rows[rownum];
            XLColumn xlColumn = wsheet.Columns[colnum];
            XLCell cell = wsheet[rownum - 1, colnum];
            cell.Value = data;
        }

        /// <summary>
        /// Reports whether a running process named excel has a main window title that contains the
        /// file's name. The match is a substring test, so "a.xlsx" also matches a title that shows
        /// "data.xlsx".
        /// </summary>
        private bool isFileExcelOpen(string fileName)
        {
            fileName = Path.GetFileName(fileName);
            bool ret = false;
            Process[] ps = Process.GetProcessesByName("excel");
            foreach (Process p in ps)
            {
                if(p.MainWindowTitle.Contains(fileName))
                {
                   ret = true;
                   break;
                }
            }
            return ret;
        }

        /// <summary>
        /// A unit given in inhs is treated as hundredths of an inch and returned in millimetres:
        /// "850inhs" becomes 8.5 × 25.4, or about 215.9mm. Any other unit is returned as it is.
        /// </summary>
        private Unit tomm(Unit unit)
        {
            string text = unit.ToString();
            if (text.Contains("inhs"))
            {
                string number = text.Substring(0, (text.IndexOf("inhs")));
                double mm = Convert.ToSingle(number) / 100 * 25.4;
                return Convert.ToString(mm) + "mm";
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Bounds the X spinners (1 and 3) by the page width and the Y spinners (2 and 4) by the
        /// page height, in millimetres, with 0 as the lowest value.
        /// </summary>
        private void setPrinterMax()
        {
            numericUpDown1.Maximum = Convert.ToDecimal(tomm(c1PrintDocument1.PageLayout.PageSettings.Width).Value);
            numericUpDown2.Maximum = Convert.ToDecimal(tomm(c1PrintDocument1.PageLayout.PageSettings.Height).Value);
            numericUpDown3.Maximum = Convert.ToDecimal(tomm(c1PrintDocument1.PageLayout.PageSettings.Width).Value);
            numericUpDown4.Maximum = Convert.ToDecimal(tomm(c1PrintDocument1.PageLayout.PageSettings.Height).Value);
            numericUpDown1.Minimum = new decimal(0);
            numericUpDown2.Minimum = new decimal(0);
            numericUpDown3.Minimum = new decimal(0);
            numericUpDown4.Minimum = new decimal(0);
        }
    }
}
