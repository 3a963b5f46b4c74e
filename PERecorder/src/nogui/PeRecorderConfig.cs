using System;

using EQMODTools.system;

namespace PERecorder.nogui
{
	/// <summary>
	/// The program's settings, kept in one ini file under the user's profile.
	/// </summary>
	public class PeRecorderConfig
	{
		static String SECTION = "PERecorder";
		
		static IniFile fIni = new IniFile("PERecorder", "PERecorder");
		
		public static String PixelSize {
			get { return fIni.IniReadValue(SECTION, "PixelSize"); }
			set { fIni.IniWriteValue(SECTION, "PixelSize", value); }
		}
		
		public static String FocalLength {
			get { return fIni.IniReadValue(SECTION, "FocalLength"); }
			set { fIni.IniWriteValue(SECTION, "FocalLength", value); }
		}
		
		/// <summary>
		/// Worm period in seconds; 0 while nothing is stored.
		/// </summary>
		public static double Period {
			get {
				double period;
				Double.TryParse(fIni.IniReadValue(SECTION, "Period"), out period);
				return period;
			}
			set { fIni.IniWriteValue(SECTION, "Period", value.ToString()); }
		}
	}
}
