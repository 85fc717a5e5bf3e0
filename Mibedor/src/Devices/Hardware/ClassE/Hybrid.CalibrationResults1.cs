/*
 * Stores calibration analysis results as a device section sized to the number of captures, and
 * merges several calibration runs into one final report. CreateFinalReport sums each valid item's
 * value and ticks by pivot ID across every run, divides by the run count, and rebuilds the first
 * run's items with those averages. The merged report passes only if every run passed.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Hardware.ClassE
{
   partial class Hybrid
   {
      private partial class CalibrationResults1 : DeviceSection, IHybridCalibrationResults
      {
         internal const int Sz = 4;
         [ObjectID(242),
         DeviceArray(typeof(Record), 0, true, true, false)]
         private DTArray<IAnalysisResult> items;

         public CalibrationResults1(IDeviceApplication pIApp, int numCapture)
            : base(pIApp, 242, SectionCode.Results_Calibration, 70, 0) {
            items.Count = numCapture;
         }

         public override ushort AccessSize(int recordCount) {
            // Each record takes 412 bytes, so 3 records give 1236; the ushort cast wraps above
            // 65535, so 160 records give 384.
            return (ushort)(recordCount * 412);
         }

         public TDeviceArray<IAnalysisResult> Array {
            get { return items; }
         }

         public ReportDocumentType ReportType {
            get { return ReportDocumentType.Calibration; }
         }

         public IAnalysisResult GenerateCompatible(IDeviceObject iObj) {
            return new Record(iObj, 242, 0, -1, null);
         }

         public static ICalibrationResult CreateFinalReport(List<ICalibrationResult> list, uint startTs, uint endTs) {
            // A null or empty list yields null rather than a report.
            if (list != null && list.Count > 0) {
               // Both accumulators are indexed by PivotID, so each item's PivotID must be below
               // MAX_CMP_PIVOTS.
               double[] averages = new double[MAX_CMP_PIVOTS];
               ulong[] relTime = new ulong[MAX_CMP_PIVOTS];

               bool pass = true;
               foreach (ICalibrationResult icr in list) {
                  if (!icr.Pass) pass = false;
                  for (int i0 = 0; i0 < icr.Array.Length; i0++) {
                     Record.RItem ir = icr.Array.GetAbsItem(i0) as Record.RItem;
                     if (ir.IsValid) {
                        averages[ir.PivotID] += ir.NewValue;
                        relTime[ir.PivotID] += ir.NewTicks.Value;
                     }
                  }
               }

               // The divisor is the number of runs, not the number of valid items per pivot:
               // values 1.0 and 3.0 from two runs average to 2.0.
               double divis = 1.0 / list.Count;
               ushort iExp = (ushort)list.Count;

               for (int i0 = 0; i0 < MAX_CMP_PIVOTS; i0++) {
                  averages[i0] *= divis;
                  // Integer division truncates, so ticks 10 and 15 average to 12.
                  relTime[i0] /= iExp;
               }

               Record final0 = (Record)list[0];
               List<Record.RItem> list1 = new List<Record.RItem>();
               for (int i0 = 0; i0 < final0.Array.Length; i0++) {
                  Record.RItem ir = (Record.RItem)final0.Array.GetAbsItem(i0);
                  float curV = 0;
                  ushort rel = 0;
                  if (ir.IsValid) {
                     curV = (float)averages[ir.PivotID];
                     rel = (ushort)relTime[ir.PivotID];
                  }
                  // Invalid items are kept with zero value and time, so the item layout matches
                  // the first run.
                  Record.RItem ir1 = new Record.RItem(ir, curV, rel);
                  list1.Add(ir1);
               }

               if (final0.App.Context == DeviceContext.GasChromatograph)
                  list1.Sort(new RecordRItemSort());

               // The first run is the template; only the timestamps, pass flag and items are new.
               Record final1 = new Record(final0, startTs, endTs, pass, list1);
               return final1;
            }
            return null;
         }

         public ICalibrationResult CreateReport(IMoleComponentCalTable currentTable, IMoleComponentCalTable desiredTable) {
            return new Record(this, 741, 0, currentTable, desiredTable);
         }
      }
   }
}
