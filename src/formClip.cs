using System;
using System.Drawing;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// 画面全体を示し、ドラッグした矩形の部分をクリップボードへ画像で送って閉じる。Esc で取り消し。
	/// </summary>
	public class formClip : Form
	{
		private Bitmap screen;
		private Point start;
		private Rectangle area;
		private bool dragging;

		public formClip()
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			screen = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(screen))
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			Text = "画面切り取り";
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			Bounds = bounds;
			BackgroundImage = screen;
			Cursor = Cursors.Cross;
			DoubleBuffered = true;
			KeyPreview = true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			start = e.Location;
			area = Rectangle.Empty;
			dragging = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!dragging)
				return;
			area = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
			area.Intersect(new Rectangle(Point.Empty, screen.Size));
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			OnMouseMove(e);
			base.OnMouseUp(e);
			dragging = false;
			if (area.Width < 1 || area.Height < 1)
				return;
			Clipboard.SetImage(screen.Clone(area, screen.PixelFormat));
			Close();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (dragging)
				e.Graphics.DrawRectangle(Pens.Red, area);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				screen.Dispose();
			base.Dispose(disposing);
		}
	}
}
