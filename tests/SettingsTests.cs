/*
 * Checks the style settings and list tools: the line style dialog, spacing and font choices, named
 * presets, deleting chosen items and two text helpers. ReadOut gives the text of textBox1 or
 * textBox2, where the form shows the current line and font settings. Choose returns a dialog
 * handler that selects list rows and presses the dialog's first button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;

namespace toScrapBook.Tests
{
	public class SettingsTests
	{
		private static string ReadOut(Form1 form, int n)
		{
			return Ui.Get<TextBox>(form, "textBox" + n).Text;
		}

		/// <summary>Selects the entries of FormList and presses its button.</summary>
		private static Action<Form> Choose(params int[] entries)
		{
			return dialog =>
			{
				// Takes the first ListBox and first Button among the dialog's top-level controls,
				// so it depends on their order; selecting two rows keeps both only in a list that
				// allows several.
				ListBox list = dialog.Controls.OfType<ListBox>().First();
				foreach (int entry in entries)
					list.SetSelected(entry, true);
				dialog.Controls.OfType<Button>().First().PerformClick();
			};
		}

		[Fact]
		public void LineStyleChangesTheReadOutAndTheNextRectangleAndCancelKeepsIt()
		{
			Ui.Run(form =>
			{
				// The pen dialog returns width 1 mm, red, dash-dot and a 2 mm corner radius; pixel
				// (40, 3) of the pictureBox3 sample must then be red.
				Ui.Answer(Ui.Ok<penDialog>(d => { d.C1lfWidth = "1mm"; d.C1lfColor = Color.Red; d.C1lfDashStyle = DashStyle.DashDot; d.C1Radius = "2mm"; }));
				Ui.Click(form, "btnLineStyle");
				Assert.Equal("ライン　：幅 1mm  線種：一点鎖線 矩形角半径 2mm", ReadOut(form, 1));
				Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Ui.Get<PictureBox>(form, "pictureBox3").Image).GetPixel(40, 3).ToArgb());
				// A cancelled second dialog keeps those settings, so the next rectangle is round
				// with a 2 mm radius, dash-dot and red.
				Ui.Answer(Ui.Reply(DialogResult.Cancel));
				Ui.Click(form, "btnLineStyle");
				Ui.Click(form, "btnRectangle");
				RenderRoundRectangle shape = (RenderRoundRectangle)PageTests.Document(form).Body.Children[0];
				Assert.Equal(DashStyle.DashDot, shape.Style.ShapeLine.DashStyle);
				Assert.Equal(Color.Red, shape.Style.ShapeLine.Color);
				Assert.Equal(2.0, shape.RoundRectangle.EllipseWidth.Value);
			});
		}

		[Fact]
		public void CharSpacingFontAndFontSizeChangeTheReadOut()
		{
			Ui.Run(form =>
			{
				Ui.Answer(Ui.Ok<jikanDialog>(d => { d.charSpacing = 0.5F; d.charWidth = 120; d.lineSpacing = 150; }));
				Ui.Click(form, "btnCharSpace");
				Assert.Contains("行間 150% 字間 0.5mm　字幅　120%", ReadOut(form, 2));

				// The font dialog is answered No first, then the size list holding 20 is picked
				// and accepted.
				Ui.Answer(Ui.Reply(DialogResult.No), dialog =>
				{
					ListBox sizes = dialog.Controls.OfType<ListBox>().First(l => l.Items.Cast<object>().Any(i => i.ToString() == "20"));
					sizes.SelectedItem = sizes.Items.Cast<object>().First(i => i.ToString() == "20");
					((Button)dialog.AcceptButton).PerformClick();
				});
				Ui.Click(form, "btnFont");
				Assert.Contains("20 Pt", ReadOut(form, 2));

				PageTests.SetRectangle(form, 20, 20, 100, 30);
				// A rectangle 10 mm high, y 20 to 30, sets the document font to 24 Pt.
				Ui.Click(form, "btnSetFontSize");
				Assert.Contains("24 Pt", ReadOut(form, 2));
				Assert.Equal(24F, PageTests.Document(form).Style.FontSize);
				PageTests.Spin(form, 4).Value = 50;
				// With the bottom moved to 50, this press sets y to 40, so the rectangle is again
				// 10 mm high, matching the 24 Pt size.
				Ui.Click(form, "btnSetFontSize", true);
				Assert.Equal(40M, PageTests.Spin(form, 2).Value);
			});
		}

		[Fact]
		public void APresetStoredUnderANameLoadsBack()
		{
			Ui.Run(form =>
			{
				Ui.Set(form, "C1fontSize", 14F);
				Ui.Set(form, "C1fontBold", true);
				Ui.Set(form, "C1fontColor", Color.FromArgb(10, 20, 30));
				Ui.Set(form, "C1lfDashStyle", DashStyle.Dot);
				Ui.Set(form, "C1Radius", (Unit)"3mm");
				// Preset 4 is stored under the name given in the input dialog; loading preset 1
				// then gives 16 Pt Bold, and the list shown on the next press still holds preset 4
				// with its 14 Pt size and colour 10, 20, 30.
				Ui.Answer(Choose(4), Ui.Ok<inputDialog>(d => d.def = "試し"));
				Ui.Click(form, "btnInitial", true);

				Ui.Answer(Choose(1));
				Ui.Click(form, "btnInitial");
				Assert.StartsWith("フォント：IPAGothic Bold\r\n　　16 Pt", ReadOut(form, 2));

				string shown = null;
				Ui.Answer(dialog => { shown = string.Join("|", dialog.Controls.OfType<ListBox>().First().Items.Cast<string>()); Choose(4)(dialog); });
				Ui.Click(form, "btnInitial");
				Assert.Contains("設定番号 4  試し\r\n　　フォント：IPAGothic Bold \r\n　　14 Pt  色 R,G,B(10,20,30)", shown);
				Assert.StartsWith("フォント：IPAGothic Bold\r\n　　14 Pt", ReadOut(form, 2));
				Assert.Equal(Color.FromArgb(10, 20, 30), Ui.Get<Color>(form, "C1fontColor"));
				// The test never sets the line width, so the 0.3 mm read back is the width the
				// form had when preset 4 was stored.
				Assert.Equal("ライン　：幅 0.3mm  線種：点線 矩形角半径 3mm", ReadOut(form, 1));
			});
		}

		[Fact]
		public void ChosenItemsLeaveThePageAndTheListTogetherTheFirstAmongThem()
		{
			Ui.Run(form =>
			{
				Ui.Click(form, "btnRenderLine");
				Ui.Click(form, "btnRectangle");
				Ui.Click(form, "btnWhiteRectangle");
				// Rows 0 and 2, the line and the white rectangle, go, so the plain rectangle left
				// is the only body child and the only list entry.
				Ui.Answer(Choose(0, 2));
				Ui.Click(form, "btnDeleteRend");
				Assert.Equal(new[] { "矩形　　　　　　" }, PageTests.List(form).Select(s => s.Substring(0, 8)).ToArray());
				Assert.IsType<RenderRectangle>(PageTests.Document(form).Body.Children.Single());

				Ui.Answer(Ui.Reply(DialogResult.Cancel));
				Ui.Click(form, "btnDeleteRend");
				Assert.Single(PageTests.List(form));
			});
		}

		[Fact]
		public void HanToZenWidensEachCharacterAndDashNamesTurnBack()
		{
			Ui.Run(form =>
			{
				// Each half-width letter, digit, space, sign and katakana becomes one full-width
				// character, the voiced mark staying a character of its own, and the kanji passes
				// through.
				Assert.Equal("Ａｚ　０９！～ア゛ー。漢", Ui.Call(form, "hanToZen", false, "Az 09!~ｱﾞｰ｡漢"));
				// Each dash style must survive a trip to its name and back.
				foreach (DashStyle style in new[] { DashStyle.Solid, DashStyle.Dot, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot })
					Assert.Equal(style, Ui.Call(form, "dashStylefromDash", false, Ui.Call(form, "mesOfDashStyle", false, style)));
			});
		}
	}
}
