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
				Assert.Equal(new[] { "直線　　　　　　", "矩形　　　　　　", "角丸矩形　　　　", "塗潰指定色矩形　", "塗潰白色矩形　　" },
					PageTests.List(form).Select(s => s.Substring(0, 8)).ToArray());
				Assert.Equal(new[] { typeof(RenderLine), typeof(RenderRectangle), typeof(RenderRoundRectangle), typeof(RenderRectangle), typeof(RenderRectangle) },
					PageTests.Document(form).Body.Children.Select(c => c.GetType()).ToArray());

				Bitmap page = PageTests.Page(form);
				Assert.True(PageTests.At(page, 60, 40).GetBrightness() < 0.9F);
				Assert.True(PageTests.At(page, 30, 100).GetBrightness() < 0.9F);
				Assert.Equal(Color.White.ToArgb(), PageTests.At(page, 110.3, 80.3).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), PageTests.At(page, 40, 145).ToArgb());
				Assert.Equal(Color.White.ToArgb(), PageTests.At(page, 60, 160).ToArgb());
			});
		}

		[Fact]
		public void EraseLastAndClearAllTakeTheSameItemsFromThePageAndTheList()
		{
			Ui.Run(form =>
			{
				Ui.Answer(Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnEraseLastRender");
				AddShapes(form);
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnEraseLastRender");
				Assert.Equal(4, PageTests.Document(form).Body.Children.Count);
				Assert.Equal(4, PageTests.List(form).Count);
				Assert.StartsWith("塗潰指定色矩形", PageTests.List(form)[3]);

				Ui.Answer(Ui.Reply(DialogResult.No));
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
			string file = Path.Combine(Path.GetTempPath(), "scrap" + Guid.NewGuid().ToString("N") + ".C1D");
			Ui.Run(form =>
			{
				Ui.Get<RichTextBox>(form, "richTextBox1").Text = "保存する頁";
				Ui.Click(form, "btnRenderText");
				AddShapes(form);
				PageTests.Document(form).PageLayout.Watermark = new RenderImage { Image = PictureTests.Picture(), X = "0mm", Y = "0mm", Width = "20mm", Height = "10mm" };
				Bitmap before = PageTests.Page(form);
				string[] list = PageTests.List(form).ToArray();

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnRenderSave");
				Assert.True(File.Exists(Path.ChangeExtension(file, ".C1L")));
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnClearAll");
				PageTests.Document(form).PageLayout.Watermark = null;

				Ui.Answer(Ui.File(file), Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnRenderLoad");
				Assert.Equal(list, PageTests.List(form).ToArray());
				Bitmap after = PageTests.Page(form);
				for (int x = 0; x < before.Width; x += 3)
					for (int y = 0; y < before.Height; y += 3)
						Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
			});
		}

		[Fact]
		public void PrintPutsThePageOnThePrinter()
		{
			string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			DateTime start = DateTime.Now.AddSeconds(-1);
			Ui.Run(form =>
			{
				Ui.Click(form, "btnPrint");
				AddShapes(form);
				Ui.Answer(Ui.Reply(DialogResult.OK));
				Ui.Click(form, "btnPrint");
				Assert.NotNull(Ui.Get<System.Drawing.Printing.PrinterSettings>(form, "psr"));
			});
			for (int i = 0; i < 100 && !(Directory.Exists(pdfs) && Directory.GetFiles(pdfs, "*.pdf").Any(f => File.GetLastWriteTime(f) >= start)); i++)
				Thread.Sleep(200);
			Assert.Contains(Directory.GetFiles(pdfs, "*.pdf"), f => File.GetLastWriteTime(f) >= start && new FileInfo(f).Length > 1000);
		}
	}
}
