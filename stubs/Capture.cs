// Stand-in for the webcam: the Capture class that drove a camera through DirectShow, which is
// neither served here nor runs on Linux. It serves, one a Click, the image files of the folder
// that the environment setting STUB_CAMERA_FRAMES names, in name order and round again, each in a
// buffer from Marshal.AllocCoTaskMem laid out as Width, Height and Stride say. The callers read
// it as a Format24bppRgb Bitmap made on that buffer, which libgdiplus (System.Drawing under Mono)
// reads at 4 bytes a pixel, so each pixel takes 4 bytes here (blue, green, red, unused) and Stride
// is 4 times Width. It shows each frame in the preview it is given. With no folder or no image it
// throws.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EQMODTools.video
{
	public class Capture
	{
		static string[] IMAGE_EXTENSIONS = { ".bmp", ".gif", ".jpeg", ".jpg", ".png", ".tif", ".tiff" };

		string[] fFrames;
		int fNext;
		int fWidth;
		int fHeight;
		PictureBox fPreview;

		public Capture(PictureBox preview)
		{
			fPreview = preview;
			string folder = Environment.GetEnvironmentVariable("STUB_CAMERA_FRAMES");
			if (folder == null || !Directory.Exists(folder)) {
				throw new IOException("no camera: STUB_CAMERA_FRAMES names no folder");
			}
			fFrames = Array.FindAll(Directory.GetFiles(folder),
				f => Array.IndexOf(IMAGE_EXTENSIONS, Path.GetExtension(f).ToLowerInvariant()) >= 0);
			if (fFrames.Length == 0) {
				throw new IOException("no camera: no image in " + folder);
			}
			Array.Sort(fFrames, StringComparer.Ordinal);
			Bitmap first = new Bitmap(fFrames[0]);
			fWidth = first.Width;
			fHeight = first.Height;
			show(first);
		}

		public int Width {
			get { return fWidth; }
		}

		public int Height {
			get { return fHeight; }
		}

		public int Stride {
			get { return 4 * fWidth; }
		}

		/// <summary>
		/// The next frame, in a buffer that the caller frees with Marshal.FreeCoTaskMem.
		/// </summary>
		public IntPtr Click()
		{
			Bitmap frame = new Bitmap(fFrames[fNext]);
			fNext = (fNext + 1) % fFrames.Length;
			BitmapData data = frame.LockBits(new Rectangle(0, 0, fWidth, fHeight), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
			byte[] pixels = new byte[Stride * fHeight];
			Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
			frame.UnlockBits(data);
			IntPtr buffer = Marshal.AllocCoTaskMem(pixels.Length);
			Marshal.Copy(pixels, 0, buffer, pixels.Length);
			show(frame);
			return buffer;
		}

		void show(Bitmap frame)
		{
			if (fPreview.InvokeRequired) {
				fPreview.BeginInvoke(new MethodInvoker(delegate { show(frame); }));
				return;
			}
			Image shown = fPreview.Image;
			fPreview.Image = frame;
			if (shown != null) {
				shown.Dispose();
			}
		}
	}
}
