/*
 * Panel that plots webcam-space guiding data. Calibration points are drawn as red boxes. The RA
 * and north direction arrows start from the first calibration point. The first recorded point gets
 * a red tick and the latest gets a yellow cross. Each add or set call stores its data and
 * repaints, and Clear empties everything. Points are converted to panel pixels when they are
 * added, so changing the webcam size or resizing the panel does not move points already stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
 
namespace EQMODTools.gui
{
	/// <summary>
	/// Description of RealTimeGraph.
	/// </summary>
	public class RealTimeGraph : Panel
	{
		private static int BOXSIZE = 4;
		private List<Point> fCalibrationPoints = new List<Point>();
		private List<Point> fRecordedPoints = new List<Point>();
		private int fWebCamWidth = 640;
		private int fWebCamHeight = 480;
		public int WebCamWidth {set{fWebCamWidth = value;}}
		public int WebCamHeight {set{fWebCamHeight = value;}}
		
		public RealTimeGraph()
		{
		}
		
		public void Clear()
		{
			fCalibrationPoints.Clear();
			fRecordedPoints.Clear();
			fRANx = 0;
			fRANy = 0;
			fNorthX = 0;
			fNorthY = 0;
			Refresh();
		}
		private double fRANx = 0;
		private double fRANy = 0;
		private double fNorthX = 0;
		private double fNorthY = 0;
		public void setRAUnitVector(double x, double y) 
		{
			fRANx = x;
			fRANy = y;
			Refresh();
		}
		
		public void setNorthUnitVector(double x, double y) 
		{
			fNorthX = x;
			fNorthY = y;
			Refresh();
		}

		public void addCalibrationPoint(double x, double y)
		{
			fCalibrationPoints.Add(convertPoint(x,y));
			Refresh();
		}
		public void addRecordedPoint(double x, double y)
		{
			fRecordedPoints.Add(convertPoint(x,y));
			Refresh();
		}
		
		private Point convertPoint(double x, double y)
		{
			// Scales camera pixels to panel pixels and flips Y so that y = 0 is at the bottom. For
			// example, x = 320 on a 640-wide camera and a 200-wide panel gives 100.
			int X = (int)Math.Round(x/fWebCamWidth*Width);
			int Y = (int)Math.Round(y/fWebCamHeight*Height);
			return new Point(X,Height-Y);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Point P = new Point(0,0);
			Pen pen = new Pen(Color.Red, 1);
			for ( int j = 0; j < fCalibrationPoints.Count; j++ ) {
				P = fCalibrationPoints[j];
				e.Graphics.DrawRectangle(pen,P.X-BOXSIZE,P.Y-BOXSIZE,2*BOXSIZE,2*BOXSIZE);
			}
			// Squared length above 0.5 hides the arrow after Clear zeroes the vector. The arrow is
			// 40 px long, and Y is subtracted because screen Y grows downward.
			if ( (fRANy*fRANy+fRANx*fRANx) > 0.5 && fCalibrationPoints.Count > 0 ) {
				int raIndicatorWidth = 40;
				Point raIndicatorStart = fCalibrationPoints[0];
				int raIndicatorEndX = (int)Math.Round(raIndicatorStart.X + fRANx * raIndicatorWidth);
				int raIndicatorEndY = (int)Math.Round(raIndicatorStart.Y - fRANy * raIndicatorWidth);
				Point raIndicatorEnd = new Point(raIndicatorEndX,raIndicatorEndY);
				drawArrow(e.Graphics,pen,raIndicatorStart,raIndicatorEnd);
			}
			if ( (fNorthY*fNorthY+fNorthX*fNorthX) > 0.5 && fCalibrationPoints.Count > 0 ) {
				int northIndicatorWidth = 40;
				Point northIndicatorStart = fCalibrationPoints[0];
				int northIndicatorEndX = (int)Math.Round(northIndicatorStart.X + fNorthX * northIndicatorWidth);
				int northIndicatorEndY = (int)Math.Round(northIndicatorStart.Y - fNorthY * northIndicatorWidth);
				Point northIndicatorEnd = new Point(northIndicatorEndX,northIndicatorEndY);
				drawArrow(e.Graphics,pen,northIndicatorStart,northIndicatorEnd);
			}
			
			// With fewer than two recorded points, no recorded markers are drawn.
			if ( fRecordedPoints.Count < 2 ) {
				pen.Dispose();
				return;
			}
			P = fRecordedPoints[0];
			e.Graphics.DrawLine(pen,P.X-BOXSIZE,P.Y,P.X+BOXSIZE,P.Y);
			P = fRecordedPoints[fRecordedPoints.Count-1];
			pen.Color = Color.Yellow;
			e.Graphics.DrawLine(pen,P.X-BOXSIZE,P.Y,P.X+BOXSIZE,P.Y);
			e.Graphics.DrawLine(pen,P.X,P.Y-BOXSIZE,P.X,P.Y+BOXSIZE);
			pen.Dispose();
		}	
		private void drawArrow(Graphics g, Pen pen, Point p0, Point p1)
		{
			// The head length is 10% of the shaft. (xm, ym) lies 90% of the way from p0 to p1.
			double d = Math.Sqrt((p1.X-p0.X)*(p1.X-p0.X) + (p1.Y-p0.Y)*(p1.Y-p0.Y));
			double l = 0.1*d;
			double d_sin = (p1.X-p0.X)/d;
			double d_cos = (p1.Y-p0.Y)/d;
			g.DrawLine(pen,p0,p1);
			double xm = p0.X*l/d + (1-l/d)*p1.X;
			double ym = p0.Y*l/d + (1-l/d)*p1.Y;
			// Offsets the head corners perpendicular to the shaft on both sides; the triangle is
			// then closed back to the tip p1.
			int a1 = (int)Math.Round(xm - l*d_cos);
			int b1 = (int)Math.Round(ym + l*d_sin);
			int a2 = (int)Math.Round(xm + l*d_cos);
			int b2 = (int)Math.Round(ym - l*d_sin);
			Point ap1 = new Point(a1,b1);
			Point ap2 = new Point(a2,b2);
			g.DrawLine(pen,ap1,ap2);
			g.DrawLine(pen,p1,ap2);
			g.DrawLine(pen,p1,ap1);
		}
	}
}
