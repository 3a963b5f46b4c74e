/*
 * Computes the Julian date of a UT instant and, from it, the time in Julian centuries since JD
 * 2415020.0. That time drives sidereal time, the mean solar and lunar elements, nutation and
 * precession rates. Each constructor stores the hour of day and then calls compute_julian, which
 * fills every field once. All later methods only read those fields. The mean elements feed
 * DeltaPsi and DeltaEpsilon, and TSMG feeds TSML.
 */
using System;

namespace EQMODTools.Astro
{
	public class Date
	{
		
		
		/// <summary>
		/// Julian date including the fraction of the day; for 2000-01-01 at 12:00 UT it comes out
		/// as 2451545.0.
		/// </summary>
		private double fJulian;
		
		
		// Heure TU
		private double  fHour;
		
		// siecles jours deciamux de 1900
		private double fT;
		
		// siecles jours deciamux de 1900 (valide a 0:00 TU)
		private double fT0;
		
		/// <summary>
		/// Uses the current system clock in UTC.
		/// </summary>
		public Date()
		{
			// le temps systeme
			init(DateTime.UtcNow);
		}
		
		public Date(DateTime d)
		{
			init(d);
		}
		
		public Date(int year, int month, double day)
		{
			init(year,month,day);
		}
		
		public Date(int year, int month, int day, int hour, int min, double sec)
		{
			
			fHour = hour + min/60.0 + sec/3600.0;
			
			double dd = day + fHour/24.0;
			
			// fHour is set above, but init recomputes it from the fractional part of dd, so both
			// values agree up to rounding.
			init(year, month, dd);
		}
		
		
		
		
		protected void init(DateTime d)
		{
			int year  = d.Year;
			int month = d.Month;
			
			// Only whole seconds are used; the sub-second part of the DateTime is not included.
			fHour = d.Hour + d.Minute/60.0 + d.Second/3600.0;
			
			double day = d.Day + fHour / 24.0;
			
			compute_julian(year, month, day);
			
		}
		
		protected void init(int year, int month, double day)
		{
			// fHour must be set before compute_julian, because fT0 subtracts it; for example, day
			// 1.5 gives 12 hours.
			fHour = (day - Math.Floor(day)) * 24;
			compute_julian(year, month, day);
		}
		
		
		private void compute_julian(int year, int month, double day)
		{
			int y = year;
			int m = month;
			// January and February are treated as months 13 and 14 of the previous year; for
			// 2000-01-01.5 this gives y=1999 and m=13.
			if(month < 3 ) 
			{
				y = year - 1;
				m = month + 12;
			}
			
			// With y=1999, A=19 and B=2-19+4=-13, which is the Gregorian calendar correction.
			double A = Math.Floor(y/100.0);
			double B = 2 - A + Math.Floor(A/4.0);
			
			// Continuing the example: 730134 + 428 + 1.5 + 1720994.5 = 2451558, and adding B gives
			// 2451545.
			fJulian   = Math.Floor(365.25 * y) + Math.Floor(30.6001 * (m+1)) + day + 1720994.5;
			
			// Encodes the date as year.MMDD so that one comparison separates dates after
			// 1582-10-15 from earlier Julian-calendar dates, which get no B correction.
			double decimalDate = year + month/100.0 + day /10000.0;
			
			if(decimalDate > 1582.1015) 
				fJulian = fJulian +  B;
			
			
			
			// Centuries at 0h UT of the same day, used for sidereal time; subtracting fHour/24
			// removes the time of day.
			fT0 = (fJulian - (fHour/24.0) - 2415020.0) / 36525.0;
			
			// For JD 2451545 this is exactly 1.0.
			fT = (fJulian - 2415020.0) / 36525.0;
		}
		
		
		public double Julian()
		{
			return fJulian;
		}
		
		
		public Angle TSMG() // Temps sidéral moyen à greenwich dégré
		{
			// Sidereal time at 0h UT, in hours, computed from fT0.
			double tsmg = 6.6460656 + 2400.051262 * fT0 + 0.00002581 * fT0 * fT0;
			// Adds the elapsed UT hours scaled by the sidereal-to-solar rate ratio; the sum is not
			// reduced to 0–24 in this method.
			tsmg = tsmg + fHour * 1.002737908;
			
			return new Angle(UniteAngulaire.AscensionDroite, tsmg);
		}
		
		
		// Temps sidéral moyen local
		public Angle TSML(Position p)
		{
			Angle tsmg = TSMG();
			
			// The longitude converted to hours is subtracted, so a positive longitude gives an
			// earlier local sidereal time.
			return tsmg -  new Angle(UniteAngulaire.AscensionDroite, p.Longitude().HourValue());
		}
		
		
		// Valeur moyenne du Soleil (Longitude eclyptique)
		public Angle L()
		{
			// Degrees, not reduced modulo 360 in this method; at fT=1 it is about 36280.47.
			double l = 279.6967 + fT * (36000.7689 + 0.000303 * fT );
			return new Angle(UniteAngulaire.Longitude, l);
		}
		
		
		// Valeur moyenne de la Lune (Longitude écliptique)
		public Angle Lprime()
		{
			double l = 270.4342 + fT * (481267.8831 - 0.001133 * fT );
			
			return new Angle(UniteAngulaire.Longitude, l);
		}
		
		// Valeur moyenne du Soleil
		// anomalie moyenne (Longitude eclyptique)
		public Angle M()
		{
			double m = 358.4758 + fT * (35999.0498 - 0.00015 * fT );
			return new Angle(UniteAngulaire.Longitude, m);
		}
		
		
		// Valeur moyenne de la lune
		// anomalie moyenne (Longitude écliptique)
		public Angle Mprime()
		{
			double m = 296.1046 + fT * (477198.8491 + 0.009192 * fT );
			return new Angle(UniteAngulaire.Longitude, m);
		}
		
		
		// longitude céleste moyenne du noeud ascendant de l'orbite lunaire
		public Angle Omega()
		{
			double om = 259.1833 - fT * (1934.142 - 0.002078 * fT );
			return new Angle(UniteAngulaire.Longitude, om);
		}
		
		
		// Nutation en longitude
		//
		// L, Lprime, M, Mprime, Omega
		//
		// La précision obtenue est de l'ordre de 0.5"
		//
		public Angle DeltaPsi()
		{
			Angle Omega = this.Omega();
			Angle L     = this.L(); 
			Angle Lprime= this.Lprime();
			Angle M     = this.M();
			Angle Mprime= this.Mprime();
			
			
			// Terms are summed in arcseconds, each one a coefficient times the sine of a
			// combination of the mean elements; the Omega term is the largest.
			double deltaPsi = -1 * ( 17.2327   + 0.011737 * fT) * Omega.Sin();
			deltaPsi = deltaPsi - (  1.2729   + 0.00013 * fT) * (2 * L).Sin();
			deltaPsi = deltaPsi + (  0.2088                ) * (2 * Omega).Sin();
			deltaPsi = deltaPsi - (  0.2037                ) * (2 * Lprime).Sin();
			deltaPsi = deltaPsi + (  0.1261  - 0.00031 * fT) * M.Sin();
			deltaPsi = deltaPsi + (  0.0675                ) * Mprime.Sin();
			deltaPsi = deltaPsi - (  0.0497  - 0.00012 * fT) * (2 * L + M).Sin();
			deltaPsi = deltaPsi - (  0.0342                ) * (2 * Lprime - Omega).Sin();
			deltaPsi = deltaPsi - (  0.0261                ) * (2 * Lprime + Mprime).Sin();
			deltaPsi = deltaPsi + (  0.0214                ) * (2 * L - M).Sin();
			deltaPsi = deltaPsi - (  0.0149                ) * (2 * L -2*Lprime+Mprime).Sin();
			deltaPsi = deltaPsi + (  0.0124                ) * (2 * L - Omega).Sin();
			deltaPsi = deltaPsi + (  0.0114                ) * (2 * Lprime - Mprime).Sin();
			
			// The arcsecond sum is passed as the last argument of the four-argument Angle
			// constructor.
			return new Angle(UniteAngulaire.Longitude , 360,0,deltaPsi);
		}
		
		
		
		// Nutation en obliquité
		//
		//
		// L, Lprime, M, Mprime, Omega
		//
		public Angle DeltaEpsilon()
		{
			Angle Omega = this.Omega();
			Angle L     = this.L(); 
			Angle Lprime= this.Lprime();
			Angle M     = this.M();
			Angle Mprime= this.Mprime();
			
			// Uses the same scheme as DeltaPsi but with cosines; the 9.21 arcsecond Omega term is
			// the largest.
			double deltaEpsilon = (9.21 + 0.00091 * fT) * Omega.Cos();
			deltaEpsilon = deltaEpsilon + (0.5522 - 0.00029 * fT) * (2*L).Cos();
			deltaEpsilon = deltaEpsilon - (0.0904              ) * (2*Omega).Cos();
			deltaEpsilon = deltaEpsilon + (0.0884              ) * (2*Lprime).Cos();
			deltaEpsilon = deltaEpsilon + (0.0216              ) * (2*L + M).Cos();
			deltaEpsilon = deltaEpsilon + (0.0183              ) * (2*Lprime - Omega).Cos();
			deltaEpsilon = deltaEpsilon + (0.0113              ) * (2*Lprime + Mprime).Cos();
			deltaEpsilon = deltaEpsilon - (0.0093              ) * (2*L-M).Cos();
			deltaEpsilon = deltaEpsilon - (0.0066              ) * (2*L-Omega).Cos();
			
			return new Angle(UniteAngulaire.Longitude,360,0,deltaEpsilon);
		}
		
		
		//
		// Precession
		//
		
		// m intervient pour calculer la precession
		// en Ascenssion droite
		public Angle Precession_m()
		{
			// Annual precession rate in seconds of time; at fT=1 it is 3.0742.
			double m = 3.07234 + 0.00186 * fT;
			return new Angle(UniteAngulaire.AscensionDroite,24,0,m);
		}
		
		// intervient pour calculer la precession
		// en déclinaison
		//
		public Angle Precession_n()
		{
			// Annual rate in arcseconds; at fT=1 it is 20.0383.
			double n = 20.0468 - 0.0085 * fT;
			return new Angle(UniteAngulaire.Declinaison,360,0,n);
		}
		
		
		
	}
}
