/*
 * Checks the state Form1 shows after Ui.Run has opened it, and how its quit button behaves. At
 * start the form should show an empty A4 print document in the preview, the font and line
 * readouts, and crosses on pictureBox1. An unreadable prtSet.dat should leave psr null. OnPicture
 * turns millimetres into pane client coordinates, and CrossPixel reads that point from
 * pictureBox1's bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class StartTests
	{
		/// <summary>Where a spin-box point (mm) lies on pictureBox1, which covers the preview pane.</summary>
		internal static Point OnPicture(Form1 form, double xMm, double yMm)
		{
			PreviewPane pane = Ui.Get<C1PrintPreviewControl>(form, "c1PrintPreviewControl1").PreviewPane;
			// Millimetres become page pixels at 96 dpi (20 mm gives about 75.6 px), which
			// DocumentToClient then maps from page 0 into the pane's client coordinates.
			return pane.DocumentToClient(0, new PointF((float)(xMm * 96 / 25.4), (float)(yMm * 96 / 25.4)));
		}

		internal static Color CrossPixel(Form1 form, int x, int y)
		{
			return ((Bitmap)Ui.Get<PictureBox>(form, "pictureBox1").Image).GetPixel(x, y);
		}

		[Fact]
		public void StartShowsTheEmptyA4PageTheReadOutsAndTheCrossesOnTheSpinBoxPoints()
		{
			Ui.Run(form =>
			{
				C1PrintDocument document = Ui.Get<C1PrintDocument>(form, "c1PrintDocument1");
				Assert.Equal("210mm", document.PageLayout.PageSettings.Width.ToString());
				Assert.Equal("297mm", document.PageLayout.PageSettings.Height.ToString());
				Assert.Empty(document.Body.Children);
				Assert.Same(document, Ui.Get<C1PrintPreviewControl>(form, "c1PrintPreviewControl1").Document);
				Assert.StartsWith("フォント：IPAGothic", Ui.Get<TextBox>(form, "textBox2").Text);
				Assert.Equal("ライン　：幅 0.3mm  線種：実線 矩形角半径 0mm", Ui.Get<TextBox>(form, "textBox1").Text);

				Point start = OnPicture(form, 20, 20);
				Point end = OnPicture(form, 100, 60);
				// Reading row 2 at the point's X, and column 2 at its Y, shows the cross lines
				// reach the picture's edges: red for the start point, blue for the end point.
				Assert.Equal(Color.Red.ToArgb(), CrossPixel(form, start.X, 2).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), CrossPixel(form, 2, start.Y).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), CrossPixel(form, end.X, 2).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), CrossPixel(form, 2, end.Y).ToArgb());
				// A pixel 5 px off both lines has alpha 0, so the picture is clear apart from the
				// crosses.
				Assert.Equal(0, CrossPixel(form, start.X + 5, start.Y + 5).A);
			});
		}

		[Fact]
		public void StartLeavesThePrinterSettingsUnsetWhenPrtSetDatCannotBeRead()
		{
			string prtSet = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prtSet.dat");
			// An empty file stands for an unreadable settings file, and the finally block deletes
			// it so later tests start without it.
			File.WriteAllText(prtSet, "");
			try
			{
				Ui.Run(form => Assert.Null(Ui.Get<PrinterSettings>(form, "psr")));
			}
			finally
			{
				File.Delete(prtSet);
			}
		}

		[Fact]
		public void QuitAsksAndClosesTheWindow()
		{
			Ui.Run(form =>
			{
				// The first answer is Cancel, so the window must stay open; only the OK answer
				// lets it close.
				Ui.Answer(Ui.Reply(DialogResult.Cancel));
				Ui.Click(form, "btnQuit");
				Assert.True(form.Visible);

				Ui.Answer(Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnQuit");
				Assert.True(form.IsDisposed || !form.Visible);
			});
		}
	}
}
