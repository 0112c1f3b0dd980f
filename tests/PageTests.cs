/*
 * Holds helpers shared by the item, picture and settings tests, plus tests of the rectangle
 * inputs. Document, Spin and List give the form's print document, the numericUpDown1–4 boxes
 * holding x, y, x2 and y2 in mm, and the listRender entries. Page redraws the document onto a 794
 * × 1123 bitmap, an A4 page of 210 × 297 mm at 96 dpi, and At turns millimetres into its pixels.
 * The tests check that the spin boxes, clicks on the picture, zoom and scroll, linked boxes and
 * the page-size button agree on the rectangle.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class PageTests
	{
		internal static C1PrintDocument Document(Form1 form)
		{
			return Ui.Get<C1PrintDocument>(form, "c1PrintDocument1");
		}

		internal static NumericUpDown Spin(Form1 form, int n)
		{
			return Ui.Get<NumericUpDown>(form, "numericUpDown" + n);
		}

		internal static void SetRectangle(Form1 form, decimal x, decimal y, decimal x2, decimal y2)
		{
			Spin(form, 1).Value = x;
			Spin(form, 2).Value = y;
			Spin(form, 3).Value = x2;
			Spin(form, 4).Value = y2;
		}

		internal static System.Collections.Generic.List<string> List(Form1 form)
		{
			return Ui.Get<System.Collections.Generic.List<string>>(form, "listRender");
		}

		/// <summary>The page as the preview draws it, one pixel a document pixel (96 dpi).</summary>
		internal static Bitmap Page(Form1 form)
		{
			Bitmap page = new Bitmap(794, 1123);
			using (Graphics g = Graphics.FromImage(page))
				Ui.Call(Document(form), "DrawPage", false, g, 96F / 25.4F);
			return page;
		}

		internal static Color At(Bitmap page, double xMm, double yMm)
		{
			// Truncates, so (60, 40) mm reads pixel (226, 151): 60 × 96 / 25.4 ≈ 226.8 and 40 × 96
			// / 25.4 ≈ 151.2.
			return page.GetPixel((int)(xMm * 96 / 25.4), (int)(yMm * 96 / 25.4));
		}

		private static void MouseOnPicture(Form1 form, string what, MouseButtons button, Point at, int delta)
		{
			PictureBox picture = Ui.Get<PictureBox>(form, "pictureBox1");
			Ui.Call(picture, what, true, new MouseEventArgs(button, 1, at.X, at.Y, delta));
		}

		[Fact]
		public void SpinBoxesAndShiftClicksSetTheRectangleAndMoveTheCrosses()
		{
			Ui.Run(form =>
			{
				SetRectangle(form, 30, 40, 120, 90);
				// Corners (30, 40) and (120, 90) give X 30, width 120 − 30 = 90 and height 90 − 40
				// = 50.
				Assert.Equal(30.0, Ui.Get<Unit>(form, "RenderX").Value);
				Assert.Equal(90.0, Ui.Get<Unit>(form, "RenderWidth").Value);
				Assert.Equal(50.0, Ui.Get<Unit>(form, "RenderHeight").Value);
				Point end = StartTests.OnPicture(form, 120, 90);
				Assert.Equal(Color.Blue.ToArgb(), StartTests.CrossPixel(form, end.X, 2).ToArgb());

				// A left click sets the first corner and a right click the second; the ±0.5 mm
				// ranges allow for turning a whole picture pixel back into millimetres.
				MouseOnPicture(form, "OnMouseDown", MouseButtons.Left, StartTests.OnPicture(form, 50, 60), 0);
				MouseOnPicture(form, "OnMouseDown", MouseButtons.Right, StartTests.OnPicture(form, 150, 200), 0);
				Assert.InRange(Spin(form, 1).Value, 49.5M, 50.5M);
				Assert.InRange(Spin(form, 2).Value, 59.5M, 60.5M);
				Assert.InRange(Spin(form, 3).Value, 149.5M, 150.5M);
				Assert.InRange(Spin(form, 4).Value, 199.5M, 200.5M);

				// (5, 5) lies in the 8-pixel gap above and left of the page, where at scroll 0
				// ClientToDocument gives a negative point and false, so the first corner is
				// expected to stay at 50 mm.
				Ui.Call(form, "PreviewPane_MouseDown", false, form, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.InRange(Spin(form, 1).Value, 49.5M, 50.5M);
			});
		}

		[Fact]
		public void ZoomAndScrollKeepTheCrossesOnTheirPoints()
		{
			Ui.Run(form =>
			{
				PreviewPane pane = Ui.Get<C1PrintPreviewControl>(form, "c1PrintPreviewControl1").PreviewPane;
				float zoom = pane.ZoomFactor;
				// A wheel turn of −120 on the picture raises the zoom, and +120 later brings it
				// back to the starting factor to three decimals.
				MouseOnPicture(form, "OnMouseWheel", MouseButtons.None, new Point(100, 100), -120);
				Assert.True(pane.ZoomFactor > zoom);
				// The setter clamps to the field less the client size, so reading back (40, 120)
				// unchanged also shows the zoomed page outgrows the pane by at least that much.
				pane.PreviewScrollPosition = new PointF(40, 120);
				Assert.Equal(new PointF(40, 120), pane.PreviewScrollPosition);
				Point start = StartTests.OnPicture(form, 20, 20);
				Point end = StartTests.OnPicture(form, 100, 60);
				// Row 300 and column 300 cut the lines drawn through each corner: red for the
				// start corner, blue for the end.
				Assert.Equal(Color.Red.ToArgb(), StartTests.CrossPixel(form, start.X, 300).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), StartTests.CrossPixel(form, end.X, 300).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), StartTests.CrossPixel(form, 300, end.Y).ToArgb());

				MouseOnPicture(form, "OnMouseWheel", MouseButtons.None, new Point(100, 100), 120);
				Assert.Equal(zoom, pane.ZoomFactor, 3);
			});
		}

		[Fact]
		public void ShiftClickOnXLinksXAndYTheLabelSwitchesTheStepAndMaxAreaTakesThePage()
		{
			Ui.Run(form =>
			{
				SetRectangle(form, 20, 20, 100, 60);
				// After this click x and y move as a pair: moving the corner from (20, 20) to (50,
				// 30) drags x2 from 100 to 130 and y2 from 60 to 70, keeping the 80 × 40 mm size.
				Ui.Call(form, "numericUpDown1_Click", true, form, EventArgs.Empty);
				Assert.Equal(Color.Aquamarine, Spin(form, 2).BackColor);
				Spin(form, 1).Value = 50;
				Spin(form, 2).Value = 30;
				Assert.Equal(130M, Spin(form, 3).Value);
				Assert.Equal(70M, Spin(form, 4).Value);
				Ui.Call(form, "numericUpDown2_Click", true, form, EventArgs.Empty);
				Assert.Equal(Color.White, Spin(form, 1).BackColor);

				// label2_Click changes the step of the boxes; the y2 box's Increment becomes 0.5
				// mm.
				Ui.Call(form, "label2_Click", false, form, EventArgs.Empty);
				Assert.Equal(0.5M, Spin(form, 4).Increment);

				// Max Area sets the rectangle to the whole A4 page, 210 × 297 mm, and raises the y
				// box's Maximum to the page height.
				Ui.Click(form, "btnMaxArea");
				Assert.Equal(new[] { 0M, 0M, 210M, 297M }, Enumerable.Range(1, 4).Select(n => Spin(form, n).Value));
				Assert.Equal(297M, Spin(form, 2).Maximum);
			});
		}
	}
}
