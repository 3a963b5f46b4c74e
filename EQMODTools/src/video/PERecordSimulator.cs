/*
 * Stands in for a camera by returning a centroid that follows a simulated periodic error. The
 * error is a sine of 20 arcsec amplitude with a 60 s period, timed from construction. It is scaled
 * by the cosine of the declination, read once in the constructor. The offset is converted to
 * pixels and placed around the centre of a 640x480 frame, along the simulator's camera angle.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using EQMODTools.scope;
using EQMODTools.math;

namespace EQMODTools.video
{
    public class PERecordSimulator : ICentroidFetcher
    {
        static TimeSpan ACQUISITION_DURATION = new TimeSpan(0,0,0,0,100);
        double scale;
        double pe_max = 20.0;
        double pe_period = 60.0;
        double fCosPhi;
        double fX;
        double fY;
	    DateTime fTick;
        DateTime fStartTime;
        Telescope fScope;
        TelescopeSimulator fScopeSimulator;
        public PERecordSimulator(Telescope scope, TelescopeSimulator simulator) {
        	fScopeSimulator = simulator;
        	fScope = scope;
        	fStartTime = DateTime.Now;
        	// Standard plate-scale formula giving arcsec per pixel, with pixel size in microns and
        	// focal length in millimetres.
        	scale = 206.0* fScopeSimulator.CameraPixelSize / fScopeSimulator.FocalLength;
        	fCosPhi = Math.Cos(scope.Declination/180*Math.PI);
        }
        
        public void GetCentroid() {
        	// Waits 100 ms per call to imitate an exposure.
        	Thread.Sleep(ACQUISITION_DURATION);
        	fTick = DateTime.Now;
        	double t = (fTick-fStartTime).TotalSeconds;
        	// For example, at t = 15 s the sine is 1, so r is 20 arcsec; at 60° declination this
        	// becomes 10 arcsec.
        	double r = pe_max*Math.Sin(2*Math.PI*t/pe_period);
        	//arcsec
        	r *= fCosPhi; 
        	double cameraAngle = fScopeSimulator.CameraAngle;
        	fX = 320 + r*Math.Cos(cameraAngle/180*Math.PI)/scale;
        	fY = 240 + r*Math.Sin(cameraAngle/180*Math.PI)/scale;
        }
        
        public bool isCentroidNearBorder(int margin) {
        	return (X()<margin || Y()<margin || X()>Width() - margin || Y()> Height()-margin );
        }
        
		public double X()
		{
			return fX;
		}

		public double Y()
		{
			return fY;
		}

		public DateTime Tick()
		{
			return fTick;
		}

		public bool Defined()
		{
			// Always true, because every simulated frame has a star.
			return true;
		}

		public int Width() {
			return 640;
		}
		
		public int Height() {
			return 480;
		}

 	}
}
