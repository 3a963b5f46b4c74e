/*
 * Keeps the shared session state: the capture device, a dark frame, setup data, and the
 * calibration and recorder built by the last runs. Calibrate and RecordPE take a BackgroundWorker
 * and build a centroid fetcher from the camera and dark frame, or, when no camera is set, a
 * simulator tied to one shared telescope simulator. RecordPE hands the calibration from Calibrate
 * to the recorder, and PE, LastX and LastY read that recorder.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Timers;
using EQMODTools.video;
using EQMODTools.scope;

namespace PERecorder.nogui
{
	public class ApplicationState
	{
		public Capture Webcam {
			get {
				return fWebCam;
			}
			set {
				fWebCam = value;
			}
		}
		
		private Capture fWebCam;
		
		private System.Windows.Forms.PictureBox fPreview;
		
		private IntPtr fDarkImage;
		
		private System.Drawing.Bitmap fDark;
		
		private RACalibration fCalibration;

		private PERecord fRecorder;
		
		
		public System.Windows.Forms.PictureBox Preview {
			set {
				fPreview = value;
			}
		}
		
		/// <summary>
		/// The bitmap wraps the unmanaged frame buffer without copying it, so the old bitmap is
		/// disposed before its buffer is freed, and the new buffer is kept alive in fDarkImage for
		/// as long as the bitmap lives.
		/// </summary>
		public void TakeDark() {
			if (fDark !=null) {
				fDark.Dispose();
				Marshal.FreeCoTaskMem(fDarkImage);
			}
			fDarkImage = fWebCam.Click();
			fDark = new System.Drawing.Bitmap(fWebCam.Width, fWebCam.Height, fWebCam.Stride, PixelFormat.Format24bppRgb, fDarkImage);
		}
		
		public SetupData Data {
			get {
				return fData;
			}
			set {
				fData = value;
			}
		}
		
		private TelescopeSimulator fScopeSimulator = new TelescopeSimulator();
		
		public ApplicationState()
		{
			fData = new SetupData();
		}

		public RACalibration Calibration {
			get {
				return fCalibration;
			}
		}
		
		private SetupData fData;
		
		public void Calibrate(BackgroundWorker worker, DoWorkEventArgs e)
		{
			CentroidFetcher fetcher = new CentroidFetcher();
			fetcher.ForceRefresh = true;
			fetcher.Cam = fWebCam;
			fetcher.Dark = fDark;
			
			fCalibration = new RACalibration();
			fCalibration.Scope = fData.Scope;
			if (fWebCam != null) {
				fCalibration.Fetcher = fetcher;
			} else {
				fCalibration.Fetcher = new CalibrationSimulator(fData.Scope, fScopeSimulator);
			}
			fCalibration.Declination = fData.Declination;
			fCalibration.DecCalibration=true;
			fCalibration.Duration = new TimeSpan(0, 1, 0);
			
			fCalibration.Calibrate(worker, e);
		}
		
		public void RecordPE(BackgroundWorker w, DoWorkEventArgs e)
		{
			CentroidFetcher fetcher = new CentroidFetcher();
			fetcher.Cam = fWebCam;
			fetcher.Dark = fDark;
			
			fRecorder = new PERecord();
			fRecorder.Calibration = fCalibration;
			fRecorder.Scope = fData.Scope;
			// The configured period is used only when the mount reports a worm period of zero.
			if (fData.Scope.RAWormPeriod == 0) {
				fRecorder.Period = PeRecorderConfig.Period;
			}
			if (fWebCam != null) {
				fRecorder.Fetcher = fetcher;
			} else {
				fRecorder.Fetcher = new PERecordSimulator(fData.Scope, fScopeSimulator);
			}
			fRecorder.WorkingDirectory = fData.WorkDirectory;
			
			
			fRecorder.Record(w, e);
		}
		
		/// <summary>
		/// Valid only after RecordPE has created the recorder.
		/// </summary>
		public double PE {
			get {
				return fRecorder.Pe;
			}
		}
		
		public double LastX {
			get {
				return fRecorder.Cx;
			}
		}
		
		public double LastY {
			get {
				return fRecorder.Cy;
			}
		}
	}
}
