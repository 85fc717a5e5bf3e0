/*
 * Defines the result items that AnalysisResults exposes for each analysed component. Each item
 * stores its data in typed device fields such as sensor class and ID, calibration table links,
 * gain, offset and measured values. Component and ComponentApp average a sample total over a
 * sample count. ComponentTCD describes a peak by its start, max and stop ticks and values, and
 * derives a height or area from them with optional slope-baseline correction. ComponentPD emits
 * zero, start and stop events, and ComponentEvent wraps one tick plus a label as an ITimedEvent
 * for PublishEvents.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Helpers;
using Mibedor.ICE.Utilities;
using Interfaces = Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	partial class Hybrid
	{
		private partial class AnalysisResults : DeviceSection, Interfaces.IAnalysisResults
		{
			//
			// ComponentEvent
			//
			private partial class ComponentEvent : DeviceObject, Interfaces.ITimedEvent
			{
				/// <summary>
				/// Builds a timed event that belongs to the publishing result item; the channel,
				/// code and tick go into the typed fields and the label text into description.
				/// </summary>
				public ComponentEvent(
					IDeviceObject pIObj, 
					int pChannel,
					byte pCode, 
					DTAnalysisTicks pTm, 
					string desc
					)
					: base(pIObj, -1, 0, -1, null)
				{
					// The channel is narrowed to a byte, so a sensor ID above 255 keeps only its
					// low eight bits.
					channel.Value = (byte)pChannel;
					code.Value = pCode;
					ticks.Value = pTm.Value;
					description = desc;
				}

				public override string ToString()
				{
					return description;
				}
			}

			//
			// Component
			//
			private class Component : DeviceObject, Interfaces.IAnalysisResultItem
			{
				/// <summary>
				/// Holds both the sensor class and the sensor ID in one byte; the
				/// _convertSensorClassAndIDTo* helpers split it, and _createSensorClassAndID packs
				/// it.
				/// </summary>
				private DTByte sensorClassAndID;
				private DTByte pivotTableID;
				private DTByte calTableID;
				private DTByte state;
				private DTSingle gain;
				private DTSingle offset;
				private DTDouble sampleTotal;
				private DTUInt16 sampleCount;
				[FieldSize(1, 18)]
				private DTBytes padding;

				/// <summary>
				/// The item counts as valid only when at least one sample was accumulated and a
				/// nonzero gain is present; a zero count or zero gain marks it invalid.
				/// </summary>
				public bool IsValid
				{
					get { return sampleCount.Value > 0 && gain.Value != 0; }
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

 
				public float ComponentValue
				{
					// Scales the sample average by the stored gain and offset; for example, total
					// 12.5 over 5 samples gives 2.5, and with gain 2 and offset 0.1 the result is
					// 5.1.
					get { return _getValue(this) * gain.Value + offset.Value;  }
					set { }
				}
 
				public int CalibrationTableID
				{
					get { return calTableID.Value; }
					set { calTableID.Value = (byte) value; }
				}

				public int CalibrationTableItemID
				{
					get { return calTableID.Value; }
					set { }
				}

 
				/// <summary>
				/// SensorClass is read from the current sensorClassAndID, so the class part must
				/// already be set before this runs; only the sensor index comes from the cal item.
				/// </summary>
				public void Initialize(Interfaces.IMoleComponentCalItem iCalItem)
				{
					_init(this, _createSensorClassAndID(SensorClass, iCalItem.SensorIndex), iCalItem);
				}

 
				public void PublishEvents(List<Interfaces.ITimedEvent> list, bool filtered)
				{
					// no op.
				}

 
				public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					// no op.
				}


 
				public string[] GetRawDataHeaders()
				{
					return Formatting.GetObjectIDNames(objids, SensorClass);
				}

 
				public string[] PublishRawData()
				{
					return _getRawData(this);
				}

 
				/// <summary>
				/// Uses the cal item's Factor and B instead of the stored gain and offset, and
				/// multiplies by Factor the same way ComponentValue multiplies by gain.
				/// </summary>
				public float GetComponentValue(Interfaces.IMoleComponentCalItem calItem)
				{
					float val = _getValue(this);
					return calItem.Factor * val + calItem.B;
				}

 
				/// <summary>
				/// Copies the device's gain and offset into the cal item, so the cal item then
				/// yields the same value as ComponentValue.
				/// </summary>
				public void RemapCalInfo(Interfaces.IMoleComponentCalItem calItem)
				{
					calItem.B = offset.Value;
					calItem.Factor = gain.Value;
				}

				[ObjectID(ObjectIDs.ComponentSampleTotal)]
				public double SampleTotal
				{
					get { return sampleTotal.Value; }
				}
				[ObjectID(ObjectIDs.ComponentSampleCount)]
				public ushort SampleCount
				{
					get { return sampleCount.Value; }
				}
				[ObjectID(ObjectIDs.ComponentValue)]
				public float RawValue
				{
					get { return _getValue(this); }
					set { }
				}


				public Component(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{}

				public Component( IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi )
					: base(pISec, objId, ofs, idx, fi) {}

				/// <summary>
				/// Sets sensorClassAndID from the caller and then reads children from index 1 on,
				/// so the first child field is taken to be that byte and is not read from the
				/// stream; the stream must hold the remaining fields in declaration order.
				/// </summary>
				public Component( IDeviceObject pIObj, byte pSensorClassAndID, System.IO.Stream stream )
					: base(pIObj, -1, 0, -1, null)
				{
					this.sensorClassAndID.Value = pSensorClassAndID;
					for (int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}

				public Component( IDeviceObject pIObj, int objId, uint ofs, int idx, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
					: base ( pIObj, objId, ofs, idx, null )
				{
					_init(this, pSensorClassAndID, iCalItem);
				}

				/// <summary>
				/// Dereferences iCalItem without a null check, so callers must pass a cal item; the
				/// Ordinal is stored as the calibration table ID, truncated to a byte.
				/// </summary>
				private static void _init(Component cmp, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
				{
					cmp.sensorClassAndID.Value = pSensorClassAndID;
					cmp.pivotTableID.Value = iCalItem.PivotID;
					cmp.calTableID.Value = (byte)iCalItem.Ordinal;
				}



				/// <summary>
				/// The order here must match the indices filled in _getRawData, because the headers
				/// from GetRawDataHeaders and the data columns are paired by position.
				/// </summary>
				static int[] objids = { (int)edbObjectIDs.ComponentSampleTotal,
										(int)edbObjectIDs.ComponentSampleCount,
										(int)edbObjectIDs.ComponentValue,
									  };

				/// <summary>
				/// Accepts sensor classes 0, 1, 4, 5 and 6 and rejects every other class decoded
				/// from the packed byte.
				/// </summary>
				static internal bool IsCompatibleType( byte pSensorClassAndID )
				{
					var cls = _convertSensorClassAndIDToClass( pSensorClassAndID );

					switch( (byte)cls )
					{
						case 0:
						case 1:
						case 4:
						case 5:
						case 6:
							return true;
						default:
							return false;
					}
				}

				/// <summary>
				/// Averages the total over the count; with a count of zero the divisor falls back
				/// to 1, so the raw total is returned rather than a division by zero.
				/// </summary>
				static private float _getValue(Component cmp)
				{
					double denom = (cmp.sampleCount.Value > 0) ? cmp.sampleCount.Value : 1;
					double val = cmp.sampleTotal.Value / denom;
					return Convert.ToSingle(val);
				}

				/// <summary>
				/// Columns are total, count and computed average, in the same order as objids.
				/// </summary>
				static private string[] _getRawData(Component cmp)
				{
					string[] data = new string[objids.Length];
					
					data[0] = cmp.sampleTotal.Text;
					data[1] = cmp.sampleCount.Text;
					data[2] = DTSingle.Format(_getValue(cmp));
					
					return data;
				}

			} // class Component

			//
			// ComponentApp
			//
			private class ComponentApp : DeviceObject, Interfaces.IAnalysisResultItem
			{
				/// <summary>
				/// Same record layout as Component plus a variable attribute field; SensorClass is
				/// fixed to Application instead of being decoded from the packed byte.
				/// </summary>
				private DTByte sensorClassAndID;
				private DTByte pivotTableID;
				private DTByte calTableID;
				private DTByte state;
				private DTSingle gain;
				private DTSingle offset;
				private DTDouble sampleTotal;
				private DTUInt16 sampleCount;
				private DTVariableAttribute va;
				[FieldSize(1, 12)]
				private DTBytes padding;


				public bool IsValid
				{
					get { return sampleCount.Value > 0 && gain.Value != 0; }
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


 
				public float ComponentValue
				{
					// Unlike Component, the average is returned without applying gain or offset.
					get { return _getValue(this); }
					set { }
				}
 
				public int CalibrationTableID
				{
					get { return calTableID.Value; }
					set { calTableID.Value = (byte)value; }
				}

 
				public void PublishEvents(List<Interfaces.ITimedEvent> list, bool filtered)
				{
					// no op.
				}

 
				public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					// no op.
				}


 
				public string[] GetRawDataHeaders()
				{
					return Formatting.GetObjectIDNames(objids, SensorClass);
				}

 
				public string[] PublishRawData()
				{
					return _getRawData(this);
				}

 
				public int CalibrationTableItemID
				{
					get { return calTableID.Value; }
					// The setter goes through Translate rather than a direct byte assignment,
					// while the getter returns the raw calibration table byte.
					set { calTableID.Translate(value); }
				}
 
				public float RawValue
				{
					get { return _getValue(this); }
					set { }
				}

 
				public float GetComponentValue( Interfaces.IMoleComponentCalItem calItem )
				{
					float val = _getValue(this);
					return calItem.Factor * val + calItem.B;
				}

 
				public void RemapCalInfo( Interfaces.IMoleComponentCalItem calItem )
				{
					calItem.B = offset.Value;
					calItem.Factor = gain.Value;
				}

 
				public void Initialize(Interfaces.IMoleComponentCalItem iCalItem)
				{
					_init(this, _createSensorClassAndID(edbSensorClass.Application, iCalItem.SensorIndex), iCalItem);
				}

				[ObjectID(ObjectIDs.ComponentValueAttribute)]
				public string Va
				{
					get { return va.Text; }
				}


				public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{}

				public ComponentApp( IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi )
					: base(pISec, objId, ofs, idx, fi) {}

				public ComponentApp( IDeviceObject pIObj, byte pSensorClassAndID, System.IO.Stream stream )
					: base(pIObj, -1, 0, -1, null)
				{
					this.sensorClassAndID.Value = pSensorClassAndID;
					for (int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}

				public ComponentApp( IDeviceObject pIObj, int objId, uint ofs, int idx, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
					: base ( pIObj, objId, ofs, idx, null )
				{
					_init(this, pSensorClassAndID, iCalItem);
				}

				private static void _init(ComponentApp cmp, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
				{
					cmp.sensorClassAndID.Value = pSensorClassAndID;
					cmp.pivotTableID.Value = iCalItem.PivotID;
					cmp.calTableID.Value = (byte)iCalItem.Ordinal;
				}

				/// <summary>
				/// The third header is the value attribute instead of the computed value, which
				/// matches data[2] in _getRawData below.
				/// </summary>
				static int[] objids = { (int)ObjectIDs.ComponentSampleTotal,
										(int)ObjectIDs.ComponentSampleCount,
										(int)ObjectIDs.ComponentValueAttribute,
									  };

				static private float _getValue(ComponentApp cmp)
				{
					double denom = (cmp.sampleCount.Value > 0) ? cmp.sampleCount.Value : 1;
					double val = cmp.sampleTotal.Value / denom;
					return Convert.ToSingle(val);
				}

				/// <summary>
				/// Columns are total, count and the attribute text, in objids order.
				/// </summary>
				static private string[] _getRawData(ComponentApp cmp)
				{
					string[] data = new string[objids.Length];

					data[0] = cmp.sampleTotal.Text;
					data[1] = cmp.sampleCount.Text;
					// The third column is the attribute's stored value rather than a computed
					// value, in line with the ComponentValueAttribute header.
					data[2] = cmp.va.Text;

					return data;
				}

			} // class ComponentApp

			//
			// ComponentTCD
			//
			private class ComponentTCD : DeviceObject, Interfaces.IAnalysisResultItemTCD
			{
				// Peak State constants
				const byte PKS_STARTED = 0x01;
				const byte PKS_ENDED = 0x02;
				const byte PKS_CAP_POS = 0x03;
				const byte PKS_CAP_NEG = 0x04;
				const byte PKS_PROCESSED = 0x05;

				const byte PKS_INVALID = 0x80;

				/// <summary>
				/// float.MinValue is the sentinel meaning no simulated value; ComponentValue
				/// returns simValue whenever it holds anything else.
				/// </summary>
				private float simValue = float.MinValue;
				private DTByte sensorClassAndID;
				private DTByte pivotTableID;
				private DTByte calTableID;
				private DTByte state;
				private DTSingle gain;
				private DTSingle offset;
				private DTAnalysisTicks startTm;
				private DTInt32 startVl;
				private DTAnalysisTicks maxTm;
				private DTInt32 rawHeight;
				private DTAnalysisTicks stopTm;
				private DTInt32 stopVl;
				private DTInt64 rawArea;
				private DTEnum<edbBaselineMethod> blMethod;
				private DTEnum<edbAnalyticalMethod> anaMethod;

				/// <summary>
				/// Only a peak in the processed state is valid; started, ended, captured or any
				/// other state code returns false.
				/// </summary>
				public bool IsValid
				{
					get { return this.state.Value == PKS_PROCESSED; }
				}
 
				public edbSensorClass SensorClass
				{
					get { return edbSensorClass.TCD; }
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
 
				public float ComponentValue
				{
					get {
						// A value written through the setter overrides the computed one; writing
						// float.MinValue back restores the computed value.
						return (simValue != float.MinValue) ? simValue : ComponentTCD._getValue(this);
					}
					set
					{ 
						this.simValue = value;				
					}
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
 
				public float RawValue
				{
					get { return _getRawValue(this); }
					set { }
				}
 
				public void PublishEvents(List<Interfaces.ITimedEvent> list, bool filtered)
				{
					// The state byte must be below MAX_TIMED_EVENTS for any events to be emitted;
					// the State setter writes MAX_TIMED_EVENTS for unknown states, which
					// suppresses events for that peak.
					if (this.state.Value < MAX_TIMED_EVENTS)
					{
						bool bEmit = false;
	
						// if the state is valid or we're unfiltered, report events
						if (filtered)
							bEmit = this.state.Value == PKS_PROCESSED;
						else bEmit = true;

						// When emitted, the start, max and stop ticks are always added together
						// and in that order.
						if (bEmit)
						{
							list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakStartTime, this.startTm, "Start"));
							list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakMaxTime, this.maxTm, "Max."));
							list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakStopTime, this.stopTm, "Stop"));
						}
					}
				}
 
				public void Initialize(Interfaces.IMoleComponentCalItem iCalItem)
				{
					_init(this, _createSensorClassAndID(edbSensorClass.TCD, iCalItem.SensorIndex), iCalItem );
				}
 
				public string[] GetRawDataHeaders()
				{
					return Formatting.GetObjectIDNames(objids, SensorClass);
				}
 
				public string[] PublishRawData()
				{
					return _getRawData(this);
				}
 
				/// <summary>
				/// Equal indices ask about one tick and add at most one matching event; different
				/// indices ask about a window, which can add several events or a peak summary.
				/// </summary>
				public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					if (minTimeIndex == maxTimeIndex)
						_locateEventOnIndex(this, list, minTimeIndex);
					else _appendEvents(this, list, minTimeIndex, maxTimeIndex);
				}


				/// <summary>
				/// Maps the stored peak state byte to the public enum; both capture codes map to
				/// Captured, and every unlisted code maps to Invalid.
				/// </summary>
				public edbItemsStateTCD State
				{
					get
					{
						switch (state.Value)
						{
							case PKS_STARTED:
								return edbItemsStateTCD.Started;
							case PKS_ENDED:
								return edbItemsStateTCD.Ended;
							case PKS_CAP_POS:
							case PKS_CAP_NEG:
								return edbItemsStateTCD.Captured;
							case PKS_PROCESSED:
								return edbItemsStateTCD.Processed; 
							default:
								return edbItemsStateTCD.Invalid;
						}
					}
					set
					{
						 switch(value)
						 {
							 case edbItemsStateTCD.Started:
								 state.Value = PKS_STARTED;
								 break;
							 case edbItemsStateTCD.Ended:
								 state.Value = PKS_ENDED;
								 break;
							 case edbItemsStateTCD.Captured:
								 // Captured is always stored as the positive capture code, so a
								 // peak read as the negative code and written back becomes
								 // positive.
								 state.Value = PKS_CAP_POS;
								 break;
							 case edbItemsStateTCD.Processed:
								 state.Value = PKS_PROCESSED;
								 break;
							default:
								// Any other enum value stores MAX_TIMED_EVENTS, which the getter
								// reports as Invalid and PublishEvents treats as out of range.
								state.Value = MAX_TIMED_EVENTS;
								break;
						 }
					}
				}

				public ushort StartTm
				{
					get { return startTm.Value; }
					set { startTm.Value = value; }
				}

				public int StartVl
				{
					get { return startVl.Value; }
					set { startVl.Value = value; }
				}

				public ushort MaxTm
				{
					get { return maxTm.Value; }
					set { maxTm.Value = value; }
				}

				public int RawHeight
				{
					get { return rawHeight.Value; }
					set { rawHeight.Value = value; }
				}

				public ushort StopTm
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
					get { return rawArea.Value; }
					set { rawArea.Value = value; }
				}

				public float GetComponentValue( Mibedor.ICE.Types.Interfaces.IMoleComponentCalItem calItem )
				{
					// Only TCD cal items carry the baseline and analysis methods this needs; any
					// other cal item throws NotImplementedException.
					if( calItem is Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD )
					{
						Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD tcd = calItem as Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD;
						var val = _getRawValue( this, tcd.BaselineRemovalMethod, tcd.AnalysisMethod );
						// Divides by Factor, unlike Component, which multiplies; a zero Factor
						// skips the division so the raw value passes through, and B is added in
						// both cases.
						if( calItem.Factor != 0 ) val /= calItem.Factor;
						return val + calItem.B;
					}
					else throw new NotImplementedException();
				}

				/// <summary>
				/// Gain and offset are copied for every cal item, and the methods only for TCD cal
				/// items.
				/// </summary>
				public void RemapCalInfo( Mibedor.ICE.Types.Interfaces.IMoleComponentCalItem calItem )
				{
					calItem.Factor = gain.Value;
					calItem.B = offset.Value;
					if( calItem is Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD )
					{
						Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD tcd = calItem as Mibedor.ICE.Types.Interfaces.IMoleComponentCalItemTCD;
						tcd.AnalysisMethod = anaMethod.Value;
						tcd.BaselineRemovalMethod = blMethod.Value;
					}
				}

				public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{}

				public ComponentTCD( IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi )
					: base(pISec, objId, ofs, idx, fi) {}

				public ComponentTCD( IDeviceObject pIObj, byte pSensorClassAndID, System.IO.Stream stream )
					: base(pIObj, -1, 0, -1, null)
				{
					this.sensorClassAndID.Value = pSensorClassAndID;
					for (int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}

				public ComponentTCD( IDeviceObject pIObj, int objId, uint ofs, int idx, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
					: base ( pIObj, objId, ofs, idx, null )
				{
					_init(this, pSensorClassAndID, iCalItem);
				}

				/// <summary>
				/// With no cal item the peak gets 255 for both table IDs and defaults to drop
				/// baseline with area analysis; a non-TCD cal item leaves both methods unchanged.
				/// </summary>
				private static void _init(ComponentTCD cmp, byte pSensorClassAndID, Interfaces.IMoleComponentCalItem iCalItem)
				{
					cmp.sensorClassAndID.Value = pSensorClassAndID;
					if (iCalItem != null)
					{
						cmp.pivotTableID.Value = iCalItem.PivotID;
						cmp.calTableID.Value = (byte)iCalItem.Ordinal;
						if (iCalItem is Interfaces.IMoleComponentCalItemTCD)
						{
							cmp.blMethod.Value = ((Interfaces.IMoleComponentCalItemTCD)iCalItem).BaselineRemovalMethod;
							cmp.anaMethod.Value = ((Interfaces.IMoleComponentCalItemTCD)iCalItem).AnalysisMethod;
						}
					}
					else
					{
						cmp.pivotTableID.Value = (byte)255;
						cmp.calTableID.Value = (byte)255;
						cmp.blMethod.Value = edbBaselineMethod.Drop;
						cmp.anaMethod.Value = edbAnalyticalMethod.Area;
					}
				}


				/// <summary>
				/// Checks start, then max, then stop, and adds only the first match, so coinciding
				/// ticks yield a single event labelled by that priority.
				/// </summary>
				private static void _locateEventOnIndex(ComponentTCD pk, List<String> list, int timeIndex)
				{
					// match the time index with the peak event(s)
					if (pk.startTm.Value == timeIndex)
						list.Add(_formatPeakEvent(pk, "Start", pk.startTm));
					else if (pk.maxTm.Value == timeIndex)
						list.Add(_formatPeakEvent(pk, "Max.", pk.maxTm));
					else if (pk.stopTm.Value == timeIndex)
						list.Add(_formatPeakEvent(pk, "Stop", pk.stopTm));
				}
				
				/// <summary>
				/// Start, max and stop are tested on their own, so a window can add up to three
				/// events.
				/// </summary>
				private static void _appendEvents(ComponentTCD pk, List<String> list, int minIndex, int maxIndex)
				{
					if (_isTimeMatch(pk.startTm.Value, minIndex, maxIndex))
						list.Add(_formatPeakEvent(pk, "Start", pk.startTm));

					if (_isTimeMatch(pk.maxTm.Value, minIndex, maxIndex))
						list.Add(_formatPeakEvent(pk, "Max.", pk.maxTm));

					// The else attaches to the stop test alone, so the summary lines appear only
					// when the stop tick does not match and the window lies within start through
					// stop.
					if (_isTimeMatch(pk.stopTm.Value, minIndex, maxIndex))
						list.Add(_formatPeakEvent(pk, "Stop", pk.stopTm));
					
					// make sure the peak is in range
					else if (minIndex >= pk.startTm.Value && maxIndex <= pk.stopTm.Value)
					{
						// identify the peak
						if (pk.state.Value == PKS_PROCESSED)
						{
							// Processed peaks are named from the App's pivot name; other peaks
							// fall back to their ordinal shown from 1.
							string peakText = pk.App.GetPivotName(pk.PivotID);
							list.Add(String.Format("Peak {0} [RT @ {1}]", peakText, pk.maxTm.ToString()));
						}
						else
							list.Add(String.Format("Peak #{0} [RT @ {1}]", pk.Ordinal + 1, pk.maxTm.ToString()));
				
						// raw area
						list.Add(String.Format("Raw Area: {0}", pk.rawArea));

						// calculated value
						list.Add(String.Format("Concentration: {0:F3}", pk.ComponentValue));
					}
				}

				/// <summary>
				/// The number shown is PivotID plus 1, not the ordinal used in the unprocessed
				/// summary line.
				/// </summary>
				private static string _formatPeakEvent(ComponentTCD pk, string str, DTAnalysisTicks timeIndex)
				{
					return String.Format("Peak #{0} - {1} @ {2}", pk.PivotID + 1, str, timeIndex.ToString());
				}



				/// <summary>
				/// The value is the raw height or area divided by gain, skipped when gain is zero,
				/// plus offset; for example area 1000, gain 4 and offset 0.5 give 250.5.
				/// </summary>
				static private float _getValue(ComponentTCD cmp)
				{
					var val = _getRawValue(cmp, cmp.blMethod.Value, cmp.anaMethod.Value);
					if( cmp.gain.Value != 0 ) val /= cmp.gain.Value;
					return val + cmp.offset.Value;
				}

				static private float _getRawValue(ComponentTCD cmp)
				{
					return _getRawValue(cmp, cmp.blMethod.Value, cmp.anaMethod.Value);
				}

				/// <summary>
				/// The method arguments decide the result, so callers can evaluate the peak under a
				/// cal item's methods instead of the stored ones.
				/// </summary>
				static private float _getRawValue(ComponentTCD cmp, edbBaselineMethod blMethod, edbAnalyticalMethod anaMethod)
				{
					int height = cmp.rawHeight.Value;
					long area = cmp.rawArea.Value;
					// Slope baseline replaces both height and area with corrected values before
					// one is chosen; any other baseline method keeps the raw values.
					if (blMethod == edbBaselineMethod.Slope)
					{
						// set the height and area to slope corrected values
						height = _heightCorrectionToSlope(cmp);
						area = _areaCorrectionToSlope(cmp);
					}

					// Height and FixedHeight select the height, and every other analysis method
					// selects the area.
					var val = ((anaMethod == edbAnalyticalMethod.Height || anaMethod == edbAnalyticalMethod.FixedHeight) ? height : area);
					return (float)val;
				}

				/// <summary>
				/// Removes a rectangle half as tall as the difference between start and stop
				/// values; for example ticks 10 to 19 give width 10, values 100 and 140 give 20,
				/// and area 1000 becomes 800.
				/// </summary>
				static private long _areaCorrectionToSlope(ComponentTCD cmp)
				{
					// calculate the area based on the curvature
					long area = cmp.rawArea.Value;
					// The +1 counts both end ticks, so a peak whose start and stop are the same
					// tick still has width 1.
					long width = cmp.stopTm.Value - cmp.startTm.Value + 1;
					int min = (cmp.startVl.Value < cmp.stopVl.Value) ? cmp.startVl.Value : cmp.stopVl.Value;
					int max = (cmp.startVl.Value > cmp.stopVl.Value) ? cmp.startVl.Value : cmp.stopVl.Value;
					// Integer division truncates, so a value difference of 41 also gives 20.
					long hs = (max - min) / 2;

					// calculate the baseline offset
					long offset = hs * width;

					// remove the baseline offset from the area
					area -= offset;
					// A correction larger than the area clamps the area to zero rather than
					// letting it go negative.
					if (area < 0) area = 0;

					return area;
				}

				/// <summary>
				/// Subtracts the baseline line's value at the max tick and adds back the lower end
				/// value; for example ticks 10 to 20 with values 100 to 150 give slope 5, and with
				/// max at 14 the offset is 120, so height 80 becomes 60.
				/// </summary>
				static private int _heightCorrectionToSlope(ComponentTCD cmp)
				{
					int height = cmp.rawHeight.Value;
					// Width zero or negative, meaning stop not after start, returns 0 and avoids
					// dividing by zero in the slope.
					int width = cmp.stopTm.Value - cmp.startTm.Value;
					if (width > 0)
					{
						// calculate the slope
						int slope = (cmp.stopVl.Value - cmp.startVl.Value) /
									(cmp.stopTm.Value - cmp.startTm.Value);

						// calculate the baseline offset
						int offset = slope * (cmp.maxTm.Value - cmp.startTm.Value) + cmp.startVl.Value;

						// calculate the min of the slope
						int min = (cmp.startVl.Value < cmp.stopVl.Value) ? cmp.startVl.Value : cmp.stopVl.Value;

						// trim the height
						height += min;
						height -= offset;

						return height;
					}
					else return 0;
				}

				/// <summary>
				/// Seven columns, in the same order as the indices filled in _getRawData.
				/// </summary>
				static int[] objids = { (int)ObjectIDs.PeakStartTime,
										(int)ObjectIDs.PeakStartValue,
										(int)ObjectIDs.PeakMaxTime,
										(int)ObjectIDs.PeakRawHeight,
										(int)ObjectIDs.PeakStopTime,
										(int)ObjectIDs.PeakStopValue,
										(int)ObjectIDs.PeakRawArea,
									  };

				/// <summary>
				/// Publishes the stored text of each raw field, so no baseline correction or gain
				/// is applied to these columns.
				/// </summary>
				static private string[] _getRawData(ComponentTCD cmp)
				{
					string[] data = new string[objids.Length];
					
					data[0] = cmp.startTm.Text;
					data[1] = cmp.startVl.Text;
					data[2] = cmp.maxTm.Text;
					data[3] = cmp.rawHeight.Text;
					data[4] = cmp.stopTm.Text;
					data[5] = cmp.stopVl.Text;
					data[6] = cmp.rawArea.Text;


					return data;
				}

			} // class ComponentTCD

			//
			// ComponentPD
			//
			private partial class ComponentPD : DeviceObject, Interfaces.IAnalysisResultItemPDHybrid
			{
				private DTByte sensorClassAndID;
				private DTByte pivotTableID;
				private DTByte calTableID;
				private DTByte state;
				private DTSingle gain;
				private DTSingle offset;
				private DTSingle mvMotorStart;
				private DTAnalysisTicks zeroTm;
				private DTSingle zeroVl;
				private DTAnalysisTicks startTm;
				private DTSingle startVl;
				private DTAnalysisTicks endTm;
				private DTSingle endVl;
				[FieldSize(1, 6)]
				private DTBytes padding;

				#region IAnalysisResultItem Members

				/// <summary>
				/// PD items always report valid, whatever their state byte holds.
				/// </summary>
				public bool IsValid
				{
					get { return true; }
				}
 
				public edbSensorClass SensorClass
				{
					get { return edbSensorClass.H2S; }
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
 
				public float ComponentValue
				{
					get { return _getValue(this); }
					set { }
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
 
				public void PublishEvents(List<Interfaces.ITimedEvent> list, bool filtered)
				{
					// Always adds all three events regardless of filtered, and reuses the start,
					// max and stop codes for the zero, start and end ticks.
					list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakStartTime, this.zeroTm, "Zero"));
					list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakMaxTime, this.startTm, "Start"));
					list.Add(new ComponentEvent(this, this.SensorID, (byte)edbObjectIDs.PeakStopTime, this.endTm, "Stop"));
				}
 
				public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					_appendInfo(this, list, minTimeIndex, maxTimeIndex);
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
 
				public float RawValue
				{
					get { return _getRawValue(this); }
					set { }
				}
 
				/// <summary>
				/// The packed byte is always rebuilt with the H2S class and the cal item's sensor
				/// index.
				/// </summary>
				public void Initialize(Interfaces.IMoleComponentCalItem iCalItem)
				{
					_init(this, _createSensorClassAndID(edbSensorClass.H2S, iCalItem.SensorIndex), iCalItem);
				}
			}
		} // class AnalysisResults
	}
}
