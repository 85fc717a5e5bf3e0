/*
 * Adds V5 record layouts to the partial Hybrid class, in three parts. A parameters section keeps
 * analysis run sequences consistent with the configured analyses. A device-control section exposes
 * pseudo-input, system-flag and per-analysis command bits as child objects, alongside its clock
 * and site fields. An analysis-results section holds component records for standard sensors,
 * application values and TCD peaks. Records are filled from a stream and converted to calibrated
 * values through the calibration item they are given. In a TCD peak, GetComponentValue stores the
 * item's baseline method, so RawHeight and RawArea read afterwards use that method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
  internal partial class Hybrid
  {
    #region Environment V5
    private partial class ParametersV5 : DeviceSection,
        IParametersHybridGC
    {
      /// <summary>
      /// After the base cross-reference, both run sequences are pruned to analysis indices below
      /// the current analysis count. This keeps any slot from pointing past the analyses array, for
      /// example when analyses have been deleted. The Setup_Analyses section must implement
      /// IHybridAnalyses for the count to be read.
      /// </summary>
      public override void XRef(IDeviceObject pIObj)
      {
        base.XRef(pIObj);
        IHybridAnalyses ih = (App[SectionCode.Setup_Analyses]) as IHybridAnalyses;
        int numAnalyses = ih.Array.Count;
        _cleanSequence(stdAnalysisSequence, numAnalyses);
        _cleanSequence(auxAnalysisSequence, numAnalyses);
        int numStreams = App.StreamCount;
      }

      /// <summary>
      /// The size is fixed: recordCount is ignored and Sz is always returned.
      /// </summary>
      public override UInt16 AccessSize(int recordCount)
      {
        return Sz;
      }

      /// <summary>
      /// Both fields are forced before the base serializes, so the written bytes always hold false
      /// and zero, whatever was set or read earlier.
      /// </summary>
      public override void Write(Stream stream)
      {
        useRRA2.Value = false;
        paddingVariable.Value = 0;
        base.Write(stream);
      }

      /// <summary>
      /// Compacts the first ten slots in place, keeping entries below limit in their original order
      /// and filling the tail with 0xFF. For example, [5,1,3,FF,…] with limit 4 becomes
      /// [1,3,FF,…,FF]. The sequence must have at least ten slots.
      /// </summary>
      private static void _cleanSequence(DTBytes seq, int limit)
      {
        List<byte> dest = new System.Collections.Generic.List<byte>();
        for (int i = 0; i < 10; i++)
          if (seq[i] < limit)
            dest.Add(seq[i]);
        for (int j = 0; j < 10; j++)
          seq[j] = (j < dest.Count) ? dest[j] : (byte)0xFF;
      }
      /// <summary>
      /// Formats stored zero-based entries below 10 as one-based, comma-separated text and skips
      /// 0xFF and any other value of 10 or more. For example, [0,2,FF,…] gives "1,3", and an
      /// all-0xFF sequence gives an empty string.
      /// </summary>
      private static string _getSequenceText(DTBytes seq)
      {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < seq.Length; i++)
          if (seq[i] < 10)
            sb.AppendFormat("{0},", seq[i] + 1);
        // Drops the trailing comma that the loop leaves after the last entry.
        if (sb.Length > 0)
          sb.Remove(sb.Length - 1, 1);
        return sb.Length > 0 ? sb.ToString() : string.Empty;
      }
      /// <summary>
      /// Inverse of _getSequenceText. It reads one-based tokens back into zero-based slots packed
      /// from the front and leaves unused slots at 0xFF. Both "0" and "1" store 0, and "10" stores
      /// 9. For example, "3,x,1" gives [2,0,FF,…].
      /// </summary>
      private static void _parseSequenceText(DTBytes seq, string str)
      {
        // Every slot is cleared first, so slots not named in the text end up empty rather than
        // keeping old values.
        for (int i = 0; i < seq.Length; i++)
          seq[i] = 0xFF;
        if (string.IsNullOrEmpty(str))
          return;

        int outIndex = 0;
        try
        {
          string[] tokens = str.Split(new char[] { ',' });
          foreach (string s in tokens)
          {
            byte b;
            // Tokens that do not parse as a byte, or that are above 10, are skipped without
            // taking a slot, so later valid tokens still pack from the front.
            if (byte.TryParse(s, out b) && b <= 10)
            {
              // convert to Zero based
              if (b > 0)
                b--;
              // Stops once every slot is filled; extra tokens are ignored.
              seq[outIndex++] = b;
              if (outIndex >= seq.Length)
                break;
            }
          }
        }
        catch
        {
          // do nothing - keep what was parsed so far
        }
      }
    }
    /// <summary>
    /// Control block of fixed size Sz. GetActiveChildren exposes parts of it as individual bits and
    /// value fields for the other sections to use.
    /// </summary>
    public class DeviceControlV5 : DeviceSection, IBitArray
    {
      public const int Sz = 66;
      private DTUInt32 pseudoInputs;
      private DTUInt32 systemFlags;
      [FieldSize(1, 10)]
      private DTBytes analysisCmds;
      [ObjectID(576)]
      [CrossReference(SectionCode.Setup_Periodic_Sampling)]
      private DTBits<ulong> trendReset;
      [ObjectID(642)]
      [FieldSize(4, 4)]
      private DTSingles userControls;
      [ObjectID(647)]
      private DTUInt32 userSignature;
      private DTUInt32 outputForceOff;
      private DTUInt32 outputForceOn;
      [ObjectID(702)]
      private DTByte month;
      [ObjectID(703)]
      private DTByte dayOfMonth;
      [ObjectID(704)]
      private DTByte year;
      [ObjectID(705)]
      private DTByte hour;
      [ObjectID(706)]
      private DTByte minute;
      [ObjectID(710)]
      private DTByte second;
      [ObjectID(746)]
      private DTByte dayOfWeek;
      private DTByte padding;
      [ObjectID(745)]
      private DTUInt32 siteID;

      public UInt32 OutputForcedOff { get { return outputForceOff.Value; } }
      public UInt32 OutputForcedOn { get { return outputForceOn.Value; } }

      public DeviceControlV5(IDeviceApplication pIApp)
        : base(pIApp, 390, SectionCode.Device_Control, 33, 0)
      {
      }
      /// <summary>
      /// Builds the children on each call from the current input, analog and analysis setup. The
      /// list therefore changes as that configuration changes. Each DTBit addresses a bit within a
      /// byte offset of this section.
      /// </summary>
      public override IDeviceObject[] GetActiveChildren()
      {
        List<IDeviceObject> list = new System.Collections.Generic.List<IDeviceObject>();
        IApplicationIO appIO = (App[SectionCode.Setup_IOChannels]) as IApplicationIO;
        IDiscreteIns ip = (App[SectionCode.Setup_Discrete_Input]) as IDiscreteIns;

        // Discrete inputs from index 4 upward map onto pseudoInputs starting at bit 0, so input 4
        // is bit 0 and input 7 is bit 3. Inputs 0 to 3 get no pseudo bit.
        for (int i = 4; i < ip.DiscreteInputs.Length; i++)
          list.Add(new DTBit(this, ip.DiscreteInputs.GetAbsItem(i).ObjectName,
            pseudoInputs.ByteOffset, i - 4));

        // System flag bits 0 to 9 have fixed positions. Bit 4 is listed only when the IO setup has
        // a stepper, but the bits after it keep their positions either way.
        list.Add(new DTBit(this, 393, systemFlags.ByteOffset, 0));
        list.Add(new DTBit(this, 394, systemFlags.ByteOffset, 1));
        list.Add(new DTBit(this, 422, systemFlags.ByteOffset, 2));
        list.Add(new DTBit(this, 423, systemFlags.ByteOffset, 3));
        if (appIO.HasStepper)
          list.Add(new DTBit(this, 395, systemFlags.ByteOffset, 4));
        // Paired flags share one language-table name and are told apart by a "#1"/"#2" suffix.
        list.Add(new DTBit(this, string.Format("{0} #1", Language.Name(648)), systemFlags.ByteOffset, 5));
        list.Add(new DTBit(this, string.Format("{0} #2", Language.Name(648)), systemFlags.ByteOffset, 6));
        list.Add(new DTBit(this, 693, systemFlags.ByteOffset, 7));
        list.Add(new DTBit(this, string.Format("{0} #1", Language.Name(711)), systemFlags.ByteOffset, 8));
        list.Add(new DTBit(this, string.Format("{0} #2", Language.Name(711)), systemFlags.ByteOffset, 9));

        IAnalogIns ia = ((App[SectionCode.Setup_Analog_Input])) as IAnalogIns;
        // Every analog input not marked Unused gets a systemFlags bit at MAX_DISCRETE_INPUT plus
        // its ordinal. Its label combines a language-table name with the input's name.
        for (int i = 0; i < ia.AnalogInputs.Count; i++)
        {
          IAnalogIn aIn = ia.AnalogInputs[i];
          if (aIn.SensorClass != edbSensorClass.Unused)
            list.Add(new DTBit(this,
                  string.Format("{0} {1}", Language.Name(649), aIn.Name),
                  systemFlags.ByteOffset, MAX_DISCRETE_INPUT + aIn.Ordinal));
        }

        IHybridAnalyses ihs = (App[SectionCode.Setup_Analyses]) as IHybridAnalyses;
        for (int i = 0; i < ihs.Array.Count; i++)
        {
          // Each analysis owns one byte of analysisCmds, so analysis 2 uses the byte at ByteOffset
          // + 2. Only bits 0, 2 and 3 of that byte are exposed.
          UInt32 ofs = (UInt32)(analysisCmds.ByteOffset + i);
          list.Add(new DTBit(this,
              string.Format("{0} {1}", ihs.Array[i].ObjectName, Language.Name(400)),
              ofs, 0));
          list.Add(new DTBit(this,
              string.Format("{0} {1}", ihs.Array[i].ObjectName, Language.Name(401)),
              ofs, 2));
          list.Add(new DTBit(this,
              string.Format("{0} {1}", ihs.Array[i].ObjectName, Language.Name(402)),
              ofs, 3));
        }
        // The site ID and the clock fields are added as whole values, after all the bit children.
        list.Add(siteID);
        list.Add(month);
        list.Add(dayOfMonth);
        list.Add(year);
        list.Add(hour);
        list.Add(minute);
        list.Add(second);
        list.Add(dayOfWeek);

        return list.ToArray();
      }
      public override ushort AccessSize(int recordCount)
      {
        return Sz;
      }

      #region IBitArray Members

      public bool this[int index]
      {
        get { return false; }
        set
        {
        }
      }
      #endregion
    }
    private partial class AnalysisResultsV5 : DeviceSection,
      IAnalysisResults
    {
      /// <summary>
      /// The 14 padding bytes in Component bring that record to 28 bytes, matching SzCmp, if the
      /// total is 8 bytes and the count 2.
      /// </summary>
      private const int v5MaxRawComponents = 28;
      private const int SzCmp = 28;
      private const int Sz = 4;

      /// <summary>
      /// The top three bits hold the sensor class and the low five bits the sensor index. For
      /// example, 0x43 gives class 2 and sensor 3. A class code not below the number of
      /// edbSensorClass names falls back to Standard.
      /// </summary>
      private static edbSensorClass _convertSensorClassAndIDToClass(byte sensorClassAndID)
      {
        byte classCode = (byte)(sensorClassAndID >> 5);
        edbSensorClass cls = edbSensorClass.Standard;
        if (classCode < Enum.GetNames(typeof(edbSensorClass)).Length)
          cls = (edbSensorClass)classCode;
        return cls;
      }
      private static int _convertSensorClassAndIDToSensor(byte sensorClassAndID)
      {
        return sensorClassAndID & 0x1F;
      }
      /// <summary>
      /// Inverse packing: the index is masked to five bits, so index 33 is stored as 1, and the
      /// class goes into the top three bits. For example, class 2 with index 3 gives 0x43.
      /// </summary>
      private static byte _createSensorClassAndID(edbSensorClass sCls, int sIndex)
      {
        byte cls = (byte)sCls;
        byte id = (byte)(sIndex & 0x1F);
        id = (byte)(id | (cls << 5));
        return id;
      }
      /// <summary>
      /// Inclusive on both ends, so a tick equal to min or max matches.
      /// </summary>
      private static bool _isTimeMatch(UInt32 tick, int min, int max)
      {
        return ((int)tick >= min) && ((int)tick <= max);
      }

      /// <summary>
      /// The element count can vary and grow, but single elements cannot be deleted.
      /// </summary>
      [ObjectID(241)]
      [DeviceArray(typeof(Hybrid.AnalysisResultsV5.Record), 0,
        deviceCountIsVariable: true, allowExpansion: true, canDeleteElement: false)]
      private DTArray<IAnalysisResult> items;

      /// <summary>
      /// Sizes the results array to the requested number of captures.
      /// </summary>
      public AnalysisResultsV5(IDeviceApplication pIApp, int numCapture)
        : base(pIApp, 241, SectionCode.Result_Analysis, 69, 0)
      {
        this.items.Count = numCapture;
      }
      public override ushort AccessSize(int recordCount)
      {
        // Reserves 800 bytes per record. The UInt16 cast wraps above 81 records, because 82 × 800
        // = 65600.
        return (UInt16)(recordCount * 800);
      }

      public ReportDocumentType ReportType { get { return ReportDocumentType.Analysis; } }
      #region IAnalysisResults Members

      public TDeviceArray<IAnalysisResult> Array
      {
        get { return items; }
      }
      /// <summary>
      /// Builds a detached Record owned by iObj, using this section's object ID with offset 0 and
      /// index -1.
      /// </summary>
      public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
      {
        return new Record(iObj, 241, 0, -1, null);
      }

      #endregion
      
      #region ComponentEvent Class
      /// <summary>
      /// A single timed marker (start, max or stop) on a sensor channel. The description is used
      /// only by ToString.
      /// </summary>
      private class ComponentEvent : DeviceObject, ITimedEvent
      {
        internal const int Sz = 4;
        private string description;
        private DTByte channel;

        [ObjectID(248)]
        private DTByte code;
        [ObjectID(249)]
        private DTAnalysisTicks15 ticks;

        private bool isFiltered;

        #region ITimedEvent Members

        public byte Code
        {
          get { return code.Value; }
          set { code.Value = value; }
        }
        public string TicksText
        {
          get { return ticks.ToString(); }
          set { ticks.Translate(value); }
        }
        public int SensorIndex
        {
          get { return channel.Value; }
          set { channel.Value = (byte)value; }
        }
        public int Ticks
        {
          get { return ticks.Value; }
          set { ticks.Value = (ushort)value; }
        }
        public bool IsValid
        {
          // Only codes 1 to 96 count as valid.
          get { return code.Value > 0 && code.Value < 97; }
        }
        public bool IsFiltered
        {
          get { return isFiltered; }
        }
        #endregion
        #region Construction
        /// <summary>
        /// Copies the tick value rather than keeping pTm. A later change to the source field
        /// therefore does not move the event. This overload marks the event filtered.
        /// </summary>
        public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, DTAnalysisTicks15 pTm, string desc)
          : base(pIObj, -1, 0, -1, null)
        {
          this.channel.Value = (byte)pChannel;
          this.code.Value = pCode;
          this.ticks.Value = pTm.Value;
          this.description = desc;
          this.isFiltered = true;
        }
        public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, DTAnalysisTicks15 pTm, string desc, bool pIsFiltered)
          : base(pIObj, -1, 0, -1, null)
        {
          this.channel.Value = (byte)pChannel;
          this.code.Value = pCode;
          this.ticks.Value = pTm.Value;
          this.description = desc;
          this.isFiltered = pIsFiltered;
        }
        #endregion
        /// <summary>
        /// Produces text such as "Start @ " followed by the formatted tick value.
        /// </summary>
        public override string ToString()
        {
          return string.Format("{0} @ {1}", description, ticks.ToString());
        }
      }

      #endregion
      #region Component Class
      /// <summary>
      /// Result for a standard sensor: an accumulated total and a sample count whose average gives
      /// the raw value.
      /// </summary>
      private class Component : DeviceObject, IAnalysisResultItem
      {
        #region Object Members
        private DTByte sensorClassAndID;
        private DTByte pivotTableID;
        private DTByte calTableID;
        private DTByte state;
        private DTDouble sampleTotal;
        private DTUInt16 sampleCount;
        [FieldSize(1, 14)]
        private DTBytes padding;
        #endregion

        #region IAnalysisResultItem Members

        public bool IsValid
        {
          get { return sampleCount.Value > 0; }
        }
        public edbSensorClass SensorClass
        {
          get { return _convertSensorClassAndIDToClass(sensorClassAndID.Value); }
        }
        public int SensorID
        {
          get { return _convertSensorClassAndIDToSensor(sensorClassAndID.Value); }
        }
        public int PivotID
        {
          get { return pivotTableID.Value; }
          set { pivotTableID.Value = (byte)value; }
        }
        public int CalibrationTableID
        {
          get { return calTableID.Value; }
          set { calTableID.Value = (byte)value; }
        }
        public int CalibrationTableItemID
        {
          get { return calTableID.Value; }
          set { }
        }
        public void PublishEvents(List<ITimedEvent> list) { }
        public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex) { }
        public string[] GetRawDataHeaders()
        {
          return Formatting.GetObjectIDNames(objids, SensorClass);
        }
        public string[] PublishRawData()
        {
          return _getRawData(this);
        }
        /// <summary>
        /// The average is zeroed when a standard item has a positive cutoff at or above it, then
        /// scaled through CalculateComponentMult. For example, with cutoff 0.5 an average of 0.4 is
        /// passed as 0.
        /// </summary>
        public float GetComponentValue(IMoleComponentCalItem calItem)
        {
          float pVal = _getValue(this);
          if (calItem is IMoleComponentCalItemStd)
            if (((IMoleComponentCalItemStd)calItem).Cutoff > 0f)
              if (((IMoleComponentCalItemStd)calItem).Cutoff >= pVal)
                pVal = 0f;
          return Miscellaneous.CalculateComponentMult(
                    pVal, calItem);
        }
      
        [ObjectID(18)]
        public double SampleTotal { get { return sampleTotal.Value; } }
        [ObjectID(19)]
        public UInt16 SampleCount { get { return sampleCount.Value; } }
        #endregion

        #region Construction
        public Component(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pIObj, objId, ofs, idx, fi)
        { }
        public Component(IDeviceSection pISec, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pISec, objId, ofs, idx, fi)
        { }
        /// <summary>
        /// The class/ID byte comes from the argument. Reading starts at children[1], so children[0]
        /// is not read from the stream.
        /// </summary>
        public Component(IDeviceObject pIObj, byte pSensorClassAndID, Stream stream)
          : base(pIObj, -1, 0, -1, null)
        {
          sensorClassAndID.Value = pSensorClassAndID;
          for (int i = 1; i < children.Length; i++)
            children[i].Read(stream);
        }
        public Component(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
            byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
          : base(pIObj, objId, ofs, idx, null)
        {
          _init(this, pSensorClassAndID, iCalItem);
        }
        #endregion

        private static void _init(Component cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
        {
          cmp.sensorClassAndID.Value = pSensorClassAndID;
          cmp.pivotTableID.Value = iCalItem.PivotID;
          cmp.calTableID.Value = (byte)iCalItem.Ordinal;
        }
        /// <summary>
        /// Application and TCD bytes return false; those records use ComponentApp and ComponentTCD
        /// instead.
        /// </summary>
        internal static bool IsCompatibleType(byte pSensorClassAndID)
        {
          edbSensorClass cls = _convertSensorClassAndIDToClass(pSensorClassAndID);
          switch (cls)
          {
            case edbSensorClass.Application:
            case edbSensorClass.TCD:
              return false;
          }
          return true;
        }
        private static float _getValue(Component cmp)
        {
          // A zero count divides by 1, so the total itself is returned. For example, total 12.6
          // with count 3 gives 4.2.
          double avg = (double)cmp.sampleTotal.Value / ((double)(cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1));
          return Convert.ToSingle(avg);
        }
        private static string[] _getRawData(Component cmp)
        {
          // Columns follow objids: total, count, then the computed average.
          string[] ret = new string[objids.Length];
          ret[0] = cmp.sampleTotal.Text;
          ret[1] = cmp.sampleCount.Text;
          ret[2] = DTSingle.Format(_getValue(cmp));
          return ret;
        }

        /// <summary>
        /// Header object IDs, in the same order as the columns from _getRawData. 18 and 19 match
        /// the ObjectID attributes on SampleTotal and SampleCount.
        /// </summary>
        private static int[] objids = new int[]
        {
          18,
          19,
          20
        };
      }
      #endregion
      #region ComponentApp Class
      /// <summary>
      /// Application-value result with the same total and count fields plus a variable attribute.
      /// SensorClass is always Application, whatever class bits are stored.
      /// </summary>
      private class ComponentApp : DeviceObject, IAnalysisResultItem
      {
        #region Object Members
        private DTByte sensorClassAndID;
        private DTByte pivotTableID;
        private DTByte calTableID;
        private DTByte state;
        private DTDouble sampleTotal;
        private DTUInt16 sampleCount;
        private DTVariableAttribute va;
        [FieldSize(1, 8)]
        private DTBytes padding;
        #endregion

        #region IAnalysisResultItem Members

        public bool IsValid
        {
          get { return sampleCount.Value > 0; }
        }
        public edbSensorClass SensorClass
        {
          get { return edbSensorClass.Application; }
        }
        public int SensorID
        {
          get { return _convertSensorClassAndIDToSensor(sensorClassAndID.Value); }
        }
        public int PivotID
        {
          get { return pivotTableID.Value; }
          set { pivotTableID.Value = (byte)value; }
        }
        public int CalibrationTableID
        {
          get { return calTableID.Value; }
          set { calTableID.Value = (byte)value; }
        }
        public void PublishEvents(List<ITimedEvent> list) { }
        public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex) { }
        public string[] GetRawDataHeaders()
        {
          return Formatting.GetObjectIDNames(objids, SensorClass);
        }
        public string[] PublishRawData()
        {
          return _getRawData(this);
        }
        #endregion

        #region Data Members
        private float gain = 1f;
        private float offset = 0f;
        #endregion

        #region Properties
        public int CalibrationTableItemID
        {
          get { return calTableID.Value; }
          // Unlike the getter, the setter goes through Translate on the calibration table ID
          // field.
          set { calTableID.Translate(value); }
        }
        /// <summary>
        /// Same cutoff rule and multiplier path as Component.GetComponentValue.
        /// </summary>
        public float GetComponentValue(IMoleComponentCalItem calItem)
        {
          float pVal = _getValue(this);
          if (calItem is IMoleComponentCalItemStd)
            if (((IMoleComponentCalItemStd)calItem).Cutoff > 0f)
              if (((IMoleComponentCalItemStd)calItem).Cutoff >= pVal)
                pVal = 0f;
          return Miscellaneous.CalculateComponentMult(
                    pVal, calItem);
        }
        [ObjectID(0)]
        public string Va { get { return va.Text; } }
        #endregion
        #region Construction
        public ComponentApp(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pIObj, objId, ofs, idx, fi)
        { }
        public ComponentApp(IDeviceSection pISec, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pISec, objId, ofs, idx, fi)
        { }
        public ComponentApp(IDeviceObject pIObj, byte pSensorClassAndID, Stream stream)
          : base(pIObj, -1, 0, -1, null)
        {
          sensorClassAndID.Value = pSensorClassAndID;
          for (int i = 1; i < children.Length; i++)
            children[i].Read(stream);
        }
        public ComponentApp(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
            byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
          : base(pIObj, objId, ofs, idx, null)
        {
          _init(this, pSensorClassAndID, iCalItem);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Besides the IDs, this copies the item's Factor and B into gain and offset.
        /// </summary>
        private static void _init(ComponentApp cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
        {
          cmp.sensorClassAndID.Value = pSensorClassAndID;
          cmp.pivotTableID.Value = iCalItem.PivotID;
          cmp.calTableID.Value = (byte)iCalItem.Ordinal;
          cmp.gain = (float)iCalItem.Factor;
          cmp.offset = (float)iCalItem.B;
        }
        private static float _getValue(ComponentApp cmp)
        {
          double avg = (double)cmp.sampleTotal.Value / ((double)(cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1));
          return Convert.ToSingle(avg);
        }
        private static string[] _getRawData(ComponentApp cmp)
        {
          string[] ret = new string[objids.Length];
          ret[0] = cmp.sampleTotal.Text;
          ret[1] = cmp.sampleCount.Text;
          // The third raw column shows the variable attribute's value (Va), matching object ID 0
          // in objids.
          ret[2] = cmp.va.Text;
          return ret;
        }
        #endregion

        private static int[] objids = new int[]
        {
          18,
          19,
          0
        };
      }
      #endregion
      #region ComponentTCD Class
      private partial class ComponentTCD : DeviceObject, IAnalysisResultItemTCD
      {
        #region Device States
        /// <summary>
        /// Raw peak-state codes stored in state. The State property maps them to edbItemsStateTCD.
        /// </summary>
        private const byte PKS_STARTED = 0x01;
        private const byte PKS_ENDED = 0x02;
        private const byte PKS_CAP_POS = 0x03;
        private const byte PKS_CAP_NEG = 0x04;
        private const byte PKS_PROCESSED = 0x05;
        private const byte PKS_SUMMED = 0x06;
        private const byte PKS_SUMMATION = 0x07;
        private const byte PKS_INVALID = 0x80;
        #endregion
        #region Object Members
        /// <summary>
        /// Sixty-four-bit peak area kept outside the record fields. It is rebuilt from the six
        /// rawAreaData bytes on each read, and setting RawArea changes only this value.
        /// </summary>
        private long rawArea;
        private DTByte sensorClassAndID;
        private DTByte pivotTableID;
        private DTByte calTableID;
        private DTByte state;
        private DTAnalysisTicks15 startTm;
        private DTInt32 startVl;
        private DTAnalysisTicks15 maxTm;
        private DTInt32 rawHeight;
        private DTAnalysisTicks15 stopTm;
        private DTInt32 stopVl;
        [FieldSize(1, 6)]
        private DTBytes rawAreaData;
        #endregion

        #region Data Members
        private float gain = 1f;
        private float offset = 0f;
        private edbBaselineMethod blMethod = edbBaselineMethod.Slope;
        private edbAnalyticalMethod anaMethod = edbAnalyticalMethod.Area;
        /// <summary>
        /// float.MinValue means no value has been supplied; otherwise ComponentValue returns this
        /// value instead of computing one.
        /// </summary>
        private float simValue = float.MinValue;
        #endregion

        #region IAnalysisResultItem Members

        /// <summary>
        /// Valid states lie above Ended and below MAX_TIMED_EVENTS. The State setter writes
        /// MAX_TIMED_EVENTS for Invalid, which this check then excludes.
        /// </summary>
        public bool IsValid { get { return state.Value > PKS_ENDED && state.Value < MAX_TIMED_EVENTS; } }
        public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } }
        public int SensorID { get { return _convertSensorClassAndIDToSensor(sensorClassAndID.Value); } }
        public int PivotID
        {
          get { return pivotTableID.Value; }
          set { pivotTableID.Value = (byte)value; }
        }
        public float ComponentValue
        {
          get { return simValue != float.MinValue ? simValue : _getValue(this); }
          set { simValue = value; }
        }
        public int CalibrationTableID
        {
          get { return calTableID.Value; }
          set { calTableID.Value = (byte)value; }
        }
        public int CalibrationTableItemID
        {
          get { return calTableID.Value; }
          set {}
        }
        /// <summary>
        /// Adds start (240), max (242) and stop (241) events for a valid peak only. Each event
        /// counts as filtered when calTableID is not 0xFF, the value _init writes when no
        /// calibration item is given.
        /// </summary>
        public void PublishEvents(List<ITimedEvent> list)
        {
          if (IsValid)
          {
            list.Add(new ComponentEvent(this, SensorID, (byte)240,
                  startTm, "Start", calTableID.Value != 0xFF));
            list.Add(new ComponentEvent(this, SensorID, (byte)242,
                  maxTm, "Max.", calTableID.Value != 0xFF));
            list.Add(new ComponentEvent(this, SensorID, (byte)241,
                  stopTm, "Stop", calTableID.Value != 0xFF));
          }
        }
        public string[] GetRawDataHeaders()
        {
          return Formatting.GetObjectIDNames(objids, SensorClass);
        }
        public string[] PublishRawData()
        {
          return _getRawData(this);
        }
        #endregion

        /// <summary>
        /// Equal indices ask about one exact tick; otherwise the inclusive range between them is
        /// searched.
        /// </summary>
        public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
        {
          if (minTimeIndex == maxTimeIndex)
            _locateEventOnIndex(this, list, minTimeIndex);
          else
            _appendEvents(this, list, minTimeIndex, maxTimeIndex);
        }
        #region Properties
        public edbItemsStateTCD State
        {
          get
          {
            // Both capture codes read as Captured, and any unlisted code, including PKS_INVALID,
            // reads as Invalid.
            switch (state.Value)
            {
              case PKS_STARTED: return edbItemsStateTCD.Started;
              case PKS_ENDED: return edbItemsStateTCD.Ended;
              case PKS_CAP_POS:
              case PKS_CAP_NEG: return edbItemsStateTCD.Captured;
              case PKS_PROCESSED: return edbItemsStateTCD.Processed;
              case PKS_SUMMED: return edbItemsStateTCD.Summed;
              case PKS_SUMMATION: return edbItemsStateTCD.Summation;
            }
            return edbItemsStateTCD.Invalid;
          }
          set
          {
            switch (value)
            {
              case edbItemsStateTCD.Started: state.Value = PKS_STARTED; break;
              case edbItemsStateTCD.Ended: state.Value = PKS_ENDED; break;
              // Captured is always written as PKS_CAP_POS, so a peak read as PKS_CAP_NEG does not
              // round-trip.
              case edbItemsStateTCD.Captured: state.Value = PKS_CAP_POS; break;
              case edbItemsStateTCD.Processed: state.Value = PKS_PROCESSED; break;
              case edbItemsStateTCD.Summed: state.Value = PKS_SUMMED; break;
              case edbItemsStateTCD.Summation: state.Value = PKS_SUMMATION; break;
              default: state.Value = MAX_TIMED_EVENTS; break;
            }
          }
        }
        public UInt16 StartTm
        {
          get { return startTm.Value; }
          set { startTm.Value = value; }
        }
        public int StartVl
        {
          get { return startVl.Value; }
          set { startVl.Value = value; }
        }
        public UInt16 MaxTm
        {
          get { return maxTm.Value; }
          set { maxTm.Value = value; }
        }
        public string RawHeight
        {
          get
          {
            // Summation peaks show a marker instead of a height. Under the slope baseline the
            // corrected height is shown; otherwise the stored text is shown.
            if (state.Value == PKS_SUMMATION)
              return "- S -";
            else
              if (blMethod == edbBaselineMethod.Slope)
              return _heightCorrectionToSlope(this).ToString();
            return rawHeight.Text;
          }
          set { rawHeight.Translate(value); }
        }
        public UInt16 StopTm
        {
          get { return stopTm.Value; }
          set { stopTm.Value = value; }
        }
        public int StopVl
        {
          get { return stopVl.Value; }
          set { stopVl.Value = value; }
        }
        public long RawArea
        {
          get
          {
            // Summation peaks return the stored area; otherwise the slope baseline applies its
            // correction.
            if (state.Value == PKS_SUMMATION)
              return rawArea;
            else
              if (blMethod == edbBaselineMethod.Slope)
              return _areaCorrectionToSlope(this);
            return rawArea;
          }
          set { rawArea = value; }
        }
        public int BitHeight
        {
          get { return rawHeight.Value; }
          set { rawHeight.Value = value; }
        }

        /// <summary>
        /// The public order is (method, removal); the private helper takes them as (removal,
        /// method).
        /// </summary>
        public long GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal)
        {
          return _getRawValue(this, removal, method);
        }
        public float GetComponentValue(IMoleComponentCalItem calItem)
        {
          if (calItem is IMoleComponentCalItemTCD)
          {
            IMoleComponentCalItemTCD tcd = calItem as IMoleComponentCalItemTCD;
            blMethod = tcd.BaselineRemovalMethod.Value;
            // Summation peaks use the stored area as is. The cutoff is compared with the raw
            // height, not with the computed area, and the result is divided through
            // CalculateComponentDiv. Any non-TCD item throws.
            double ret = (this.state.Value == PKS_SUMMATION) ? rawArea : _getRawValue(this, tcd.BaselineRemovalMethod.Value, tcd.AnalysisMethod.Value);
            if (tcd.Cutoff > 0)
              if (rawHeight.Value < tcd.Cutoff)
                ret = 0.0;
            return Miscellaneous.CalculateComponentDiv(ret, calItem);
          }
          else
            throw new NotImplementedException();
        }
        #endregion

        #region Construction
        public ComponentTCD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pIObj, objId, ofs, idx, fi)
        { }
        public ComponentTCD(IDeviceSection pISec, int objId, UInt32 ofs, int idx, FieldInfo fi)
          : base(pISec, objId, ofs, idx, fi)
        { }
        public ComponentTCD(IDeviceObject pIObj, byte pSensorClassAndID, Stream stream)
          : base(pIObj, -1, 0, -1, null)
        {
          sensorClassAndID.Value = pSensorClassAndID;
          for (int i = 1; i < children.Length; i++)
            children[i].Read(stream);
          // Rebuilds rawArea from the bytes just read so the cached area matches the record.
          rawArea = readInt64(rawAreaData);
        }
        public ComponentTCD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
            byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
          : base(pIObj, objId, ofs, idx, null)
        {
          _init(this, pSensorClassAndID, iCalItem);
        }
        public override void Read(Stream stream)
        {
          base.Read(stream);
          // Keeps rawArea in step with rawAreaData after each base read.
          rawArea = readInt64(rawAreaData);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Without a calibration item, pivot and calibration IDs are set to 0xFF, and the slope
        /// baseline with the area method is used.
        /// </summary>
        private static void _init(ComponentTCD cmp,
            byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
        {
          cmp.sensorClassAndID.Value = pSensorClassAndID;
          if (iCalItem != null)
          {
            cmp.gain = (float)iCalItem.Factor;
            cmp.offset = (float)iCalItem.B;
            cmp.pivotTableID.Value = iCalItem.PivotID;
            cmp.calTableID.Value = (byte)iCalItem.Ordinal;
            if (iCalItem is IMoleComponentCalItemTCD)
            {
              cmp.blMethod = ((IMoleComponentCalItemTCD)iCalItem).BaselineRemovalMethod.Value;
              cmp.anaMethod = ((IMoleComponentCalItemTCD)iCalItem).AnalysisMethod.Value;
            }
          }
          else
          {
            cmp.pivotTableID.Value = 0xFF;
            cmp.calTableID.Value = 0xFF;
            cmp.blMethod = edbBaselineMethod.Slope;
            cmp.anaMethod = edbAnalyticalMethod.Area;
          }
        }
        /// <summary>
        /// Checks start, then max, then stop, and reports only the first match. If start and max
        /// share a tick, only the start line is added.
        /// </summary>
        private static void _locateEventOnIndex(ComponentTCD pk, List<string> list, int timeIndex)
        {
          if (pk.startTm.Value == timeIndex)
            list.Add(
              _formatPeakEvent(pk, "Start", pk.startTm));
          else
            if (pk.maxTm.Value == timeIndex)
              _appendPeakInfo(pk, list);
            else
              if (pk.stopTm.Value == timeIndex)
                list.Add(
                  _formatPeakEvent(pk, "Stop", pk.stopTm));
        }
        /// <summary>
        /// Each marker is tested on its own against the inclusive window. When stop is outside it
        /// but the window lies inside the peak, the peak summary is added. For example, a peak from
        /// 100 to 200 with max at 150 and a window of 120 to 140 adds the summary only.
        /// </summary>
        private static void _appendEvents(ComponentTCD pk, List<string> list, int minIndex, int maxIndex)
        {
          if (_isTimeMatch(pk.startTm.Value, minIndex, maxIndex))
            list.Add(
              _formatPeakEvent(pk, "Start", pk.startTm));

          if (_isTimeMatch(pk.maxTm.Value, minIndex, maxIndex))
            _appendPeakInfo(pk, list);

          if (_isTimeMatch(pk.stopTm.Value, minIndex, maxIndex))
            list.Add(
              _formatPeakEvent(pk, "Stop", pk.stopTm));
          else
            if (minIndex >= pk.startTm.Value && maxIndex <= pk.stopTm.Value)
              _appendPeakInfo(pk, list);
        }
        /// <summary>
        /// Processed peaks list the pivot name, retention at the max tick, the stored raw area and
        /// the concentration to three decimals. Other peaks show an ordinal-based number and the
        /// raw area only. Both use the rawArea field directly, not the slope-corrected RawArea.
        /// </summary>
        private static void _appendPeakInfo(ComponentTCD pk, List<string> list)
        {

          if (pk.state.Value == PKS_PROCESSED)
          {
            string bName = pk.App.GetPivotName(pk.PivotID);
            list.Add(string.Format("Peak {0} [RT @ {1}]", bName, pk.maxTm.ToString()));
            list.Add(string.Format("Raw Area: {0}", pk.rawArea));
            list.Add(string.Format("Concentration: {0:F3}", pk.ComponentValue));
          }
          else
          {
            list.Add(string.Format("Peak #{0} [RT @ {1}]", pk.Ordinal + 1, pk.maxTm.ToString()));
            list.Add(string.Format("Raw Area: {0}", pk.rawArea));
          }
        }
        #endregion
      }
      #endregion
    }
    #endregion
  }
}
