namespace PERecorder.gui
{
	partial class CheckCalibrationForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PERecorder.gui.CheckCalibrationForm));
			this.doneButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.calibrationText = new System.Windows.Forms.TextBox();
			this.focalL = new System.Windows.Forms.TextBox();
			this.pixelSize = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.computeButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.estimatedPixel = new System.Windows.Forms.TextBox();
			this.estimatedFL = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.computedScale = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// doneButton
			// 
			this.doneButton.AccessibleDescription = null;
			this.doneButton.AccessibleName = null;
			resources.ApplyResources(this.doneButton, "doneButton");
			this.doneButton.BackgroundImage = null;
			this.doneButton.Font = null;
			this.doneButton.Name = "doneButton";
			this.doneButton.UseVisualStyleBackColor = true;
			this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// calibrationText
			// 
			this.calibrationText.AccessibleDescription = null;
			this.calibrationText.AccessibleName = null;
			resources.ApplyResources(this.calibrationText, "calibrationText");
			this.calibrationText.BackgroundImage = null;
			this.calibrationText.Font = null;
			this.calibrationText.Name = "calibrationText";
			// 
			// focalL
			// 
			this.focalL.AccessibleDescription = null;
			this.focalL.AccessibleName = null;
			resources.ApplyResources(this.focalL, "focalL");
			this.focalL.BackgroundImage = null;
			this.focalL.Font = null;
			this.focalL.Name = "focalL";
			// 
			// pixelSize
			// 
			this.pixelSize.AccessibleDescription = null;
			this.pixelSize.AccessibleName = null;
			resources.ApplyResources(this.pixelSize, "pixelSize");
			this.pixelSize.BackgroundImage = null;
			this.pixelSize.Font = null;
			this.pixelSize.Name = "pixelSize";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// computeButton
			// 
			this.computeButton.AccessibleDescription = null;
			this.computeButton.AccessibleName = null;
			resources.ApplyResources(this.computeButton, "computeButton");
			this.computeButton.BackgroundImage = null;
			this.computeButton.Font = null;
			this.computeButton.Name = "computeButton";
			this.computeButton.UseVisualStyleBackColor = true;
			this.computeButton.Click += new System.EventHandler(this.computeButton_Click);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// estimatedPixel
			// 
			this.estimatedPixel.AccessibleDescription = null;
			this.estimatedPixel.AccessibleName = null;
			resources.ApplyResources(this.estimatedPixel, "estimatedPixel");
			this.estimatedPixel.BackgroundImage = null;
			this.estimatedPixel.Font = null;
			this.estimatedPixel.Name = "estimatedPixel";
			// 
			// estimatedFL
			// 
			this.estimatedFL.AccessibleDescription = null;
			this.estimatedFL.AccessibleName = null;
			resources.ApplyResources(this.estimatedFL, "estimatedFL");
			this.estimatedFL.BackgroundImage = null;
			this.estimatedFL.Font = null;
			this.estimatedFL.Name = "estimatedFL";
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.Font = null;
			this.label6.Name = "label6";
			// 
			// computedScale
			// 
			this.computedScale.AccessibleDescription = null;
			this.computedScale.AccessibleName = null;
			resources.ApplyResources(this.computedScale, "computedScale");
			this.computedScale.BackgroundImage = null;
			this.computedScale.Font = null;
			this.computedScale.Name = "computedScale";
			// 
			// CheckCalibrationForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.computedScale);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.estimatedFL);
			this.Controls.Add(this.estimatedPixel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.computeButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pixelSize);
			this.Controls.Add(this.focalL);
			this.Controls.Add(this.calibrationText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.doneButton);
			this.Font = null;
			this.Icon = null;
			this.Name = "CheckCalibrationForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.TextBox computedScale;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox estimatedFL;
		private System.Windows.Forms.TextBox estimatedPixel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button computeButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox pixelSize;
		private System.Windows.Forms.TextBox focalL;
		private System.Windows.Forms.TextBox calibrationText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button doneButton;

	}
}
