/*
 * Dialog that relates the guiding calibration's image scale to camera pixel size and focal length.
 * It shows the value each pair of inputs implies, and writes entries that parse back to
 * PeRecorderConfig, which the constructor reads to fill the fields.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using EQMODTools.scope;
using EQMODTools.video;

using PERecorder.nogui;

namespace PERecorder.gui
{
	public partial class CheckCalibrationForm : Form
	{
		RACalibration fCalibration;
		/// <summary>
		/// Original text-box colour, restored on a field once its text parses again after being
		/// marked red.
		/// </summary>
		Color backColor;
		
		public CheckCalibrationForm()
		{
			InitializeComponent();
			backColor = pixelSize.BackColor;
			pixelSize.Text = PeRecorderConfig.PixelSize;
			focalL.Text = PeRecorderConfig.FocalLength;
		}
		
		void doneButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// Setting this shows the scale and recomputes at once; it must be set before the Compute
		/// button is used, since compute reads fCalibration.Scale.
		/// </summary>
		public RACalibration Calibration {
			set {
				fCalibration = value;
				calibrationText.Text = String.Format("{0:#0.####}", fCalibration.Scale);
				compute();
			}
		}
		
		void computeButton_Click(object sender, EventArgs e)
		{
			compute();
		}
		
		void compute() {

			double scale = fCalibration.Scale;
			Double pix;
			try {
				pix = Double.Parse(pixelSize.Text);
				pixelSize.BackColor = backColor;
				PeRecorderConfig.PixelSize = pixelSize.Text;

			} catch (Exception) {
				pix = 0;
				if (pixelSize.Text.Length>0)
					pixelSize.BackColor = System.Drawing.Color.Red;
			}

			Double fl = 0;
			try {
				fl = Double.Parse(focalL.Text);
				focalL.BackColor = backColor;
				PeRecorderConfig.FocalLength = focalL.Text;

			} catch (Exception) {
				fl = 0;
				if (focalL.Text.Length>0)
					focalL.BackColor = System.Drawing.Color.Red;
			}

			// With scale 1.5 and pixel size 5.2, 206*5.2/1.5 is shown as 714.13; focal length 700
			// gives 700/206*1.5, shown as 5.097.
			if (pix!=0) {
				double focalLength = 206 * pix/scale;
				estimatedFL.Text = String.Format("{0:#####.##}", focalLength);
			} else {
				estimatedFL.Text = "";
			}

			if (fl!=0) {
				double pixelSize = fl / 206 * scale;
				estimatedPixel.Text = String.Format("{0:#0.###}", pixelSize);
			} else {
				estimatedPixel.Text = "";
			}
			if (fl!=0 && pix!=0) {
				double computedS = 206 * pix/fl;
				computedScale.Text = String.Format("{0:#0.###}", computedS);
			} else {
				computedScale.Text = "";
			}
		}
	}
}
