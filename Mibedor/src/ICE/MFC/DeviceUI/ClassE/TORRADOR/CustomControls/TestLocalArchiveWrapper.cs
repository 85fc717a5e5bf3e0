/*
 * Presents one calibration item and one value as an IAnalysisResultItemTCD, so the value can flow
 * through code that expects TCD result items. The constructor copies the pivot ID, calibration
 * table index, ordinal and sensor index from the calibration item and converts the value object to
 * float. The sensor class is reported as TCD and IsValid is always true. GetComponentValue returns
 * the stored float whatever item it is asked about.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using System;
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    // Class TestLocalArchiveWrapper
    class TestLocalArchiveWrapper : DeviceObject, IAnalysisResultItemTCD
    {
        // Local fields.
        private int pivotID;
        private int CalTableID;
        private int CalTableItemID;
        private float value;
        private int sensorid;
        private DTUInt16 sampleCount;

        /// <summary>
        /// Convert.ToSingle turns null into 0 and parses strings with the current culture. For
        /// example, "3.5" becomes 3.5f, while text that cannot be parsed throws FormatException.
        /// </summary>
        public TestLocalArchiveWrapper(IMoleComponentCalItem calItem, Object obj)
            : base(calItem, -1, 0, 0, null)
        {
            pivotID = calItem.PivotID;
            CalTableID = calItem.CalibrationTableIndex;
            // This assigns through the property setter, which stores the value in CalTableItemID.
            CalibrationTableItemID = calItem.Ordinal;
            value = Convert.ToSingle(obj);
            sensorid = calItem.SensorIndex;

        }

        /// <summary>
        /// Reports valid regardless of the stored value.
        /// </summary>
        public bool IsValid { get { return true; } }

        public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } }
        public int PivotID
        {
            get
            {
                return pivotID;
            }
            set
            {
                pivotID = value;
            }
        }

        public int CalibrationTableID
        {
            get
            {
                return CalTableID;
            }
            set
            {
                CalTableID = value;
            }
        }

        public int CalibrationTableItemID
        {
            get
            {
                return CalTableItemID;
            }
            set
            {
                CalTableItemID = value;
            }
        }

        public int SensorID
        {
            get { return sensorid; }
        }

        public edbItemsStateTCD State { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public UInt16 StartTm { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int StartVl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// Always reads as 0, and any value assigned to it is discarded.
        /// </summary>
        public ushort MaxTm { get => 0; set {  } }
        public string RawHeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ushort StopTm { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int StopVl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public long RawArea { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public int BitHeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        /// <summary>
        /// The argument is ignored; the float captured at construction is returned.
        /// </summary>
        public float GetComponentValue(IMoleComponentCalItem calItem)
        {
            return value;
        }

        public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
        {
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must check for null before
        /// iterating.
        /// </summary>
        public string[] GetRawDataHeaders()
        {

            return null;
        }
        
        /// <summary>
        /// Adds nothing to the given list.
        /// </summary>
        public void PublishEvents(List<ITimedEvent> list)
        {
            List<ITimedEvent> results = new List<ITimedEvent>();
        }

        /// <summary>
        /// Like GetRawDataHeaders, this returns null rather than an empty array.
        /// </summary>
        public string[] PublishRawData()
        {
            return null;
        }



        private static int _convertSensorClassAndIDToSensor(byte sensorClassAndID)
        {
            return (sensorClassAndID & 31);
        }

        public long GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal)
        {
            throw new NotImplementedException();
        }
    }
}
