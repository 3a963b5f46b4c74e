/*
 * Holds the red, green and blue byte values of one pixel.
 */
using System;

namespace EQMODTools.math
{
	public struct StructPixel
	{
		public Byte R;
		public Byte G;
		public Byte B;
	}
}
