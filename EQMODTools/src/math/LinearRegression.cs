/*
 * Fits y = a x + b by least squares as points arrive. Each addPoint updates running sums, then
 * recomputes the means, population variances, covariance, slope and intercept. Failed stays set
 * while the x variance is zero, and a and b then keep their last values. Example: (0,1) then (1,3)
 * give Vx 0.25, Cov 0.5, a 2 and b 1.
 */
using System;

namespace EQMODTools.math
{
	public class LinearRegression
	{
		double m_sommeX=0;
		double m_sommeXX=0;
		double m_sommeXY=0;
		double m_sommeYY=0;
		double m_sommeY=0;
		int m_number=0;
		double m_moy_x=0;
		double m_moy_y=0;
		double m_Vx=0;
		double m_Vy=0;
		double m_cov=0;
		double m_a=0;
		double m_b=0;
		bool m_failed=false;
		public void addPoint(double x,double y)
		{
			m_number++;

			m_sommeX+=  x;
			m_sommeXX+=  x*x;
			m_sommeY+=  y;
			m_sommeYY+=  y*y;
			m_sommeXY+=  x*y;

			m_moy_x=m_sommeX / m_number;
			m_moy_y=m_sommeY / m_number;
			double moy_xx=m_sommeXX / m_number;
			double moy_yy=m_sommeYY / m_number;
			double moy_xy=m_sommeXY / m_number;

			m_Vx=(moy_xx - m_moy_x * m_moy_x);
			m_Vy=(moy_yy - m_moy_y * m_moy_y);
			m_cov=(moy_xy - m_moy_x * m_moy_y);

			if( m_Vx!=0)
			{
				m_a=m_cov / m_Vx;
				m_b=m_moy_y - m_a * m_moy_x;
				m_failed=false;
			}
			else
			{
				m_failed=true;
			}
		}
		public int N
		{
			get
			{
				return m_number;
			}
		}
		public double MoyenneX
		{
			get
			{
				return m_moy_x;
			}
		}
		public double MoyenneY
		{
			get
			{
				return m_moy_y;
			}
		}
		public double Vx
		{
			get
			{
				return m_Vx;
			}
		}
		public double Vy
		{
			get
			{
				return m_Vy;
			}
		}
		public double Cov
		{
			get
			{
				return m_cov;
			}
		}
		public double Corr
		{
			get
			{
				// Gives NaN or infinity when either variance is zero.
				return m_cov/Math.Sqrt(m_Vx*m_Vy);
			}
		}
		public double a
		{
			get
			{
				return m_a;
			}
		}
		public double b
		{
			get
			{
				return m_b;
			}
		}
		public bool Failed
		{
			get
			{
				return m_failed;
			}
		}
	}
}
