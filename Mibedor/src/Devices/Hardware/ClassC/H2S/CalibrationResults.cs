/*
 * Models the calibration results section as a counted array of 264-byte records, each made of an
 * embedded analysis record followed by a block of raw bytes. Every IAnalysisResult member is
 * forwarded to the embedded record, so validity, timing, events, info text and the three
 * Initialize paths behave exactly as they do for analysis records. Nothing here reads the trailing
 * bytes. The constructor only sets the array count, and AccessSize is computed from the array's
 * current length rather than from its argument.
 */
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
            /// One 264-byte calibration record: the analysis that made the calibration (the
            /// 124-byte analysis record) followed by the calibration data the device keeps with it.
            /// </summary>
            public class Record : DeviceObject, IAnalysisResult
            {
                /// <summary>
                /// With the 124-byte analysis record in front, the trailing block is 264 - 124 =
                /// 140 bytes.
                /// </summary>
                internal const int Sz = 264;

                /// <summary>
                /// The embedded analysis record is serialized first and supplies every value this
                /// record reports.
                /// </summary>
                [InheritLvlUp]
                AnalysisResults.Record analysis;
                /// <summary>
                /// The size is derived from both Sz constants, so changing either one resizes this
                /// block.
                /// </summary>
                [FieldSize(1, Sz - AnalysisResults.Record.Sz)]
                DTBytes calData;

                public uint Timestamp { get { return analysis.Timestamp; } }
                public byte TSFrac { get { return analysis.TSFrac; } }
                public DateTime StartedAt { get { return analysis.StartedAt; } }
                public DateTime EndedAt { get { return analysis.EndedAt; } }
                /// <summary>
                /// Unlike the analysis record, these properties have no setters. The header changes
                /// only through SetStartTime and the Initialize overloads.
                /// </summary>
                public byte CalibrationTableID { get { return analysis.CalibrationTableID; } }
                public byte StreamID { get { return analysis.StreamID; } }
                public byte TotalRuns { get { return analysis.TotalRuns; } }
                public byte RunIndex { get { return analysis.RunIndex; } }
                public byte RunEvent { get { return analysis.RunEvent; } }
                public uint CycleSeconds { get { return analysis.CycleSeconds; } }
                public bool IsValid { get { return analysis.IsValid; } }
                public TDeviceArray<IAnalysisResultItem> Array { get { return analysis.Array; } }
                public System.Collections.Generic.List<ITimedEvent> PublishEvents() { return analysis.PublishEvents(); }
                public string[] GetInfo(int minIndex, int maxIndex) { return analysis.GetInfo(minIndex, maxIndex); }
                public void SetStartTime(uint timestamp) { analysis.SetStartTime(timestamp); }
                /// <summary>
                /// The embedded record tests whether the source is an AnalysisResults.Record.
                /// Passing a calibration record therefore copies the header but no sensor values
                /// and no zero time.
                /// </summary>
                public void Initialize(IAnalysisResult iRes) { analysis.Initialize(iRes); }
                public void Initialize(ICoreResults iRes) { analysis.Initialize(iRes); }
                public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks) { analysis.Initialize(startAt, calTblID, strID, totRuns, runIdx, ticks); }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    // The naming follows the analysis records but uses text 242, numbering from 1.
                    get { return String.Format("{0} #{1}", Language.Name(242, App), this.Ordinal + 1); }
                }
            }
            /// <summary>
            /// Calibration records share this section's layout for the count header.
            /// </summary>
            public const int Sz = 4;

            /// <summary>
            /// The count is serialized, and records are added only by code outside the constructor.
            /// </summary>
            [ObjectID(242), DeviceArray(typeof(Record), 0, CountSerializationType.Count, true, false), InheritLvlUp]
            DTArray<IAnalysisResult> items;
            public ReportDocumentType ReportType { get { return ReportDocumentType.Calibration; } }
            public TDeviceArray<IAnalysisResult> Array { get { return this.items; } }
            /// <summary>
            /// The record is detached: it has object ID 242, offset 0, index -1 and no field info,
            /// and it is not placed in items.
            /// </summary>
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                return new Record(iObj, 242, 0, -1, null);
            }
            /// <summary>
            /// Example: 3 items give 792 bytes whatever recordCount is passed.
            /// </summary>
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
