/*
 * Contract for locating a centroid and reporting its position, timestamp and frame size.
 */
using System;

namespace EQMODTools.video
{
	public interface ICentroidFetcher
	{
		void GetCentroid();
		bool isCentroidNearBorder(int margin);
		double X();
		double Y();
		DateTime Tick();
		bool Defined();
		int Width();
		int Height();
	}
}
