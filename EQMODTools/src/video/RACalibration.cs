/*
 * Measures the drift direction and image scale for RA guiding. Calibrate runs on a
 * BackgroundWorker: it stops tracking, samples the star centroid until Duration passes or the star
 * nears the edge, then restores tracking and slews back. The direction is the principal axis of
 * the points, and the scale is the average of the pairwise speed estimates taken against SID_RATE.
 * An optional step then offsets the declination to sign the perpendicular Dec direction. Fetcher
 * must be set beforehand; with no Scope, nothing is moved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using EQMODTools.math;
using EQMODTools.scope;

namespace EQMODTools.video
{
	public class RACalibration
	{
		/// <summary>
		/// Codes passed to ReportProgress during Calibrate.
		/// </summary>
		public static int IMAGE_ACQUIRED=0;
		public static int DONE=1;
		public static int UNDEFINED_CENTROID=2;

		public static int STATUS_OK=0;
		public static int STATUS_DECLINATION_TOO_HIGH=1;

		static TimeSpan STOP_DURATION = new TimeSpan(0,0,0,0,500);
		static int MARGIN=10;
		ICentroidFetcher centroidFetcher;

		Telescope fScope;
		TimeSpan fDuration;
		double fDeclination;
		bool fDecCalibration;
		double fPixelSize=5.6;

		double fNx;
		double fNy;
		double fScale;
		double fDecNx;
		double fDecNy;
		double fCorr;
		double fCx;
		double fCy;
		int fImageCount;
		int fStatus=STATUS_OK;
		string fStatusMessage="";

		public ICentroidFetcher Fetcher
		{
			set{
				centroidFetcher=value;
			}
		}
		public Telescope Scope
		{
			get{
				return fScope;
			}
			set{
				fScope=value;
			}
		}
		public TimeSpan Duration
		{
			set
			{
				fDuration=value;
			}
		}
		public double Declination
		{
			set
			{
				fDeclination=value;
			}
		}
		public bool DecCalibration
		{
			set
			{
				fDecCalibration=value;
			}
		}
		public double PixelSize
		{
			get
			{
				return fPixelSize;
			}
			set
			{
				fPixelSize=value;
			}
		}
		public double Nx
		{
			get
			{
				return fNx;
			}
		}
		public double Ny
		{
			get
			{
				return fNy;
			}
		}
		public double Scale
		{
			get
			{
				return fScale;
			}
		}
		public double DecNx
		{
			get
			{
				return fDecNx;
			}
		}
		public double DecNy
		{
			get
			{
				return fDecNy;
			}
		}
		public double FL
		{
			get
			{
				return 206.0 * fPixelSize / fScale;
			}
		}
		public double Corr
		{
			get
			{
				return fCorr;
			}
		}
		public double Cx
		{
			get
			{
				return fCx;
			}
		}
		public double Cy
		{
			get
			{
				return fCy;
			}
		}
		public int ImageCount
		{
			get
			{
				return fImageCount;
			}
		}
		public int Status
		{
			get
			{
				return fStatus;
			}
		}
		public string StatusMessage
		{
			get
			{
				return fStatusMessage;
			}
		}
        

		public RACalibration()
		{
		}
		
		public void Calibrate(BackgroundWorker worker,DoWorkEventArgs e)
		{
			System.Diagnostics.Trace.WriteLine("Calibration : start");
			System.Diagnostics.Trace.Indent();
			double RA=0;
			double DEC=0;
			fCx=-1;
			fCy=-1;
			fStatus=STATUS_OK;
			fStatusMessage="";
			// Drift scales with cos(declination), and at 85 degrees it is under a tenth of its
			// equator value. This check runs before any mount command.
			if( fScope != null && Math.Abs(fScope.Declination)>85)
			{
				fStatus=STATUS_DECLINATION_TOO_HIGH;
				fStatusMessage="Calibration failed, star declination too high : "+fScope.Declination+".\nPlease select a bright star near celestial equator.";
				return;
			}
			if( fScope != null)
			{
				fScope.Tracking = false;
				// Turning tracking off lets the star drift, and the pause lets the mount stop. RA
				// and DEC are saved for the slew back.
				Thread.Sleep(STOP_DURATION);
				RA=fScope.RightAscension;
				DEC=fScope.Declination;
			}
			// we begin to take some images
			DateTime start=DateTime.Now;
			List<double> X=new List<double>();
			List<double> Y=new List<double>();
			LinearRegression regression=new LinearRegression();
			List<DateTime> ticks=new List<DateTime>();
			bool quit=false;
			while(  DateTime.Now-start < fDuration && !quit )
			{
				centroidFetcher.GetCentroid();
				ticks.Add( centroidFetcher.Tick() );
				// Stored before the Defined check, so Cx and Cy show the latest reading even when
				// the loop stops on an undefined centroid.
				fCx= centroidFetcher.X();
				fCy= centroidFetcher.Y();
				if( !centroidFetcher.Defined() )
				{
					worker.ReportProgress(UNDEFINED_CENTROID);
					break;
				}
				X.Add(centroidFetcher.X());
				Y.Add(centroidFetcher.Y());
				regression.addPoint(centroidFetcher.X(),centroidFetcher.Y());
				fImageCount=X.Count;
				// quit when centroid is near image border!) 
				quit = centroidFetcher.isCentroidNearBorder(MARGIN) || nextCentroidOut(X, Y);
				worker.ReportProgress(IMAGE_ACQUIRED);
			}
			worker.ReportProgress(DONE);
			if( fScope != null )
			{
				fScope.Tracking = true;
				if(fScope.CanSlew )
				{
					fScope.SlewToCoordinates(RA,DEC);
				}
			}
			int N=X.Count;
			// With fewer than two points, only Corr is reset; Nx, Ny and Scale keep values from an
			// earlier run.
			if( N < 2)
			{
				fCorr = 0;
				return;
			}
			// Equal x alone is a drift along the image height; only a star that did not move gives
			// no direction.
			if( regression.Failed && regression.Vy==0 )
			{
				fCorr=0;
				return;
			}
			// Unit vector along the principal axis of the points, which holds whichever image axis
			// the drift runs along.
			double angle=0.5*Math.Atan2(2*regression.Cov,regression.Vx-regression.Vy);
			fNx=Math.Cos(angle);
			fNy=Math.Sin(angle);
			// Points N against the drift from the first sample to the last. A move from x 320 to
			// 400 with N=(1,0) gives +80, so N becomes (-1,0).
			if( fNx*(X[N-1]-X[0])+fNy*(Y[N-1]-Y[0])>=0)
			{
				fNx=-fNx;
				fNy=-fNy;
			}
			// Uses the Declination property set by the caller, not the value read from the scope.
			double cosDeclination=Math.Cos(fDeclination/180.0*Math.PI);
			Average scaleEstimation = new Average();
			// n points give n(n-1)/2 pair estimates.
			for(int i=0; i < X.Count-1; i++)
			{
				for( int j=i+1; j < X.Count; j++)
				{
					double distance2=(X[j]-X[i])*(X[j]-X[i])+(Y[j]-Y[i])*(Y[j]-Y[i]);
					double deltaT=(ticks[j]-ticks[i]).TotalSeconds;
					double pixelSpeed = Math.Sqrt(distance2) / deltaT;
					// square root projection provides the total "arc seconds apparent move per second of time"		
					// corrected from declination to get real sky arc seconds
					double scaleEstimate=Telescope.SID_RATE/pixelSpeed * cosDeclination;
					System.Diagnostics.Trace.WriteLine("temp scale="+scaleEstimate);
					scaleEstimation.addValue(scaleEstimate);
				}
			}
			fScale=scaleEstimation.Value;
			System.Diagnostics.Trace.WriteLine("scale new method="+fScale);
			System.Diagnostics.Trace.WriteLine("scale deviation = "+scaleEstimation.Deviation);
			System.Diagnostics.Trace.WriteLine("FL  = "+FL);
			fCorr = regression.Corr;
			System.Diagnostics.Trace.WriteLine("Correlation : "+fCorr);
			System.Diagnostics.Trace.Unindent();
			System.Diagnostics.Trace.WriteLine("Calibration : end");
			// dec calibration
			if(fDecCalibration && fScope != null && fScope.CanSlew)
			{
				centroidFetcher.GetCentroid();
				double x0=centroidFetcher.X();
				double y0=centroidFetcher.Y();
				// Offsets the declination by 20 times the scale over 3600, about 20 pixels at the
				// measured scale.
				double newDec=DEC - 20*fScale/60/60;
				fScope.SlewToCoordinates(RA,newDec);
				centroidFetcher.GetCentroid();
				double x1=centroidFetcher.X();
				double y1=centroidFetcher.Y();
				fScope.SlewToCoordinates(RA,DEC);
				// The Dec direction is N turned 90 degrees, flipped to agree with the measured
				// move.
				fDecNx=-fNy;
				fDecNy=fNx;
				if( (x1-x0)*fDecNx+(y1-y0)*fDecNy < 0)
				{
					fDecNx=-fDecNx;
					fDecNy=-fDecNy;
				}
			}
		}
		bool nextCentroidOut(List<double> xs,List<double> ys)
		{
			if( xs.Count < 2 )
				return false;
			// Projects the next point linearly from the last two. x values of 600 then 625 project
			// to 650, which is past a 640-wide frame, so the method returns true.
			double projx=2*(xs[xs.Count-1]) - xs[xs.Count-2];
			double projy=2*(ys[xs.Count-1]) - ys[xs.Count-2];
			if( projx <= 0 || projy <= 0)
				return true;
			if( projx >= centroidFetcher.Width() || projy >= centroidFetcher.Height())	
				return true;
			return false;
		}
	}
}
