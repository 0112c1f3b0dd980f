// Stand-in for GdiPlusLib (Gdip, BmpProc24), the GDI+ helper library that src/Form1*.cs
// call; it is not served by any registry. Only the called members, doing that work in
// managed code.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GdiPlusLib
{
	public static class Gdip
	{
		/// <summary>The folder of the running program, without a closing separator.</summary>
		public static string GetAppPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
		}

		/// <summary>A 24-bit copy of a 32-bit bitmap.</summary>
		public static Bitmap F32to24(Bitmap bmp)
		{
			Bitmap copy = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);
			copy.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
			using (Graphics g = Graphics.FromImage(copy))
				g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			return copy;
		}
	}

	/// <summary>The bytes of a 24-bit bitmap, B, G, R per pixel, written back on Dispose.</summary>
	public class BmpProc24 : IDisposable
	{
		private Bitmap bmp;
		private BitmapData bits;
		private byte[] bytes;

		public BmpProc24(Bitmap bmp)
		{
			this.bmp = bmp;
			bits = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			bytes = new byte[bits.Stride * bmp.Height];
			Marshal.Copy(bits.Scan0, bytes, 0, bytes.Length);
		}

		/// <summary>The index of the red byte of pixel (x, y); green and blue stand just before it.</summary>
		public int IndexR(int x, int y)
		{
			return y * bits.Stride + x * 3 + 2;
		}

		public byte this[int index]
		{
			get { return bytes[index]; }
			set { bytes[index] = value; }
		}

		public void Dispose()
		{
			if (bits == null)
				return;
			Marshal.Copy(bytes, 0, bits.Scan0, bytes.Length);
			bmp.UnlockBits(bits);
			bits = null;
		}
	}
}
