/*
 * Starts the program: turns on visual styles and text rendering defaults, then runs the main
 * window until it closes.
 */
using System;
using System.Windows.Forms;

using PERecorder.gui;

namespace PERecorder
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
