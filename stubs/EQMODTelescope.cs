// Stand-in for the mount: the EQMOD ASCOM telescope driver, with no ASCOM, no COM and no mount
// here. AscomWrapper.setType finds it by its full name, the driver id "EQMOD.Telescope".
// It keeps a pointing that SlewToCoordinates moves, and an RA motor that counts 50000 steps a
// worm period while it tracks. Its start comes from environment settings: STUB_MOUNT_RA (hours),
// STUB_MOUNT_DEC (degrees) and STUB_MOUNT_WORM_PERIOD (seconds, 0 for a mount that reports none);
// by default 0 h, 0 degrees and 480 s.
using System;
using System.Globalization;

namespace EQMOD
{
	public class Telescope
	{
		static int STEPS_PER_PERIOD = 50000;
		static double SID_RATE = EQMODTools.scope.Telescope.SID_RATE;

		double fRA = setting("STUB_MOUNT_RA", 0);
		double fDec = setting("STUB_MOUNT_DEC", 0);
		int fWormPeriod = (int)setting("STUB_MOUNT_WORM_PERIOD", 480);
		bool fConnected;
		bool fTracking = true;
		// RA axis rate in arcseconds a second
		double fRate = SID_RATE;
		double fSteps;
		DateTime fCounted = DateTime.Now;

		static double setting(string name, double byDefault)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return value == null ? byDefault : Double.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Motor steps for one arcsecond of the axis; a mount that reports no worm period still
		/// turns with the 480 s that RaMotorReader assumes.
		/// </summary>
		double stepsByArcsec()
		{
			return STEPS_PER_PERIOD / ((fWormPeriod > 0 ? fWormPeriod : 480) * SID_RATE);
		}

		/// <summary>
		/// Adds the steps turned since the last count; called before the rate or tracking changes.
		/// </summary>
		void count()
		{
			DateTime now = DateTime.Now;
			if (fTracking) {
				fSteps += (now - fCounted).TotalSeconds * fRate * stepsByArcsec();
			}
			fCounted = now;
		}

		public bool Connected {
			get { return fConnected; }
			set { fConnected = value; }
		}

		public bool Tracking {
			get { return fTracking; }
			set { count(); fTracking = value; }
		}

		public bool CanSetRightAscensionRate {
			get { return true; }
		}

		/// <summary>
		/// Offset from the sidereal rate, in arcseconds a second.
		/// </summary>
		public double RightAscensionRate {
			get { return fRate - SID_RATE; }
			set { count(); fRate = SID_RATE + value; }
		}

		public double RightAscension {
			get { return fRA; }
		}

		public double Declination {
			get { return fDec; }
		}

		public bool CanSlew {
			get { return true; }
		}

		public bool AtPark {
			get { return false; }
		}

		public void SlewToCoordinates(double RA, double DEC)
		{
			fRA = RA;
			fDec = DEC;
		}

		public void MoveAxis(int axis, double rate)
		{
			if (axis == EQMODTools.scope.Telescope.axisPrimary) {
				count();
				fRate = rate;
			}
		}

		public int RAMotor {
			get { count(); return (int)fSteps; }
		}

		public int SyncRAMotor {
			get { return RAMotor; }
		}

		public int DECMotor {
			get { return (int)(fDec * 3600 * stepsByArcsec()); }
		}

		public int RAWormPeriod {
			get { return fWormPeriod; }
		}
	}
}
