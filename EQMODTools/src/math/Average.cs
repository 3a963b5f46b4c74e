/*
 * Accumulates the count, the sum and the sum of squares. Value returns the mean, and Deviation
 * returns the population standard deviation sqrt(E[x²] - mean²). With no values added, both give
 * NaN.
 */
using System;

namespace EQMODTools.math
{
    /// <summary>
    /// Description of Average.
    /// </summary>
    public class Average
    {
        private double m_sommeX = 0.0;
        private double m_sommeXX = 0.0;
        private int m_number=0;
        
        public void addValue(double x)
        {
        	m_number++;
        	m_sommeX += x;
        	m_sommeXX += x * x;
        }

        public double Value
        {
            get
            {
            	return m_sommeX/m_number;
            }
        }

        public double Deviation
        {
            get
            {
            	double moy = m_sommeX/m_number;
            	double moy2 = m_sommeXX/m_number;
            	return Math.Sqrt(moy2-moy*moy);
            }
        }
    }
}
