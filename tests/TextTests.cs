/*
 * Tests Form1's text drawing. Text is placed in the spin-box rectangle in each AlignDialog mode,
 * and one-line vertical text is tested. Also covered are margin shrinking, the preview overlay,
 * and rich text. Align queues an OK answer carrying the mode, then clicks btnRenderText with Shift
 * held to open that dialog; a later plain click draws. Children, the list, spin boxes and the page
 * bitmap are reached through PageTests.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class TextTests
	{
		internal static RichTextBox Box(Form1 form)
		{
			return Ui.Get<RichTextBox>(form, "richTextBox1");
		}

		internal static void Align(Form1 form, int mode)
		{
			// The answer is queued before the click because the modal dialog blocks the click
			// until the timer answers it.
			Ui.Answer(Ui.Ok<AlignDialog>(d => d.C1align = mode));
			Ui.Click(form, "btnRenderText", true);
		}

		private static RenderText Child(Form1 form, int index)
		{
			return (RenderText)PageTests.Document(form).Body.Children[index];
		}

		/// <summary>
		/// Counts pixels with brightness below 0.5 in a millimetre box at 96 dpi. For example, x
		/// from 20 to 100 mm scans px 75 up to 377.
		/// </summary>
		private static int DarkPixels(Bitmap page, double x, double y, double x2, double y2)
		{
			int dark = 0;
			for (int px = (int)(x * 96 / 25.4); px < x2 * 96 / 25.4; px++)
				for (int py = (int)(y * 96 / 25.4); py < y2 * 96 / 25.4; py++)
					if (page.GetPixel(px, py).GetBrightness() < 0.5)
						dark++;
			return dark;
		}

		[Fact]
		public void TextIsDrawnInTheRectangleInEachMode()
		{
			Ui.Run(form =>
			{
				Box(form).Text = "ab\ncd";
				// Each mode adds a new child at index mode. Modes 0–2 keep the text as typed.
				// Modes 3 and 4 turn it into full-width columns joined by \r, with mode 4
				// reversing the column order.
				string[] expected = { "ab\ncd", "ab\ncd", "ab\ncd", "ａｃ\rｂｄ\r", "ｃａ\rｄｂ\r" };
				for (int mode = 0; mode < 5; mode++)
				{
					Align(form, mode);
					Ui.Click(form, "btnRenderText");
					Assert.Equal(expected[mode], Child(form, mode).Text);
				}
				Assert.Equal("文字列描画\r縦右　0", Ui.Get<Button>(form, "button11").Text);
				// The first three modes differ only in horizontal alignment: left, centre and
				// right.
				Assert.Equal(new[] { AlignHorzEnum.Left, AlignHorzEnum.Center, AlignHorzEnum.Right }, Enumerable.Range(0, 3).Select(i => Child(form, i).Style.TextAlignHorz).ToArray());
				// The first list row shows the kind, the rectangle's four values in millimetres,
				// and the text's first line.
				Assert.Equal("文字列　　　　　 ｜ 020.0mm ｜ 020.0mm ｜ 100.0mm ｜ 060.0mm ｜ ab", PageTests.List(form)[0]);
				// There must be ink inside the rectangle and none in the area below and to its
				// right.
				Assert.True(DarkPixels(PageTests.Page(form), 20, 20, 100, 60) > 20);
				Assert.Equal(0, DarkPixels(PageTests.Page(form), 100, 60, 180, 100));
			});
		}

		[Fact]
		public void OneLineVerticalTextDrawsTheMarkedCharactersTurned()
		{
			Ui.Run(form =>
			{
				Box(form).Text = "ｱｰﾄ(1)";
				Align(form, 5);
				Ui.Click(form, "btnRenderText");
				// Mode 5 splits the text into two children. Upright characters take every other
				// row of child 0, while ー, ( and ) fill the gaps in child 1, drawn turned at 270°.
				Assert.Equal("ア\r　\rト\r　\r１\r　\r", Child(form, 0).Text);
				Assert.Equal("　ー　（　）", Child(form, 1).Text);
				Assert.Equal(0F, Child(form, 0).Style.TextAngle);
				Assert.Equal(270F, Child(form, 1).Style.TextAngle);
				Assert.Equal(new[] { "文字縦１列　　　", "文字縦２列　　　" }, PageTests.List(form).Select(s => s.Substring(0, 8)));
				Assert.InRange(PageTests.Spin(form, 1).Value, 16.2M, 16.4M);

				Align(form, 6);
				PageTests.SetRectangle(form, 20, 20, 100, 100);
				Ui.Click(form, "btnRenderText");
				// Mode 6 bottom-aligns the text: six 10.5 pt lines of 3.704 mm each put Y at 100 −
				// 22.225 = 77.775 mm.
				Assert.Equal(100.0 - 10.5 * 25.4 / 72 * 6, Child(form, 3).Y.Value, 3);
			});
		}

		[Fact]
		public void ARectangleOutsideTheMarginsIsShrunkOnlyWhenTheUserAgrees()
		{
			Ui.Run(form =>
			{
				Box(form).Text = "余白";
				// X = 5 mm lies outside the margin. After No nothing is drawn; after Yes, X
				// becomes 10 and the width 90, so the right edge stays at 100.
				PageTests.SetRectangle(form, 5, 20, 100, 60);
				Ui.Answer(Ui.Reply(DialogResult.No));
				Ui.Click(form, "btnRenderText");
				Assert.Empty(PageTests.Document(form).Body.Children);
				Ui.Answer(Ui.Reply(DialogResult.Yes));
				Ui.Click(form, "btnRenderText");
				Assert.Equal(10.0, Child(form, 0).X.Value);
				Assert.Equal(90.0, Child(form, 0).Width.Value);
			});
		}

		[Fact]
		public void PreviewShowsTheTextAsAnOverlayOnlyAndShiftClearsIt()
		{
			Ui.Run(form =>
			{
				Box(form).Text = "仮表示";
				Ui.Click(form, "btnPreview");
				// Preview only sets PageLayout.Overlay and leaves the body empty; a Shift click
				// clears it.
				RenderText overlay = (RenderText)PageTests.Document(form).PageLayout.Overlay;
				Assert.Equal("仮表示", overlay.Text);
				Assert.Equal(Color.AliceBlue, overlay.Style.BackColor);
				Assert.Empty(PageTests.Document(form).Body.Children);
				Ui.Click(form, "btnPreview", true);
				Assert.Null(PageTests.Document(form).PageLayout.Overlay);
			});
		}

		[Fact]
		public void RichTextIsPlacedOrOverlaidAndTheBoxPastesClearsAndZooms()
		{
			Ui.Run(form =>
			{
				// The RTF pasted from the clipboard is used twice: a Shift click overlays it and a
				// plain click adds it to the body. Spin box 5 then sets the box's zoom.
				Clipboard.SetData(DataFormats.Rtf, @"{\rtf1\ansi Pasted}");
				Ui.Click(form, "btnClipToRich");
				Assert.Equal("Pasted", Box(form).Text.Trim());
				Ui.Click(form, "btnRenderRichText", true);
				Assert.Equal("Pasted", ((RenderRichText)PageTests.Document(form).PageLayout.Overlay).Text.Trim());
				Ui.Click(form, "btnRenderRichText");
				Assert.Equal("Pasted", ((RenderRichText)PageTests.Document(form).Body.Children[0]).Text.Trim());
				Assert.StartsWith("リッチテキスト　", PageTests.List(form)[0]);

				PageTests.Spin(form, 5).Value = 2;
				Assert.Equal(2F, Box(form).ZoomFactor);
				Ui.Click(form, "btnRichBoxClear");
				Assert.Equal("", Box(form).Text);
			});
		}
	}
}
