/*
 * Builds a synthetic bell-shaped profile for one peak, with one sample per time step from its
 * start to its stop, and pairs it with a calibration item. The constructor splits the peak at its
 * maximum time into front and back widths, then fills the samples with two half-Gaussians of raw
 * height that meet at the apex. The indexer reads samples by absolute time, and IsValid reports
 * whether the widths were large enough to build them.
 */
using System;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;


namespace Mibedor.ICE.Calculations
{
	internal class Gauss
	{
		private IAnalysisResultItemTCD		iPeak;
		private IMoleComponentCalItem		iCalItem;
		/// <summary>
		/// Number of steps from StartTm to the apex; backWd counts the steps after the apex.
		/// </summary>
		private int							frontWd;
		private int							backWd;
		private float[]						data;


		public Gauss(IAnalysisResultItemTCD pPeak, IMoleComponentCalItem pCalItem)
		{
		  // construct a class that will contain a management object on a pair of run/cal PEAKS
		  // apply normal distribution function for curve set - not comprehensive but will work
      
			iPeak    = pPeak;
			iCalItem = pCalItem;

		 // *** COMPUTE WIDTH LEFT AND RIGHT ***
			frontWd =  iPeak.MaxTm  - iPeak.StartTm;
			backWd  =  iPeak.StopTm - iPeak.MaxTm;
		 // ********************************* 
			data    =  _createSamples(this);
		}


		public bool IsValid
		{
			get { return data != null; }
		}

		public IAnalysisResultItemTCD IPeak
		{
			get { return iPeak; }
		}

		public IMoleComponentCalItem ICalItem
		{
			get { return iCalItem; }
		}

		public float SpanGasMolePercent
		{
			get
			{ if (iCalItem != null) return Utilities.Misc.CalculateMolePercent(iCalItem.Span, iCalItem.CalGasUnits); else return 0f; }
		}

		public int Length
		{
			// Dereferences data directly, so it throws when IsValid is false, whereas the indexer
			// returns 0 in that case.
			get { return data.Length; }
		}
	
		public float this[int index]
		{
			get
			{
				if (data != null)
				{
					// Index is an absolute time: with StartTm 100, time 103 maps to sample 3.
					// Times outside the peak, or an invalid curve, give 0.
					if (index >= iPeak.StartTm && index <= iPeak.StopTm)
					{
						int indx2 = index - iPeak.StartTm;
						if (indx2 >= 0 && indx2 < data.Length) return data[indx2];
					}
				}
			// never foreseen this case
				return 0f;
			}
		}

		public float[] Data
		{
			get { return data; }
		}




		private static float[] _createSamples(Gauss gauss)
		{
			// Each side needs at least two steps; otherwise no curve is built and the null result
			// makes IsValid false.
			if (gauss.frontWd > 1 && gauss.backWd > 1)
			{
				float ht = gauss.iPeak.RawHeight;

				// One slot per time from StartTm to StopTm inclusive, with the apex at position
				// frontWd.
				float[] samples = new float[(gauss.frontWd + 1) + (gauss.backWd)];

				samples[gauss.frontWd] = ht;

				float inv;
				float input;
				float stepSize;
		
				float wd =  gauss.frontWd;
				// Half the side width is used as the spread, so inv = 2 / wd²; for wd 4, inv is
				// 0.125.
				inv	 =  _calcC2Inv(wd/2f);
				// For wd 4 this returns 9 with stepSize 2.25, so the front samples are
				// ht·exp(-input²·0.125) at inputs 9, 6.75, 4.5 and 2.25, about 0.00004, 0.003,
				// 0.08 and 0.53 of the height, rising towards the apex.
				input=	_calcIncrement(ht,wd,inv,out stepSize);

			// *** NOW GENERATE THE FRONT CURVE ***
				for (int i = 0; i < gauss.frontWd; i++)
				{
 					samples[i] = (float) (ht * Math.Pow(Math.E,-(input*input*inv)));
					input-=stepSize;
				}
				
			// *** NOW GENERATE THE BACK CURVE ***
		    wd =  gauss.backWd;
				inv	 =  _calcC2Inv(wd/2f);
				input=	_calcIncrement(ht,wd,inv,out stepSize);

				// Fills from the stop end inward, so the smallest value sits at StopTm and the
				// values rise towards the apex, mirroring the front.
				for (int i = samples.Length-1; i > gauss.frontWd; i--)
				{
 					samples[i] = (float) (ht * Math.Pow(Math.E,-(input*input*inv)));
					input-=stepSize;
				}

			// return the results
				return samples;
			}

		// Illegal Default 
			return null;	
		}


		private static float _calcIncrement(float ht, float wd, float inv, out float stepSize)
		{
			// Steps one unit at a time past a curve centred at wd until it drops to a tenth of the
			// height. The result is the starting input, and dividing it by wd gives the step, so
			// the last sample before the apex is taken at input start/wd.
			float start = wd;
			float tEnd  = ht * .1f;
			do
			{
				start ++;
			} while(_generatePoint(ht,wd,inv,start )>tEnd);

			stepSize = (start/wd);
			return start;
		}


		private static float _generatePoint(float a,float b , float c2Inv, float x)
		{
			float xmc = (x-b);
			return (float) (a * Math.Pow(Math.E,-(xmc*xmc*c2Inv))); 
		}

		private static float _calcC2Inv(float wdInf)
		{
			return (1/(2f*(wdInf*wdInf)));
		}


		public override string ToString()
		{
			return string.Format("Peak from {0} to {1}",iPeak.StartTm,iPeak.StopTm);
		}
	}
}
