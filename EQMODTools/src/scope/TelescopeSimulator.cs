/*
 * Settable focal length, camera angle and camera pixel size, defaulting to 2000, 22 and 5.6, from
 * which CalibrationSimulator derives its simulated star drift.
 */
namespace EQMODTools.scope
{
	public class TelescopeSimulator
	{
		double fFL=2000;
		double fCameraAngle=22;
		double fCameraPixelSize=5.6;
		public double FocalLength
		{
			get
			{
				return fFL;
			}
			set
			{
				fFL=value;
			}
		}
		public double CameraAngle
		{
			get
			{
				return fCameraAngle;
			}
			set
			{
				fCameraAngle=value;
			}
		}
		public double CameraPixelSize
		{
			get{
				return fCameraPixelSize;
			}
			set{
				fCameraPixelSize=value;
			}
		}
	}
}
