/*
 * A typed front end for a telescope driver. Each member forwards its own name to the driver
 * through AscomWrapper and casts the result, so a driver that returns another type throws
 * InvalidCastException. The constructor builds the driver from scopeId, and ID returns that string
 * unchanged for RaMotorReader to compare. RAMotor, SyncRAMotor, DECMotor and RAWormPeriod are
 * driver-specific properties, and only RAWormPeriod turns a failure into 0.
 */
using System;
using System.Windows.Forms;


namespace EQMODTools.scope
{
	public class Telescope:AscomWrapper
	{
		/// <summary>
		/// The calibration code multiplies this by elapsed seconds to get the expected drift.
		/// </summary>
		public static double SID_RATE = 15.04;
		/// <summary>
		/// Axis numbers passed to MoveAxis.
		/// </summary>
		public static int axisPrimary=0;
		public static int axisSecondary=1;
		public static int axisTertiary=2;

		string fScopeId;
		public Telescope(string scopeId)
		{
			setType(scopeId);
			fScopeId=scopeId;
		}
		public string ID
		{
			get
			{
				return fScopeId;
			}
		}
		public bool Connected
		{
			get
			{
				return (bool)getProperty("Connected");
			}
			set
			{
				setProperty("Connected", new object[]{value});
			}
		}
		
		
		public bool Tracking
		{
			get
			{
				return (bool) getProperty("Tracking");
			}
			set
			{
				setProperty("Tracking",new object[]{value});
			}
		}
		public bool CanSetRightAscensionRate
		{
			get{
				return (bool) getProperty("CanSetRightAscensionRate");
			}
		}
		public double RightAscensionRate
		{
			get
			{
				return (double) getProperty("RightAscensionRate");
			}
			set
			{
				setProperty("RightAscensionRate",new object[]{value});
			}
		}
		public double RightAscension
		{
			get
			{
				return (double)getProperty("RightAscension");
			}
		}
		public double Declination
		{
			get
			{
				return (double) getProperty("Declination");
			}
		}
		public bool CanSlew
		{
			get
			{
				return (bool) getProperty("CanSlew");
			}
		}
		public bool AtPark
		{
			get
			{
				return (bool) getProperty("AtPark");
			}
		}
		public void SlewToCoordinates(double RA, double DEC)
		{
			invokeMethod("SlewToCoordinates",new object[]{RA,DEC});
		}
		public void MoveAxis(int axis, double rate)
		{
			invokeMethod("MoveAxis",new object[]{axis,rate});
		}
		public int RAMotor
		{
			get
			{
				return (int) getProperty("RAMotor");
			}
		}
		public int SyncRAMotor
		{
			get
			{
				return (int) getProperty("SyncRAMotor");
			}
		}
		public int DECMotor
		{
			get
			{
				return (int) getProperty("DECMotor");
			}
		}
		public int RAWormPeriod
		{
			get
			{
				int period=0;
				try
				{
					period=(int) getProperty("RAWormPeriod");
				}
				catch( Exception )
				{
					period=0;
				}
				return period;
			}
		}
	}
}
