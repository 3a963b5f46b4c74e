/*
 * Sets up an ASCOM DriverHelper.Chooser for the Telescope device type and returns the chosen
 * driver id.
 */
using System;

namespace EQMODTools.scope
{
	public class ScopeChooser : AscomWrapper
	{
		public ScopeChooser() : base() {
			this.setType("DriverHelper.Chooser");
			this.setProperty("DeviceType",new object[]{"Telescope"});
		}
		public string choose(string defaultId) {
			return (String)this.invokeMethod("Choose",new object[] { defaultId } );
		}
	}
}
