/*
 * Dialog exposing one editable text field through Period; OK only closes it, with no parsing or
 * checking of the text.
 */
using System;


using System.Windows.Forms;

using PERecorder.nogui;

namespace PERecorder.gui
{
	public partial class PeriodInput : Form
	{
		

		public PeriodInput()
		{
			InitializeComponent();
		}
		
		void okButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		public String Period {
			get { return textPeriod.Text;}
			set { textPeriod.Text = value;}
		}
		
		
	}
}
