// Stand-in for the scanner device: there is no scanner here. The page it hands over as
// scanned is the picture in the image file that the environment variable
// TOSCRAPBOOK_SCANNER_IMAGE names.
using System;
using System.Drawing;
using System.IO;

namespace toScrapBook
{
	public static class ScannerSource
	{
		/// <summary>The scanned page, or null when the scanner gives none.</summary>
		public static Bitmap Acquire()
		{
			string file = Environment.GetEnvironmentVariable("TOSCRAPBOOK_SCANNER_IMAGE");
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return null;
			using (Image image = Image.FromFile(file))
				return new Bitmap(image);
		}
	}
}
