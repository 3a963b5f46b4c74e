namespace PERecorder.gui
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.connectButton = new System.Windows.Forms.Button();
			this.webcamButton = new System.Windows.Forms.Button();
			this.darkButton = new System.Windows.Forms.Button();
			this.calibrateButton = new System.Windows.Forms.Button();
			this.checkCalibrationButton = new System.Windows.Forms.Button();
			this.periodButton = new System.Windows.Forms.Button();
			this.workDirLabel = new System.Windows.Forms.Label();
			this.workDirectory = new System.Windows.Forms.TextBox();
			this.recordButton = new System.Windows.Forms.Button();
			this.smoothLabel = new System.Windows.Forms.Label();
			this.smoothScale = new System.Windows.Forms.TextBox();
			this.pecCurveButton = new System.Windows.Forms.Button();
			this.motorMode = new System.Windows.Forms.CheckBox();
			this.applyPecButton = new System.Windows.Forms.Button();
			this.preview = new PERecorder.TransparentPanel();
			this.graph = new EQMODTools.gui.RealTimeGraph();
			this.status = new System.Windows.Forms.Label();
			this.calibrationWorker = new System.ComponentModel.BackgroundWorker();
			this.recordWorker = new System.ComponentModel.BackgroundWorker();
			this.pecWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// connectButton
			// 
			this.connectButton.Location = new System.Drawing.Point(12, 12);
			this.connectButton.Name = "connectButton";
			this.connectButton.Size = new System.Drawing.Size(140, 23);
			this.connectButton.TabIndex = 0;
			this.connectButton.Text = "Connect mount";
			this.connectButton.UseVisualStyleBackColor = true;
			this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
			// 
			// webcamButton
			// 
			this.webcamButton.Location = new System.Drawing.Point(12, 41);
			this.webcamButton.Name = "webcamButton";
			this.webcamButton.Size = new System.Drawing.Size(140, 23);
			this.webcamButton.TabIndex = 1;
			this.webcamButton.Text = "Start webcam";
			this.webcamButton.UseVisualStyleBackColor = true;
			this.webcamButton.Click += new System.EventHandler(this.webcamButton_Click);
			// 
			// darkButton
			// 
			this.darkButton.Location = new System.Drawing.Point(12, 70);
			this.darkButton.Name = "darkButton";
			this.darkButton.Size = new System.Drawing.Size(140, 23);
			this.darkButton.TabIndex = 2;
			this.darkButton.Text = "Take dark";
			this.darkButton.UseVisualStyleBackColor = true;
			this.darkButton.Click += new System.EventHandler(this.darkButton_Click);
			// 
			// calibrateButton
			// 
			this.calibrateButton.Location = new System.Drawing.Point(12, 99);
			this.calibrateButton.Name = "calibrateButton";
			this.calibrateButton.Size = new System.Drawing.Size(140, 23);
			this.calibrateButton.TabIndex = 3;
			this.calibrateButton.Text = "Calibrate";
			this.calibrateButton.UseVisualStyleBackColor = true;
			this.calibrateButton.Click += new System.EventHandler(this.calibrateButton_Click);
			// 
			// checkCalibrationButton
			// 
			this.checkCalibrationButton.Location = new System.Drawing.Point(12, 128);
			this.checkCalibrationButton.Name = "checkCalibrationButton";
			this.checkCalibrationButton.Size = new System.Drawing.Size(140, 23);
			this.checkCalibrationButton.TabIndex = 4;
			this.checkCalibrationButton.Text = "Check calibration";
			this.checkCalibrationButton.UseVisualStyleBackColor = true;
			this.checkCalibrationButton.Click += new System.EventHandler(this.checkCalibrationButton_Click);
			// 
			// periodButton
			// 
			this.periodButton.Location = new System.Drawing.Point(12, 157);
			this.periodButton.Name = "periodButton";
			this.periodButton.Size = new System.Drawing.Size(140, 23);
			this.periodButton.TabIndex = 5;
			this.periodButton.Text = "Worm period";
			this.periodButton.UseVisualStyleBackColor = true;
			this.periodButton.Click += new System.EventHandler(this.periodButton_Click);
			// 
			// workDirLabel
			// 
			this.workDirLabel.Location = new System.Drawing.Point(12, 188);
			this.workDirLabel.Name = "workDirLabel";
			this.workDirLabel.Size = new System.Drawing.Size(140, 16);
			this.workDirLabel.TabIndex = 6;
			this.workDirLabel.Text = "Work directory";
			// 
			// workDirectory
			// 
			this.workDirectory.Location = new System.Drawing.Point(12, 206);
			this.workDirectory.Name = "workDirectory";
			this.workDirectory.Size = new System.Drawing.Size(140, 20);
			this.workDirectory.TabIndex = 7;
			// 
			// recordButton
			// 
			this.recordButton.Location = new System.Drawing.Point(12, 232);
			this.recordButton.Name = "recordButton";
			this.recordButton.Size = new System.Drawing.Size(140, 23);
			this.recordButton.TabIndex = 8;
			this.recordButton.UseVisualStyleBackColor = true;
			this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
			// 
			// smoothLabel
			// 
			this.smoothLabel.Location = new System.Drawing.Point(12, 264);
			this.smoothLabel.Name = "smoothLabel";
			this.smoothLabel.Size = new System.Drawing.Size(140, 16);
			this.smoothLabel.TabIndex = 9;
			this.smoothLabel.Text = "Smoothing scale (s)";
			// 
			// smoothScale
			// 
			this.smoothScale.Location = new System.Drawing.Point(12, 282);
			this.smoothScale.Name = "smoothScale";
			this.smoothScale.Size = new System.Drawing.Size(140, 20);
			this.smoothScale.TabIndex = 10;
			this.smoothScale.Text = "30";
			// 
			// pecCurveButton
			// 
			this.pecCurveButton.Location = new System.Drawing.Point(12, 308);
			this.pecCurveButton.Name = "pecCurveButton";
			this.pecCurveButton.Size = new System.Drawing.Size(140, 23);
			this.pecCurveButton.TabIndex = 11;
			this.pecCurveButton.Text = "PEC curve";
			this.pecCurveButton.UseVisualStyleBackColor = true;
			this.pecCurveButton.Click += new System.EventHandler(this.pecCurveButton_Click);
			// 
			// motorMode
			// 
			this.motorMode.Location = new System.Drawing.Point(12, 338);
			this.motorMode.Name = "motorMode";
			this.motorMode.Size = new System.Drawing.Size(140, 20);
			this.motorMode.TabIndex = 12;
			this.motorMode.Text = "Motor mode";
			this.motorMode.UseVisualStyleBackColor = true;
			// 
			// applyPecButton
			// 
			this.applyPecButton.Location = new System.Drawing.Point(12, 362);
			this.applyPecButton.Name = "applyPecButton";
			this.applyPecButton.Size = new System.Drawing.Size(140, 23);
			this.applyPecButton.TabIndex = 13;
			this.applyPecButton.Text = "Apply PEC";
			this.applyPecButton.UseVisualStyleBackColor = true;
			this.applyPecButton.Click += new System.EventHandler(this.applyPecButton_Click);
			// 
			// preview
			// 
			this.preview.BackColor = System.Drawing.Color.Black;
			this.preview.Location = new System.Drawing.Point(170, 12);
			this.preview.Name = "preview";
			this.preview.Size = new System.Drawing.Size(320, 240);
			this.preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.preview.TabIndex = 14;
			// 
			// graph
			// 
			this.graph.BackColor = System.Drawing.Color.Black;
			this.graph.Location = new System.Drawing.Point(500, 12);
			this.graph.Name = "graph";
			this.graph.Size = new System.Drawing.Size(320, 240);
			this.graph.TabIndex = 15;
			// 
			// status
			// 
			this.status.Location = new System.Drawing.Point(12, 394);
			this.status.Name = "status";
			this.status.Size = new System.Drawing.Size(808, 32);
			this.status.TabIndex = 16;
			// 
			// calibrationWorker
			// 
			this.calibrationWorker.WorkerReportsProgress = true;
			this.calibrationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.calibrationWorker_DoWork);
			this.calibrationWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.calibrationWorker_ProgressChanged);
			this.calibrationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.calibrationWorker_RunWorkerCompleted);
			// 
			// recordWorker
			// 
			this.recordWorker.WorkerReportsProgress = true;
			this.recordWorker.WorkerSupportsCancellation = true;
			this.recordWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.recordWorker_DoWork);
			this.recordWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.recordWorker_ProgressChanged);
			this.recordWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.recordWorker_RunWorkerCompleted);
			// 
			// pecWorker
			// 
			this.pecWorker.WorkerReportsProgress = true;
			this.pecWorker.WorkerSupportsCancellation = true;
			this.pecWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.pecWorker_DoWork);
			this.pecWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.pecWorker_ProgressChanged);
			this.pecWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.pecWorker_RunWorkerCompleted);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(832, 434);
			this.Controls.Add(this.status);
			this.Controls.Add(this.graph);
			this.Controls.Add(this.preview);
			this.Controls.Add(this.applyPecButton);
			this.Controls.Add(this.motorMode);
			this.Controls.Add(this.pecCurveButton);
			this.Controls.Add(this.smoothScale);
			this.Controls.Add(this.smoothLabel);
			this.Controls.Add(this.recordButton);
			this.Controls.Add(this.workDirectory);
			this.Controls.Add(this.workDirLabel);
			this.Controls.Add(this.periodButton);
			this.Controls.Add(this.checkCalibrationButton);
			this.Controls.Add(this.calibrateButton);
			this.Controls.Add(this.darkButton);
			this.Controls.Add(this.webcamButton);
			this.Controls.Add(this.connectButton);
			this.Name = "MainForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.ComponentModel.BackgroundWorker pecWorker;
		private System.ComponentModel.BackgroundWorker recordWorker;
		private System.ComponentModel.BackgroundWorker calibrationWorker;
		private System.Windows.Forms.Label status;
		private EQMODTools.gui.RealTimeGraph graph;
		private PERecorder.TransparentPanel preview;
		private System.Windows.Forms.Button applyPecButton;
		private System.Windows.Forms.CheckBox motorMode;
		private System.Windows.Forms.Button pecCurveButton;
		private System.Windows.Forms.TextBox smoothScale;
		private System.Windows.Forms.Label smoothLabel;
		private System.Windows.Forms.Button recordButton;
		private System.Windows.Forms.TextBox workDirectory;
		private System.Windows.Forms.Label workDirLabel;
		private System.Windows.Forms.Button periodButton;
		private System.Windows.Forms.Button checkCalibrationButton;
		private System.Windows.Forms.Button calibrateButton;
		private System.Windows.Forms.Button darkButton;
		private System.Windows.Forms.Button webcamButton;
		private System.Windows.Forms.Button connectButton;
	}
}
