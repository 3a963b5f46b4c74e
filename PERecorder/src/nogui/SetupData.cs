using System;

using EQMODTools.scope;

namespace PERecorder.nogui
{
	/// <summary>
	/// What the main window sets up for a calibration or a recording: the mount, the star's
	/// declination and the folder the raw files go to.
	/// </summary>
	public class SetupData
	{
		private Telescope fScope;
		private double fDeclination;
		private String fWorkDirectory;
		
		public Telescope Scope {
			get { return fScope; }
			set { fScope = value; }
		}
		
		public double Declination {
			get { return fDeclination; }
			set { fDeclination = value; }
		}
		
		public String WorkDirectory {
			get { return fWorkDirectory; }
			set { fWorkDirectory = value; }
		}
	}
}
