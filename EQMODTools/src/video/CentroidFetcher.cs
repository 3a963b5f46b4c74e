/*
 * Takes one webcam frame per GetCentroid call and measures the star centroid against the dark
 * frame. The X, Y, Defined and Tick accessors then return the results of the latest call. Cam must
 * be set before any frame-based call. The same Centroid instance is reused between calls unless
 * ForceRefresh is set.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using EQMODTools.math;
using System.Diagnostics; 

namespace EQMODTools.video
{
	/// <summary>
	/// Description of CentroidFetcher.
	/// </summary>
	public class CentroidFetcher : ICentroidFetcher
	{
		private Capture fCam;
		private Bitmap fDark;
		private double fCx;
		private double fCy;
		private bool fDefined;
		private DateTime fTick;
		private Centroid center = new Centroid();
		private bool fForceRefresh;
		
		public Capture Cam { set {fCam = value;} }

		public Bitmap Dark { set {fDark = value;} }
		
		public double X()
		{
			return fCx;
		}
		
		public double Y()
		{
			return fCy;
		}
		
		public bool Defined()
		{
			return fDefined;
		}
		
		public DateTime Tick()
		{
			return fTick;
		}
		
		public int Width() {
			return fCam.Width;
		}
		
		public int Height() {
			return fCam.Height;
		}
		
		public bool ForceRefresh { set {fForceRefresh = value;}}
		
		public void GetCentroid()
		{
			Trace.WriteLine("getCentroid : start");
			Trace.Indent();
			
			fTick = DateTime.Now;
			IntPtr imageDataPtr = fCam.Click();
			// The bitmap wraps the unmanaged buffer returned by Click and does not copy it.
			Bitmap image = new Bitmap(fCam.Width, fCam.Height, fCam.Stride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, imageDataPtr);
			if (fForceRefresh)
			{
				center = new Centroid();
			}
			center.computeCentroid(0,image, fDark);
			fCx  = center.X;
			fCy = center.Y;
			fDefined = center.IsDefined;
			// The bitmap is disposed before the buffer it reads from is freed.
			image.Dispose();
			Marshal.FreeCoTaskMem(imageDataPtr);
			Trace.Unindent();
		}

		public bool isCentroidNearBorder(int margin) {
			// Compares against the full camera size, excluding a strip margin pixels wide on each
			// edge.
			return (fCx<margin || fCy<margin || fCx>fCam.Width - margin || fCy> fCam.Height-margin );
		}
		
	}
}
