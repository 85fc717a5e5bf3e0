using System;

namespace Mibedor.Devices.Calculations
{
    sealed class GPA2172_19
    {
        public static void Calculate(float[] moleFracs, float KPaStream, float tCStream)
        {
        
        }

        public static double CalculateXw(double basePsia)
        {
            // A zero or negative base pressure returns 0 instead of dividing by zero; for example
            // 14.73 psia gives 1 - 0.2564 / 14.73 = 0.98259.
            if (basePsia > 0.0d)
                return (1.0d - (0.2564 / basePsia));
            return 0;
        }
        //psia / boiling temp
        public static double PsiaToXw(double psia)
        {
            // Thresholds are inclusive upper bounds checked in ascending order, so anything above
            // 14.73 psia gets 0.9829.
            if (psia <= 14.65) return 0.9825;
            if (psia <= 14.696) return 0.9826;
            if (psia <= 14.73) return 0.9826;
            return 0.9829;
        }
        //degC / boiling point
        public static double DegreesCtoXw(double degreesC)
        {
            // Bands are half-open from below, so exactly 15 °C takes the 0.9832 step and 25 °C or
            // more gets 0.9687.
            if (degreesC < 15) return (0.994);
            if (degreesC < 20) return (0.9832);
            if (degreesC < 25) return (0.9769);
            return 0.9687;
        }
    }

    /// <summary>
    /// Calculation Class for Heavey hydrocarbons
    /// </summary>
    public sealed class HCDP
    {
        /// <summary>
        /// Universal gas constant in J/(mol·K); _r2 is its square, used in the A terms.
        /// </summary>
        private const double _r = 8.314472;
        private const double _r2 = _r * _r;

        public static void ProcessA(IMoleComponentDictionary pTbl)
        {
            // The EOS constants are computed for every component in the table on each call, not
            // just those in pTbl.
            System.Data.DataTable tbl = GasDataSet.GetCriticals();
            double[,] objs = _calculateEOS(tbl, pTbl.HDCP_Method);

            for (int i = 0, count = pTbl.Properties.Count; i < count; i++)
            {
                edbGlobalComponentID id = pTbl.Properties[i].CmpID;
                // Entries with no component are skipped and keep whatever critical and EOS values
                // they already had.
                if (id == edbGlobalComponentID.None) continue;

                // If the property is not an IMoleComponentDictionaryItem, item is null and the
                // assignments below throw.
                IMoleComponentDictionaryItem item = pTbl.Properties[i] as IMoleComponentDictionaryItem;

                //get the index to the EOS constants associated with the given ID.
                int I = (int)id;

                //assign common data from the critical table to the form item.
                item.CriticalT = System.Convert.ToDouble(tbl.Rows[I][0]);
                item.CriticalP = System.Convert.ToDouble(tbl.Rows[I][1]);

                //assign the calculated data from the EOS data.
                item.A = objs[I, 0];
                item.B = objs[I, 1];
                item.K = objs[I, 2];
            }
        }

       public static void BuildSortedData(System.Collections.Generic.List<GasDataSet.Param> list, TDeviceArray<IEquationOfState> array, edbMethod method)
        {
            System.Data.DataTable tbl = GasDataSet.GetCriticals();
            double[,] objs = _calculateEOS(tbl, method);

            for (int i = 0; i < list.Count; i++)
            {
                // Results are written to array at the same position i as the list, so array must
                // hold at least list.Count items.
                if (list[i].id == edbGlobalComponentID.None) continue;

                //get the index to the EOS constants associated with the given ID.
                int I = (int)list[i].id;

                //assign common data from the critical table to the form item.
                array[i].CriticalT = System.Convert.ToDouble(tbl.Rows[I][0]);
                array[i].CriticalP = System.Convert.ToDouble(tbl.Rows[I][1]);

                //assign the calculated data from the EOS data.
                array[i].A = objs[I, 0];
                array[i].B = objs[I, 1];
                array[i].K = objs[I, 2];
            }
        }

        /// <summary>
        /// Reads tCritical, pCritical, Acentric from the data table and calculates the EOS data
        /// for each row. Reference GPA's 
        /// NATURAL GAS AND OTHER HYDROCARBON MIXTURES BY ASCF AND PR EQUATIONS OF STATE
        /// </summary>
        /// <param name="src">Source data table which holds the data at given ID row and column.</param>
        /// <param name="method">The EOS/HDCP calculation method used - any method other than Redlich Kwong Soave uses Peng Robinson</param>
        /// <returns>Multidimensional array [Item based on component, [0 - A, 1 - B, 2 - K]</returns>
        static double[,] _calculateEOS(System.Data.DataTable src, edbMethod method)
        {
            // One row per critical-table row, so the component ID cast to int indexes both this
            // array and the table rows; columns are 0 = A, 1 = B, 2 = K.
            double[,] d = new double[src.Rows.Count, 3];
            // Scratch buffer reused for every row; its values are copied into d before the next
            // row overwrites them.
            double[] objs = new double[3];

            int max = src.Rows.Count;
            for (int i = 0; i < max; i++)
            {
                double tCritical = System.Convert.ToDouble(src.Rows[i][0]);
                double pCritical = System.Convert.ToDouble(src.Rows[i][1]);
                double acentric =  System.Convert.ToDouble(src.Rows[i][2]);

                // Only Redlich_Kwong_Soave selects RKS; every other edbMethod value falls through
                // to Peng-Robinson.
                if (method == edbMethod.Redlich_Kwong_Soave) _rks_base(tCritical, pCritical, acentric, objs);
                else _pr_base(tCritical, pCritical, acentric, objs);


                d[i, 0] = objs[0];
                d[i, 1] = objs[1];
                d[i, 2] = objs[2];
            }

            return d;
        }

        /* Peng Robinson */
        #region PR
        private static void _pr_base(double tCritical, double pCritical, double acentric, double[] objs)
        {
            //: Table B.1; B0 - END.
            //A = 0.457235 * (_r * _r) * tCritical^2 / pCritial
            objs[0] = 0.4572353723871279 * _r2 * (tCritical * tCritical) / pCritical;

            //B = 0.0777961 * _r * tCritical / pCritical
            objs[1] = 0.0777961 * _r * tCritical / pCritical;

            //K = 0.37464 + 1.54226 * acentric - 0.26993 * acentric^2
            objs[2] = 0.37464 + (1.54226 * acentric) - (0.26993 * (acentric * acentric));
        }
        #endregion


        /* Redlich-Kwong */
        #region RKS
        private static void _rks_base(double tCritical, double pCritical, double acentric, double[] objs)
        {
            //: Table B.1; B0 - END.
            //A = 0.42748 * (_r * _r) * tCritical^2 / pCritial
            objs[0] = 0.42748 * _r2 * (tCritical * tCritical) / pCritical;

            //B = 0.08664 * _RYNS * tCritical / pCritical
            objs[1] = 0.08664 * _r * tCritical / pCritical;

            //K = 0.48508 + 1.55171 * acentric - 0.15613 * acentric^2
            objs[2] = 0.48508 + (1.55171 * acentric) - (0.15613 * (acentric * acentric));
        }
        #endregion

        /// <summary>
        /// HCDP Calculation Method
        /// </summary>
        public enum edbMethod : int
        {
            Peng_Robinson = 0x00,
            Redlich_Kwong_Soave = 0x01,
        }
    }
}
