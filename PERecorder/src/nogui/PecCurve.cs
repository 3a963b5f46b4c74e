/*
 * Holds a periodic-error recording as raw time, motor and error samples and turns it into a
 * smoothed curve over whole worm periods. Only readFromFile also records motor values and
 * subtracts a fitted linear drift. SmoothData resamples onto a uniform grid, FFT-smooths and
 * resamples at unit time steps into the arrays read by SmoothTimes, SmoothPe and WritePecFile, so
 * it must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EQMODTools.scope;
using EQMODTools.math;
using System.Diagnostics;

namespace PERecorder.nogui
{
	class PecCurve
	{
		public DateTime StartDate
		{
			get
			{
				return fDtStart;
			}
		}

		private DateTime fDtStart;

		public List<double> Times
		{
			get
			{
				return fTimes;
			}
		}

		public List<double> Pe
		{
			get
			{
				return fPe;
			}
		}

		public List<double> SmoothTimes
		{
			get
			{
				// Returns a copy, so callers cannot change the smoothed curve; the array exists
				// only after SmoothData.
				return new List<double>(fPec_Times);
			}
		}

		public List<double> SmoothPe
		{
			get
			{
				return new List<double>(fPec_Values);
			}
		}

		public bool RealTime
		{
			get
			{
				return fRealTime;
			}
		}

		private List<double> fTimes = new List<double>();
		private List<double> fMotors = new List<double>();
		private List<double> fPe = new List<double>();
		private double[] fPec_Times;
		private double[] fPec_Motors;
		private double[] fPec_Values;
		/// <summary>
		/// Worm period in the same time units as the samples; a period line in a read file replaces
		/// the constructor value.
		/// </summary>
		private double fPeriod ;
		private bool fRealTime;

		public PecCurve(double period, bool realtime)
		{
			fRealTime = realtime;
			fPeriod = period;
		}
		
		public double Period {
			get {
				return fPeriod;
			}
		}

		public void addPoint(double t, double pe)
		{
			fTimes.Add(t);
			fPe.Add(pe);
		}

		public void readFromFile(string fileName)
		{
			Trace.WriteLine("read raw file : " + fileName);
			StreamReader sr = new StreamReader(fileName);
			
			
			try {
				while(!sr.EndOfStream)
				{
					string line = sr.ReadLine();
					// Header lines carry the start time and worm period, other lines starting with
					// # are skipped, and every remaining line must hold at least three
					// tab-separated numbers parsed with the current culture.
					if (line.StartsWith(PERecord.START_TIME_PREFIX)) {
						line = line.Substring(PERecord.START_TIME_PREFIX.Length);
						fDtStart = DateTime.Parse(line);
						Trace.WriteLine("start time of raw file : " + fDtStart.ToString());
						
					} else if (line.StartsWith(PERecord.WORM_PERIOD_PREFIX)) {
						line = line.Substring(PERecord.WORM_PERIOD_PREFIX.Length);
						fPeriod = Double.Parse(line);
						MessageBox.Show("worm period = " + fPeriod);
						
					} else if (!line.StartsWith("#")) {
						string[] t = line.Split('\t');
						double time = Double.Parse(t[0]);
						double motor = Double.Parse(t[1]);
						double v = Double.Parse(t[2]);
						fTimes.Add(time);
						fMotors.Add(motor);
						fPe.Add(v);
					}
				}
			} finally {
				sr.Close();
			}
			removeDrift();
		}
		
		private void removeDrift()
		{
			// Fits pe = a*t + b over all samples and subtracts it, so with a = 0.01 and b = 2 a
			// sample at t = 100 loses 3.
			EQMODTools.math.LinearRegression lr = new EQMODTools.math.LinearRegression();
			for (int i=0;i<fPe.Count;i++) {
				lr.addPoint(fTimes[i], fPe[i]);
			}
			for (int i=0;i<fPe.Count;i++) {
				fPe[i] = fPe[i] - (lr.a * fTimes[i] + lr.b);
			}
		}
		
		
		public void WritePecFile(string fileName) 
		{
			StreamWriter sw = new StreamWriter(fileName);
			sw.WriteLine(PERecord.START_TIME_PREFIX + fDtStart);
			sw.WriteLine(PERecord.WORM_PERIOD_PREFIX + fPeriod);
			sw.WriteLine("# time - motor - smoothed PE");
			for (int i=0;i<fPec_Times.Length;i++) {
				sw.WriteLine(fPec_Times[i] + " " + fPec_Motors[i] + " " + fPec_Values[i]);
			}
			sw.Close();
		}
		
		public void SmoothData(double smoothScale)
		{
			TabulatedFunction function = new TabulatedFunction(fTimes.ToArray(), fPe.ToArray());
			TabulatedFunction functionMotor = new TabulatedFunction(fTimes.ToArray(), fMotors.ToArray());
			double totalTime = fTimes[fTimes.Count - 1] - fTimes[0];
			// Only whole periods are kept: 1500 time units of data with a period of 480 give 3
			// periods and 1440 units.
			int nPeriods = (int)Math.Floor(totalTime / fPeriod);
			double totalPecTime = nPeriods * fPeriod;
			
			// The grid size doubles from 2048 until it reaches 1000 points per period, so 3
			// periods give 4096 points.
			int n = 2048;
			while (n < nPeriods * 1000) n*=2;
			
			double[] t = new double[n];
			double[] motor = new double[n];
			double[] v = new double[n];
			
			double dt = totalPecTime / (n-1);
			
			t[0] = fTimes[0];
			motor[0] = fMotors[0];
			v[0] = fPe[0];
			// The last grid point is t[0] + totalPecTime, so every step is dt.
			t[n-1] = t[0] + totalPecTime;
			motor[n-1] = functionMotor.value(t[n-1]);
			v[n-1] = function.value(t[n-1]);
			
			for (int i=1; i< n-1; i++) {
				t[i] = t[i-1] + dt;
				motor[i] = functionMotor.value(t[i]);
				v[i] = function.value(t[i]);
			}
			FFT.smooth(v, dt, smoothScale);
			
			// The output holds one point per whole time unit starting at t[0]; 1440 units give
			// 1440 points ending at t[0] + 1439, and less than one full period gives empty arrays.
			int nSmooth = (int)Math.Floor(totalPecTime);
			dt = totalPecTime / nSmooth;
			fPec_Times = new double[nSmooth];
			fPec_Values = new double[nSmooth];
			fPec_Motors = new double[nSmooth];
			
			TabulatedFunction smoothFunction = new TabulatedFunction(t, v);
			TabulatedFunction smoothFunctionMotor = new TabulatedFunction(t, motor);
			
			for (int i=0; i<nSmooth; i++) {
				fPec_Times[i] = t[0] + dt * i;
				fPec_Values[i] = smoothFunction.value(fPec_Times[i]);
				fPec_Motors[i] = smoothFunctionMotor.value(fPec_Times[i]);
			}
		}
	}
}
