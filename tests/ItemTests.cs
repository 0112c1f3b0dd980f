/*
 * Drives the form's drawing buttons and checks each placed item three ways: its label in
 * listRender, its RenderObject type and geometry in the document body, and the pixels of the page
 * drawn at 96 dpi. AddShapes lays down five items that the other tests reuse, so their expected
 * counts and list order rest on it. The tests cover reversed corners, erasing and clearing under
 * each DialogResult, a save and load round trip, and a print run whose PDF is read back with
 * pdftotext and measured in points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class ItemTests
	{
		/// <summary>
		/// Leaves five items in this order: a line on the rectangle the form starts with, a plain
		/// rectangle at 30–90 × 80–120 mm, one with a 4 mm corner radius at 110–170 × 80–120, one
		/// filled with the red line colour at 30–90 × 140–180, and a white-filled one at 50–70 ×
		/// 150–170 inside it.
		/// </summary>
		private static void AddShapes(Form1 form)
		{
			Ui.Click(form, "btnRenderLine");
			PageTests.SetRectangle(form, 30, 80, 90, 120);
			Ui.Click(form, "btnRectangle");
			Ui.Set(form, "C1Radius", (Unit)"4mm");
			PageTests.SetRectangle(form, 110, 80, 170, 120);
			Ui.Click(form, "btnRectangle");
			Ui.Set(form, "C1lfColor", Color.Red);
			PageTests.SetRectangle(form, 30, 140, 90, 180);
			Ui.Click(form, "btnWhiteRectangle", true);
			PageTests.SetRectangle(form, 50, 150, 70, 170);
			Ui.Click(form, "btnWhiteRectangle");
		}

		[Fact]
		public void ShapesAreDrawnInTheirRectanglesAndListed()
		{
			Ui.Run(form =>
			{
				AddShapes(form);
				// Each list entry begins with its kind padded with full-width spaces to eight
				// characters, so the first eight characters name the kind alone; the two filled
				// rectangles come out as plain RenderRectangle objects, and only the radius gives
				// a RenderRoundRectangle.
				Assert.Equal(new[] { "直線　　　　　　", "矩形　　　　　　", "角丸矩形　　　　", "塗潰指定色矩形　", "塗潰白色矩形　　" },
					PageTests.List(form).Select(s => s.Substring(0, 8)).ToArray());
				Assert.Equal(new[] { typeof(RenderLine), typeof(RenderRectangle), typeof(RenderRoundRectangle), typeof(RenderRectangle), typeof(RenderRectangle) },
					PageTests.Document(form).Body.Children.Select(c => c.GetType()).ToArray());

				Bitmap page = PageTests.Page(form);
				Assert.True(PageTests.At(page, 60, 40).GetBrightness() < 0.9F);
				// (30, 100) lies on the left edge of the plain rectangle, so a dark pixel shows
				// its outline was drawn.
				Assert.True(PageTests.At(page, 30, 100).GetBrightness() < 0.9F);
				// (110.3, 80.3) lies just inside the corner of the round rectangle's bounds, where
				// the 4 mm rounding leaves the page white.
				Assert.Equal(Color.White.ToArgb(), PageTests.At(page, 110.3, 80.3).ToArgb());
				// (40, 145) is in the red fill outside the white rectangle, and (60, 160) is
				// inside the white rectangle, which covers the red beneath it.
				Assert.Equal(Color.Red.ToArgb(), PageTests.At(page, 40, 145).ToArgb());
				Assert.Equal(Color.White.ToArgb(), PageTests.At(page, 60, 160).ToArgb());

				// Corners picked from right to left and bottom to top: the shape fills them, the line joins them.
				PageTests.SetRectangle(form, 100, 80, 30, 40);
				Ui.Click(form, "btnRectangle");
				PageTests.SetRectangle(form, 100, 40, 30, 80);
				Ui.Click(form, "btnRenderLine");
				RenderObject box = PageTests.Document(form).Body.Children[5], line = PageTests.Document(form).Body.Children[6];
				// Corners 100,80 and 30,40 give X 30, Y 40, width 100 − 30 = 70 and height 80 − 40
				// = 40; items 5 and 6 follow the five from AddShapes.
				Assert.Equal(new[] { 30.0, 40.0, 70.0, 40.0 }, new[] { box.X.Value, box.Y.Value, box.Width.Value, box.Height.Value });
				// The line may keep its ends in either order, so both orderings of (100, 40) and
				// (30, 80) pass.
				Assert.Contains(string.Join(",", line.X.Value, line.Y.Value, Ui.Get<Unit>(line, "x2").Value, Ui.Get<Unit>(line, "y2").Value), new[] { "100,40,30,80", "30,80,100,40" });
			});
		}

		[Fact]
		public void EraseLastAndClearAllTakeTheSameItemsFromThePageAndTheList()
		{
			Ui.Run(form =>
			{
				// The first erase runs on an empty page, so the counts that follow start from the
				// five AddShapes items.
				Ui.Answer(Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnEraseLastRender");
				AddShapes(form);
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				// With Yes only the last item, the white rectangle, leaves both the body and
				// listRender, so the red-filled one is now last at index 3.
				Ui.Click(form, "btnEraseLastRender");
				Assert.Equal(4, PageTests.Document(form).Body.Children.Count);
				Assert.Equal(4, PageTests.List(form).Count);
				Assert.StartsWith("塗潰指定色矩形", PageTests.List(form)[3]);

				Ui.Answer(Ui.Reply(DialogResult.No));
				// With No the clear is refused and all four entries stay; only the Yes that
				// follows empties both.
				Ui.Click(form, "btnClearAll");
				Assert.Equal(4, PageTests.List(form).Count);
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnClearAll");
				Assert.Empty(PageTests.Document(form).Body.Children);
				Assert.Empty(PageTests.List(form));
			});
		}

		[Fact]
		public void SaveClearAndLoadBringThePageAndTheListBack()
		{
			// A fresh temp name keeps runs apart; the save also writes a .C1L file with the same
			// base name beside the .C1D, which is checked below.
			string file = Path.Combine(Path.GetTempPath(), "scrap" + Guid.NewGuid().ToString("N") + ".C1D");
			Ui.Run(form =>
			{
				TextTests.Box(form).Text = "保存する頁";
				Ui.Click(form, "btnRenderText");
				AddShapes(form);
				// A watermark picture makes the round trip cover the page background as well as
				// the body items.
				PageTests.Document(form).PageLayout.Watermark = new RenderImage { Image = PictureTests.Picture(), X = "0mm", Y = "0mm", Width = "20mm", Height = "10mm" };
				Bitmap before = PageTests.Page(form);
				string[] list = PageTests.List(form).ToArray();

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnRenderSave");
				Assert.True(File.Exists(Path.ChangeExtension(file, ".C1L")));
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnClearAll");
				// The watermark is removed by hand after the clear, so only the load can bring it
				// back for the pixel comparison.
				PageTests.Document(form).PageLayout.Watermark = null;

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnRenderLoad");
				Assert.Equal(list, PageTests.List(form).ToArray());
				Bitmap after = PageTests.Page(form);
				// Every third pixel in both directions is compared, about a ninth of the page.
				for (int x = 0; x < before.Width; x += 3)
					for (int y = 0; y < before.Height; y += 3)
						Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
			});
		}

		/// <summary>Each word of the printed PDF with its box in points: xMin, yMin, xMax, yMax.</summary>
		private static ILookup<string, double[]> Words(string pdf)
		{
			// Runs pdftotext with -bbox, which writes each word as a word element carrying its
			// bounding box, and reads its standard output to the end before parsing.
			string html = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -")
				{ UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
			// Groups 1–4 are the box coordinates, parsed with the invariant culture so the decimal
			// point reads the same in any locale; group 5, the word text, is the lookup key, so a
			// word printed twice gets two boxes.
			return System.Text.RegularExpressions.Regex.Matches(html, "<word xMin=\"(.*?)\" yMin=\"(.*?)\" xMax=\"(.*?)\" yMax=\"(.*?)\">(.*?)</word>")
				.Cast<System.Text.RegularExpressions.Match>()
				.ToLookup(m => m.Groups[5].Value, m => Enumerable.Range(1, 4).Select(i => double.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
		}

		[Fact]
		public void PrintPutsThePageOnThePrinterAsThePreviewShowsIt()
		{
			string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			// start is one second early so a PDF written within the same second as the print still
			// counts by its timestamp.
			DateTime start = DateTime.Now.AddSeconds(-1);
			Ui.Run(form =>
			{
				Ui.Click(form, "btnPrint");
				AddShapes(form);
				TextTests.Box(form).Text = "Print Test\n123";
				PageTests.SetRectangle(form, 30, 40, 150, 80);
				Ui.Click(form, "btnRenderText");
				TextTests.Box(form).Text = "ab\ncd";
				PageTests.SetRectangle(form, 160, 40, 200, 80);
				TextTests.Align(form, 3);
				Ui.Click(form, "btnRenderText");
				Ui.Answer(Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnPrint");
				Assert.NotNull(Ui.Get<System.Drawing.Printing.PrinterSettings>(form, "psr"));
			});
			string[] printed = new string[0];
			// Polls up to 100 times at 200 ms, 20 s in all, until a PDF newer than start is over
			// 1000 bytes, then waits one more second; Single then requires exactly one such file.
			for (int i = 0; i < 100 && !printed.Any(f => new FileInfo(f).Length > 1000); i++)
			{
				Thread.Sleep(200);
				printed = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf").Where(f => File.GetLastWriteTime(f) >= start).ToArray() : printed;
			}
			Thread.Sleep(1000);
			ILookup<string, double[]> words = Words(printed.Single());
			// PDF units are points, 72 per inch, so 1 mm ≈ 2.835 pt; 30 mm is about 85.0 pt, and
			// the left edge of Print must fall between 84.0 and 87.0.
			double mm = 72 / 25.4;
			// The second text is looked up as the full-width words ａｃ and ｂｄ: a and c share one
			// row, b and d the next, with rows 9.5–11.5 pt apart like the lines of the first text.
			double[] print = words["Print"].Single(), line2 = words["123"].Single(), column = words["ａｃ"].Single(), row2 = words["ｂｄ"].Single();
			Assert.InRange(print[0], 30 * mm - 1, 30 * mm + 2);
			Assert.InRange(print[1], 40 * mm - 1, 40 * mm + 3);
			Assert.InRange(print[3] - print[1], 8, 13);
			Assert.InRange(line2[1] - print[1], 9.5, 11.5);
			Assert.InRange(column[0], 160 * mm - 1, 160 * mm + 2);
			Assert.InRange(column[2] - column[0], 19, 23);
			Assert.InRange(row2[1] - column[1], 9.5, 11.5);
		}
	}
}
