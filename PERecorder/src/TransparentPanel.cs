/*
 * A picture box that leaves its background unpainted, adds an extended window style when created,
 * rebuilds its handle on every move and draws a fixed red line before the normal picture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PERecorder
{
	class TransparentPanel : PictureBox
	{
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.ExStyle |= 0x20;
				return createParams;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Do not paint background.
		}

		protected override void OnMove(EventArgs e)
		{
			RecreateHandle();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			Pen p = new Pen(Color.Red, 3);
			e.Graphics.DrawLine(p, 10,10,50,50);
			p.Dispose();
			base.OnPaint(e);
		}
	}
}
