namespace PERecorder.gui
{
	partial class PeriodInput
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PERecorder.gui.PeriodInput));
			this.period = new System.Windows.Forms.Label();
			this.textPeriod = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// period
			// 
			this.period.AccessibleDescription = null;
			this.period.AccessibleName = null;
			resources.ApplyResources(this.period, "period");
			this.period.Font = null;
			this.period.Name = "period";
			// 
			// textPeriod
			// 
			this.textPeriod.AccessibleDescription = null;
			this.textPeriod.AccessibleName = null;
			resources.ApplyResources(this.textPeriod, "textPeriod");
			this.textPeriod.BackgroundImage = null;
			this.textPeriod.Font = null;
			this.textPeriod.Name = "textPeriod";
			// 
			// okButton
			// 
			this.okButton.AccessibleDescription = null;
			this.okButton.AccessibleName = null;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.BackgroundImage = null;
			this.okButton.Font = null;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// PeriodInput
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.textPeriod);
			this.Controls.Add(this.period);
			this.Font = null;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PeriodInput";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox textPeriod;
		private System.Windows.Forms.Label period;
	}
}
