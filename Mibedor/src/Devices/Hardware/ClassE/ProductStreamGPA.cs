// class ProductStreamGPA
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.IO;

using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;
using static Mibedor.Devices.Calculations.GPA2145_16;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        private partial class ProductStreamGPA : DeviceSection, IProductStreams
        {
            public partial class Record : DeviceObject, IHybridProductStream
            {
                public override string ObjectName
                {
                    get
                    {
                        string nm = name.Value;
                        // An empty name falls back to the localized streams label plus a one-based
                        // number, so ordinal 0 shows as "#1".
                        return string.IsNullOrEmpty(nm) ? string.Format("{0} #{1}", Language.Name((int)Language.dictionary.Product_Streams_Streams), Ordinal + 1) : nm;
                    }
                }

                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    // The match is a substring test, so every property whose name contains
                    // "ValidRunCount" is shown only for calibration streams and hidden otherwise.
                    if (property.Name.Contains("ValidRunCount"))
                        return streamType.Value == edbProductStreamType.Calibration ? PropertyState.Browsable : PropertyState.Hidden;
                    return PropertyState.Ok;
                }

                public override void Write(Stream stream)
                {
                    // A zero pressure is replaced with 101.325 kPa on the object itself before
                    // serialization, so the default persists in memory after the write.
                    if (presHCDPKPa.Value == 0) presHCDPKPa.Value = 101.325f;
                    base.Write(stream);
                }
                
                public override IDeviceObject[] GetActiveChildren()
                {
                    var result = new List<IDeviceObject>();
                    result.Add(presBaseKPa);

                    // Bit 22 of CalculationFlags decides whether presHCDPKPa is active;
                    // presBaseKPa is always included.
                    if ((CalculationFlags & (1u << 22)) != 0)
                        result.Add(presHCDPKPa);

                    return result.ToArray();
                }

                public void CalculateStatics(ComponentProperties pivots)
                {
                    _calcStatics(this, pivots);
                }

                public override string ToString()
                {
                    return ObjectName;
                }

                protected static void _calcStatics(ProductStreamGPA.Record rec, ComponentProperties pivots)
                {
                    // 0.145038 converts kPa to psi; for 101.325 kPa this gives about 14.696 psi,
                    // which is below 14.7 but at least 14.67, so Xw becomes 0.9826.
                    float presBaseP = rec.presBaseKPa.Value * 0.145038f;
                    if (presBaseP > 15) rec.Xw.Value = 0.9829f;
                    else if (presBaseP >= 14.7f) rec.Xw.Value = 0.9826f;
                    else if (presBaseP >= 14.67f) rec.Xw.Value = 0.9826f;
                    else rec.Xw.Value = 0.9825f;
                }
            }
        }
    }
}
