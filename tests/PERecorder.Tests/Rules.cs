/*
 * xUnit tests check the mount-recording library's arithmetic and I/O against results worked out by
 * hand: star centroids on small drawn bitmaps, table interpolation, least-squares lines, averages,
 * FFT transforms and smoothing, Julian days and sidereal times, angles, an INI store and the PEC
 * slope. The bitmap helpers draw 3x3 squares, so each expected centroid is the middle column plus
 * 0.5. The motor-reader test sleeps for set times and connects through Jobs.Connect, so it depends
 * on timing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using EQMODTools.Astro;
using EQMODTools.math;
using EQMODTools.scope;
using EQMODTools.system;
using Xunit;

namespace PERecorder.Tests
{
	public class Rules
	{
		/// <summary>
		/// Builds an 80x60 black frame with a 3x3 star covering columns 30 to 32 and rows 20 to 22.
		/// It can also set a single white hot pixel at (70, 50), away from the star.
		/// </summary>
		static Bitmap frame(Color star, bool hotPixel)
		{
			Bitmap image = new Bitmap(80, 60);
			using (Graphics g = Graphics.FromImage(image)) {
				g.Clear(Color.Black);
				g.FillRectangle(new SolidBrush(star), 30, 20, 3, 3);
			}
			if (hotPixel) image.SetPixel(70, 50, Color.White);
			return image;
		}

		/// <summary>
		/// A 160x120 frame with a grey 3x3 star at (55, 59) and, where brightX is not 0, a white
		/// one at (brightX, 59).
		/// </summary>
		static Bitmap field(int brightX)
		{
			Bitmap image = new Bitmap(160, 120);
			using (Graphics g = Graphics.FromImage(image)) {
				g.Clear(Color.Black);
				g.FillRectangle(Brushes.Gray, 55, 59, 3, 3);
				if (brightX != 0) g.FillRectangle(Brushes.White, brightX, 59, 3, 3);
			}
			return image;
		}

		[Fact]
		public void CentroidFindsTheStarAndADarkRemovesAHotPixel()
		{
			Centroid centroid = new Centroid();
			centroid.computeCentroid(0, frame(Color.White, false), null);
			Assert.True(centroid.IsDefined);
			// Columns 30, 31 and 32, each taken at its centre (index + 0.5), average to 31.5.
			Assert.Equal(31.5, centroid.X, 1e-9);
			Assert.Equal(21.5, centroid.Y, 1e-9);

			// A hot pixel brighter than the star takes the centroid, unless the dark holds it.
			Bitmap dark = frame(Color.Black, true);
			centroid = new Centroid();
			centroid.computeCentroid(0, frame(Color.Gray, true), null);
			Assert.Equal(70.5, centroid.X, 1e-9);
			centroid = new Centroid();
			// The dark is black apart from the hot pixel, so subtracting it leaves only the grey
			// star.
			centroid.computeCentroid(0, frame(Color.Gray, true), dark);
			Assert.Equal(31.5, centroid.X, 1e-9);
			Assert.Equal(21.5, centroid.Y, 1e-9);

			// Subtracting a frame from itself leaves no light, so the reused centroid becomes
			// undefined.
			centroid.computeCentroid(0, dark, dark);
			Assert.False(centroid.IsDefined);

			// After the first frame the box is centred on the star: a brighter one 35 pixels to the
			// right of it lies outside.
			centroid = new Centroid();
			centroid.computeCentroid(0, field(0), null);
			centroid.computeCentroid(0, field(90), null);
			// The grey star covers columns 55 to 57, giving 56.5. The white star at 90 is ignored.
			Assert.Equal(56.5, centroid.X, 1e-9);
		}

		[Fact]
		public void TabulatedFunctionInterpolatesWithinItsTableOnly()
		{
			// Table points are (1,10), (2,20) and (4,0). At 1.5 the value is midway, 15. At 3 it
			// is halfway from 20 to 0, which is 10, and the slope there is (0 - 20) / (4 - 2) =
			// -10.
			TabulatedFunction f = new TabulatedFunction(new double[] { 1, 2, 4 }, new double[] { 10, 20, 0 });
			Assert.Equal(15, f.value(1.5), 1e-12);
			Assert.Equal(10, f.value(3), 1e-12);
			Assert.Equal(10, f.value(1), 1e-12);
			Assert.Equal(-10, f.slope(3), 1e-12);
			// 4.5 lies above the last x and 0.5 below the first. The constructor also rejects
			// arrays of unequal length.
			Assert.Throws<ArgumentOutOfRangeException>(() => f.value(4.5));
			Assert.Throws<ArgumentOutOfRangeException>(() => f.slope(0.5));
			Assert.Throws<ArgumentOutOfRangeException>(() => new TabulatedFunction(new double[] { 1 }, new int[] { 1, 2 }));
		}

		[Fact]
		public void LinearRegressionFitsALineAndFailsOnEqualX()
		{
			// The points lie on y = 2x + 1, so a is the slope, b the intercept, and the
			// correlation is exactly 1.
			LinearRegression line = new LinearRegression();
			line.addPoint(0, 1);
			line.addPoint(1, 3);
			line.addPoint(2, 5);
			Assert.False(line.Failed);
			Assert.Equal(2, line.a, 1e-12);
			Assert.Equal(1, line.b, 1e-12);
			Assert.Equal(1, line.Corr, 1e-12);

			LinearRegression vertical = new LinearRegression();
			// With every x equal the slope is undefined, and the fit reports Failed.
			vertical.addPoint(3, 1);
			vertical.addPoint(3, 2);
			Assert.True(vertical.Failed);
		}

		[Fact]
		public void AverageGivesMeanAndPopulationDeviation()
		{
			Average average = new Average();
			// The mean is 40 / 8 = 5. The squared deviations sum to 32, and 32 / 8 = 4 gives 2, so
			// the divisor is n, not n - 1.
			foreach (double x in new double[] { 2, 4, 4, 4, 5, 5, 7, 9 }) average.addValue(x);
			Assert.Equal(5, average.Value, 1e-12);
			Assert.Equal(2, average.Deviation, 1e-12);
		}

		[Fact]
		public void RaMotorReaderExtrapolatesBetweenReadsAndReadsTheMountAfterItsDelay()
		{
			// With no scope, the position is only extrapolated: 50000 / 480 ≈ 104 steps a second
			// gives about 50 steps in 0.48 s. The upper bound leaves room for scheduling delay.
			RaMotorReader guess = new RaMotorReader(null, TimeSpan.Zero);
			Thread.Sleep(480);
			// 50000 steps a 480 s worm period
			Assert.InRange(guess.RAMotor, 50, 80);
			Assert.Equal(-1, guess.ExtrapolationError);

			Telescope scope = Jobs.Connect();
			RaMotorReader reader = new RaMotorReader(scope, TimeSpan.Zero);
			// Once the axis is stopped at rate 0, the reader must return exactly the mount's own
			// count.
			scope.MoveAxis(Telescope.axisPrimary, 0);
			Thread.Sleep(100);
			double stopped = reader.RAMotor;
			Assert.Equal(scope.RAMotor, stopped);
			Assert.InRange(reader.ExtrapolationError, 5, 100);
		}

		static double[] random16()
		{
			Random random = new Random(7);
			// The array is 1-based as realft indexes it, so element 0 stays unused. The fixed seed
			// makes every run identical.
			double[] data = new double[17];
			for (int i = 1; i <= 16; i++) data[i] = random.NextDouble() - 0.5;
			return data;
		}

		[Fact]
		public void RealftMatchesADirectTransformAndInvertsIt()
		{
			double[] input = random16();
			double[] data = (double[])input.Clone();
			FFT.realft(data, 8, 1);
			// data[1] and data[2] hold bins 0 and 8, then the real and imaginary parts of bins 1 to 7
			for (int k = 0; k <= 8; k++) {
				double re = 0, im = 0;
				for (int j = 0; j < 16; j++) {
					// A direct DFT with a positive sine sign, so realft's forward transform is
					// expected to use that convention.
					re += input[j + 1] * Math.Cos(2 * Math.PI * j * k / 16);
					im += input[j + 1] * Math.Sin(2 * Math.PI * j * k / 16);
				}
				if (k == 0 || k == 8) {
					Assert.Equal(re, data[k == 0 ? 1 : 2], 1e-12);
				} else {
					Assert.Equal(re, data[2 * k + 1], 1e-12);
					Assert.Equal(im, data[2 * k + 2], 1e-12);
				}
			}
			FFT.realft(data, 8, -1);
			// The inverse is not normalised: a round trip returns input times n = 8, half the 16
			// samples.
			for (int i = 1; i <= 16; i++) Assert.Equal(8 * input[i], data[i], 1e-12);
		}

		[Fact]
		public void SmoothKeepsTheWavesBelowTheCutOffAndRemovesTheOthers()
		{
			// 128 samples over 1 s, smoothed over 0.2 s: 5 Hz
			double[] data = new double[128];
			for (int i = 0; i < 128; i++) {
				// 4 and 40 cycles fit exactly in 128 samples. The 40 Hz term lies above the 5 Hz
				// cut-off and must vanish to 1e-9.
				data[i] = Math.Cos(2 * Math.PI * 4 * i / 128) + 0.2 * Math.Cos(2 * Math.PI * 40 * i / 128);
			}
			FFT.smooth(data, 1.0 / 128, 0.2);
			for (int i = 0; i < 128; i++) Assert.Equal(Math.Cos(2 * Math.PI * 4 * i / 128), data[i], 1e-9);
		}

		[Fact]
		public void DateGivesTheJulianDayAndTheSiderealTimes()
		{
			// Day 1.5 is noon on 1 January 2000, the J2000 epoch, Julian day 2451545.0.
			Assert.Equal(2451545.0, new Date(2000, 1, 1.5).Julian(), 1e-9);
			// Three constructors must agree on the same instant. Its Greenwich sidereal time is
			// 18.6974 h.
			Date[] noon = { new Date(2000, 1, 1.5), new Date(2000, 1, 1, 12, 0, 0), new Date(new DateTime(2000, 1, 1, 12, 0, 0)) };
			foreach (Date date in noon) Assert.Equal(18.6974, date.TSMG().HourValue(), 1e-3);
			// 15 degrees west of Greenwich: one hour less
			Position west = new Position(15.0, 45.0);
			Assert.Equal(17.6974, noon[0].TSML(west).HourValue(), 1e-3);
		}

		[Fact]
		public void AngleFoldsDeclinationsAndFormats()
		{
			// Declinations and longitudes above 180 fold down by 360, so 350 gives -10 and 270
			// gives -90.
			Assert.Equal(-10, new Angle(UniteAngulaire.Declinaison, 350.0).Value(), 1e-9);
			Assert.Equal(45, new Angle(UniteAngulaire.Declinaison, 45.0).Value(), 1e-9);
			Assert.Equal(-90, new Angle(UniteAngulaire.Longitude, 270.0).Value(), 1e-9);
			Assert.Equal("-10d30m0s", new Angle(UniteAngulaire.Declinaison, -10, 30, 0).format());
			Assert.Equal(0.5, new Angle(UniteAngulaire.Declinaison, 0, 30, 0).Value(), 1e-9);
			Assert.Equal("1h2m3.5s", new Angle(UniteAngulaire.AscensionDroite, 1, 2, 3.5).format());
		}

		[Fact]
		public void IniFileKeepsKeysBySection()
		{
			// A random file name keeps runs apart. A second write to a.key replaces the first, and
			// a missing key reads as an empty string.
			IniFile ini = new IniFile("PERecorder.Tests", Path.GetRandomFileName());
			ini.IniWriteValue("a", "key", "1");
			ini.IniWriteValue("b", "key", "2");
			ini.IniWriteValue("a", "key", "3");
			ini.IniWriteValue("a", "other", "4");
			Assert.Equal("3", ini.IniReadValue("a", "key"));
			Assert.Equal("2", ini.IniReadValue("b", "key"));
			Assert.Equal("4", ini.IniReadValue("a", "other"));
			Assert.Equal("", ini.IniReadValue("b", "other"));
		}

		[Fact]
		public void PECInMotorModeScalesTheSlopeBySteps()
		{
			string pecFile = Path.GetTempFileName();
			PERecorder.nogui.PecCurve curve = Jobs.MakePecFile(pecFile);
			// The slope comes from the first two smoothed PE samples. In motor mode ApplyPEC is
			// expected to return its negation within a relative 1e-6.
			double slope = (curve.SmoothPe[1] - curve.SmoothPe[0]) / (curve.SmoothTimes[1] - curve.SmoothTimes[0]);
			// the motor turns 50000 / 480 steps a second, so the speed is that of time mode
			Assert.Equal(-slope, Jobs.ApplyPEC(pecFile, false), Math.Abs(slope) * 1e-6);
		}
	}
}
