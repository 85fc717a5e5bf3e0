namespace Mibedor.Devices
{
	#region PolyCalcs

	/// <summary>
	/// A 2nd degree polynomial class (non-dynamic).
	/// </summary>
	internal sealed class PolyCalcs
	{
		#region Constant Definitions

		/// <summary>
		/// Quadratic fit: 3 coefficients, 5 power sums plus 3 y-weighted sums gives 8 accumulator
		/// slots.
		/// </summary>
		public const int PolySz  = 2;
		public const int CoeffSz = PolySz + 1;
		public const int CoeffRowNum = CoeffSz;
		public const int CoeffColNum = CoeffRowNum + 1;
		public const int CoeffLoopNum = CoeffSz * 2 - 1;
		public const int CoeffItemNum = CoeffLoopNum + CoeffRowNum;

		#endregion

		#region CreateAccum

		public static double[] CreateAccum()
		{
			return new double[CoeffItemNum];
		}

		#endregion

		#region Accum Ops

		/// <summary>
		/// Clear out the accumalator.
		/// </summary>
		/// <param name="accum">Accumulator array to be cleared out.</param>
		public static void ClearAccum(double[] accum)
		{
			for (int i = 0; i < accum.Length; i++) accum[i] = 0.0;
		}

		/// <summary>
		/// Update the accumulator with dependant and independant values.
		/// </summary>
		/// <param name="accum"></param>
		/// <param name="dependant"></param>
		/// <param name="independant"></param>
		public static void UpdateAccum(double[] accum, double dependant, double independant)
		{
			// Adds x^0..x^4 to slots 0..4 and y*x^0..y*x^2 to slots 5..7. Slot 0 gets a
			// count of 1, giving the fit its constant term.
			double x = 1.0;
			for (int col=0; col < CoeffLoopNum; col++)
			{
				accum[col] += x;
				if (col < CoeffSz) accum[col + CoeffLoopNum] += dependant * x;

				x *= independant;
			}
		}

		/// <summary>
		/// Update the accumulator with a data sample set (Front Bias).
		/// </summary>
		/// <param name="accum"></param>
		/// <param name="data"></param>
		public static void UpdateAccum(double[] accum, int[] data)
		{
			// Replaces any previous contents; row index is x, so the first sample sits at x = 0;
			// powers start at x^0, a count of 1.
			for (int i = 0; i < accum.Length; i++) accum[i] = 0.0;

			for (int row=0; row < data.Length; row++)
			{
				int   value = data[row];
				double  x = 1.0;

				for (int col=0; col < CoeffLoopNum; col++)
				{
					accum[col] += x;
					if (col < CoeffSz) accum[col + CoeffLoopNum] += value * x;

					x *= row;
				}
			}
		}

		/// <summary>
		/// Accumulate data and calculate a least-squared fit for that data.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="coeff"></param>
		public static void ModelLine(int[] data, float[] coeff)
		{
			int r, c, d, loopNum = CoeffLoopNum;

			double[] accum = new double[CoeffItemNum];
			double[,] array = new double[CoeffRowNum, CoeffColNum];
			double v;

			for (int i = 0; i < accum.Length; i++) accum[i] = 0.0;

			// Same accumulation as UpdateAccum(accum, data): the first sample has x = 0 and the
			// constant-term sum starts at 1.
			for (int row=0; row < data.Length; row++)
			{
				int   value = data[row];
				double  x = 1.0;

				for (int col=0; col < loopNum; col++)
				{
					accum[col] += x;
					if (col < CoeffSz) accum[col + loopNum] += value * x;

					x *= row;
				}
			}

			r = 0;
			while (r < CoeffRowNum)
			{
				c = 0;
				for (; c < CoeffRowNum; c++) array[r, c] = accum[r + c];
				array[r, CoeffRowNum] = accum[r + loopNum];

				r++;
			}

			r = 0;
			c = 0;
			for (; r < CoeffRowNum; r++, c++)
			{
				v = array[r, c];

				if (v != 0.0) v = 1.0 / v;

				d = c;
				while (d < CoeffColNum)
				{
					array[r, d] *= v;
					d++;
				}

				// inner loop for each row (to expose)
				int l = 0;
				while (l < CoeffRowNum)
				{
					if (l != r)
					{
						v = array[l, c];
						// loop for each column
						d = c;
						while (d < CoeffColNum)
						{
							array[l, d] -= array[r, d] * v;
							d++;
						}
					}

					l++;
				}
			}

			r = 0;
			while (r < CoeffRowNum)
			{
				coeff[r] = (float)array[r, CoeffRowNum];
				r++;
			}
		}

		/// <summary>
		/// Least-squared curve fit.
		/// </summary>
		/// <param name="accum"></param>
		/// <param name="rowCount"></param>
		/// <param name="colCount"></param>
		/// <param name="coeff"></param>
		public static void CalcCoefficients(double[] accum, uint rowCount, uint colCount, float[] coeff)
		{
			uint r, c, d;
			uint loopNum = rowCount * 2 - 1;

			// Two spare rows and columns are allocated but never read; only rowCount by colCount
			// is used.
			double[,] array = new double[rowCount+2, colCount+2];

			double v;

			for (r=0; r < rowCount; r++)
				for (c=0; c < (colCount-1); c++)
					array[r, c] = accum[r + c];

			for (r=0; r < rowCount; r++)
				array[r, colCount - 1] = accum[r + loopNum];

			r = 0;
			c = 0;
			for (; r < rowCount; r++, c++)
			{
				v = array[r, c];

				// Zero pivots are not swapped out, so singular sums yield unusable coefficients
				// without an error.
				if (v != 0.0) v = 1.0 / v;

				for (d = c; d < colCount; d++)
					array[r, d] *= v;

				// inner loop for each row (to expose)
				for (uint l = 0; l < rowCount; l++)
				{
					if (l != r)
					{
						v = array[l, c];
						// loop for each column
						for (d = c; d < colCount; d++)
							array[l, d] -= array[r, d] * v;
					}
				}
			}

			for (r = 0; r < rowCount; r++)
				coeff[r] = (float)array[r, colCount -1];
		}

		/// <summary>
		/// Evaluates coeff[0] + coeff[1]*x + coeff[2]*x^2...; e.g. {1,0,2} at x = 3 gives 19.
		/// </summary>
		public static float CalculateY(float x, float[] coeff)
		{
			float xn = x;
			float result = coeff[0];

			for (int i=1; i < coeff.Length; i++)
			{
				result += coeff[i] * xn;
				xn *= x;
			}

			return result;
		}

		#endregion 
	}

	#endregion
}
