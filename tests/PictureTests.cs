using System.Drawing;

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
	}
}
