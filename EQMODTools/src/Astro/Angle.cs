/*
 * Represents an angle stored internally as radians, normalized to the range (0, 2π]. The
 * constructors take degrees, or hours for AscensionDroite, and convert them through init. Value
 * and format turn the radians back into the unit given at construction, each unit folded into its
 * own range. The arithmetic operators work on those unit values and build a new Angle in the left
 * operand's unit.
 */
using System;

namespace EQMODTools.Astro
{
	/// <summary>
	/// classe implementant le calcul d'angles.
	/// </summary>
	public class Angle
	{
		private double fValue;
		private UniteAngulaire fUnit;
		public Angle(UniteAngulaire unit, int angle, int minute, double secondes)
		{
			// Only the sign of angle is used. For example, (-12, 30, 0) becomes 12.5 and then
			// -12.5.
			double value = Math.Abs(angle)+minute/60.0+secondes/3600.0;
			value *= angle<0 ? -1 : 1;
			init(unit,value);
		}

		public Angle(UniteAngulaire unit, double value)
		{
			init(unit,value);
		}
		
		private void init(UniteAngulaire unit, double value)
		{
			if ( unit == UniteAngulaire.AscensionDroite )
			{
				// Hours become degrees here, so 2h gives 30°.
				value *= 15.0;
			}
			fValue = ((value/180.0)*Math.PI);
			fUnit = unit;
			normalize();
		}
		
		private void normalize()
		{
			double v2pi = 2.0*Math.PI;
			
			// Zero is lifted to 2π, so a stored value is never 0.
			while ( fValue <= 0 )
			{
				fValue += v2pi;
			}
			if ( fValue > v2pi ) { 
				// Removes whole turns. For example, 5π gives p = 2 and leaves π.
				double p = Math.Ceiling(fValue/v2pi)-1;
				fValue -= (p*v2pi);
			}
		}
		
		public double RadValue()
		{
			return fValue;
		}
		
		public double DegValue()
		{
			return (fValue/Math.PI)*180.0;
		}
		
		public double HourValue()
		{
			return DegValue()/15.0;
		}
		
		public double Value()
		{
			double v = 0;
			switch ( fUnit ) 
			{
				case UniteAngulaire.AscensionDroite:
					v = HourValue();
					break;
				case UniteAngulaire.Declinaison:
				case UniteAngulaire.Latitude:
					v = DegValue();
					// 350° becomes 170 and then -10; 100° becomes -80.
					v = v>=180?v-180:v;
					v = v>90?v-180:v;
					break;
				case UniteAngulaire.Longitude:
					v = DegValue();
					v = v>180?v-360:v;
					break;
			}
			return v;
		}
		
		public double Cos()
		{
			return Math.Cos(fValue);
		}
		
		public double Tan()
		{
			return Math.Tan(fValue);
		}
		
		public double Sin()
		{
			return Math.Sin(fValue);
		}
		
		public string format()
		{
			string sep;
			double value = Value();
			switch ( fUnit ) 
			{
				case UniteAngulaire.AscensionDroite:
					sep="h";
					break;
				case UniteAngulaire.Declinaison:
					sep="d";
					break;
				default:
					sep="";
					break;
			}
			string sign = value < 0 ? "-" : "";
			double absValue = Math.Abs(value);
			int degres = (int)Math.Floor(absValue);
			double minutes = (absValue-degres)*60;
			int m = (int)Math.Floor(minutes);
			double secondes = (minutes-m)*60;
			// Seconds are truncated to hundredths, not rounded.
			secondes = Math.Floor(secondes*100)/100;
			return sign + degres + sep + m + "m" + secondes + "s";
		}
		
		public UniteAngulaire Unite()
		{
			return fUnit;
		}

		public static Angle operator +(Angle a, Angle b)    
		{ 
			// The sum is taken in display units, which are hours for right ascension.
			return new Angle(a.Unite(), a.Value()+b.Value());
		}
		
		public static Angle operator - (Angle a, Angle b)    
		{ 
			return new Angle(a.Unite(), a.Value()-b.Value());
		}
		
		public static Angle operator *(double a, Angle b)    
		{ 
			return new Angle(b.Unite(), a*b.Value());
		}	
	}
}
