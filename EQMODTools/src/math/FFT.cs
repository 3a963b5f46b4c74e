/*
 * Fast Fourier transform routines over 1-based arrays, where element 0 is unused and each complex
 * value is stored as a real part followed by an imaginary part. four1 transforms in place by
 * bit-reversal reordering followed by butterfly passes of doubling size, and realft uses it for
 * real data. smooth uses it as a low-pass filter: it zeroes the bins above 1/smoothT and inverts.
 * testFFT runs smooth on a two-tone cosine and writes both signals to text files.
 */
using System;
using System.IO;

namespace EQMODTools.math
{
	public class FFT
	{
		/// <summary>
		/// Replaces data[1..2*nn] by its discrete Fourier transform if isign is 1,
		/// or by nn times its inverse discrete Fourier transform if isign is -1.
		/// nn must be a power of 2.
		/// </summary>
		public static void four1(double[] data, int nn, int isign)
		{
			int n=nn << 1;
			int j=1;
			// The first pass swaps each point with the one at its bit-reversed index; the carry
			// loop below advances j in reversed bit order.
			for( int i=1; i < n; i+=2)
			{
				if( j > i )
				{
					double tempr=data[j];
					data[j]=data[i];
					data[i]=tempr;
					tempr=data[j+1];
					data[j+1]=data[i+1];
					data[i+1]=tempr;
				}
				int m=n >> 1;
				while( m >= 2 && j > m )
				{
					j-=m;
					m >>= 1;
				}
				j+=m;
			}
			int mmax=2;
			while( n > mmax )
			{
				int istep=2*mmax;
				double theta=2.0*Math.PI/(1.0*isign*mmax);
				double wtemp=Math.Sin(0.5*theta);
				// wpr is cos(theta)-1 and wpi is sin(theta). The twiddle factor is rotated by the
				// recurrence below instead of calling sine and cosine for each m.
				double wpr=-2.0*wtemp*wtemp;
				double wpi=Math.Sin(theta);
				double wr=1.0;
				double wi=0.0;
				for( int m=1; m < mmax; m+=2)
				{
					for( int i=m; i <= n; i+=istep)
					{
						j=i+mmax;
						double tempr=wr*data[j]-wi*data[j+1];
						double tempi=wr*data[j+1]+wi*data[j];
						data[j]=data[i]-tempr;
						data[j+1]=data[i+1]-tempi;
						data[i]+=tempr;
						data[i+1]+=tempi;
					}
					wtemp=wr;
					wr=wr*wpr-wi*wpi+wr;
					wi=wi*wpr+wtemp*wpi+wi;
				}
				mmax=istep;
			}
		}

		/// <summary>
		/// Fourier transform of 2n real-valued data points stored in data[1..2n],
		/// or the inverse transform when isign is not 1.
		/// </summary>
		public static void realft(double[] data, int n, int isign)
		{
			double c1=0.5;
			double c2;
			// The inverse leaves results scaled by n; callers must divide.
			double theta=Math.PI/(1.0*n);
			if( isign == 1 )
			{
				c2=-0.5;
				four1(data,n,1);
			}
			else
			{
				c2=0.5;
				theta=-theta;
			}
			double wtemp=Math.Sin(0.5*theta);
			double wpr=-2.0*wtemp*wtemp;
			double wpi=Math.Sin(theta);
			double wr=1.0+wpr;
			double wi=wpi;
			int n2p3=2*n+3;
			double h1r;
			// Pairs each bin i with its mirror n+2-i to separate the two real halves packed into
			// the complex transform.
			for( int i=2; i <= n/2; i++)
			{
				int i1=i+i-1;
				int i2=1+i1;
				int i3=n2p3-i2;
				int i4=1+i3;
				h1r=c1*(data[i1]+data[i3]);
				double h1i=c1*(data[i2]-data[i4]);
				double h2r=-c2*(data[i2]+data[i4]);
				double h2i=c2*(data[i1]-data[i3]);
				data[i1]=h1r+wr*h2r-wi*h2i;
				data[i2]=h1i+wr*h2i+wi*h2r;
				data[i3]=h1r-wr*h2r+wi*h2i;
				data[i4]=-h1i+wr*h2i+wi*h2r;
				wtemp=wr;
				wr=wtemp*wpr-wi*wpi+wr;
				wi=wi*wpr+wtemp*wpi+wi;
			}
			if( isign == 1 )
			{
				// The forward result packs the zero-frequency and highest-frequency real values
				// into data[1] and data[2].
				h1r=data[1];
				data[1]=h1r+data[2];
				data[2]=h1r-data[2];
				return;
			}
			h1r=data[1];
			data[1]=c1*(h1r+data[2]);
			data[2]=c1*(h1r-data[2]);
			four1(data,n,-1);
		}

		static void writeData(String filename, double[] data)
		{
			StreamWriter writer=new StreamWriter(filename);
			for( int i=0; i < data.Length; i++)
			{
				writer.WriteLine(i+" "+Math.Round(1000*data[i]));
			}
			writer.Close();
		}
		public static void testFFT()
		{
			int N=128;
			double[] data=new double[N];
			for( int i=0; i < N; i++)
			{
				data[i]=Math.Cos(8.0*Math.PI/(2*N)*i)+0.2*Math.Cos(160.0*Math.PI/(2*N)*i);
			}
			writeData("d:\\input.dat",data);
			smooth(data,(1.0/N),0.2);
			writeData("d:\\output.dat",data);
		}

		public static void smooth(double[] data, double deltaT, double smoothT)
		{
			// Holds 2N+1 doubles: index 0 is unused, followed by N complex points with zero
			// imaginary parts. data.Length must be a power of 2 for four1.
			double[] dataFFT = new double[2*data.Length+1];
			for(int i=0; i < data.Length; i++)
			{
				dataFFT[2*i+1]=data[i];
				dataFFT[2*i+2]=0;
			}
			four1(dataFFT,data.Length,+1);
			double position = 1.0/smoothT;
			for( int i=0; i <= data.Length/2; i++)
			{
				// Frequency of bin i. In testFFT, N=128 and deltaT=1/128 give f=i, and smoothT=0.2
				// puts the cut at 5. The tone at bin 4 stays, and the 0.2 tone at bin 40 is
				// cleared.
				double f = 1.0*i/(data.Length*deltaT);
				
				// real data
				if( f > position )
				{
					// simplification : remove the two components (positive and negative)
					dataFFT[2*i+1]=0;
					dataFFT[2*i+2]=0;
				}
				// imaginary data
				if( f > position && i>0 )
				{
					// The matching negative-frequency bin N-i sits at 2(N-i)+1.
					dataFFT[2*data.Length+1-2*i]=0;
					dataFFT[2*data.Length+2-2*i]=0;
				}
			}
			// last point
			if( 0.5/deltaT > position )
			{
				// Bin N/2 is stored at N+1 and N+2.
				dataFFT[data.Length+1] =0;
				dataFFT[data.Length+2] =0;
			}
			four1(dataFFT,data.Length,-1);
			for(int i=0; i < data.Length; i++)
			{
				// Dividing by N undoes the unscaled inverse transform.
				data[i]=dataFFT[2*i+1] / data.Length;
			}
		}

		public FFT()
		{
		}
	}
}
