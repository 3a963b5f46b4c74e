/*
 * Finds the brightness-weighted centre of a star in a bitmap, with an optional dark frame
 * subtracted. Each call squares the pixel sums, keeps the pixels at or above a threshold near the
 * peak, and averages their positions. The box size and the last centre persist between calls. The
 * first call scans the whole image, and each call then halves the box around the previous centre
 * down to the minimum size.
 */
using System;
using System.Drawing;

namespace EQMODTools.math
{
	public class Centroid
	{
		/// <summary>
		/// -1 means no box yet, so the whole image is scanned.
		/// </summary>
		int m_BoxSize=-1;
		int m_MinBoxSize=40;
		double cx=-1;
		double cy=-1;
		int m_width;
		int m_height;
		bool m_centroidDefined=false;
		public double X
		{
			get
			{
				return cx;
			}
		}
		public double Y
		{
			get
			{
				return cy;
			}
		}
		public bool IsDefined
		{
			get
			{
				return m_centroidDefined;
			}
		}
		public void setMinBoxSize(int size)
		{
			m_MinBoxSize = size;
		}
		/// <summary>
		/// Summed RGB of a pixel, less that of the dark when one is given, never below zero.
		/// </summary>
		static int pixelValue(Bitmap bitmap,Bitmap dark,int i,int j)
		{
			Color c=bitmap.GetPixel(i,j);
			int value = c.R+c.G+c.B;
			if( dark != null)
			{
				Color cdark=dark.GetPixel(i,j);
				value -= cdark.R+cdark.G+cdark.B;
				if( value <= 0 )
					value = 0;
			}
			return value;
		}
		public void computeCentroid(long timeStamp,Bitmap bitmap,Bitmap dark)
		{
			int minX=0;
			int minY=0;
			int maxX=bitmap.Width;
			int maxY=bitmap.Height;
			m_width = bitmap.Width;
			m_height= bitmap.Height;
			if( m_BoxSize != -1)
			{
				// The box is centred on the last centre.
				minX=(int)(cx - m_BoxSize*0.5);
				maxX=(int)(cx + m_BoxSize*0.5);
				minY=(int)(cy - m_BoxSize*0.5);
				maxY=(int)(cy + m_BoxSize*0.5);
				minX=Math.Max(0,minX);
				maxX=Math.Min(bitmap.Width,maxX);
				minY=Math.Max(0,minY);
				maxY=Math.Min(bitmap.Height,maxY);
			}
			// compute average
			double m=0;
			double stx=0;
			double sty=0;
			double imMax=0;
			for( int i=minX; i < maxX; i++)
			{
				for(int j=minY; j < maxY; j++)
				{
					int value = pixelValue(bitmap,dark,i,j);
					// Squaring favours bright pixels; a summed RGB of at most 765 squares to
					// 585225, well within int.
					value *= value;
					m += value;
					imMax = Math.Max(value,imMax);
				}
			}
			// seuil
			double moy = m / (maxX - minX) / (maxY - minY);
			m=0;
			// The threshold sits 90% of the way to the peak: a mean of 100 and a peak of 10000
			// give 9010.
			double seuil = 0.1 * moy + 0.9 * imMax;
			for( int i=minX; i < maxX; i++)
			{
				for(int j=minY; j < maxY; j++)
				{
					int value = pixelValue(bitmap,dark,i,j);
					value *= value;
					if( value >= seuil )
					{
						m+= value;
						stx += (i + 0.5) * value;
						sty += (j + 0.5) * value;
					}
				}
			}
			if( m > 0)
			{
				cx = stx / m;
				cy = sty / m;
				m_centroidDefined=true;
			}
			else
			{
				// When no pixel passes, X and Y keep the previous centre and the box still
				// shrinks.
				m_centroidDefined=false;
			}
			
			if( m_BoxSize == -1)
			{
				// beginning : define box size
				m_BoxSize=Math.Min(bitmap.Width,bitmap.Height);
			}
			// Example for 640x480: the first call sets 480 and halves it to 240. Later calls use
			// 120, then 60, then 40, since 30 is raised to the minimum.
			if( m_BoxSize  >  m_MinBoxSize )
			{
				// Halves the box, down to the minimum size.
				m_BoxSize = m_BoxSize/2;
				// reduce box size
				if( m_BoxSize < m_MinBoxSize )
				{
					m_BoxSize = m_MinBoxSize;
				}
			}
		}
	}
}
