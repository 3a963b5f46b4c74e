/*
 * Stores a position as a longitude and latitude Angle pair. It can be built from two Angle
 * objects, from two numbers, or from three parts each. Every constructor takes longitude first.
 */
namespace EQMODTools.Astro
{
	public class Position
	{
		Angle fLat;
		Angle fLong;
		public Position(Angle lon,Angle lat)
		{
			fLong=lon;
			fLat=lat;
		}
		public Position(double lon,double lat)
		{
			fLat=new Angle(UniteAngulaire.Latitude,lat);
			fLong=new Angle(UniteAngulaire.Longitude,lon);
		}
		public Position(int dlong,int mlong,double slong,int dlat,int mlat,double slat)
		{
			fLat=new Angle(UniteAngulaire.Latitude,dlat,mlat,slat);
			fLong=new Angle(UniteAngulaire.Longitude,dlong,mlong,slong);
		}
		public Angle Latitude()
		{
			return fLat;
		}
		public Angle Longitude()
		{
			return fLong;
		}
	}
}
