// Stand-in for the old OpenCvSharp API (IplImage, Cv, BitmapConverter) as Form1.OutImage
// calls it: no served version of OpenCvSharp has that API. Only the called members; the
// image really holds the bitmap's pixels, 8-bit channels in the order B, G, R.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp
{
	public enum BitDepth { U8 = 8 }

	public struct CvSize
	{
		public int Width;
		public int Height;

		public CvSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class IplImage
	{
		internal CvSize size;
		internal int channels;
		internal byte[] data;

		public IplImage(CvSize size, BitDepth depth, int channels)
		{
			this.size = size;
			this.channels = channels;
			data = new byte[size.Width * size.Height * channels];
		}
	}

	public static class Cv
	{
		public static CvSize Size(int width, int height)
		{
			return new CvSize(width, height);
		}

		public static IplImage CreateImage(CvSize size, BitDepth depth, int channels)
		{
			return new IplImage(size, depth, channels);
		}

		/// <summary>Frees the image's pixel buffer.</summary>
		public static void ReleaseImage(IplImage image)
		{
			image.data = null;
		}
	}

	public static class BitmapConverter
	{
		/// <summary>Copies the bitmap's pixels into a three-channel image of its size.</summary>
		public static void ToIplImage(Bitmap src, IplImage dst)
		{
			if (src.Width != dst.size.Width || src.Height != dst.size.Height || dst.channels != 3)
				throw new ArgumentException("画像の大きさかチャンネル数が合いません。");
			Rectangle all = new Rectangle(0, 0, src.Width, src.Height);
			BitmapData bits = src.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				int row = src.Width * 3;
				for (int y = 0; y < src.Height; y++)
					Marshal.Copy(bits.Scan0 + y * bits.Stride, dst.data, y * row, row);
			}
			finally
			{
				src.UnlockBits(bits);
			}
		}
	}
}
