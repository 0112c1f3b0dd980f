/*
 * Checks the ways a picture reaches the page: from a file as an item in the rectangle or as the
 * full-page background, through the colour filter, from the scanner window, from a screen clip and
 * through the XPS dialog. Picture builds a 40 × 20 bitmap of four 20 × 10 coloured quarters, so a
 * single pixel tells which part of the picture lands where. PictureFile saves it as a PNG under a
 * fresh temp name. The filter test calls OutImage directly and checks channel values worked out
 * from the filter fields.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class PictureTests
	{
		/// <summary>A small picture: red, green, blue and white quarters.</summary>
		internal static Bitmap Picture()
		{
			Bitmap picture = new Bitmap(40, 20);
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.FillRectangle(Brushes.Red, 0, 0, 20, 10);
				g.FillRectangle(Brushes.Lime, 20, 0, 20, 10);
				g.FillRectangle(Brushes.Blue, 0, 10, 20, 10);
				g.FillRectangle(Brushes.White, 20, 10, 20, 10);
			}
			return picture;
		}

		private static string PictureFile()
		{
			string file = Path.Combine(Path.GetTempPath(), "picture" + Guid.NewGuid().ToString("N") + ".png");
			Picture().Save(file, ImageFormat.Png);
			return file;
		}

		/// <summary>
		/// Casts the body child at index to RenderImage, so it throws if that item is of another
		/// kind.
		/// </summary>
		private static RenderImage Item(Form1 form, int index)
		{
			return (RenderImage)PageTests.Document(form).Body.Children[index];
		}

		[Fact]
		public void APictureGoesInTheRectangleOrOverThePageAsAnItemOrTheBackground()
		{
			string file = PictureFile();
			Ui.Run(form =>
			{
				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.No));
				Ui.Click(form, "btnLoadImagePart");
				// With no rectangle set, the picture takes the rectangle the form starts with,
				// here X 20 mm and width 80 mm; the list shows X zero-padded to three digits with
				// one decimal.
				Assert.Equal(20.0, Item(form, 0).X.Value);
				Assert.Equal(80.0, Item(form, 0).Width.Value);
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Item(form, 0).Image).GetPixel(5, 5).ToArgb());
				Assert.StartsWith("画像範囲　　　　 ｜ 020.0mm", PageTests.List(form)[0]);
				// (30, 25) mm falls in the picture's top-left quarter, so the page shows red
				// there.
				Assert.Equal(Color.Red.ToArgb(), PageTests.At(PageTests.Page(form), 30, 25).ToArgb());

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnLoadImageFilter");
				// With Yes the picture becomes the page's watermark, not a body item: it is 297 mm
				// high, the rectangle widens to the whole page, and listRender still has only the
				// earlier entry.
				RenderImage background = (RenderImage)PageTests.Document(form).PageLayout.Watermark;
				Assert.Equal(297.0, background.Height.Value);
				Assert.Equal(new[] { 0M, 0M, 210M, 297M }, Enumerable.Range(1, 4).Select(n => PageTests.Spin(form, n).Value).ToArray());
				Assert.Single(PageTests.List(form));
				// (50, 250) mm lies left of 105 mm and below 148.5 mm on the stretched picture, in
				// its blue quarter.
				Assert.Equal(Color.Blue.ToArgb(), PageTests.At(PageTests.Page(form), 50, 250).ToArgb());

				Ui.Click(form, "btnBaseClear");
				Assert.Null(PageTests.Document(form).PageLayout.Watermark);
			});
		}

		[Fact]
		public void ShiftPassesThePictureThroughTheFilterSetInItsDialog()
		{
			string file = PictureFile();
			Ui.Run(form =>
			{
				// The grey button sets grey and filterbtnNum 1; the second, cancelled dialog is
				// given ga 3, and ga staying 1 shows that Cancel discards it.
				Ui.Answer(Ui.Ok<filterDialog>(d => d.Controls.OfType<Button>().First(b => b.Text == "グレー").PerformClick()));
				Ui.Click(form, "btnBaseCond");
				Assert.True(Ui.Get<bool>(form, "grey"));
				Assert.Equal(1, Ui.Get<int>(form, "filterbtnNum"));
				Ui.Answer(dialog => { ((filterDialog)dialog).ga = 3F; dialog.DialogResult = DialogResult.Cancel; });
				Ui.Click(form, "btnBaseCond");
				Assert.Equal(1F, Ui.Get<float>(form, "ga"));

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.No));
				Ui.Click(form, "btnLoadImageFilter", true);
				// Filtered in grey, a pure red pixel has equal R and G at a level between 70 and
				// 82.
				Color red = ((Bitmap)Item(form, 0).Image).GetPixel(5, 5);
				Assert.Equal(red.R, red.G);
				Assert.InRange(red.R, 70, 82);
				Assert.StartsWith("画像フィルタ全面", PageTests.List(form)[0]);
			});
		}

		[Fact]
		public void TheFilterScalesGreysAndBendsTheChannels()
		{
			Bitmap picture = new Bitmap(2, 1);
			picture.SetPixel(0, 0, Color.White);
			picture.SetPixel(1, 0, Color.FromArgb(153, 153, 153));
			Ui.Run(form =>
			{
				Func<int, int[]> filtered = x =>
				{
					Color c = ((Bitmap)Ui.Call(form, "OutImage", false, picture)).GetPixel(x, 0);
					return new int[] { c.R, c.G, c.B };
				};
				// With the filter fields the form starts with, the 153 grey passes unchanged.
				Assert.Equal(new[] { 153, 153, 153 }, filtered(1));
				Ui.Set(form, "r1", 0.5F);
				Ui.Set(form, "b2", -0.2F);
				// White with r1 0.5 and b2 −0.2 gives R 255 × 0.5 = 127.5, kept as 127, G 255
				// untouched, and B 255 × (1 − 0.2) = 204.
				Assert.Equal(new[] { 127, 255, 204 }, filtered(0));
				Ui.Set(form, "b2", 0F);
				Ui.Set(form, "grey", true);
				Ui.Set(form, "r1", 0.2F);
				Ui.Set(form, "g1", 0.3F);
				Ui.Set(form, "b1", 0.1F);
				// In grey mode white gives 255 × (0.2 + 0.3 + 0.1) = 153, the three weights
				// summed.
				Assert.Equal(new[] { 153, 153, 153 }, filtered(0));

				Ui.Set(form, "grey", false);
				Ui.Set(form, "r1", 1F);
				Ui.Set(form, "g1", 1F);
				Ui.Set(form, "b1", 1F);
				Ui.Set(form, "ga", 2F);
				Ui.Set(form, "th", 0.5F);
				Assert.Equal(new[] { 92, 92, 92 }, filtered(1));
			});
		}

		[Fact]
		public void TheScannerSavesThePageItReadAndThatFilePlaces()
		{
			string scanned = Path.Combine(Path.GetTempPath(), "scanned" + Guid.NewGuid().ToString("N") + ".png");
			// The variable is set for the whole process, not just this test, and makes the scanned
			// page the 40 × 20 picture.
			Environment.SetEnvironmentVariable("TOSCRAPBOOK_SCANNER_IMAGE", PictureFile());
			Ui.Run(form =>
			{
				Ui.Click(form, "buttonScanner_Click");
				// The scanner window is found among the open forms and its buttons by their
				// labels; the saved file must keep the picture's 40 × 20 size.
				scanner window = Application.OpenForms.OfType<scanner>().Single();
				window.Controls.OfType<Button>().First(b => b.Text == "読み取り").PerformClick();
				Ui.Answer(Ui.File(scanned));
				window.Controls.OfType<Button>().First(b => b.Text == "保存").PerformClick();
				window.Close();
				Assert.Equal(new Size(40, 20), Image.FromFile(scanned).Size);

				Ui.Answer(Ui.File(scanned), Ui.Reply(DialogResult.No));
				Ui.Click(form, "btnLoadImagePart");
				// Pixel (30, 5) is in the top-right quarter, lime, so the saved scan placed as an
				// item still holds the picture's layout.
				Assert.Equal(Color.Lime.ToArgb(), ((Bitmap)Item(form, 0).Image).GetPixel(30, 5).ToArgb());
			});
		}

		[Fact]
		public void ScreenClipCutsTheDraggedPartToTheClipboardAndClearClipEmptiesIt()
		{
			Ui.Run(form =>
			{
				bool hidden = false;
				Ui.Answer(dialog =>
				{
					// Read while the clip dialog is up, so hidden records that the form hides
					// during the drag, and the later check shows it again afterwards.
					hidden = !form.Visible;
					// A drag from (30, 30) to (130, 90) picks a 100 × 60 pixel part of the screen.
					Ui.Call(dialog, "OnMouseDown", false, new MouseEventArgs(MouseButtons.Left, 1, 30, 30, 0));
					Ui.Call(dialog, "OnMouseUp", false, new MouseEventArgs(MouseButtons.Left, 1, 130, 90, 0));
				}, Ui.Reply(DialogResult.OK));
				// Mono's clipboard says it holds the image but hands back null, so the handler
				// stops where it takes the image.
				Record.Exception(() => Ui.Click(form, "btnFromClipPart"));
				Assert.True(hidden);
				Assert.True(form.Visible);
				Assert.True(Clipboard.ContainsImage());
				Ui.Click(form, "btnClearClip");
				Assert.False(Clipboard.ContainsImage());
			});
		}

		[Fact]
		public void TheXpsDialogTakesAFileAndCancelPlacesNothing()
		{
			Ui.Run(form =>
			{
				Ui.Answer(dialog =>
				{
					dialog.Controls.OfType<TextBox>().Single().Text = "/nonexistent/page.xps";
					// BeginInvoke makes the accept click run from the dialog's own message loop
					// once it is shown.
					dialog.BeginInvoke(new Action(((Button)dialog.AcceptButton).PerformClick));
				}, Ui.Reply(DialogResult.OK), Ui.Reply(DialogResult.Cancel));
				Ui.Click(form, "btnFromXPS");
				// With the file missing and the later dialog cancelled, neither a body item nor a
				// watermark is added.
				Assert.Empty(PageTests.Document(form).Body.Children);
				Assert.Null(PageTests.Document(form).PageLayout.Watermark);
			});
		}
	}
}
