/*
 * Gives the RA motor position. It reads the driver only when more than the delay has passed since
 * the last read, and otherwise extrapolates from the last value at 50000 counts per 480 seconds.
 * Only the EQMOD.Telescope ID triggers real reads; other scopes get 0 plus the extrapolation.
 */
using System;

namespace EQMODTools.scope
{
	public class RaMotorReader
	{
		public static int READ_ERROR= 0x1000000;

		Telescope fScope;
		TimeSpan fTimeBetweenRead;
		bool isEQMOD;
		double fLastReadValue;
		DateTime fLastReadTime;
		double extrapolationError;
		public RaMotorReader(Telescope scope,TimeSpan delay)
		{
			fScope=scope;
			fTimeBetweenRead=delay;
			isEQMOD=fScope!=null && fScope.ID=="EQMOD.Telescope";
			fLastReadTime=DateTime.Now;
			fLastReadValue=0;
			if( isEQMOD ) fLastReadValue=realRead();
		}
		int realRead()
		{
			int v=0;
			if( isEQMOD )
			{
				v=fScope.RAMotor;
				if( v == READ_ERROR )
				{
					throw new Exception("error reading ra motor");
				}
			}
			return v;
		}
		public double RAMotor
		{
			get
			{
				return getOrEstimateRaMotor();
			}
		}
		public double ExtrapolationError
		{
			get
			{
				return extrapolationError;
			}
		}
		double getOrEstimateRaMotor()
		{
			DateTime now=DateTime.Now;
			TimeSpan deltaT=now-fLastReadTime;
			// Example: 48 s after a read of 1000, the estimate is 6000.
			double estimatedValue=fLastReadValue + deltaT.TotalSeconds / 480.0 * 50000.0;
			if( deltaT > fTimeBetweenRead && isEQMOD )
			{
				fLastReadValue=realRead();
				fLastReadTime=now;
				// Estimate minus the real reading; -1 marks an estimate-only result.
				extrapolationError=estimatedValue-fLastReadValue;
				return fLastReadValue;
			}
			extrapolationError=-1;
			return estimatedValue;
		}
	}
}
