// Stand-in for the ASCOM driver chooser (DriverHelper.Chooser), with no ASCOM here: the only
// telescope driver is the mount stand-in, so Choose returns its id.
namespace DriverHelper
{
	public class Chooser
	{
		public string DeviceType { get; set; }

		public string Choose(string defaultId)
		{
			return typeof(EQMOD.Telescope).FullName;
		}
	}
}
