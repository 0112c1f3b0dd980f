using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// スキャナから 1 ページ読み取って示し、名前を付けて画像ファイルに保存する。
	/// </summary>
	public class scanner : Form
	{
		private PictureBox pictureScan;
		private Button btnSave;

		public scanner()
		{
			Text = "スキャナ";
			ClientSize = new Size(420, 560);
			pictureScan = new PictureBox();
			pictureScan.Location = new Point(8, 44);
			pictureScan.Size = new Size(404, 508);
			pictureScan.SizeMode = PictureBoxSizeMode.Zoom;
			pictureScan.BorderStyle = BorderStyle.FixedSingle;
			Button btnScan = new Button();
			btnScan.Text = "読み取り";
			btnScan.Location = new Point(8, 8);
			btnScan.Size = new Size(100, 28);
			btnScan.Click += new EventHandler(btnScan_Click);
			btnSave = new Button();
			btnSave.Text = "保存";
			btnSave.Location = new Point(116, 8);
			btnSave.Size = new Size(100, 28);
			btnSave.Enabled = false;
			btnSave.Click += new EventHandler(btnSave_Click);
			Controls.Add(pictureScan);
			Controls.Add(btnScan);
			Controls.Add(btnSave);
		}

		private void btnScan_Click(object sender, EventArgs e)
		{
			Bitmap page = ScannerSource.Acquire();
			if (page == null)
			{
				MessageBox.Show("スキャナから読み取れませんでした。");
				return;
			}
			// The picture box does not dispose an image it drops, so the last page is freed here
			// before it is replaced.
			if (pictureScan.Image != null)
				pictureScan.Image.Dispose();
			pictureScan.Image = page;
			// Save is enabled only here, after a page is shown, so btnSave_Click always finds an
			// image.
			btnSave.Enabled = true;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.InitialDirectory = GdiPlusLib.Gdip.GetAppPath();
			sfd.Filter = "PNG file (*.png)|*.png|JPEG file (*.jpg)|*.jpg|Bitmap file (*.bmp)|*.bmp";
			sfd.Title = "スキャン画像保存";
			if (sfd.ShowDialog(this) == DialogResult.OK)
			{
				// The format follows the extension, case aside: .JPG gives JPEG, .bmp gives BMP,
				// and any other, such as .png or .jpeg, gives PNG.
				ImageFormat format = ImageFormat.Png;
				string extension = Path.GetExtension(sfd.FileName).ToLowerInvariant();
				if (extension == ".jpg")
					format = ImageFormat.Jpeg;
				else if (extension == ".bmp")
					format = ImageFormat.Bmp;
				pictureScan.Image.Save(sfd.FileName, format);
			}
			sfd.Dispose();
		}
	}
}
