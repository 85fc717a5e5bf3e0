using Mibedor.Devices;
using System;
namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        private partial class CalibrationResults : DeviceSection, IAnalysisResults
        {
            #region IAnalysisResults
            #region Record
            /// <summary>
            /// Calibration records share this section's layout for the count header.
            /// </summary>
            public const int Sz = 4;

            [ObjectID(242), DeviceArray(typeof(Record), 0, CountSerializationType.Count, true, false), InheritLvlUp]
            DTArray<IAnalysisResult> items;
            public ReportDocumentType ReportType { get { return ReportDocumentType.Calibration; } }
            public TDeviceArray<IAnalysisResult> Array { get { return this.items; } }
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                return new Record(iObj, 242, 0, -1, null);
            }
            public override ushort AccessSize(int recordCount)
            {
                // The size comes from items.Length and ignores recordCount, at 264 bytes each. The
                // ushort cast wraps above 248 items.
                return (ushort)(items.Length * 264);
            }
            public override string ToString()
            {
                // Native code 74 gets a "#1" suffix on the section name.
                if(this.NativeCode == 74u)
                    return string.Format("{0} #1", Language.Name(242, App));

                return Language.Name(242, App);
            }
            #endregion
            #endregion
            public CalibrationResults(IDeviceApplication pIApp, OSAccessCode oCode, int numCapture)
            : base(pIApp, 242, SectionCode.Results_Calibration, (uint)oCode, 0)
            {
                // Unlike AnalysisResults, only the count is set here. No records are added.
                this.items.Count = numCapture;
            }

        }
    }
}
