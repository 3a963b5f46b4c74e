using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EQMODTools.scope;
using EQMODTools.system;
using EQMODTools.video;
using PERecorder.gui;
using PERecorder.nogui;
using PERecorder.res;
using Xunit;

// The mount stand-in and the settings read environment variables and static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PERecorder.Tests
{
	/// <summary>
	/// An ApplicationState on the mount stand-in, calibrated once without a webcam.
	/// </summary>
	public class Calibrated
	{
		public ApplicationState State = new ApplicationState();
		public Telescope Scope = Jobs.Connect();

		public Calibrated()
		{
			State.Data.Scope = Scope;
			State.Data.Declination = Scope.Declination;
			Jobs.Run(State.Calibrate, null);
		}
	}

	public class Jobs : IClassFixture<Calibrated>
	{
		readonly ApplicationState fState;
		readonly Telescope fScope;

		public Jobs(Calibrated calibrated)
		{
			fState = calibrated.State;
			fScope = calibrated.Scope;
		}

		internal static Telescope Connect()
		{
			Telescope scope = new Telescope(new ScopeChooser().choose("EQMOD.Telescope"));
			scope.Connected = true;
			return scope;
		}

		/// <summary>
		/// Runs a job in a BackgroundWorker, as the main window does; it is cancelled once
		/// onProgress says so.
		/// </summary>
		internal static RunWorkerCompletedEventArgs Run(Action<BackgroundWorker, DoWorkEventArgs> job, Func<int, bool> onProgress)
		{
			SynchronizationContext.SetSynchronizationContext(null);
			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.WorkerSupportsCancellation = true;
			worker.DoWork += (s, e) => job(worker, e);
			worker.ProgressChanged += (s, e) => {
				if (onProgress != null && onProgress(e.ProgressPercentage)) worker.CancelAsync();
			};
			RunWorkerCompletedEventArgs end = null;
			ManualResetEvent done = new ManualResetEvent(false);
			worker.RunWorkerCompleted += (s, e) => { end = e; done.Set(); };
			worker.RunWorkerAsync();
			Assert.True(done.WaitOne(90000));
			return end;
		}

		/// <summary>
		/// 160x120 frames in a new folder: the first holds only a hot pixel, the others also a 3x3
		/// star that starts at (20, 40) and moves (dx, dy) pixels a frame.
		/// </summary>
		internal static string DrawFrames(int stars, int dx, int dy)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			for (int k = 0; k <= stars; k++) {
				using (Bitmap frame = new Bitmap(160, 120)) {
					using (Graphics g = Graphics.FromImage(frame)) {
						g.Clear(Color.Black);
						if (k > 0) g.FillRectangle(Brushes.Gray, 19 + dx * (k - 1), 39 + dy * (k - 1), 3, 3);
					}
					frame.SetPixel(100, 100, Color.White);
					frame.Save(Path.Combine(folder, "frame" + k.ToString("00") + ".png"));
				}
			}
			return folder;
		}

		static T control<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls[name];
		}

		[Fact]
		public void MainWindowConnectsTheMountShowsTheWebcamAndRefusesRecordingUnprepared()
		{
			MainForm form = new MainForm();
			form.Show();
			Label status = control<Label>(form, "status");
			control<Button>(form, "recordButton").PerformClick();
			Assert.Equal(Messages.connect_to_scope, status.Text);
			control<Button>(form, "connectButton").PerformClick();
			Assert.Equal("Connected to EQMOD.Telescope.", status.Text);
			control<Button>(form, "recordButton").PerformClick();
			Assert.Equal(Messages.calibrate_first, status.Text);

			Environment.SetEnvironmentVariable("STUB_CAMERA_FRAMES", null);
			control<Button>(form, "webcamButton").PerformClick();
			Assert.Equal(Messages.nowebcam, status.Text);
			Environment.SetEnvironmentVariable("STUB_CAMERA_FRAMES", DrawFrames(1, 12, 5));
			control<Button>(form, "webcamButton").PerformClick();
			Assert.Equal(new Size(160, 120), control<PictureBox>(form, "preview").Image.Size);
			form.Close();
		}

		[Fact]
		public void CalibrationWithoutWebcamFindsTheSimulatedScaleAndDrift()
		{
			RACalibration calibration = fState.Calibration;
			Assert.Equal(RACalibration.STATUS_OK, calibration.Status);
			Assert.InRange(calibration.Scale, 0.9 * 206 * 5.6 / 2000, 1.1 * 206 * 5.6 / 2000);
			Assert.True(calibration.Corr > 0.999);
			// against the drift, which the simulator turns by 22 degrees
			Assert.Equal(-Math.Cos(22 / 180.0 * Math.PI), calibration.Nx, 1e-3);
			Assert.Equal(-Math.Sin(22 / 180.0 * Math.PI), calibration.Ny, 1e-3);
			Assert.True(fScope.Tracking);
		}

		[Fact]
		public void CalibrationIsRefusedAbove85Degrees()
		{
			ApplicationState state = new ApplicationState();
			state.Data.Scope = Connect();
			state.Data.Scope.SlewToCoordinates(0, 86);
			Run(state.Calibrate, null);
			Assert.Equal(RACalibration.STATUS_DECLINATION_TOO_HIGH, state.Calibration.Status);
			Assert.Equal(0, state.Calibration.Corr);
			Assert.True(state.Data.Scope.Tracking);
		}

		[Fact]
		public void WebcamDarkAndCalibrationFollowTheStarPastAHotPixel()
		{
			Environment.SetEnvironmentVariable("STUB_CAMERA_FRAMES", DrawFrames(12, 12, 5));
			ApplicationState state = new ApplicationState();
			state.Data.Scope = Connect();
			state.Webcam = new Capture(new PictureBox());
			state.TakeDark();
			Run(state.Calibrate, null);
			Assert.Equal(-12 / 13.0, state.Calibration.Nx, 1e-6);
			Assert.Equal(-5 / 13.0, state.Calibration.Ny, 1e-6);
			Assert.Equal(12, state.Calibration.ImageCount);

			// a drift along the image height
			Environment.SetEnvironmentVariable("STUB_CAMERA_FRAMES", DrawFrames(8, 0, 8));
			state.Webcam = new Capture(new PictureBox());
			state.TakeDark();
			Run(state.Calibrate, null);
			Assert.Equal(0, state.Calibration.Nx, 1e-6);
			Assert.Equal(-1, state.Calibration.Ny, 1e-6);
		}

		string record(Telescope scope)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			fState.Data.Scope = scope;
			fState.Data.WorkDirectory = folder;
			int reports = 0;
			RunWorkerCompletedEventArgs end = Run(fState.RecordPE, code => code == PERecord.REPORT_PE && ++reports >= 20);
			Assert.Null(end.Error);
			return File.ReadAllText(Assert.Single(Directory.GetFiles(folder, "pe_raw_data_*.txt")));
		}

		[Fact]
		public void RecordPEWritesTheRawFileUntilStopped()
		{
			string raw = record(Connect());
			Assert.Contains("# calibration info", raw);
			Assert.Contains(PERecord.START_TIME_PREFIX, raw);
			Assert.Contains(PERecord.WORM_PERIOD_PREFIX + "480\n", raw.Replace("\r", ""));
			EQMODTools.math.LinearRegression pe = new EQMODTools.math.LinearRegression();
			foreach (string line in raw.Split('\n')) {
				if (line.Length > 0 && Char.IsDigit(line[0])) {
					string[] values = line.Split('\t');
					Assert.Equal(5, values.Length);
					pe.addPoint(Double.Parse(values[0]), Double.Parse(values[2]));
				}
			}
			Assert.True(pe.N >= 19);
			// The simulated error, 20'' sin(2 pi t / 60 s), rises by about 2''/s in its first
			// seconds; the star moves against the RA vector.
			Assert.InRange(pe.a, -2.4, -1.5);
		}

		[Fact]
		public void RecordPETakesTheWormPeriodSetWhenTheMountReportsNone()
		{
			PeRecorderConfig.Period = 600;
			Environment.SetEnvironmentVariable("STUB_MOUNT_WORM_PERIOD", "0");
			Telescope scope = Connect();
			Environment.SetEnvironmentVariable("STUB_MOUNT_WORM_PERIOD", null);
			Assert.Contains(PERecord.WORM_PERIOD_PREFIX + "600\n", record(scope).Replace("\r", ""));
		}

		[Fact]
		public void RecordPEFailsWithoutItsWorkDirectory()
		{
			fState.Data.WorkDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Assert.IsType<DirectoryNotFoundException>(Run(fState.RecordPE, null).Error);
		}

		[Fact]
		public void CheckCalibrationEstimatesAndRemembersOnlyWhatParses()
		{
			CheckCalibrationForm form = new CheckCalibrationForm();
			TextBox pixelSize = control<TextBox>(form, "pixelSize");
			pixelSize.Text = "5.6";
			control<TextBox>(form, "focalL").Text = "2000";
			double scale = fState.Calibration.Scale;
			form.Calibration = fState.Calibration;
			Assert.Equal(206 * 5.6 / scale, Double.Parse(control<TextBox>(form, "estimatedFL").Text), 0.01);
			Assert.Equal(2000 / 206.0 * scale, Double.Parse(control<TextBox>(form, "estimatedPixel").Text), 0.001);
			Assert.Equal("0.577", control<TextBox>(form, "computedScale").Text);
			Assert.Equal("5.6", PeRecorderConfig.PixelSize);
			Assert.Equal("2000", PeRecorderConfig.FocalLength);

			pixelSize.Text = "5,6mm";
			form.Calibration = fState.Calibration;
			Assert.Equal(Color.Red, pixelSize.BackColor);
			Assert.Equal("", control<TextBox>(form, "estimatedFL").Text);
			Assert.Equal("5.6", PeRecorderConfig.PixelSize);
		}

		[Fact]
		public void SettingsAreThereAgainAfterARestart()
		{
			PeRecorderConfig.PixelSize = "7.4";
			PeRecorderConfig.FocalLength = "1000";
			PeRecorderConfig.Period = 478.5;
			// a new IniFile on the same file, as the program makes at its next start
			IniFile ini = new IniFile("PERecorder", "PERecorder");
			Assert.Equal("7.4", ini.IniReadValue("PERecorder", "PixelSize"));
			Assert.Equal("1000", ini.IniReadValue("PERecorder", "FocalLength"));
			Assert.Equal(478.5, Double.Parse(ini.IniReadValue("PERecorder", "Period")));
		}

		/// <summary>
		/// Writes a raw file of three worm periods (a 5'' error, a drift and a fast ripple) and
		/// makes its PEC file. PecCurve shows a message box for a worm-period line, so the raw file
		/// has none.
		/// </summary>
		internal static PecCurve MakePecFile(string pecFile)
		{
			string rawFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			using (StreamWriter raw = new StreamWriter(rawFile)) {
				raw.WriteLine("# EQMOD PERecorder test");
				raw.WriteLine(PERecord.START_TIME_PREFIX + new DateTime(2026, 12, 1, 22, 0, 0));
				// from half a second before 0 s, where PEC starts, as the table's ends fail
				for (double t = -0.5; t <= 1440; t++) {
					double pe = 5 * Math.Cos(2 * Math.PI * t / 480) + 0.01 * t + 2 + Math.Cos(2 * Math.PI * t / 8);
					raw.WriteLine(t + "\t" + (t * 50000.0 / 480) + "\t" + pe + "\t0\t0");
				}
			}
			PecCurve curve = new PecCurve(480, true);
			curve.readFromFile(rawFile);
			curve.SmoothData(30);
			curve.WritePecFile(pecFile);
			return curve;
		}

		/// <summary>
		/// Applies a PEC file on a new mount and returns the first speed sent, checking that the
		/// mount got it.
		/// </summary>
		internal static double ApplyPEC(string pecFile, bool timeMode)
		{
			Telescope scope = Connect();
			PEC pec = new PEC();
			pec.Scope = scope;
			pec.TimeMode = timeMode;
			pec.PECFile = pecFile;
			double speed = Double.NaN, rate = Double.NaN;
			bool error = false;
			Run(pec.ApplyPEC, code => {
				error |= code == PEC.ERROR;
				if (code != PEC.PEC_SEND) return error;
				speed = pec.Speed;
				rate = scope.RightAscensionRate;
				return true;
			});
			Assert.False(error);
			Assert.Equal(speed, rate, 1e-9);
			return speed;
		}

		[Fact]
		public void PecCurveRemovesDriftAndRippleAndPECPlaysItBackByTime()
		{
			string pecFile = Path.GetTempFileName();
			PecCurve curve = MakePecFile(pecFile);
			Assert.Equal(1440, curve.SmoothPe.Count);
			for (int i = 0; i < 1440; i += 10) {
				Assert.Equal(5 * Math.Cos(2 * Math.PI * curve.SmoothTimes[i] / 480), curve.SmoothPe[i], 0.1);
			}
			// the first step of the curve, as PEC starts at its beginning
			double slope = (curve.SmoothPe[1] - curve.SmoothPe[0]) / (curve.SmoothTimes[1] - curve.SmoothTimes[0]);
			Assert.Equal(-slope, ApplyPEC(pecFile, true), 1e-9);

			// on a mount that reports no worm period, that of the PEC file
			Environment.SetEnvironmentVariable("STUB_MOUNT_WORM_PERIOD", "0");
			try {
				Assert.Equal(-slope, ApplyPEC(pecFile, true), 1e-9);
			} finally {
				Environment.SetEnvironmentVariable("STUB_MOUNT_WORM_PERIOD", null);
			}
		}
	}
}
