/*
 * Linear interpolation over a table of x and y samples. x must be in ascending order, which the
 * bisection in locate relies on. Example: x {0,10} and y {0,5} give value(4) = 2 and a slope of
 * 0.5.
 */
using System;

namespace EQMODTools.math
{
	public class TabulatedFunction
	{
		double[] fX;
		double[] fY;
		public TabulatedFunction(double[] x, double[] y)
		{
			if( x.Length != y.Length )
			{
				throw new ArgumentOutOfRangeException();
			}
			// The arrays are kept by reference, so later changes to them change the function.
			fX=x;
			fY=y;
		}
		public TabulatedFunction(double[] x, int[] y)
		{
			if( x.Length != y.Length )
			{
				throw new ArgumentOutOfRangeException();
			}
			fX=x;
			fY=new double[y.Length];
			for( int i=0; i< y.Length; i++)
			{
				fY[i]=y[i];
			}
		}
		int locate(double x)
		{
			if( x < fX[0] || x > fX[fX.Length-1] )
			{
				throw new ArgumentOutOfRangeException();
			}
			int jl=0;
			int ju=fX.Length-1;
			while( ju - jl > 1 )
			{
				int jm=(jl + ju) / 2;
				if( x > fX[jm] )
				{
					jl = jm;
				}
				else
				{
					ju = jm;
				}
			}
			// Returns jl such that x lies between fX[jl] and fX[jl+1].
			return jl;
		}
		public double value(double x)
		{
			int i = locate(x);
			double a = (x - fX[i]) / (fX[i+1] - fX[i]);
			return (1.0 - a) * fY[i] + a * fY[i+1];
		}
		public double slope(double x)
		{
			int i = locate(x);
			return (fY[i+1] - fY[i]) / (fX[i+1] - fX[i]);
		}
	}
}
