/*
 * Stands in for a camera during calibration. Each GetCentroid call sleeps one second and counts a
 * step, and the centroid moves in a straight line from (320,240) in a 640x480 frame at the
 * simulator's camera angle. The per-step distance is fixed in the constructor from the scope's
 * declination, so the scope must not be null.
 */
using System;
using System.Threading;
using EQMODTools.scope;

namespace EQMODTools.video
{
	public class CalibrationSimulator:ICentroidFetcher
	{
		static TimeSpan ACQUISITION_DURATION = new TimeSpan(0,0,0,1,0);
		double scale;
		double pixelsbystep;
		int step;
		Telescope fScope;
		TelescopeSimulator fTelescopeSimulator;
		public CalibrationSimulator(Telescope scope,TelescopeSimulator simulator)
		{
			fTelescopeSimulator=simulator;
			fScope=scope;
			step = 0;
			scale = 206.0 * fTelescopeSimulator.CameraPixelSize / fTelescopeSimulator.FocalLength;
			// Example: a pixel size of 5.6 and a focal length of 2000 give a scale of 0.5768. At
			// declination 0, the star then moves about 26.08 pixels per step.
			pixelsbystep = ACQUISITION_DURATION.TotalSeconds / scale * Telescope.SID_RATE * Math.Cos(fScope.Declination/180.0*Math.PI);
		}
		public void GetCentroid()
		{
			Thread.Sleep(ACQUISITION_DURATION);
			step++;
		}
		public bool isCentroidNearBorder(int margin)
		{
			return X() < margin || Y() < margin || X() > Width()-margin || Y() > Height()-margin;
		}
		public double X()
		{
			double angle = fTelescopeSimulator.CameraAngle;
			return 320+pixelsbystep*step*Math.Cos(angle/180.0*Math.PI);
		}
		public double Y()
		{
			double angle = fTelescopeSimulator.CameraAngle;
			return 240+pixelsbystep*step*Math.Sin(angle/180.0*Math.PI);
		}
		public DateTime Tick()
		{
			return DateTime.Now;
		}
		public bool Defined()
		{
			return true;
		}
		public int Width()
		{
			return 640;
		}
		public int Height()
		{
			return 480;
		}
	}
}
