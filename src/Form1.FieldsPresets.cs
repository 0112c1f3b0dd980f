/*
 * Holds the main form's shared state: the current text and line settings and their macro copies,
 * the drawing and margin rectangles, crosshair points, image-filter parameters and printer
 * settings. The constructor builds the overlay bitmaps, takes the margin box from the page
 * settings, reads saved printer settings and applies the font settings before the first preview is
 * generated. Helpers turn half-width text into full-width and save or restore numbered
 * font-and-line presets in an INI file, storing colours as "R,G,B" text and line styles as names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using C1.C1Preview;
using GdiPlusLib;

namespace toScrapBook
{
	public partial class Form1
	{
		// 文字とラインの現在の設定
		private string C1fontName = "IPAGothic";
		private float C1fontSize = 10.5F;
		private Color C1fontColor = Color.Black;
		private bool C1fontBold;
		private bool C1fontItalic;
		private bool C1fontStrikeout;
		private bool C1fontUnderline;
		private Unit C1charSpacing = "0mm";
		private int C1charWidth = 100;
		private int C1lineSpacing = 100;
		private Unit C1lfWidth = "0.3mm";
		private Color C1lfColor = Color.Black;
		private DashStyle C1lfDashStyle = DashStyle.Solid;
		private Unit C1Radius = "0mm";
		private int C1alignment;
		private int C1angle;
		private int C1alignmentflag;
		private bool C1Japanese = true;
		private int C1numEvenText;

		// マクロ用の設定の写し
		private string M1fontName;
		private float M1fontSize;
		private Color M1fontColor;
		private bool M1fontBold;
		private bool M1fontItalic;
		private bool M1fontStrikeout;
		private bool M1fontUnderline;
		private Unit M1charSpacing;
		private int M1charWidth;
		private int M1lineSpacing;
		private int M1numEvenText;
		private Unit M1lfWidth;
		private Color M1lfColor;
		private DashStyle M1lfDashStyle;
		private Unit M1Radius;

		// 描画矩形、マージン内の矩形、下絵の大きさ
		private Unit RenderX;
		private Unit RenderY;
		private Unit RenderX2;
		private Unit RenderY2;
		private Unit RenderWidth;
		private Unit RenderHeight;
		private Unit RenderAX;
		private Unit RenderAY;
		private Unit RenderAX2;
		private Unit RenderAY2;
		private Unit BaseW;
		private Unit BaseH;

		// 描画リスト（Body.Children と同じ順）
		private List<string> listRender = new List<string>();
		private string renderType;
		private bool execFlag;
		private string execStr;
		private bool ExcelMacro;

		// 始点（赤）と終点（青）の十字線
		private Graphics grOnPic;
		private Pen penCrossL = new Pen(Color.Red);
		private Pen penCrossR = new Pen(Color.Blue);
		private Point pointStart;
		private Point pointEnd;
		private PointF pointFStart;
		private PointF pointFEnd;
		private Point pointScreen;
		private Point pointClient;
		private int picOffX;
		private int picOffY;
		private bool crossFlag;
		private bool groupNumEdit;
		private bool numSpeed;
		private Graphics gr3;
		private Pen pen3;

		// 画像フィルタ（初期値は画像をそのまま残す）
		private float r1 = 1F;
		private float g1 = 1F;
		private float b1 = 1F;
		private float a1 = 0F;
		private float r2 = 0F;
		private float g2 = 0F;
		private float b2 = 0F;
		private float a2 = 0F;
		private float th = 0F;
		private float ga = 1F;
		private bool grey;
		private int filterbtnNum;

		// 一行縦変換で横に寝かせて描く文字（Zen1R の文字は Zen2R の同じ位置の文字で描く）
		private string Zen1R = "ー－～（）「」『』【】〔〕［］｛｝〈〉《》＝…";
		private string Zen2R = "ー－～（）「」『』【】〔〕［］｛｝〈〉《》＝…";
		private char[] ofRich1;
		private char[] ofRich2;

		private PrinterSettings psr;
		private IniFile inif;

		// Excel
		private C1.C1Excel.C1XLBook wb;
		private Microsoft.Office.Interop.Excel.Application objExcel;
		private Microsoft.Office.Interop.Excel.Workbook objBook;
		private Microsoft.Office.Interop.Excel.Worksheet objSheet;
		private Microsoft.Office.Interop.Excel.Range objRange;
		private string C1ExcelName;
		private string C1SheetName;
		private bool excelImageflag;
		private Bitmap excelImage;

		public Form1()
		{
			InitializeComponent();

			// This must follow InitializeComponent, which creates the controls; grOnPic keeps
			// drawing into this one bitmap, sized to the picture box at this moment.
			pictureBox1.Image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
			grOnPic = Graphics.FromImage(pictureBox1.Image);
			// A second bitmap and Graphics of the same kind for pictureBox3, 88 by 8 pixels.
			pictureBox3.Image = new Bitmap(pictureBox3.Width, pictureBox3.Height);
			gr3 = Graphics.FromImage(pictureBox3.Image);
			C1PageSettings page = c1PrintDocument1.PageLayout.PageSettings;
			RenderAX = page.LeftMargin;
			RenderAY = page.TopMargin;
			// The right and bottom edges are page size minus margin; a page Width value of 210
			// with a RightMargin value of 20 gives 190.
			RenderAX2 = (Unit)(page.Width.Value - page.RightMargin.Value);
			RenderAY2 = (Unit)(page.Height.Value - page.BottomMargin.Value);
			SetRenderSize();

			inif = new IniFile(Path.Combine(Gdip.GetAppPath(), "toScrapBook.ini"));
			// btnQuit が保存したプリンタ設定を読む
			if (File.Exists(Gdip.GetAppPath() + "\\prtSet.dat"))
			{
				FileStream fsPrt = new FileStream(Gdip.GetAppPath() + "\\prtSet.dat", FileMode.Open);
				BinaryFormatter binPrt = new BinaryFormatter();
				binPrt.Binder = new PrinterSettingsBinder();
				try
				{
					// psr stays null when the file is absent and is reset to null on
					// SerializationException; other exceptions propagate once the finally block
					// closes the stream.
					psr = (PrinterSettings)binPrt.Deserialize(fsPrt);
				}
				catch (SerializationException)
				{
					psr = null;
				}
				finally
				{
					fsPrt.Close();
				}
			}

			// The settings are shown and applied to the document before Generate, so the first
			// preview already uses them.
			fontDetailShow();
			SetDocFont();
			c1PrintDocument1.Generate();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// 十字線の位置は PreviewPane の座標を Form の座標として換算するので、pictureBox1 の Form 上の位置で補う
			Point picOff = PointToClient(pictureBox1.PointToScreen(Point.Empty));
			picOffX = picOff.X;
			picOffY = picOff.Y;
			// Runs the zoom-change handler once, after the offsets are known, so the overlay
			// follows the initial zoom without waiting for a real change.
			c1PrintPreviewControl1_PreviewPane_PropertyChanged(this, new PropertyChangedEventArgs("ZoomFactor"));
			pictureBox1.Refresh();
		}

		/// <summary>
		/// hanKana and zenKana pair characters by index, 63 each; ﾞ and ﾟ map to the standalone ゛
		/// and ゜, so ｶﾞ becomes カ゛ rather than ガ.
		/// </summary>
		private const string hanKana = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
		private const string zenKana = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";

		/// <summary>
		/// 半角の英数字・記号・カナを一文字ずつ全角にする（長さは変わらない）。
		/// </summary>
		private string hanToZen(string str)
		{
			StringBuilder zen = new StringBuilder(str.Length);
			// Printable ASCII shifts by a fixed offset into the full-width block: 'A' (0x41)
			// becomes 0x41 - 0x21 + 0xFF01 = 0xFF21, 'Ａ'.
			foreach (char c in str)
			{
				// The kana index is looked up for every character but only used when the character
				// is neither a space nor printable ASCII.
				int kana = hanKana.IndexOf(c);
				if (c == ' ')
					zen.Append('　');
				else if (c > ' ' && c <= '~')
					zen.Append((char)(c - '!' + '！'));
				else if (kana >= 0)
					zen.Append(zenKana[kana]);
				else
					zen.Append(c);
			}
			return zen.ToString();
		}

		/// <summary>
		/// mesOfDashStyle の線種名を DashStyle に戻す。
		/// </summary>
		private DashStyle dashStylefromDash(string dash)
		{
			// Any string other than these four names gives Solid.
			switch (dash)
			{
				case "点線":
					return DashStyle.Dot;
				case "破線":
					return DashStyle.Dash;
				case "一点鎖線":
					return DashStyle.DashDot;
				case "二点鎖線":
					return DashStyle.DashDotDot;
			}
			return DashStyle.Solid;
		}

		private static string colorToRGB(Color color)
		{
			// Alpha is dropped, so opaque red becomes "255,0,0".
			return color.R + "," + color.G + "," + color.B;
		}

		private static Color colorFromRGB(string rgb)
		{
			string[] c = rgb.Split(',');
			// The rebuilt colour is always fully opaque; fewer than three parts or a non-numeric
			// part throws.
			return Color.FromArgb(Convert.ToInt32(c[0]), Convert.ToInt32(c[1]), Convert.ToInt32(c[2]));
		}

		/// <summary>
		/// 現在のフォントとラインの設定を設定番号 i に名前 name で登録する。
		/// </summary>
		private void saveFontsSet(int i, string name)
		{
			// Preset 3 goes to section "fonts3"; alignment, angle and the macro copies are not
			// stored.
			string section = "fonts" + Convert.ToString(i);
			inif.IniWriteValue(section, "Name", name);
			inif.IniWriteValue(section, "fontName", C1fontName);
			inif.IniWriteValue(section, "fontBold", Convert.ToString(C1fontBold));
			inif.IniWriteValue(section, "fontItalic", Convert.ToString(C1fontItalic));
			inif.IniWriteValue(section, "fontStrikeout", Convert.ToString(C1fontStrikeout));
			inif.IniWriteValue(section, "fontUnderline", Convert.ToString(C1fontUnderline));
			inif.IniWriteValue(section, "fontSize", Convert.ToString(C1fontSize));
			inif.IniWriteValue(section, "fontColor", colorToRGB(C1fontColor));
			inif.IniWriteValue(section, "lineSpacing", Convert.ToString(C1lineSpacing));
			inif.IniWriteValue(section, "charSpacing", (string)C1charSpacing);
			inif.IniWriteValue(section, "charWidth", Convert.ToString(C1charWidth));
			inif.IniWriteValue(section, "lfWidth", (string)C1lfWidth);
			// The key "lfCColor" must stay identical to the one loadFontsSet reads.
			inif.IniWriteValue(section, "lfCColor", colorToRGB(C1lfColor));
			inif.IniWriteValue(section, "DashStyle", mesOfDashStyle(C1lfDashStyle));
			inif.IniWriteValue(section, "lfRadius", (string)C1Radius);
		}

		/// <summary>
		/// 設定番号 i の設定を呼び出して表示する（-1 は選択無し）。
		/// </summary>
		private void loadFontsSet(int i)
		{
			// A negative index, such as -1 when nothing is selected, leaves every setting
			// unchanged.
			if (i < 0)
				return;
			string section = "fonts" + Convert.ToString(i);
			// Fields are overwritten one by one, so a value that fails to convert throws midway,
			// leaving earlier fields changed and the display not refreshed.
			C1fontName = inif.IniReadValue(section, "fontName");
			C1fontBold = Convert.ToBoolean(inif.IniReadValue(section, "fontBold"));
			C1fontItalic = Convert.ToBoolean(inif.IniReadValue(section, "fontItalic"));
			C1fontStrikeout = Convert.ToBoolean(inif.IniReadValue(section, "fontStrikeout"));
			C1fontUnderline = Convert.ToBoolean(inif.IniReadValue(section, "fontUnderline"));
			C1fontSize = Convert.ToSingle(inif.IniReadValue(section, "fontSize"));
			C1fontColor = colorFromRGB(inif.IniReadValue(section, "fontColor"));
			C1lineSpacing = Convert.ToInt32(inif.IniReadValue(section, "lineSpacing"));
			C1charSpacing = inif.IniReadValue(section, "charSpacing");
			C1charWidth = Convert.ToInt32(inif.IniReadValue(section, "charWidth"));
			C1lfWidth = inif.IniReadValue(section, "lfWidth");
			C1lfColor = colorFromRGB(inif.IniReadValue(section, "lfCColor"));
			C1lfDashStyle = dashStylefromDash(inif.IniReadValue(section, "DashStyle"));
			C1Radius = inif.IniReadValue(section, "lfRadius");
			// The display and document font are refreshed only after every field has been read.
			fontDetailShow();
			SetDocFont();
		}
	}
}
