/*
 * Connects the main window's controls to one shared ApplicationState and to a PEC player. Short
 * jobs such as connecting the mount, starting the webcam, taking a dark or writing a PEC file run
 * on the UI thread. Calibration, PE recording and PEC playback run on BackgroundWorkers. In each
 * of these, DoWork hands the work to ApplicationState or PEC, ProgressChanged turns each reported
 * code into status text or a graph point, and RunWorkerCompleted reports any error. Recording
 * needs a connected mount and a successful calibration first.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using EQMODTools.scope;
using EQMODTools.video;

using PERecorder.nogui;
using PERecorder.res;

namespace PERecorder.gui
{
	/// <summary>
	/// The program's window: each button starts one job on the one ApplicationState, and the
	/// status line tells how it went.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// Read by the workers: the UI thread fills Data before starting a job, and the progress
		/// handlers read Calibration, PE, LastX and LastY from it.
		/// </summary>
		ApplicationState fState = new ApplicationState();
		/// <summary>
		/// Set by applyPecButton_Click just before pecWorker starts. pecWorker_DoWork and
		/// pecWorker_ProgressChanged then read them.
		/// </summary>
		PEC fPec;
		String fPecFile;
		
		public MainForm()
		{
			InitializeComponent();
			Text = Messages.perecorder;
			recordButton.Text = Messages.record_button_label;
			fState.Preview = preview;
		}
		
		/// <summary>
		/// The connected mount, or null once the status has asked for one.
		/// </summary>
		Telescope connectedScope()
		{
			if (fState.Data.Scope == null) {
				status.Text = Messages.connect_to_scope;
			}
			return fState.Data.Scope;
		}
		
		bool calibrated()
		{
			// Having no calibration and having one that found no correlation (Corr 0) both count
			// as not calibrated.
			if (fState.Calibration == null || fState.Calibration.Corr == 0) {
				status.Text = Messages.calibrate_first;
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// True when the job ended on an error, which the status then shows.
		/// </summary>
		bool failed(RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null) {
				status.Text = e.Error.Message;
			}
			return e.Error != null;
		}
		
		String chooseFile()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			// Null when the user cancels, which every caller takes as a reason to stop.
			return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
		}
		
		void connectButton_Click(object sender, EventArgs e)
		{
			String id = new ScopeChooser().choose("EQMOD.Telescope");
			Telescope scope = new Telescope(id);
			scope.Connected = true;
			fState.Data.Scope = scope;
			status.Text = String.Format(Messages.connected_scope, id);
		}
		
		void webcamButton_Click(object sender, EventArgs e)
		{
			try {
				// If the Capture constructor throws, fState.Webcam is never assigned, so any
				// earlier webcam stays in use.
				Capture cam = new Capture(preview);
				fState.Webcam = cam;
				graph.WebCamWidth = cam.Width;
				graph.WebCamHeight = cam.Height;
			} catch (Exception) {
				status.Text = Messages.nowebcam;
			}
		}
		
		void darkButton_Click(object sender, EventArgs e)
		{
			if (fState.Webcam == null) {
				status.Text = Messages.nowebcam;
				return;
			}
			fState.TakeDark();
			status.Text = Messages.dark_done;
		}
		
		void calibrateButton_Click(object sender, EventArgs e)
		{
			Telescope scope = connectedScope();
			if (scope == null || calibrationWorker.IsBusy) {
				return;
			}
			// The declination is taken from the mount at the moment of the click, before the
			// worker starts.
			fState.Data.Declination = scope.Declination;
			graph.Clear();
			status.Text = Messages.calibration_in_progress;
			calibrationWorker.RunWorkerAsync();
		}
		
		void calibrationWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			fState.Calibrate((BackgroundWorker)sender, e);
		}
		
		void calibrationWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			RACalibration calibration = fState.Calibration;
			if (e.ProgressPercentage == RACalibration.IMAGE_ACQUIRED) {
				graph.addCalibrationPoint(calibration.Cx, calibration.Cy);
				status.Text = String.Format(Messages.calibration_image_acquired, calibration.ImageCount);
			} else if (e.ProgressPercentage == RACalibration.UNDEFINED_CENTROID) {
				status.Text = Messages.undefined_centroid;
			}
		}
		
		void calibrationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			RACalibration calibration = fState.Calibration;
			if (failed(e)) {
				return;
			}
			// Status is checked before Corr. A refused run, such as one at too high a declination,
			// shows its own message. Only a run with status OK and Corr 0 gets the generic failure
			// text.
			if (calibration.Status != RACalibration.STATUS_OK) {
				status.Text = calibration.StatusMessage;
			} else if (calibration.Corr == 0) {
				status.Text = Messages.calibration_failed;
			} else {
				status.Text = String.Format(Messages.calibration_result, calibration.Scale, calibration.Corr);
				graph.setRAUnitVector(calibration.Nx, calibration.Ny);
				graph.setNorthUnitVector(calibration.DecNx, calibration.DecNy);
			}
		}
		
		void checkCalibrationButton_Click(object sender, EventArgs e)
		{
			if (!calibrated()) {
				return;
			}
			CheckCalibrationForm form = new CheckCalibrationForm();
			form.Calibration = fState.Calibration;
			form.ShowDialog(this);
		}
		
		void periodButton_Click(object sender, EventArgs e)
		{
			PeriodInput input = new PeriodInput();
			input.Period = PeRecorderConfig.Period.ToString();
			input.ShowDialog(this);
			double period;
			// Text that does not parse leaves the stored period unchanged.
			if (Double.TryParse(input.Period, out period)) {
				PeRecorderConfig.Period = period;
			}
		}
		
		void recordButton_Click(object sender, EventArgs e)
		{
			// While a recording runs, this button stops it. CancelAsync only asks the job to stop,
			// so the label is put back in RunWorkerCompleted.
			if (recordWorker.IsBusy) {
				recordWorker.CancelAsync();
				return;
			}
			if (connectedScope() == null || !calibrated()) {
				return;
			}
			if (!Directory.Exists(workDirectory.Text)) {
				status.Text = String.Format(Messages.workdir_does_not_exist, workDirectory.Text);
				return;
			}
			// The folder path is copied into Data here, before the worker starts.
			fState.Data.WorkDirectory = workDirectory.Text;
			recordButton.Text = Messages.stop;
			status.Text = Messages.prepare_pe_recording;
			recordWorker.RunWorkerAsync();
		}
		
		void recordWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			fState.RecordPE((BackgroundWorker)sender, e);
		}
		
		void recordWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.ProgressPercentage == PERecord.READY) {
				status.Text = Messages.pe_recording_ready;
			} else if (e.ProgressPercentage == PERecord.REPORT_PE) {
				status.Text = String.Format(Messages.pe_record_status, fState.PE);
				graph.addRecordedPoint(fState.LastX, fState.LastY);
			}
		}
		
		void recordWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on success, error and cancellation alike, so the button always leaves the Stop
			// state.
			recordButton.Text = Messages.record_button_label;
			if (!failed(e)) {
				status.Text = String.Format(Messages.status_done, workDirectory.Text);
			}
		}
		
		void pecCurveButton_Click(object sender, EventArgs e)
		{
			String rawFile = chooseFile();
			if (rawFile == null) {
				return;
			}
			// Period is 0 when no period has been stored.
			PecCurve curve = new PecCurve(PeRecorderConfig.Period, true);
			curve.readFromFile(rawFile);
			curve.SmoothData(Double.Parse(smoothScale.Text));
			// Writes the PEC file next to the raw file, replacing its extension: run1.txt becomes
			// run1.pec.
			String pecFile = Path.ChangeExtension(rawFile, ".pec");
			curve.WritePecFile(pecFile);
			status.Text = String.Format(Messages.status_done, pecFile);
		}
		
		void applyPecButton_Click(object sender, EventArgs e)
		{
			if (pecWorker.IsBusy) {
				pecWorker.CancelAsync();
				return;
			}
			Telescope scope = connectedScope();
			// With no mount, no dialog opens; connectedScope has already set the status, and the
			// null fPecFile ends the method.
			fPecFile = scope == null ? null : chooseFile();
			if (fPecFile == null) {
				return;
			}
			fPec = new PEC();
			fPec.Scope = scope;
			// An unchecked Motor mode box means time mode.
			fPec.TimeMode = !motorMode.Checked;
			fPec.PECFile = fPecFile;
			applyPecButton.Text = Messages.stop;
			pecWorker.RunWorkerAsync();
		}
		
		void pecWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			fPec.ApplyPEC((BackgroundWorker)sender, e);
		}
		
		void pecWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.ProgressPercentage == PEC.FILE_READ) {
				status.Text = String.Format(Messages.reading_raw_file, fPecFile);
			} else if (e.ProgressPercentage == PEC.PEC_SEND) {
				status.Text = String.Format(Messages.scope_tracking, fPec.Speed);
			} else if (e.ProgressPercentage == PEC.ERROR) {
				status.Text = Messages.error_reading_ra;
			}
		}
		
		void pecWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			applyPecButton.Text = "Apply PEC";
			// Only an error changes the status; otherwise the last progress message stays.
			failed(e);
		}
	}
}
