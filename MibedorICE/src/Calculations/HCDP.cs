/*
 * Sets critical temperature and pressure on gas component records, together with the a, b and
 * kappa parameters of either the Peng–Robinson or the Soave–Redlich–Kwong equation of state. Both
 * public methods first compute those parameters for every row of the criticals table. They then
 * copy into each record the row chosen by that component's global ID, which is used directly as
 * the row number. Components whose ID is None are left unchanged.
 */
using System.Data;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;


namespace Mibedor.ICE.Calculations
{
	internal sealed class HCDP
	{
		public enum edbMethod
		{
			Peng_Robinson = 0,
			Redlich_Kwong_Soave = 1
		}

	
		private const double		_r = 8.314472;				// m^3 Pa/(mol K)
		/// <summary>
		/// R squared, used by the a term of both equations.
		/// </summary>
		private const double		_r2    = 8.314472 * 8.314472;

		public static void ProcessA(IMoleComponentDictionary pTbl)
		{
		// *** FIRST GET THE CRITICAL VALUES ***
			DataTable O = GasDataSet.GetCriticals();

		// *** NOW CALCULATE EACH STICK ***
			double[,] A = _calculateEOS(O,pTbl.HDCP_Method);

		// *** REPLACE CRITICALS DEFINED BY OPERATOR WITH THE HDCP CRITICALS

			int		count = pTbl.Properties.Count;
			for (int i = 0; i < count; i ++)
			{
				edbGlobalComponentID cmpID = pTbl.Properties[i].CmpID;
				if (cmpID != edbGlobalComponentID.None)
				{
					IMoleComponentDictionaryItem M	= pTbl.Properties[i];
					// Row order of the criticals table must follow the numeric values of
					// edbGlobalComponentID, because both the table and the computed array are
					// indexed by this value.
					int				index = (int) cmpID;
					M.CriticalT = System.Convert.ToDouble(O.Rows[index][0]);
					M.CriticalP = System.Convert.ToDouble(O.Rows[index][1]);
					M.A			= A[index,0];
					M.B			= A[index,1];
					M.K			= A[index,2];
				}
			}
		}

		public static void BuildSortedData(System.Collections.Generic.List<GasDataSet.Param> list, TDeviceArray<IEquationOfState> array, edbMethod method)
		{
		// *** FIRST GET THE CRITICAL VALUES ***
			DataTable O = GasDataSet.GetCriticals();

		// *** NOW CALCULATE EACH STICK ***
			double[,] A = _calculateEOS(O,method);

		
			// list and array are paired by position, so array must hold at least list.Count items;
			// only the ID is read from the list.
			for (int i = 0; i < list.Count;i ++)
			{
				if ((edbGlobalComponentID) list[i].id  != edbGlobalComponentID.None)
				{
					int		index = (int) list[i].id;
					array[i].CriticalT = System.Convert.ToDouble(O.Rows[index][0]);
					array[i].CriticalP = System.Convert.ToDouble(O.Rows[index][1]);
					array[i].A			   = A[index,0];
					array[i].B			   = A[index,1];
					array[i].K			   = A[index,2];
				}
			}
		}

		private static double[,] _calculateEOS(DataTable src, edbMethod method)
		{
			int				count = src.Rows.Count;
			double[,]	T	= new double[src.Rows.Count,3];
			// Scratch buffer reused across rows; each row's values are copied out before the next
			// call overwrites it.
			double[]	temp = new double[3];

			for (int i = 0; i < count; i ++)
			{
				// Columns 0, 1 and 2 are read as critical temperature, critical pressure and
				// acentric factor.
				double tCritical = System.Convert.ToDouble(src.Rows[i][0]);
				double pCritical = System.Convert.ToDouble(src.Rows[i][1]);
				double acentric  = System.Convert.ToDouble(src.Rows[i][2]);

				// Any method other than Redlich_Kwong_Soave falls through to Peng–Robinson.
				if (method == edbMethod.Redlich_Kwong_Soave) _rks_base(tCritical, pCritical, acentric, temp);
				else _pr_base(tCritical, pCritical, acentric, temp);
				T[i,0]  = temp[0];
				T[i,1]  = temp[1];
				T[i,2]  = temp[2];

			}
			return T;
		}



		private static void _pr_base(double tCritical, double pCritical, double acentric, double[] objs)
		{
			objs[0] =	0.45723553 * _r2 * (tCritical * tCritical) / pCritical;
			objs[1] =	(0.07779608 * _r * tCritical)	/pCritical;
			// Kappa from the acentric factor; for 0.1 it is 0.37464 + 0.154226 - 0.0026993 ≈
			// 0.52617.
			objs[2] =	0.37464 + 1.54226 * acentric - 0.26993 * (acentric * acentric);
		}

		private static void _rks_base(double tCritical, double pCritical, double acentric, double[] objs)
		{
			objs[0] =	0.42748 * _r2 * (tCritical * tCritical) / pCritical;
			objs[1] =	(0.08664 * _r * tCritical)	/pCritical;
			// With acentric factor 0 this gives 0.48508, against 0.37464 for Peng–Robinson.
			objs[2] =	0.48508 + 1.55171 * acentric - 0.15613 * (acentric * acentric);
		}
	}
}
