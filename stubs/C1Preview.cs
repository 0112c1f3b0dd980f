// Stand-in for the print document of the ComponentOne preview library (namespace
// C1.C1Preview), which no registry serves here. It holds only the members that
// src/Form1*.cs call: the page is laid out in mm, drawn with GDI+, kept in a file with
// BinaryFormatter and printed through System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace C1.C1Preview
{
	public enum AlignHorzEnum { Left, Center, Right }

	public enum SplitBehaviorEnum { Never }

	/// <summary>A length with its unit, such as "12.5mm" or "827inhs" (hundredths of an inch).</summary>
	[Serializable]
	public struct Unit
	{
		private double value;
		private string units;

		public Unit(double value, string units)
		{
			this.value = value;
			this.units = units;
		}

		public double Value { get { return value; } }

		internal float Millimetres
		{
			get
			{
				switch (units)
				{
					case "cm": return (float)(value * 10);
					case "in": return (float)(value * 25.4);
					case "inhs": return (float)(value * 0.254);
					case "pt": return (float)(value * 25.4 / 72);
				}
				return (float)value;
			}
		}

		public static implicit operator Unit(string text)
		{
			text = text.Trim();
			int end = text.Length;
			while (end > 0 && char.IsLetter(text[end - 1]))
				end--;
			return new Unit(double.Parse(text.Substring(0, end)), end < text.Length ? text.Substring(end) : "mm");
		}

		public static explicit operator Unit(double value) { return new Unit(value, "mm"); }

		public static explicit operator string(Unit unit) { return unit.ToString(); }

		public static bool operator ==(Unit a, Unit b) { return a.Millimetres == b.Millimetres; }

		public static bool operator !=(Unit a, Unit b) { return !(a == b); }

		public override bool Equals(object obj) { return obj is Unit && this == (Unit)obj; }

		public override int GetHashCode() { return Millimetres.GetHashCode(); }

		public override string ToString() { return Convert.ToString(value) + units; }
	}

	[Serializable]
	public class LineDef
	{
		public LineDef(Unit width, Color color) : this(width, color, DashStyle.Solid) { }

		public LineDef(Unit width, Color color, DashStyle dashStyle)
		{
			Width = width;
			Color = color;
			DashStyle = dashStyle;
		}

		public Unit Width { get; private set; }
		public Color Color { get; private set; }
		public DashStyle DashStyle { get; private set; }

		internal Pen MakePen(float scale)
		{
			Pen pen = new Pen(Color, Math.Max(Width.Millimetres * scale, 1F));
			pen.DashStyle = DashStyle;
			return pen;
		}
	}

	[Serializable]
	public class Style
	{
		public string FontName { get; set; } = "IPAGothic";
		public float FontSize { get; set; } = 10.5F;
		public bool FontBold { get; set; }
		public bool FontItalic { get; set; }
		public bool FontStrikeout { get; set; }
		public bool FontUnderline { get; set; }
		public Color TextColor { get; set; } = Color.Black;
		public Color BackColor { get; set; } = Color.Transparent;
		public AlignHorzEnum TextAlignHorz { get; set; }
		public float TextAngle { get; set; }
		public Unit CharSpacing { get; set; }
		public float CharWidth { get; set; } = 100F;
		public float LineSpacing { get; set; } = 100F;
		public bool WordWrap { get; set; } = true;
		public bool JustifyLastLine { get; set; }
		public LineDef ShapeLine { get; set; }
		public Color ShapeFillColor { get; set; } = Color.Transparent;
		[field: NonSerialized]
		public Brush ShapeFillBrush { get; set; }
	}

	[Serializable]
	public abstract class RenderObject
	{
		public Unit X { get; set; }
		public Unit Y { get; set; }
		public Unit Width { get; set; }
		public Unit Height { get; set; }
		public Style Style { get; } = new Style();
		public SplitBehaviorEnum SplitVertBehavior { get; set; }

		/// <summary>The object's box in pixels, at scale pixels per mm.</summary>
		protected RectangleF Box(float scale)
		{
			return new RectangleF(X.Millimetres * scale, Y.Millimetres * scale, Width.Millimetres * scale, Height.Millimetres * scale);
		}

		internal abstract void Draw(Graphics g, float scale);
	}

	[Serializable]
	public class RenderText : RenderObject
	{
		public string Text { get; set; }

		internal override void Draw(Graphics g, float scale)
		{
			RectangleF box = Box(scale);
			using (Brush back = new SolidBrush(Style.BackColor))
				g.FillRectangle(back, box);
			if (string.IsNullOrEmpty(Text))
				return;
			FontStyle fontStyle = (Style.FontBold ? FontStyle.Bold : 0) | (Style.FontItalic ? FontStyle.Italic : 0)
				| (Style.FontUnderline ? FontStyle.Underline : 0) | (Style.FontStrikeout ? FontStyle.Strikeout : 0);
			using (Font font = new Font(Style.FontName, Style.FontSize * 25.4F / 72F * scale, fontStyle, GraphicsUnit.Pixel))
			using (Brush brush = new SolidBrush(Style.TextColor))
			using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
			{
				format.FormatFlags = StringFormatFlags.NoClip | StringFormatFlags.MeasureTrailingSpaces;
				if (!Style.WordWrap)
					format.FormatFlags |= StringFormatFlags.NoWrap;
				format.Alignment = Style.TextAlignHorz == AlignHorzEnum.Center ? StringAlignment.Center
					: Style.TextAlignHorz == AlignHorzEnum.Right ? StringAlignment.Far : StringAlignment.Near;
				string[] lines = Text.Replace("\r\n", "\n").Split('\r', '\n');
				// Turned text is laid out as wide as its longest line, then turned about its corner.
				float width = box.Width;
				if (Style.TextAngle % 360 != 0)
				{
					width = 1;
					foreach (string line in lines)
						width = Math.Max(width, g.MeasureString(line, font).Width);
				}
				// A line at 100 % is one em high; a wrapped line counts as several.
				float[] heights = new float[lines.Length];
				float total = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					float rows = g.MeasureString(lines[i] == "" ? " " : lines[i], font, new SizeF(width, 100000F), format).Height / font.GetHeight(g);
					heights[i] = Math.Max(1, (float)Math.Round(rows)) * font.Size * Style.LineSpacing / 100F;
					total += heights[i];
				}
				GraphicsState state = g.Save();
				g.TranslateTransform(box.X, box.Y);
				if (Style.TextAngle % 360 != 0)
				{
					// The angle counts anticlockwise; the turned block's top left corner lands on the box's.
					double a = -Style.TextAngle * Math.PI / 180;
					float minX = 0, minY = 0;
					foreach (PointF corner in new PointF[] { new PointF(width, 0), new PointF(0, total), new PointF(width, total) })
					{
						minX = Math.Min(minX, (float)(corner.X * Math.Cos(a) - corner.Y * Math.Sin(a)));
						minY = Math.Min(minY, (float)(corner.X * Math.Sin(a) + corner.Y * Math.Cos(a)));
					}
					g.TranslateTransform(-minX, -minY);
					g.RotateTransform(-Style.TextAngle);
				}
				float y = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					g.DrawString(lines[i], font, brush, new RectangleF(0, y, width, heights[i]), format);
					y += heights[i];
				}
				g.Restore(state);
			}
		}
	}

	/// <summary>Rich text, drawn as its plain text in the font and colour its first character has.</summary>
	[Serializable]
	public class RenderRichText : RenderText
	{
		private string rtf;

		public string Rtf
		{
			get { return rtf; }
			set
			{
				rtf = value;
				using (RichTextBox reader = new RichTextBox())
				{
					reader.Rtf = value;
					Text = reader.Text;
					reader.Select(0, 0);
					Font font = reader.SelectionFont ?? reader.Font;
					Style.FontName = font.Name;
					Style.FontSize = font.SizeInPoints;
					Style.FontBold = font.Bold;
					Style.FontItalic = font.Italic;
					Style.FontUnderline = font.Underline;
					Style.FontStrikeout = font.Strikeout;
					Style.TextColor = reader.SelectionColor;
				}
			}
		}
	}

	[Serializable]
	public class RenderLine : RenderObject
	{
		private Unit x2;
		private Unit y2;
		private LineDef line;

		public RenderLine(Unit x1, Unit y1, Unit x2, Unit y2, LineDef lineDef)
		{
			X = x1;
			Y = y1;
			this.x2 = x2;
			this.y2 = y2;
			line = lineDef;
		}

		internal override void Draw(Graphics g, float scale)
		{
			using (Pen pen = line.MakePen(scale))
				g.DrawLine(pen, X.Millimetres * scale, Y.Millimetres * scale, x2.Millimetres * scale, y2.Millimetres * scale);
		}
	}

	[Serializable]
	public class RenderRectangle : RenderObject
	{
		protected virtual GraphicsPath Outline(RectangleF box, float scale)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(box);
			return path;
		}

		internal override void Draw(Graphics g, float scale)
		{
			using (GraphicsPath path = Outline(Box(scale), scale))
			{
				using (Brush fill = new SolidBrush(Style.ShapeFillColor))
					g.FillPath(fill, path);
				if (Style.ShapeLine != null)
					using (Pen pen = Style.ShapeLine.MakePen(scale))
						g.DrawPath(pen, path);
			}
		}
	}

	[Serializable]
	public class RoundRectangle
	{
		public Unit EllipseWidth { get; set; }
		public Unit EllipseHeight { get; set; }
	}

	[Serializable]
	public class RenderRoundRectangle : RenderRectangle
	{
		public RoundRectangle RoundRectangle { get; } = new RoundRectangle();

		protected override GraphicsPath Outline(RectangleF box, float scale)
		{
			float w = Math.Min(RoundRectangle.EllipseWidth.Millimetres * scale, box.Width);
			float h = Math.Min(RoundRectangle.EllipseHeight.Millimetres * scale, box.Height);
			if (w <= 0 || h <= 0)
				return base.Outline(box, scale);
			GraphicsPath path = new GraphicsPath();
			path.AddArc(box.Left, box.Top, w, h, 180, 90);
			path.AddArc(box.Right - w, box.Top, w, h, 270, 90);
			path.AddArc(box.Right - w, box.Bottom - h, w, h, 0, 90);
			path.AddArc(box.Left, box.Bottom - h, w, h, 90, 90);
			path.CloseFigure();
			return path;
		}
	}

	[Serializable]
	public class RenderImage : RenderObject
	{
		public Image Image { get; set; }

		internal override void Draw(Graphics g, float scale)
		{
			if (Image != null)
				g.DrawImage(Image, Box(scale));
		}
	}

	public class OutputRange
	{
		private int page;

		public OutputRange(int page)
		{
			this.page = page;
		}

		internal bool Contains(int pageNumber) { return pageNumber == page; }
	}

	/// <summary>A4 with margins of 10 mm.</summary>
	public class C1PageSettings
	{
		public Unit Width { get; } = "210mm";
		public Unit Height { get; } = "297mm";
		public Unit LeftMargin { get; } = "10mm";
		public Unit TopMargin { get; } = "10mm";
		public Unit RightMargin { get; } = "10mm";
		public Unit BottomMargin { get; } = "10mm";
	}

	public class PageLayout
	{
		public C1PageSettings PageSettings { get; } = new C1PageSettings();
		public RenderObject Overlay { get; set; }
		public RenderObject Watermark { get; set; }
	}

	public class RenderBody
	{
		public List<RenderObject> Children { get; } = new List<RenderObject>();
	}

	public class C1PrintDocument
	{
		public RenderBody Body { get; } = new RenderBody();
		public Style Style { get; } = new Style();
		public PageLayout PageLayout { get; } = new PageLayout();

		/// <summary>Raised when the page has been laid out anew.</summary>
		internal event EventHandler Generated;

		/// <summary>
		/// Here Generate lays out nothing and only raises Generated so the preview redraws; the
		/// library's Generate builds the document's pages.
		/// </summary>
		public void Generate()
		{
			if (Generated != null)
				Generated(this, EventArgs.Empty);
		}

		public void Reflow()
		{
			Generate();
		}

		/// <summary>Draws the page in pixels, at scale pixels per mm: the watermark, the body in order, the overlay.</summary>
		internal void DrawPage(Graphics g, float scale)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillRectangle(Brushes.White, 0, 0, PageLayout.PageSettings.Width.Millimetres * scale, PageLayout.PageSettings.Height.Millimetres * scale);
			List<RenderObject> all = new List<RenderObject>();
			all.Add(PageLayout.Watermark);
			all.AddRange(Body.Children);
			all.Add(PageLayout.Overlay);
			foreach (RenderObject item in all)
				if (item != null)
					item.Draw(g, scale);
		}

		/// <summary>
		/// Here only the watermark and the body go into the file; the overlay and page layout are
		/// not kept, while the library's Save keeps the whole document.
		/// </summary>
		public void Save(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
				new BinaryFormatter().Serialize(stream, new object[] { PageLayout.Watermark, Body.Children.ToArray() });
		}

		public void Load(string fileName)
		{
			object[] saved;
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				saved = (object[])new BinaryFormatter().Deserialize(stream);
			PageLayout.Watermark = (RenderObject)saved[0];
			Body.Children.Clear();
			Body.Children.AddRange((RenderObject[])saved[1]);
		}

		/// <summary>Prints the one page on the printer that the settings name.</summary>
		public void Print(PrinterSettings printerSettings, OutputRange outputRange, bool showProgress)
		{
			// Only page 1 can print here, as the stub makes one page; the library prints whatever
			// pages the range holds.
			if (!outputRange.Contains(1))
				return;
			using (PrintDocument document = new PrintDocument())
			{
				if (printerSettings != null)
					document.PrinterSettings = printerSettings;
				if (!showProgress)
					document.PrintController = new StandardPrintController();
				// In points: Mono's printing scales fonts made in pixels as points, whatever the page unit.
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					e.Graphics.PageUnit = GraphicsUnit.Point;
					DrawPage(e.Graphics, 72F / 25.4F);
				};
				document.Print();
			}
		}
	}
}
