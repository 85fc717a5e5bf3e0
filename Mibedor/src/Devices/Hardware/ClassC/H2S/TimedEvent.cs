/*
 * Represents one timed analysis event as a code byte and a tick stamp held in device fields. Codes
 * 240, 241 and 242 mark sensor zero, start and end and get fixed language text, while any other
 * code is looked up in the application's dictionary 0. The first constructor takes an object ID
 * and field info from its caller. The other two build events with object ID -1 and no field info,
 * as RuntimeComponent.PublishEvents does. Invalidate writes code 255 and ticks 65535, the markers
 * that IsValid and TicksText test.
 */
using Mibedor.Devices;
using System.ComponentModel;
namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        private class TimedEvent : DeviceObject, ITimedEvent
        {
            #region ITimedEvent
            [Browsable(false)]
            public int SensorIndex { get { return myTrace; } set { myTrace = value; } }
            /// <summary>
            /// 65535 is the tick value Invalidate writes, and it displays as ----; the setter
            /// parses text through the ticks field's Translate.
            /// </summary>
            public string TicksText { get { if (ticks.Value == 0xFFFF) return "----"; else return ticks.ToString(); } set { ticks.Translate(value); } }
            /// <summary>
            /// Only code 255, the value Invalidate writes, counts as invalid.
            /// </summary>
            public bool IsValid { get { return code.Value != 0xFF; } }
            public bool IsFiltered
            {
                get
                {
                    return isFlitered;
                }
            }
            #endregion
            public const byte SENSOR_ZERO_CODE = 240;
            public const byte SENSOR_START_CODE = 241;
            public const byte SENSOR_END_CODE = 242;
            /// <summary>
            /// Offset step between consecutive events; RuntimeComponent.PublishEvents places its
            /// three events 3 apart.
            /// </summary>
            internal const int Sz = 3;
            #region data
            /// <summary>
            /// Codes outside 240 to 242 get their text from dictionary 0 in _getText.
            /// </summary>
            [ObjectID(248), DictionaryEntry(0)]
            private DTByte code;

            [ObjectID(249)]
            private DTAnalysisTicks15 ticks;
            #endregion
            [NonDeviceInfo]
            int myTrace;//for analysis and building the analysis data table
            bool isFlitered;

            //convenient
            public byte Code { get { return code.Value; } set { code.Value = value; } }
            /// <summary>
            /// The setter casts to ushort, so values outside 0 to 65535 wrap.
            /// </summary>
            public int Ticks { get { return ticks.Value; } set { ticks.Value = (ushort)value; } }


            public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                // Events count as filtered unless the last constructor is given false.
                isFlitered = true;
            }
            public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, byte pCode, ushort pTm, int trace)

                : base(pIObj, -1, ofs, idx, null)
            {
                code.Value = pCode;
                ticks.Value = pTm;
                myTrace = trace;
                isFlitered = true;
            }
            public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, byte pCode, ushort pTm, int trace, bool pIsFiltered)

                : base(pIObj, -1, ofs, idx, null)
            {
                code.Value = pCode;
                ticks.Value = pTm;
                myTrace = trace;
                isFlitered = pIsFiltered;
            }
            public override string Text { get { return _getText(code.Value, App); } }
            public override string ObjectName
            {
                get
                {
                    return string.Format("{0} @ {1}", _getText(code.Value, App), ticks.ToString());
                }
            }
            public override void Invalidate()
            {
                code.Value = 255;
                ticks.Value = 65535;
            }
            public override string ToString()
            {
                return ObjectName;
            }
            private static string _getText(byte code, IDeviceApplication iApp)
            {
                switch (code)
                {
                    case SENSOR_ZERO_CODE:
                        return Language.Name(333, iApp);

                    case SENSOR_START_CODE:
                        return Language.Name(334, iApp);

                    case SENSOR_END_CODE:
                        return Language.Name(335, iApp);
                }

                // Codes other than the three sensor codes fall through to the text that dictionary
                // 0 holds for them.
                ADeviceDictionary myDic = iApp.PublishDictionary(0);
                return myDic.Text(code);
            }
        }
    }
}
