/*
 * Replays a recorded periodic-error curve as RA rate corrections. ApplyPEC, run on a
 * BackgroundWorker, reads the file into time, motor and PE arrays and builds a tabulated PE curve
 * over time or motor position. Then, once a second until cancelled, it wraps the current time or
 * motor position into the recorded range and sends the negated slope of the curve to the mount.
 * Scope must be set before ApplyPEC, since it supplies the worm period that readPECFile replaces
 * only when that period is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

using EQMODTools.math;
using EQMODTools.scope;
using EQMODTools.video;	

namespace PERecorder.nogui
{
	class PEC
	{
		
		TimeSpan EQ6_PERIOD;
		
		String fPECFile;
		Boolean fTimeMode = true;
		
		long fPeriod ; 
		
		Telescope fScope;
		
		// PEC evaluated speed
		Double fSpeed;

		public static int FILE_READ = -1;
		public static int ERROR = -2;
		public static int PEC_SEND = -3;
		
		/// <summary>
		/// Motor ticks taken as one worm turn; used to unwrap and wrap motor positions and to turn
		/// per-tick slopes into per-second rates.
		/// </summary>
		static int MOTOR_PER_PERIOD = 50000;
		
		static int CORRECTION_DELAY = 1000;


		// Read pec data
		Double[] fTimes, fPEValues, fMotors;
		DateTime fStart;
		
		public String PECFile {
			set { fPECFile = value; }
		}
		
		public Boolean TimeMode {
			set { fTimeMode = value; }
		}
		
		public Telescope Scope {
			set { fScope = value; fPeriod = fScope.RAWormPeriod;
				EQ6_PERIOD = new TimeSpan(0,0,(int)fPeriod);}
		}
		
		public Double Speed {
			get { return fSpeed;}
		}
		
		
		public void ApplyPEC(BackgroundWorker worker, DoWorkEventArgs e)
		{
			readPECFile();
			if (!fTimeMode) {
				orderMotorValues();
			}
			worker.ReportProgress(FILE_READ);
			
			// Reader for position
			TimeSpan delay = new TimeSpan(0,0,30);
			
			RaMotorReader motorReader = new RaMotorReader(fScope, delay);
			
			// Start t0
			DateTime t0 = DateTime.Now;
			
			double m0 = motorReader.RAMotor;
			
			TabulatedFunction pecCurve =  new TabulatedFunction(fMotors, fPEValues);
			
			if (fTimeMode)
				pecCurve =  new TabulatedFunction(fTimes, fPEValues);
			
			while(!worker.CancellationPending) {
				
				TimeSpan tr = DateTime.Now-t0;
				
				if (fTimeMode) {
					// Folds elapsed time into one worm period, e.g. 1000 s with a 480 s period
					// becomes 40 s.
					while (tr>EQ6_PERIOD)
						tr-= EQ6_PERIOD;
					// Beware of rounding errors again!
					while (tr.TotalSeconds < fTimes[0])
						tr+=EQ6_PERIOD;
					
					// The curve is used only strictly inside the recorded times; outside them,
					// ERROR is reported and the previous rate is left on the mount.
					if (tr.TotalSeconds>fTimes[0] && tr.TotalSeconds<fTimes[fTimes.Length-1]) {
						fSpeed =  correction_speed(pecCurve, tr.TotalSeconds);
						
						if (fScope!=null && fScope.CanSetRightAscensionRate)
							fScope.MoveAxis(Telescope.axisPrimary, Telescope.SID_RATE + fSpeed);
						
						worker.ReportProgress(PEC_SEND);
					} else {
						worker.ReportProgress(ERROR);
					}
				} else {
					// The position is wrapped by whole worm turns into the span of the ordered
					// motor values; e.g. with values from 100 to 50200, position 75000 becomes
					// 25000.
					double position = motorReader.RAMotor;
					
					while (position<fMotors[0])
						position+=MOTOR_PER_PERIOD;
					while (position>fMotors[fMotors.Length-1])
						position-=MOTOR_PER_PERIOD;
					
					if (position>fMotors[0] && position<fMotors[fMotors.Length-1]) {
						fSpeed = correction_speed(pecCurve, position);
	
						if (fScope!=null && fScope.CanSetRightAscensionRate)
							fScope.RightAscensionRate = fSpeed;
						
						worker.ReportProgress(PEC_SEND);
					} else {
						worker.ReportProgress(ERROR);
					}
				}
	
				Thread.Sleep(CORRECTION_DELAY);
			}
		}
		
		Double correction_speed(TabulatedFunction pecCurve, Double position) {
			Double slope = pecCurve.slope(position);
			if (!fTimeMode) {
				// In motor mode the slope is PE per tick; e.g. slope 0.002 with a 500 s period
				// becomes 0.002*50000/500 = 0.2 per second, so -0.2 is returned.
				slope *= (double)MOTOR_PER_PERIOD / fPeriod;
			}
			// negative because the change in position is +, but move with a - correction
			return (-slope);
		}
		
		
		void readPECFile() {
			List<Double> ptimes = new List<Double>();
			List<Double> pmotors = new List<Double>();
			List<Double> pPE = new List<Double>();
			
			StreamReader sr = new StreamReader(fPECFile);
			try {
				// First line: start date, after the start-time prefix
				String tLine = sr.ReadLine();
				fStart =DateTime.Parse(tLine.Substring(PERecord.START_TIME_PREFIX.Length));
				while (!sr.EndOfStream) {
					tLine = sr.ReadLine();
					// The file's worm period stands in when the mount reports none.
					if (tLine.StartsWith(PERecord.WORM_PERIOD_PREFIX) && fPeriod == 0) {
						fPeriod = (long)Double.Parse(tLine.Substring(PERecord.WORM_PERIOD_PREFIX.Length));
						EQ6_PERIOD = new TimeSpan(0,0,(int)fPeriod);
					}
					// Comments and the worm-period line carry no data.
					if (!tLine.StartsWith("#") && !tLine.StartsWith(PERecord.WORM_PERIOD_PREFIX)) {
						// Each data line needs at least three space-separated numbers; a malformed
						// line throws, and the exception leaves ApplyPEC.
						String[] values = tLine.Split(' ');
						// time in seconds
						Double time = Double.Parse(values[0]);
						// Tick motor
						Double motor = Double.Parse(values[1]);
						// PE
						Double PE = Double.Parse(values[2]);
						ptimes.Add(time);pmotors.Add(motor); pPE.Add(PE);
					}
				}
			} finally {
				sr.Close();
			}
			
			fTimes = ptimes.ToArray(); fMotors = pmotors.ToArray(); fPEValues=pPE.ToArray();
		}
		
		/// <summary>
		/// Unwraps motor counter wrap-around so the values rise strictly, e.g. [49900, 100, 200]
		/// becomes [49900, 50100, 50200].
		/// </summary>
		void orderMotorValues() {
			for (int i=1; i<fMotors.Length; i++) {
				while (fMotors[i] <=fMotors[i-1]) {
					fMotors[i]+=MOTOR_PER_PERIOD;
				}
			}
		}

	}
	

}
