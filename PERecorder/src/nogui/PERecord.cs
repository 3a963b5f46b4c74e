/*
 * Records periodic error by tracking a guide star's centroid. Record runs on a BackgroundWorker
 * and writes calibration and mount details to a text file. It skips ten frames and takes a
 * reference centroid. Then, until cancelled, it projects each new centroid's displacement onto the
 * calibration's RA vector, converts that to arcseconds, publishes it through Pe, Cx and Cy with
 * REPORT_PE, and appends a tab-separated line. WorkingDirectory, Fetcher, Scope and Calibration
 * must all be set first; setting Period after Scope overrides the mount's worm period.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

using EQMODTools.video;
using EQMODTools.scope;

namespace PERecorder.nogui {
	class PERecord {
		
		public static int READY = -2; 
		public static int PREPARE = -1;
		public static int ERROR = -5;
		public static int REPORT_PE = -6;
		
		public static String START_TIME_PREFIX = "!StartRecording=";
		public static String WORM_PERIOD_PREFIX = "!WormPeriod=";

				
		private TimeSpan fDurationBetweenRead = new TimeSpan(0,1,0);


		
		String fWorkingDirectory;
		
		ICentroidFetcher centroidFetcher;
		
		public String WorkingDirectory {set { fWorkingDirectory = value;}}

		public ICentroidFetcher Fetcher {set { centroidFetcher = value;}}
		
		
		Double fCosPhi;
		
		Telescope fScope;
		
		Double fPeriod;
		
		public Telescope Scope 
		{
			set {
				fScope = value;
				fPeriod = fScope.RAWormPeriod;
				// Declination is read once, here; at 60 degrees the cosine is 0.5, so every
				// recorded RA error is doubled.
				fCosPhi = Math.Cos(fScope.Declination/180.0*Math.PI);
			}
		}

		public Double Period 
		{
			set {	fPeriod = value;}
		}

		RACalibration fCalibration;
		
		public RACalibration Calibration {
			set {fCalibration = value;}
		}
		
		
		// direct return
		public static int READ_ERROR = RaMotorReader.READ_ERROR;

		// Last values reported
		Double m_pe; Double m_cx;Double m_cy;
		
		public Double Pe {get {return m_pe;}}
		public Double Cx {get {return m_cx;}}
		public Double Cy {get {return m_cy;}}

		// short lists
		List<Double> fTimes, fMotors, fPE;
		public void Record(BackgroundWorker worker, DoWorkEventArgs e)
		{
			fTimes = new List<Double>();
			fMotors = new List<Double>();
			fPE = new List<Double>();
		
			DateTime start = DateTime.Now;
			
			// The fields are unpadded and stop at the minute, so two recordings started within the
			// same minute get the same file name.
			String fileName = fWorkingDirectory + "\\pe_raw_data_" + start.Year+"_"+start.Month+"_"+start.Day+"_"+start.Hour+"_"+start.Minute+".txt"; 
			StreamWriter peData=new StreamWriter(fileName);
			
			try {
				Assembly assembly = Assembly.GetExecutingAssembly();
				AssemblyName assemblyName = assembly.GetName();
				String version = assemblyName.Version.ToString();
				peData.WriteLine("# EQMOD PERecorder "+version);

				peData.WriteLine("# calibration info");
				peData.WriteLine("#   RA vector : ("+fCalibration.Nx+","+fCalibration.Ny+")");
				peData.WriteLine("#   scale : "+fCalibration.Scale+"''/pix");
			
				peData.WriteLine("# target start coordinates");
				peData.WriteLine("#   RA  = "+fScope.RightAscension);
				peData.WriteLine("#   DEC = "+fScope.Declination);

				// do not record anything for the first images...
				for (int i=0; i<10; i++) {
					// Wait but report image, etc... Try to get a new image...
					centroidFetcher.GetCentroid();
				}

				// prepare
				worker.ReportProgress(READY);
			
				// ready
				DateTime t0 = DateTime.Now; 
			
				// do we have direct access to scope motors?
				Boolean directAccess = true;
			
				long motor0 = 0;
				// If SyncRAMotor throws, recording goes on without motor data: the motor and dec
				// motor columns stay 0 and no steps-per-period line is written.
				try {
					motor0 = fScope.SyncRAMotor;
				} catch (Exception) {
					directAccess = false;
				}
			
				centroidFetcher.GetCentroid();
				// The reference time comes from the fetcher's frame tick, so each duration is
				// measured between frame timestamps.
				t0 = centroidFetcher.Tick();
			
				Double x0 = centroidFetcher.X();
				Double y0 = centroidFetcher.Y();
			
				peData.WriteLine(START_TIME_PREFIX+t0);
			

				peData.WriteLine("# synced ra motor at start : "+motor0);
				peData.WriteLine(WORM_PERIOD_PREFIX+fPeriod);

			
				peData.WriteLine("#total duration \t motor position \t PE\t DEC\t dec motor");
				int nb=0;
				while(!worker.CancellationPending) {
					nb++;
					Double motor = 0; Double decMotor = 0;
					if (directAccess) {
						motor = fScope.RAMotor;
						decMotor = fScope.DECMotor;
					}
					centroidFetcher.GetCentroid();
					DateTime tickDate = centroidFetcher.Tick();
				 
					// Dot product with the RA vector; e.g. a displacement of (2, 1) pixels with
					// vector (0.8, 0.6) gives 2.2 pixels, which becomes 3.3 at scale 1.5 and 6.6
					// at 60 degrees declination.
					Double PE = (centroidFetcher.X()-x0)*fCalibration.Nx+(centroidFetcher.Y()-y0)*fCalibration.Ny;

					Double decError = (centroidFetcher.X()-x0)*fCalibration.DecNx+(centroidFetcher.Y()-y0)*fCalibration.DecNy;

					PE = PE*fCalibration.Scale/fCosPhi;
					decError = decError*fCalibration.Scale;
				
					// Report PE
					m_pe = PE;m_cx = centroidFetcher.X(); m_cy = centroidFetcher.Y();

					worker.ReportProgress(REPORT_PE);
				
					TimeSpan totalDuration = tickDate-t0;
					fPE.Add(PE);
					fTimes.Add(totalDuration.TotalSeconds);
					fMotors.Add(motor);
					// Record raw data
					peData.WriteLine(totalDuration.TotalSeconds+"\t"+motor+"\t"+PE+"\t"+decError+"\t"+decMotor);	

					// Buffered lines reach the file every 50 samples and when the writer is
					// closed.
					if (nb%50==0)
						peData.Flush();
				}
			
				DateTime t1 = DateTime.Now;
			
				if (directAccess) {
					long motor = fScope.SyncRAMotor;

					TimeSpan dt = t1 - t0;
					// number of steps by second...
					Double steps_by_seconds = (motor-motor0)/dt.TotalSeconds; 
				
					// E.g. 960000 steps in 1200 s is 800 steps per second, and with a 480 s period
					// that is 384000 steps per period.
					peData.WriteLine("# steps by period = "+(fPeriod*steps_by_seconds));
				}
			} finally {
				peData.Close();
			}
			
			// The loop ends only on cancellation, so the worker is marked cancelled each time
			// Record returns normally.
			e.Cancel = true;
		}
		
	}
}
