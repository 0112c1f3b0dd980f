using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// XPS ファイルを選び、OK でその 1 ページ目を画像にして xpsImage に渡す。
	/// pngFlag が true なら同じ名前の .png にも保存する。
	/// </summary>
	public class xps : Form
	{
		private TextBox textFile;

		public bool pngFlag;
		public Image xpsImage;

		public xps()
		{
			Text = "XPS 読み込み";
			DialogParts.AddLabel(this, "XPS ファイル", 0);
			textFile = new TextBox();
			textFile.Location = new Point(12, 12 + DialogParts.RowHeight);
			textFile.Width = 200;
			Controls.Add(textFile);
			Button browse = new Button();
			browse.Text = "参照";
			browse.Location = new Point(218, 10 + DialogParts.RowHeight);
			browse.Width = 70;
			browse.Click += new EventHandler(browse_Click);
			Controls.Add(browse);
			DialogParts.AddOkCancel(this, 2);
			Button ok = (Button)AcceptButton;
			// With no dialog result the form stays open when OK fails; ok_Click sets OK only once
			// the image is made.
			ok.DialogResult = DialogResult.None;
			ok.Click += new EventHandler(ok_Click);
		}

		private void browse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "XPS file (*.xps)|*.xps|All files (*.*)|*.*";
			if (ofd.ShowDialog(this) == DialogResult.OK)
				textFile.Text = ofd.FileName;
			ofd.Dispose();
		}

		private void ok_Click(object sender, EventArgs e)
		{
			try
			{
				// renderFirstPage is never inlined, so WPF loads only when this call runs; a
				// missing WPF or a bad or empty path all end in the message below.
				xpsImage = renderFirstPage(textFile.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show("XPS ファイルを画像に出来ません。\r\n" + ex.Message);
				return;
			}
			if (pngFlag)
				xpsImage.Save(Path.ChangeExtension(textFile.Text, ".png"), ImageFormat.Png);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// WPF で 1 ページ目を 96 dpi の画像にする。WPF の型はこの中だけに置く（WPF の無い環境でも画面は開ける）。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Bitmap renderFirstPage(string path)
		{
			using (System.Windows.Xps.Packaging.XpsDocument document = new System.Windows.Xps.Packaging.XpsDocument(path, FileAccess.Read))
			{
				System.Windows.Documents.DocumentPage page = document.GetFixedDocumentSequence().DocumentPaginator.GetPage(0);
				// Page size is in WPF units of 1/96 inch, so at 96 dpi one unit is one pixel,
				// fraction dropped: an A4 width of 793.7 gives 793.
				System.Windows.Media.Imaging.RenderTargetBitmap target = new System.Windows.Media.Imaging.RenderTargetBitmap(
					(int)page.Size.Width, (int)page.Size.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
				target.Render(page.Visual);
				System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
				encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(target));
				// Left open because a Bitmap made from a stream needs that stream for as long as
				// the bitmap lives.
				MemoryStream png = new MemoryStream();
				encoder.Save(png);
				return new Bitmap(png);
			}
		}
	}
}
