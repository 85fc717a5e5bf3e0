/*
 * Models a HybridX analysis result record and the per-component result items inside it, reading
 * them from a stream and turning them into events, info text and calculated values. Record.Read
 * reads the fixed fields and the timed-event table, then walks the component slots; a leading
 * class byte in each slot picks the item type that parses the rest of it. Record.PublishEvents and
 * Record.GetInfo pass one shared list to each stored item, and GenerateReport builds a report from
 * the items' calibration info and the stored timed events. ComponentTCD turns peak height or area
 * into a value, with optional slope baseline correction. ComponentPD turns the fall between its
 * start and end readings into a value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{

	internal partial class HybridX
	{
		partial class AnalysisResults: DeviceSection, IAnalysisResults
		{
			partial class ComponentTCD: DeviceObject, IHybridXAnalysisResultItemTCD
			{
				/// <summary>
				/// Seven object IDs, one per raw-data column. _getRawData sizes its result from
				/// this array and fills seven entries, so the count and order must stay in step
				/// with it.
				/// </summary>
				static int[]						objids = new int[]
				{
					171,
					172,
					125,
					175,
					173,
					174,
					176,
				};

				/// <summary>
				/// Equal indexes mean a single point: only one event at exactly that index is
				/// reported, checking start, then peak, then stop. Otherwise every event inside the
				/// range is appended.
				/// </summary>
				public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					if (minTimeIndex == maxTimeIndex) _locateEventOnIndex(this, list, minTimeIndex);
					else _appendEvents(this, list, minTimeIndex, maxTimeIndex);
				}

				/// <summary>
				/// Stored codes 3 and 4 both read as Captured. Any code not listed, including the
				/// 128 the setter writes for unknown states, reads as Invalid.
				/// </summary>
				public edbItemsStateTCD		State						{ get { switch (state.Value)
																			{
																				case 1: return edbItemsStateTCD.Started;
																				case 2: return edbItemsStateTCD.Ended;
																				case 3: return edbItemsStateTCD.Captured;
																				case 4: return edbItemsStateTCD.Captured;
																				case 5: return edbItemsStateTCD.Processed;
																				case 6: return edbItemsStateTCD.Summed;
																				case 7: return edbItemsStateTCD.Summation;
																				default: return edbItemsStateTCD.Invalid;
																			} }
																		  // Captured is always written back as 3. An item read
																		  // in with code 4 therefore stores 3 once its State
																		  // is set to Captured.
																		  set
																			{ switch (value)
																			{
																				case edbItemsStateTCD.Started: state.Value = 1; break;
																				case edbItemsStateTCD.Ended: state.Value = 2; break;
																				case edbItemsStateTCD.Captured: state.Value = 3; break;
																				case edbItemsStateTCD.Processed: state.Value = 5; break;
																				case edbItemsStateTCD.Summed: state.Value = 6; break;
																				case edbItemsStateTCD.Summation: state.Value = 7; break;
																				default: state.Value = 128; break;
																			} } }
																			
				public uint					StartTm						{ get { return startTm.Value; }
																		  set { startTm.Value = value; } }

				public int					StartVl						{ get { return startVl.Value; }
																		  set { startVl.Value = value; } }

				public uint					MaxTm						{ get { return maxTm.Value; }
																		  set { maxTm.Value = value; } }

				/// <summary>
				/// A Summation item (code 7) shows a fixed marker instead of a number. Otherwise
				/// the Slope method shows the baseline-corrected height, and any other method shows
				/// the stored height text. blMethod starts as Slope until _init or
				/// GetComponentValue changes it.
				/// </summary>
				public string				RawHeight					{ get { return (state.Value == 7) ? "- S -"
																				 : (blMethod == edbBaselineMethod.Slope) ? _heightCorrectionToSlope(this).ToString()
																				 : rawHeight.Text;
																		  }
																		  set { rawHeight.Translate(value); } }

				public uint					StopTm						{ get { return stopTm.Value; }
																		  set { stopTm.Value = value; } }

				public int					StopVl						{ get { return stopVl.Value; }
																		  set { stopVl.Value = value; } }

				/// <summary>
				/// Only a non-summation item under the Slope method gets a corrected area. A
				/// summation item and every other method return the stored area unchanged.
				/// </summary>
				public ulong				RawArea						{ get { return (state.Value == 7) ? area.Value
																				 : (blMethod == edbBaselineMethod.Slope) ? _areaCorrectionToSlope(this)
																				 : area.Value;
																		  }
																		  set { area.Value = value; } }

				/// <summary>
				/// Exposes the uncorrected integer height, with no slope correction, unlike
				/// RawHeight.
				/// </summary>
				public int					BitHeight					{ get { return rawHeight.Value; }
																		  set { rawHeight.Value = value; } }

				/// <summary>
				/// The public parameters come in the order method, removal. They are passed on in
				/// the order removal, method, which matches the helper's signature.
				/// </summary>
				public ulong				GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal)
				{
					return _getRawValue(this, removal, method);
				}

				/// <summary>
				/// _getValue uses these as raw / gain + offset, and skips the division when gain is
				/// 0. _init copies them from the calibration item's Factor and B.
				/// </summary>
				float gain = 1.0f;
				float offset = 0.0f;

				/// <summary>
				/// These defaults hold until _init sets both. GetComponentValue also overwrites
				/// blMethod, which changes what RawHeight and RawArea return afterwards.
				/// </summary>
				edbBaselineMethod blMethod = edbBaselineMethod.Slope;
				edbAnalyticalMethod anaMethod = edbAnalyticalMethod.Area;

				float simValue = Single.MinValue;


				/// <summary>
				/// A null calItem falls back to the item's own calInfo. A calibration item that is
				/// not a TCD item throws NotImplementedException. The calibration's baseline method
				/// is also stored in blMethod as a side effect.
				/// </summary>
				public float GetComponentValue(IMoleComponentCalItem calItem)
				{
					if (calItem == null) calItem = calInfo;
					if (calItem is IMoleComponentCalItemTCD)
					{
						IMoleComponentCalItemTCD tcdCalItem = calItem as IMoleComponentCalItemTCD;

						blMethod = tcdCalItem.BaselineRemovalMethod.Value;

						// A summation item uses its stored area directly and ignores both the
						// baseline method and the analysis method.
						double rawValue = (state.Value == 7) ? area.Value
										: _getRawValue(this, tcdCalItem.BaselineRemovalMethod.Value, tcdCalItem.AnalysisMethod.Value);

						// The cutoff is checked against the uncorrected height. For example, with
						// cutoff 500 and a raw height of 420, the value becomes 0 before the final
						// calculation.
						if (tcdCalItem.Cutoff > 0)
							if (rawHeight.Value < tcdCalItem.Cutoff)
								rawValue = 0;

						return Miscellaneous.CalculateComponentDiv(rawValue, calItem);
					}
					else
						throw new NotImplementedException();
				}

				public IMoleComponentCalItem		CalInfo					{ get { return calInfo; } }

				public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }

				public ComponentTCD(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pISec, objId, ofs, idx, fi) { }

				/// <summary>
				/// Builds an item from a stream positioned just after the slot's class byte, which
				/// Record.Read has already consumed. That byte is set here from the argument, and
				/// reading starts at child 1.
				/// </summary>
				public ComponentTCD(IDeviceObject pIObj, edbSensorClass sensorClass, Stream stream)
					: base(pIObj)
				{
					this.sensorClass.Value = sensorClass;

					for (int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}

				/// <summary>
				/// Builds a fresh item for CreateCompatible. It has no object ID (-1) and no
				/// FieldInfo, and its settings come from the calibration item.
				/// </summary>
				public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem)
					: base(pIObj, objId, ofs, idx, null)
				{
					_init(this, sensorClass, iCalItem);
				}

				/// <summary>
				/// With a calibration item, copies gain, offset, pivot and table ordinal; only a
				/// TCD calibration item also sets both methods. Without one, pivot and table ID
				/// become 255 and the methods become Drop and Area.
				/// </summary>
				private static void _init(ComponentTCD cmp, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem)
				{
					cmp.sensorClass.Value = sensorClass;

					if (iCalItem != null)
					{
						cmp.gain = (float)iCalItem.Factor;
						cmp.offset = (float)iCalItem.B;
						cmp.calInfo.PivotID = iCalItem.PivotID;
						// The ordinal is cast to byte, so values above 255 wrap around.
						cmp.calTableID.Value = (byte)iCalItem.Ordinal;

						if (iCalItem is IMoleComponentCalItemTCD)
						{
							cmp.blMethod = (iCalItem as IMoleComponentCalItemTCD).BaselineRemovalMethod.Value;
							cmp.anaMethod = (iCalItem as IMoleComponentCalItemTCD).AnalysisMethod.Value;
						}
					}
					else
					{
						cmp.calInfo.PivotID = 255;
						cmp.calTableID.Value = 255;
						cmp.blMethod = edbBaselineMethod.Drop;
						cmp.anaMethod = edbAnalyticalMethod.Area;
					}
				}


				/// <summary>
				/// The checks are exclusive and run in order. If the start and peak-max times are
				/// the same, only the start line is added.
				/// </summary>
				private static void _locateEventOnIndex(ComponentTCD pk, List<string> list, int timeIndex)
				{
					if (pk.startTm.Value == timeIndex)
						list.Add(_formatPeakEvent(pk, "Start", pk.startTm));
					else if (pk.maxTm.Value == timeIndex)
						_appendPeakInfo(pk, list);
					else if (pk.stopTm.Value == timeIndex)
						list.Add(_formatPeakEvent(pk, "Stop", pk.stopTm));
				}

				private static void _appendEvents(ComponentTCD pk, List<string> list, int minIndex, int maxIndex)
				{
					if (_isTimeMatch(pk.startTm.Value, minIndex, maxIndex))
						list.Add(_formatPeakEvent(pk, "Start", pk.startTm));

					if (_isTimeMatch(pk.maxTm.Value, minIndex, maxIndex))
						_appendPeakInfo(pk, list);

					// When the stop lies outside the range but the whole range sits within
					// start..stop, peak info is added anyway. This lets a narrow window inside a
					// wide peak still report it.
					if (_isTimeMatch(pk.stopTm.Value, minIndex, maxIndex))
						list.Add(_formatPeakEvent(pk, "Stop", pk.stopTm));
					else if (minIndex >= (int)pk.startTm.Value && maxIndex <= (int)pk.stopTm.Value)
						_appendPeakInfo(pk, list);
				}

				/// <summary>
				/// A Processed item (code 5) is labelled with its pivot name and adds its
				/// concentration. Any other state is labelled by a 1-based ordinal and gives only
				/// the raw area.
				/// </summary>
				private static void _appendPeakInfo(ComponentTCD pk, List<String> list)
				{
					if (pk.state.Value == 5)
					{
						string name = pk.App.GetPivotName(pk.PivotID);
						list.Add(String.Format("Peak {0} [RT @ {1}]", name, pk.maxTm.ToString()));
						list.Add(String.Format("Raw Area: {0}", pk.area.Value));
						list.Add(String.Format("Concentration: {0:F3}", pk.ComponentValue));
					}
					else
					{
						list.Add(String.Format("Peak #{0} [RT @ {1}]", pk.Ordinal + 1, pk.maxTm.ToString()));
						list.Add(String.Format("Raw Area: {0}", pk.area.Value));
					}
				}

				private static string _formatPeakEvent(ComponentTCD pk, string str, DTAnalysisTicks1000 timeIndex)
				{
					// Start and stop lines number the peak by PivotID + 1. The unprocessed peak
					// line in _appendPeakInfo uses Ordinal + 1 instead.
					return String.Format("Peak #{0} - {1} @ {2}",
						pk.PivotID + 1, str, timeIndex.ToString());
				}

				/// <summary>
				/// Uses the item's stored methods. For example, raw 2000 with gain 4 and offset 1.5
				/// gives 2000 / 4 + 1.5 = 501.5.
				/// </summary>
				private static float _getValue(ComponentTCD cmp)
				{
					float value = _getRawValue(cmp, cmp.blMethod, cmp.anaMethod);

					if (cmp.gain != 0.0f)
						value /= cmp.gain;
					value += cmp.offset;

					return value;
				}

				private static ulong _getRawValue(ComponentTCD cmp)
				{
					return _getRawValue(cmp, cmp.blMethod, cmp.anaMethod);
				}

				/// <summary>
				/// A summation item returns its stored area whatever methods are given. Slope
				/// replaces both height and area with corrected values. Any analysis method not
				/// listed falls back to area. A negative raw height makes Convert.ToUInt64 throw
				/// OverflowException.
				/// </summary>
				private static ulong _getRawValue(ComponentTCD cmp, edbBaselineMethod blMethod, edbAnalyticalMethod anaMethod)
				{
					if (cmp.State == edbItemsStateTCD.Summation)
						return cmp.area.Value;

					UInt64 height = Convert.ToUInt64(cmp.rawHeight.Value);
					UInt64 area = cmp.area.Value;

					if (blMethod == edbBaselineMethod.Slope)
					{
						height = _heightCorrectionToSlope(cmp);
						area = _areaCorrectionToSlope(cmp);
					}

					switch (anaMethod)
					{
						case edbAnalyticalMethod.Height:
						case edbAnalyticalMethod.FixedHeight:
							return height;

						case edbAnalyticalMethod.Area:
							return area;

						default:
							return area;
					}
				}

				/// <summary>
				/// Subtracts the triangle between the lower and higher edge values across the
				/// inclusive tick count. For example, ticks 100..109 give a count of 10; edge
				/// values 50 and 30 give a change of 20; so 20*10/2 = 100 is taken off an area of
				/// 1000, leaving 900. A negative result is clamped to 0.
				/// </summary>
				private static UInt64 _areaCorrectionToSlope(ComponentTCD cmp)
				{
					Int64 area = Convert.ToInt64(cmp.area.Value);
					Int64 tmCount = cmp.stopTm.Value - cmp.startTm.Value + 1;
					Int64 minVl = (cmp.startVl.Value < cmp.stopVl.Value)
						? cmp.startVl.Value : cmp.stopVl.Value;
					Int64 maxVl = (cmp.startVl.Value > cmp.stopVl.Value)
						? cmp.startVl.Value : cmp.stopVl.Value;
					Int64 chg = maxVl - minVl;
					Int64 add = chg * tmCount / 2;

					area -= add;

					if (area < 0)
						area = 0;

					return Convert.ToUInt64(area);
				}

				/// <summary>
				/// d is the per-tick slope truncated to an integer, and val is the end of the line
				/// projected from startVl. The height is raised by the lower edge and lowered by
				/// val. For example, 10 ticks, startVl 30, stopVl 50: d=2, val=50, so a height of
				/// 200 becomes 180. With startVl 50 and stopVl 30, val=30 and min=30, so the height
				/// is unchanged. A zero or negative tick span returns 0.
				/// </summary>
				private static UInt64 _heightCorrectionToSlope(ComponentTCD cmp)
				{
					int tmCount = Convert.ToInt32(cmp.stopTm.Value - cmp.startTm.Value);
					int height = cmp.rawHeight.Value;

					if (tmCount > 0)
					{
						// linear
						int d = (cmp.stopVl.Value - cmp.startVl.Value) / tmCount;
						int val = d * tmCount + cmp.startVl.Value;
						int minVl = (cmp.startVl.Value < cmp.stopVl.Value)
							? cmp.startVl.Value : cmp.stopVl.Value;

						height += minVl;
						height -= val;

						if (height < 0)
							return 0;

						return Convert.ToUInt64(height);
					}

					return 0;
				}

				/// <summary>
				/// Columns follow the order of objids. The area is formatted from its numeric
				/// value, while the other columns use the fields' Text.
				/// </summary>
				private static string[] _getRawData(ComponentTCD cmp)
				{
					string[] items = new string[ComponentTCD.objids.Length];

					items[0] = cmp.startTm.Text;
					items[1] = cmp.startVl.Text;
					items[2] = cmp.maxTm.Text;
					items[3] = cmp.rawHeight.Text;
					items[4] = cmp.stopTm.Text;
					items[5] = cmp.stopVl.Text;
					items[6] = cmp.area.Value.ToString();

					return items;
				}

				/// <summary>
				/// Assembles a little-endian 64-bit value from the first eight bytes: bytes 0-3
				/// form the low word and bytes 4-7 the high word. For example, 01 00 00 00 02 00 00
				/// 00 gives 0x0000000200000001.
				/// </summary>
				private static UInt64 readRawData(DTBytes buffer)
				{
					UInt64 x = 0;

					UInt32 l = (UInt32)buffer[0];
					l += (UInt32)buffer[1] << 8;
					l += (UInt32)buffer[2] << 16;
					l += (UInt32)buffer[3] << 24;

					UInt32 h = (UInt32)buffer[4];
					h += (UInt32)buffer[5] << 8;
					h += (UInt32)buffer[6] << 16;
					h += (UInt32)buffer[7] << 24;

					x = h;
					x <<= 32;
					x |= l;

					return x;
				}

				public override string ToString()
				{
					return String.Format("Sensor:{0} - Id:{1} @ {2}",
						this.SensorID, calInfo.PivotID, maxTm.Text);
				}
			}

			/// <summary>
			/// Result item for an H2S slot. It holds tick and value pairs for the zero, start and
			/// end points, and derives its value from the fall between start and end.
			/// </summary>
			class ComponentPD: DeviceObject, IHybridXAnalysisResultItemPD
			{
				/// <summary>
				/// The constructors set this, but SensorClass always reports H2S.
				/// </summary>
				DTEnum<edbSensorClass>				sensorClass;

				DTByte								mibedorComponentCode;
				DTByte								calTableID;
				DTByte								state;
				DTSingle							mvMotorStart;
				DTAnalysisTicks1000					zeroTm;
				DTSingle							zeroVl;
				DTAnalysisTicks1000					startTm;
				DTSingle							startVl;
				DTAnalysisTicks1000					endTm;
				DTSingle							endVl;
				DTSingle							dvdt;
				HybridX.MoleComponentCalibrations
					.TablePD.ComponentPD			calInfo;

				/// <summary>
				/// Pairs of ticks and value for the zero, start and end points. The IDs match the
				/// ObjectID attributes on the Ticks/SensorValue properties below and the column
				/// order of _getRawData.
				/// </summary>
				static int[]						objids = new int[]
				{
					357,
					356,
					359,
					358,
					361,
					360,
				};

				/// <summary>
				/// Requires strictly increasing ticks: zero &lt; start &lt; end. Equal ticks count
				/// as invalid.
				/// </summary>
				public bool IsValid
				{
					get
					{
						if (startTm.Value > zeroTm.Value)
							if (endTm.Value > startTm.Value)
								return true;

						return false;
					}
				}

				public edbSensorClass		SensorClass					{ get { return edbSensorClass.H2S; } }

				public int					SensorID					{ get { return calInfo.SensorIndex; } }

				public int					PivotID						{ get { return calInfo.PivotID; }
																		  set { calInfo.PivotID = (byte)value; } }

				/// <summary>
				/// Always recomputed from the current readings; the setter discards its value.
				/// </summary>
				public float				ComponentValue				{ get { return _getValue(this); }
																		  set { } }

				public int					CalibrationTableID			{ get { return calTableID.Value; }
																		  set { calTableID.Translate(value); } }

				/// <summary>
				/// Returns the same calTableID as CalibrationTableID, and its setter discards its
				/// value.
				/// </summary>
				public int					CalibrationTableItemID		{ get { return calTableID.Value; }
																		  set { } }

				/// <summary>
				/// Adds nothing unless IsValid. The zero, start and end readings are tagged with
				/// the PD_Start, PD_End and PD_Stop codes, in that order.
				/// </summary>
				public void PublishEvents(List<ITimedEvent> list)
				{
					if (IsValid)
					{
						list.Add(new ComponentEvent(this, SensorID,
							(byte)edbMibedorComponentCode.PD_Start,
							zeroTm, "Zero"));
						list.Add(new ComponentEvent(this, SensorID,
							(byte)edbMibedorComponentCode.PD_End,
							startTm, "Start"));
						list.Add(new ComponentEvent(this, SensorID,
							(byte)edbMibedorComponentCode.PD_Stop,
							endTm, "Stop"));
					}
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

				/// <summary>
				/// Clears the state and all six readings. The calibration info, gain and offset are
				/// left unchanged.
				/// </summary>
				public void Initialize()
				{
					state.Value = 0;

					zeroTm.Value = startTm.Value = endTm.Value = 0;
					zeroVl.Value = startVl.Value = endVl.Value = 0;
				}

				public edbSensorSelection	SelectedSensor				{ get { return edbSensorSelection.Primary; }
																		  set { } }

				public edbItemsStatePD		State						{ get { return edbItemsStatePD.Invalid; }
																		  set { } }

				[ObjectID(356)]
				public float				SensorValueAtZero			{ get { return zeroVl.Value; }
																		  set { zeroVl.Value = value; } }

				[ObjectID(357)]
				public uint					TicksAtZero					{ get { return zeroTm.Value; }
																		  set { zeroTm.Value = value; } }

				[ObjectID(358)]
				public float				SensorValueAtStart			{ get { return startVl.Value; }
																		  set { startVl.Value = value; } }

				[ObjectID(359)]
				public uint					TicksAtStart				{ get { return startTm.Value; }
																		  set { startTm.Value = value; } }

				[ObjectID(360)]
				public float				SensorValueAtEnd			{ get { return endVl.Value; }
																		  set { endVl.Value = value; } }

				[ObjectID(361)]
				public uint					TicksAtEnd					{ get { return endTm.Value; }
																		  set { endTm.Value = value; } }

				/// <summary>
				/// _getValue applies raw * gain - offset. With these starting values the raw value
				/// passes through unchanged.
				/// </summary>
				float gain = 1.0f;
				float offset = 0.0f;

				/// <summary>
				/// Unlike ComponentTCD, a null calItem is passed on as is rather than replaced by
				/// calInfo, and gain and offset are not applied here.
				/// </summary>
				public float GetComponentValue(IMoleComponentCalItem calItem)
				{
					return Miscellaneous.CalculateComponentMult(_getRawValue(this), calItem);
				}

				public IMoleComponentCalItem		CalInfo					{ get { return calInfo; } }

				public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }

				public ComponentPD(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pISec, objId, ofs, idx, fi) { }

				/// <summary>
				/// Same stream layout rule as ComponentTCD: the class byte was consumed by
				/// Record.Read, so reading starts at child 1.
				/// </summary>
				public ComponentPD(IDeviceObject pIObj, edbSensorClass sensorClass, Stream stream)
					: base(pIObj)
				{
					this.sensorClass.Value = sensorClass;

					for (int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}

				public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem)
					: base(pIObj, objId, ofs, idx, null)
				{
					_init(this, sensorClass, iCalItem);
				}

				/// <summary>
				/// Needs a non-null calibration item, because its Ordinal is read directly. The
				/// ordinal is cast to byte, so values above 255 wrap.
				/// </summary>
				private static void _init(ComponentPD cmp, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem)
				{
					cmp.sensorClass.Value = sensorClass;

					cmp.calInfo.Translate(iCalItem);

					cmp.calTableID.Value = (byte)iCalItem.Ordinal;
				}

				/// <summary>
				/// Inclusive at both ends, and covers only start..end; the zero point is outside
				/// it.
				/// </summary>
				public bool Contains(int ticks)
				{
					return ticks >= startTm.Value && ticks <= endTm.Value;
				}

				/// <summary>
				/// Items with pivot 255 add nothing. The title is added once, before the first
				/// reading whose tick falls in the range, and each such reading adds its own line.
				/// If no reading matched but either bound lies within start..end, the title, the
				/// computed value and all three readings are listed.
				/// </summary>
				private static void _appendInfo(ComponentPD item, List<string> list, int minTimeIndex, int maxTimeIndex)
				{
					int pivotID = item.calInfo.PivotID;
					if (pivotID != 255)
					{
						bool isMatched = false;

						if (_isTimeMatch(item.zeroTm.Value, minTimeIndex, maxTimeIndex))
						{
							_addTitle(item.App, pivotID, isMatched, list);

							list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
							isMatched = true;
						}

						if (_isTimeMatch(item.startTm.Value, minTimeIndex, maxTimeIndex))
						{
							_addTitle(item.App, pivotID, isMatched, list);

							list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
							isMatched = true;
						}

						if (_isTimeMatch(item.endTm.Value, minTimeIndex, maxTimeIndex))
						{
							_addTitle(item.App, pivotID, isMatched, list);

							list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
							isMatched = true;
						}
						
						if (!isMatched)
						{
							if (item.Contains(minTimeIndex) || item.Contains(maxTimeIndex))
							{
								_addTitle(item.App, pivotID, isMatched, list);

								list.Add(String.Format("{0} = {1:F3}", Language.Name(363, item.App), item.ComponentValue));
								
								list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
								list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
								list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
							}
						}
					}
				}

				/// <summary>
				/// Adds a title only when nothing has matched yet. It prefers the pivot
				/// description, falls back to the pivot name, and adds nothing if both are empty.
				/// </summary>
				private static void _addTitle(IDeviceApplication iApp, int pivotID, bool hasMatched,List<string> list)
				{
					if (!hasMatched)
					{
						string subTitle = iApp.GetPivotDesc(pivotID);

						if (String.IsNullOrEmpty(subTitle))
							subTitle = iApp.GetPivotName(pivotID);

						if (!String.IsNullOrEmpty(subTitle))
							list.Add(subTitle);
					}
				}

				/// <summary>
				/// The label comes from Language.Name for the given ID, the value has two decimals,
				/// and the tick is formatted by DTAnalysisTicks1000.
				/// </summary>
				private static string _formatEvent(int id1, float value, uint timeIndex, IDeviceApplication iApp)
				{
					string name = Language.Name(id1, iApp);

					return String.Format("{0} = {1:F2} @ {2}",
						name, value, DTAnalysisTicks1000.Format(timeIndex));
				}

				/// <summary>
				/// Scales the fall per tick by 32 and clamps it at zero. For example, ticks 1000 to
				/// 1400 with values 2.5 then 0.5 give 2.0 / 400 * 32 = 0.16. A rising value gives
				/// 0, and an end tick that is not after the start tick gives 0.
				/// </summary>
				private static float _getRawValue(ComponentPD cmp)
				{
					if (cmp.startTm.Value < cmp.endTm.Value)
					{
						float intTm = (float)(cmp.endTm.Value - cmp.startTm.Value);

						float drop = (cmp.startVl.Value - cmp.endVl.Value);

						float height = (drop / intTm) * 32f;

						return Math.Max(0f, height);
					}
					else return 0f;
				}

				private static float _getValue(ComponentPD cmp)
				{
					float value = _getRawValue(cmp);

					return value * cmp.gain - cmp.offset;
				}

				private static string[] _getRawData(ComponentPD cmp)
				{
					string[] items = new string[ComponentPD.objids.Length];

					items[0] = cmp.zeroTm.Text;
					items[1] = cmp.zeroVl.Text;
					items[2] = cmp.startTm.Text;
					items[3] = cmp.startVl.Text;
					items[4] = cmp.endTm.Text;
					items[5] = cmp.endVl.Text;

					return items;
				}
			}

			public partial class Record: DeviceObject, IHybridXAnalysisResult
			{
				#region static data memebers, methods

				/// <summary>
				/// The two masks split normflagEvent: the top three bits are header flags and the
				/// low five bits are the run event.
				/// </summary>
				internal const byte HDR_MASK				= 0xe0;
				internal const byte EVENT_MASK				= 0x1f;
				internal const int Sz						= 8028;

				#endregion

				[ObjectID(192)]
				private DTTimestamp				timestamp;
				private DTByte					vMachineID;
				/// <summary>
				/// Three bytes that UniqueID combines little-endian.
				/// </summary>
				[FieldSize(1, 3)]
				private DTBytes					uniqueID;
				private DTByte					analysisID;
				[ObjectID(189)]
				private DTByte					streamID;
				private DTByte					timedEventTableID;
				[ObjectID(191)]
				private DTByte					runIndex;
				[ObjectID(190)]
				private DTByte					runTarget;
				private DTByte					normflagEvent;
				private DTByte					numComponent;
				private DTByte					numTimedEvents;
				[ObjectID(193)]
				private DTAnalysisTicks1000		cycleTime;
				private DTUInt32				firstBBIndex;
				private DTUInt32				lastBBIndex;
				/// <summary>
				/// Up to 200 stored events; GenerateReport takes numTimedEvents as the count of
				/// valid ones.
				/// </summary>
				[DeviceArray(typeof(TimedEvents.Record), 200, CountSerializationType.None, false, false)]
				private DTArray<ITimedEvent>	timedEvents;
				/// <summary>
				/// Up to 50 items. Items, SensorCount and GenerateReport use numComponent as the
				/// count of valid entries.
				/// </summary>
				[ObjectID(196)]
				[DeviceArray(typeof(AnalysisResults.ComponentStd), 50, CountSerializationType.None, true, false)]
				private DTArray<IAnalysisResultItem>
												items;

				/// <summary>
				/// Only Read sets this, and only to true, when it parses a TCD slot.
				/// </summary>
				bool							hasChromatogram				{ get; set; } = false;

				public bool					HasChromatogram				{ get { return hasChromatogram; } }

				public uint					Timestamp					{ get { return timestamp.RawValue; } }

				public byte					TSFrac						{ get { return 0; } }

				public DateTime				StartedAt					{ get { return timestamp.Value; }
																		  set { timestamp.Value = value; } }

				/// <summary>
				/// The start time plus the cycle time in whole seconds.
				/// </summary>
				public DateTime				EndedAt						{ get { return timestamp.DeltaTime(cycleTime.UInt32Seconds); } }

				public byte					StreamID					{ get { return streamID.Value; }
																		  set { streamID.Value = value; } }

				public byte					SlotID						{ get { return vMachineID.Value; } }

				public byte					TotalRuns					{ get { return runTarget.Value; }
																		  set { runTarget.Value = value; } }

				public byte					RunIndex					{ get { return runIndex.Value; }
																		  set { runIndex.Value = value; } }

				/// <summary>
				/// Only the low five bits are read. The setter keeps the top three bits: for
				/// example, stored 0xA3 set to 0x25 becomes 0xA0 | 0x05 = 0xA5.
				/// </summary>
				public byte					RunEvent					{ get { return (byte)(normflagEvent.Value & EVENT_MASK); }
																		  set { normflagEvent.Value &= HDR_MASK;
																				normflagEvent.Value |= (byte)(value & EVENT_MASK); } }

				public uint					CycleSeconds				{ get { return cycleTime.UInt32Seconds; } }

				/// <summary>
				/// Returns the same cycle-time seconds as CycleSeconds.
				/// </summary>
				public uint					ActualSeconds				{ get { return cycleTime.UInt32Seconds; } }

				/// <summary>
				/// Walks the whole items array, not just numComponent entries, and skips null
				/// slots.
				/// </summary>
				public List<ITimedEvent>	PublishEvents()
				{
					List<ITimedEvent> list = new List<ITimedEvent>();

					for (int i = 0; i < items.Length; i++)
						if (items[i] != null)
							items[i].PublishEvents(list);

					return list;
				}

				public string[] GetInfo(int minTimeIndex, int maxTimeIndex)
				{
					List<string> list = new List<string>();

					for (int i = 0; i < items.Length; i++)
						if (items[i] != null)
							items[i].GetInfoAtTime(list, minTimeIndex, maxTimeIndex);

					// Returns null rather than an empty array when no item added a line.
					return list.Count > 0 ? list.ToArray() : null;
				}

				public bool					IsValid						{ get { return ((vMachineID.Value < 4) && (analysisID.Value < 20) && (streamID.Value < 10)); } }

				/// <summary>
				/// For example, bytes 0x01, 0x02, 0x03 give 0x030201.
				/// </summary>
				public uint					UniqueID					{ get { return uniqueID[0] | ((uint)uniqueID[1] << 8) | ((uint)uniqueID[2] << 16); } }

				public uint					FirstBlackboxIndex			{ get { return firstBBIndex.Value; } }

				public uint					LastBlackboxIndex			{ get { return lastBBIndex.Value; } }

				/// <summary>
				/// Counts distinct SensorIDs among the first numComponent items. Each SensorID must
				/// be in 0..15 to index the flag array. For example, IDs 0, 2, 0, 5 give 3.
				/// </summary>
				public uint SensorCount
				{
					get
					{
						bool[] id = new bool[16];

						for (int i = 0; i < 16; i++)
							id[i] = false;

						uint x = 0;
						for (byte i = 0; i < numComponent.Value; i++)
						{
							if (!id[items[i].SensorID])
							{
								id[items[i].SensorID] = true;
								x++;
							}
						}

						return x;
					}
				}

				/// <summary>
				/// Copies exactly the first numComponent entries, including any that are null.
				/// </summary>
				public IAnalysisResultItem[] Items
				{
					get
					{
						List<IAnalysisResultItem> list = new List<IAnalysisResultItem>();

						for (byte i = 0; i < numComponent.Value; i++)
							list.Add(items[i]);

						return list.ToArray();
					}
				}

				/// <summary>
				/// The new item's offset is SzCmp times the current count, and its index is that
				/// count. The sensor class picks the item type, and any class not listed gets
				/// ComponentStd. numComponent is not changed here.
				/// </summary>
				public IAnalysisResultItem CreateCompatible(edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem)
				{
					IHybridXAnalysisResultItem item = null;
					uint ofs = (uint)(SzCmp * items.Count);

					switch (sCls)
					{
						case edbSensorClass.Application:
							item = new ComponentApp(this, -1, ofs, items.Count, sCls, iCalItem);
							break;

						case edbSensorClass.TCD:
							item = new ComponentTCD(this, -1, ofs, items.Count, sCls, iCalItem);
							break;

						case edbSensorClass.H2S:
							item = new ComponentPD(this, -1, ofs, items.Count, sCls, iCalItem);
							break;

						default:
							item = new ComponentStd(this, -1, ofs, items.Count, sCls, iCalItem);
							break;
					}

					if (item != null)
						items.AddItem(item);

					return item;
				}

				public void SetStartTime(uint timestamp)
				{
					this.timestamp.RawValue = timestamp;
				}

				public byte CalibrationTableID
				{
					get { return analysisID.Value; }
				}

				public TDeviceArray<IAnalysisResultItem> Array
				{
					get { return items; }
				}

				/// <summary>
				/// The event table wraps the stored events with numTimedEvents as the count. The
				/// calibration table is built from the CalInfo of the first numComponent items that
				/// are HybridX items; other items are skipped.
				/// </summary>
				public AnalysisReportGroup GenerateReport()
				{
					ITimedEventTable iEvtTbl = new TimedEvents.Table(Parent,
						-1, 0, -1, null, timedEvents, numTimedEvents.Value);

					List<IMoleComponentCalItem> calItems = new List<IMoleComponentCalItem>();

					for (int i = 0; i < numComponent.Value; i++)
					{
						IHybridXAnalysisResultItem item = items[i] as IHybridXAnalysisResultItem;
						if (item != null) calItems.Add(item.CalInfo);
					}

					IMoleComponentCalTable iCalTbl = new MoleComponentCalibrations.Table(Parent,
						-1, 0, -1, calItems);

					return new AnalysisReportGroup(this.App, this, iCalTbl, iEvtTbl);
				}

				/// <summary>
				/// Another Record copies its raw fields, including the slot and the flag byte. Any
				/// other result copies through the interface and leaves vMachineID and
				/// normflagEvent as they were. Cycle time is copied in neither case.
				/// </summary>
				public void Initialize(IAnalysisResult iRes)
				{
					if(iRes is Record)
					{
						Record that = iRes as Record;
						
						timestamp.Value = that.timestamp.Value;
						analysisID.Value = that.analysisID.Value;
						streamID.Value = that.streamID.Value;
						vMachineID.Value = that.vMachineID.Value;
						runTarget.Value = that.runTarget.Value;
						runIndex.Value = that.runIndex.Value;
						normflagEvent.Value = that.normflagEvent.Value;
					}
					else
					{
						timestamp.Value = iRes.StartedAt;
						analysisID.Value = iRes.CalibrationTableID;
						streamID.Value = iRes.StreamID;
						runTarget.Value = iRes.TotalRuns;
						runIndex.Value = iRes.RunIndex;
					}
				}

				/// <summary>
				/// Only an ICoreResultsE changes the record, setting the raw timestamp. The runtime
				/// chosen depends on whether the slot is 0.
				/// </summary>
				public void Initialize(ICoreResults iRes)
				{
					ICoreResultsE iResE = iRes as ICoreResultsE;
					if (iResE != null)
					{
						timestamp.RawValue = iResE.Timestamp;

						IAnalysisRuntime iRun = (vMachineID.Value == 0)
							? iResE.AnalysisRuntime1
							: iResE.AnalysisRuntime2;
					}
				}

				/// <summary>
				/// Leaves vMachineID and normflagEvent as they were, and stores the ticks straight
				/// into cycleTime.
				/// </summary>
				public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
				{
					timestamp.RawValue = startAt;
					// Note that calTblID is written to analysisID, not to the slot byte.
					analysisID.Value = calTblID;
					streamID.Value = strID;
					runTarget.Value = totRuns;
					runIndex.Value = runIdx;
					cycleTime.Value = ticks;
				}

				/// <summary>
				/// Wipes both arrays so a new record starts with no events or items.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					timedEvents.Wipe();
					items.Wipe();
				}

				/// <summary>
				/// Reads every child except the last two in order. It then reads the timed events
				/// itself, and parses the items slot by slot, since each slot's layout depends on
				/// its leading class byte.
				/// </summary>
				public override void Read(Stream stream)
				{
					for (int i = 0; i < children.Length - 2; i++)
						children[i].Read(stream);

					timedEvents.Read(stream);

					items.Wipe();

					for (int i = 0; i < MAX_DEF_MOLE_COMPONENTS; i++)
					{
						// Stream.ReadByte returns -1 at the end of the stream, which the cast
						// turns into 0xFF. Reading past the end is therefore handled as an empty
						// slot.
						byte dataSource = (byte)stream.ReadByte();

						if (dataSource != 0xFF)
						{
							// Standard, H2O, CO2 and O2 share ComponentStd. A TCD slot also marks
							// the record as having a chromatogram.
							edbSensorClass sensorClass = (edbSensorClass)dataSource;
							IHybridXAnalysisResultItem item = null;

							switch (sensorClass)
							{
								case edbSensorClass.Standard:
								case edbSensorClass.H2O:
								case edbSensorClass.CO2:
								case edbSensorClass.O2:
									item = new ComponentStd(this, sensorClass, stream);
									break;

								case edbSensorClass.Application:
									item = new ComponentApp(this, sensorClass, stream);
									break;

								case edbSensorClass.TCD:
									item = new ComponentTCD(this, sensorClass, stream);
									hasChromatogram = true;
									break;

								case edbSensorClass.H2S:
									item = new ComponentPD(this, sensorClass, stream);
									break;

								// An unknown class adds no item, and the rest of its slot is skipped
								// so the following slots stay aligned.
								default: stream.Seek(0x7F, SeekOrigin.Current); break;
							}

							if (item != null)
								items.AddItem(item);
						}
						else
						{
							// An empty slot consumes 0x7F more bytes after its class byte, the
							// same as an unknown class.
							stream.Seek(0x7F, SeekOrigin.Current);
						}
					}

					// Runs once, after all slots have been read.
					Validate();
				}
			}
		}
	}
}
