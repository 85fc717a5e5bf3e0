/*
 * Presents an array of analysis result items, a timestamp and the analysis that produced them
 * through IHybridAnalysisResult. The end time is the timestamp converted using the analysis's link
 * class. The start time is that same instant minus the analysis's cycle time, which is parsed from
 * text and rounded to whole seconds. Stream and calibration table IDs are read from the analysis
 * on each access and cast to byte. Validity depends only on whether the array holds any items.
 */
using Mibedor.Devices;
using System;
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    class LocalArchiveWapperContainer : DeviceObject, IHybridAnalysisResult
    {
        uint timeStamp;
        string cycleTimeLength;
        private TDeviceArray<IAnalysisResultItem> resultItemsArray = null;
        IHybridAnalysis analysis;
        /// <summary>
        /// The analysis must not be null, because its CycleTime is read here. That text is captured
        /// once, so later changes to the analysis do not affect StartedAt.
        /// </summary>
        public LocalArchiveWapperContainer(TDeviceArray<IAnalysisResultItem> arr, uint _timestamp, IHybridAnalysis _analysis) : base(arr, -1,0,0,null)
        {
            analysis = _analysis;
            resultItemsArray = arr;
            timeStamp = _timestamp;
            cycleTimeLength = _analysis.CycleTime;
        }
        public uint Timestamp { get { return timeStamp; } }

        public byte TSFrac { get => throw new NotImplementedException(); }
        /// <summary>
        /// Computed again on every read rather than cached.
        /// </summary>
        public DateTime StartedAt { get {
                return FindStartTime();
            }
        }
        public DateTime EndedAt { get {
                return FindEndTime();
            } }
        public byte CalibrationTableID { get{
                return (byte)analysis.VirtualCalibrationTableIndex;
            } }
        public byte StreamID { get { return (byte)analysis.TargetStream; } }
        public byte TotalRuns { get => throw new NotImplementedException(); }
        public byte RunIndex { get => throw new NotImplementedException(); }
        public byte RunEvent { get => throw new NotImplementedException(); }
        public DTAnalysisTicks15 CycleTicks { get => throw new NotImplementedException(); }
        /// <summary>
        /// True only when the array has at least one item.
        /// </summary>
        public bool IsValid { get => resultItemsArray.Count > 0 ? true : false; }
        public TDeviceArray<IAnalysisResultItem> Array { get=>resultItemsArray; }
        public byte SlotID { get => throw new NotImplementedException(); }
        public bool HasChromatogram { get => throw new NotImplementedException(); }
        public DTAnalysisTicks15 ActualTicks { get => throw new NotImplementedException(); }
        public uint ActualSeconds { get => throw new NotImplementedException(); }
        public uint CycleSeconds { get => throw new NotImplementedException(); }

        public IAnalysisResultItem CreateCompatible(edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem)
        {
            throw new NotImplementedException();
        }

        public string[] GetInfo(int minIndex, int maxIndex)
        {
            throw new NotImplementedException();
        }

        public void Initialize(IAnalysisResult iRes)
        {
            throw new NotImplementedException();
        }

        public void Initialize(ICoreResults iRes)
        {
            throw new NotImplementedException();
        }

        public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each call returns a new, empty list.
        /// </summary>
        public List<ITimedEvent> PublishEvents()
        {
            return new List<ITimedEvent>();
        }

        public void SetStartTime(uint timestamp)
        {
        }
        DateTime FindEndTime()
        {
            // The stored timestamp is treated as the end of the cycle.
            return DTTimestamp.ConvertToDateTime(Timestamp, analysis.App.Link.Class);
        }
        DateTime FindStartTime()
        {
            var theTime = DTTimestamp.ConvertToDateTime(Timestamp, analysis.App.Link.Class);

            // TryParse overwrites this initial value. If parsing fails, the result is 0, so the
            // start time equals the end time.
            var fltCycleTime = decimal.MinusOne;
            var success = decimal.TryParse(cycleTimeLength,out fltCycleTime);
            // decimal.Round uses banker's rounding. For example, "120.6" gives 121 s before the
            // end, and "120.5" gives 120 s.
            var roundedCycleTime = decimal.Round(fltCycleTime);
            var intCycleTime = decimal.ToInt32(roundedCycleTime);

            return theTime.AddSeconds(-intCycleTime);
        }
    }
}
