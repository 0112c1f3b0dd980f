// Stand-in for the preview control of the ComponentOne preview library (namespace
// C1.Win.C1Preview), which no registry serves here. It holds only the members that
// src/Form1*.cs call: the generated page on a grey field, zoomed and scrolled.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
	/// <summary>
	/// C1PrintPreviewControl stacks the pane and its two scroll bars, unlike the library's control,
	/// which also pages through multi-page documents; this one has only the Document and
	/// PreviewPane members.
	/// </summary>
	public class C1PrintPreviewControl : Control
	{
		public C1PrintPreviewControl()
		{
			HScrollBar hScroll = new HScrollBar();
			VScrollBar vScroll = new VScrollBar();
			PreviewPane = new PreviewPane(hScroll, vScroll);
			PreviewPane.Dock = DockStyle.Fill;
			hScroll.Dock = DockStyle.Bottom;
			vScroll.Dock = DockStyle.Right;
			Controls.Add(PreviewPane);
			Controls.Add(vScroll);
			Controls.Add(hScroll);
		}

		public PreviewPane PreviewPane { get; private set; }

		public C1PrintDocument Document
		{
			get { return PreviewPane.Document; }
			set { PreviewPane.Document = value; }
		}
	}

	/// <summary>
	/// Shows the page at ZoomFactor, its top left corner Gap pixels from the field's, less the
	/// scroll position. A document pixel is mm × Dpi / 25.4. Mouse clicks and wheel turns on a
	/// control laid over the pane count as the pane's own.
	/// </summary>
	public class PreviewPane : Control
	{
		private const int Gap = 8;
		private HScrollBar hScroll;
		private VScrollBar vScroll;
		private C1PrintDocument document;
		private Bitmap page;
		private float zoomFactor = 1F;
		private PointF scrollPosition;

		public event PropertyChangedEventHandler PropertyChanged;

		public PreviewPane(HScrollBar hScroll, VScrollBar vScroll)
		{
			this.hScroll = hScroll;
			this.vScroll = vScroll;
			BackColor = Color.Gray;
			SetStyle(ControlStyles.Selectable, true);
			hScroll.Scroll += delegate { PreviewScrollPosition = new PointF(hScroll.Value, scrollPosition.Y); };
			vScroll.Scroll += delegate { PreviewScrollPosition = new PointF(scrollPosition.X, vScroll.Value); };
		}

		public C1PrintDocument Document
		{
			get { return document; }
			set
			{
				document = value;
				document.Generated += delegate { UpdatePreview(); };
				UpdatePreview();
			}
		}

		public float DpiX { get { return 96F; } }

		public float DpiY { get { return 96F; } }

		public float ZoomFactor
		{
			get { return zoomFactor; }
			set
			{
				zoomFactor = Math.Max(0.1F, Math.Min(4F, value));
				UpdatePreview();
				OnPropertyChanged("ZoomFactor");
				PreviewScrollPosition = scrollPosition;
			}
		}

		public void DoZoomIn()
		{
			ZoomFactor *= 1.25F;
		}

		public void DoZoomOut()
		{
			ZoomFactor /= 1.25F;
		}

		/// <summary>The scroll position in client pixels, kept within the page's field.</summary>
		public PointF PreviewScrollPosition
		{
			get { return scrollPosition; }
			set
			{
				Size field = FieldSize;
				PointF position = new PointF(Math.Max(0, Math.Min(value.X, field.Width - ClientSize.Width)),
					Math.Max(0, Math.Min(value.Y, field.Height - ClientSize.Height)));
				SetScrollBar(hScroll, field.Width, ClientSize.Width, (int)position.X);
				SetScrollBar(vScroll, field.Height, ClientSize.Height, (int)position.Y);
				if (position == scrollPosition)
					return;
				scrollPosition = position;
				Invalidate(true);
				OnPropertyChanged("PreviewScrollPosition");
			}
		}

		private Size FieldSize
		{
			get
			{
				if (document == null)
					return Size.Empty;
				C1PageSettings settings = document.PageLayout.PageSettings;
				PointF pixels = new PointF(settings.Width.Millimetres * DpiX / 25.4F, settings.Height.Millimetres * DpiY / 25.4F);
				return new Size((int)(pixels.X * zoomFactor) + 2 * Gap, (int)(pixels.Y * zoomFactor) + 2 * Gap);
			}
		}

		private static void SetScrollBar(ScrollBar bar, int field, int view, int value)
		{
			bar.Enabled = field > view;
			bar.Maximum = Math.Max(field, 1);
			bar.LargeChange = Math.Max(view, 1);
			bar.Value = Math.Max(0, Math.Min(value, bar.Maximum));
		}

		/// <summary>
		/// pageIndex is ignored: this stub lays out a single page, while the library's preview
		/// places each page of a multi-page document and maps points on the page the index names.
		/// </summary>
		public Point DocumentToClient(int pageIndex, PointF point)
		{
			return new Point((int)Math.Round(Gap + point.X * zoomFactor - scrollPosition.X),
				(int)Math.Round(Gap + point.Y * zoomFactor - scrollPosition.Y));
		}

		public bool ClientToDocument(Point point, out int pageIndex, out PointF documentPoint)
		{
			// Every point maps to page 0 here, where the library reports the page that lies under
			// the point.
			pageIndex = 0;
			documentPoint = new PointF((point.X - Gap + scrollPosition.X) / zoomFactor, (point.Y - Gap + scrollPosition.Y) / zoomFactor);
			Size field = FieldSize;
			return point.X + scrollPosition.X < field.Width - Gap && point.Y + scrollPosition.Y < field.Height - Gap
				&& documentPoint.X >= 0 && documentPoint.Y >= 0;
		}

		/// <summary>Draws the page anew on the next paint.</summary>
		public void UpdatePreview()
		{
			if (page != null)
				page.Dispose();
			page = null;
			Invalidate(true);
		}

		private void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (document == null)
				return;
			if (page == null)
			{
				Size field = FieldSize;
				page = new Bitmap(field.Width - 2 * Gap, field.Height - 2 * Gap);
				using (Graphics g = Graphics.FromImage(page))
					document.DrawPage(g, DpiX / 25.4F * zoomFactor);
			}
			e.Graphics.DrawImage(page, new Rectangle(Gap - (int)scrollPosition.X, Gap - (int)scrollPosition.Y, page.Width, page.Height));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			PreviewScrollPosition = scrollPosition;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if ((ModifierKeys & Keys.Shift) != Keys.Shift)
				PreviewScrollPosition = new PointF(scrollPosition.X, scrollPosition.Y - e.Delta);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			Control over = e.Control;
			over.MouseDown += delegate(object sender, MouseEventArgs m) { OnMouseDown(Moved(m, over.Location)); };
			over.MouseWheel += delegate(object sender, MouseEventArgs m) { OnMouseWheel(Moved(m, over.Location)); };
			// Mono sends wheel turns to the focused control: the pane takes the focus under the mouse.
			over.MouseEnter += delegate { Focus(); };
		}

		private static MouseEventArgs Moved(MouseEventArgs m, Point offset)
		{
			return new MouseEventArgs(m.Button, m.Clicks, m.X + offset.X, m.Y + offset.Y, m.Delta);
		}
	}
}
