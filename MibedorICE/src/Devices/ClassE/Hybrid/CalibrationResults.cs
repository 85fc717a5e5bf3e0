/*
 * Defines the hybrid device's calibration-results section, in which each Record is one calibration
 * run holding a fixed array of per-component RItem entries. Read deserializes every slot, then for
 * analysis IDs below 10 pulls the analysis time and the calibration table from other sections of
 * the application. It stamps each item with the run's calibration type and attaches table entries
 * to valid items. The copy constructor builds a new run from a reference record, new start and end
 * timestamps, a pass flag and a list of replacement items. Each RItem publishes a row of display
 * strings whose columns line up with the header set chosen for its sensor class.
 */
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	using System.Collections.Generic;
	using System;
	using System.IO;
	using System.Reflection;
	
	using Types;
	using Types.Classes;
	using Types.Interfaces;

	partial class Hybrid
	{
		/*
		** Hybrid Calibration Results
		** Class "E" Section: 645
		*/
		partial class CalibrationResults : DeviceSection, IAnalysisResults
		{
			/// <summary>
			/// Hybrid Calibration Record
			/// Class "E" Object: 250
			/// </summary>
			partial class Record : DeviceObject, ICalibrationResult
			{
				#region Constructors =====================
				/// <summary>
				/// Builds a record in the same slot as refRecord (same parent, object ID, offset
				/// and ordinal). Its timing and pass flag come from the arguments, and its items
				/// come from list.
				/// </summary>
				public Record(Record refRecord,
					uint startTs, uint endTs, bool didPass,
					List<RItem> list)
					: base(refRecord.Parent, refRecord.ObjectID, refRecord.ByteOffset, refRecord.Ordinal, null)
				{
					// The timestamps are uint, so endTs must not be below startTs or the
					// difference wraps. For example, start 100 and end 104 give (104 − 100) × 15 =
					// 60 ticks.
					totalTicks = (endTs - startTs) * 15;

					timestamp.Translate(startTs);

					eventCode.Value = refRecord.eventCode.Value;
					calType = refRecord.calType;

					// Copies flag bits from the reference, up to the smaller of the two sizes.
					for (int i = Math.Min(calFlags.BitSize, refRecord.BitSize), _i = 0; _i < i; _i++)
						calFlags[_i] = refRecord.calFlags[_i];

					// These two assignments must follow the copy loop, otherwise the copied bits
					// would overwrite them. Bit 2 is forced on and bit 0 records pass or fail.
					calFlags[2] = true;
					calFlags[0] = didPass;

					failCount.Value = refRecord.failCount.Value;
					runIndex.Value = refRecord.runIndex.Value;
					runMaximum.Value = refRecord.runMaximum.Value;
					analysisID.Value = refRecord.analysisID.Value;
					streamID.Value = refRecord.streamID.Value;

					// list must have at least items.Length entries; each slot takes on the values
					// of the matching entry.
					for (int i = 0; i < items.Length; i++)
						((RItem)items.GetAbsItem(i)).Assimilate(list[i]);
				}
				#endregion Constructors ==================

				#region Serialization ====================
				public override void Read(Stream stream)
				{
					// The count is opened to the full length so base.Read fills every slot from
					// the stream, then reset to 0. If the analysis ID is 10 or more, the count
					// stays 0 and no items are exposed.
					items.Count = items.Length;
					base.Read(stream);
					items.Count = 0;

					if (analysisID.Value < 10)
					{
						Analyses analysisSec = App[SectionCode.Setup_Analyses] as Analyses;

						// Replaces totalTicks with the configured analysis time for this analysis
						// ID.
						totalTicks = analysisSec.Array[analysisID.Value].AnalysisTimeValue;

						MolecularCalibrations calSections = App[SectionCode.Archive_Calibration_Tables] as MolecularCalibrations;
						IHybridMoleComponentCalTable table = calSections.GetTable(analysisID.Value);

						int i, j;
						for (i = j = 0; i < items.Length; i++)
						{
							RItem calRec = items.GetAbsItem(i) as RItem;

							// Every item gets the run's calibration type, whether or not it is
							// valid.
							calRec.CalibrationType = calType.Value;

							// Valid means the table item ID is below 64; only those items get a
							// calibration table entry attached.
							if (calRec.IsValid)
							{
								calRec.SetCalRecord(calSections.Array[calRec.CalibrationTableItemID]);
								j ++;
							}
						}

						// The exposed count equals the number of valid items found, not the index
						// of the last valid one.
						items.Count = j;
					}
				}
				#endregion Serialization =================

				#region Instance Child DataTypes =========
				/// <summary>
				/// One component's calibration outcome: the standard, old and new values, old and
				/// new times, sensor class and channel, and an optional attached calibration table
				/// entry.
				/// </summary>
				internal class RItem : DeviceObject, ICalibrationResultItem
				{
					#region Constructors =====================
					public RItem(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{}
					/// <summary>
					/// Copies refItem and then overrides only the new response value and new time.
					/// </summary>
					public RItem(RItem refItem, float newRF, ushort newRT)
						: base(refItem.Parent, -1, 0, -1, null)
					{
						Assimilate(refItem);

						newValue.Value = newRF;
						newTm.Value = newRT;
					}
					#endregion Constructors ==================
					#region Internal Members =================
					internal const int Sz = 20;										// Obj 639: Element Array Size

					/// <summary>
					/// Held as object and cast back to IMoleComponentCalItem in PivotID and
					/// PublishRawData.
					/// </summary>
					object myCalRecord = null;
					edbCalibrationType cType = edbCalibrationType.GainFactor;

					DTEnum<edbCalibrationError> errorCode;							// Obj 252: Error Code
					DTByte calTableID;												// Obj 250: Calibration ID
					DTEnum<edbSensorClass> sensorClass;								// Obj 806: Sensor Class
					DTByte inputChannelID;											// Obj 876: Pivot ID, Class: DTByte
					DTSingle calStandard;											// Obj 177: Cal Standard
					DTSingle oldValue;												// Obj 251: Cal Old Value
					DTSingle newValue;												// Obj 253: Cal New Value

					DTAnalysisTicks oldTm;											// 378: Cal Old Value Time
					DTAnalysisTicks newTm;											// Obj 379: Cal New Value Time
					#endregion Internal Members ==============
					#region Public Members ===================
					public void SetCalRecord(IMoleComponentCalItem calRec)
					{
						myCalRecord = calRec;
					}
					/// <summary>
					/// Copies the attached table entry, the calibration type and every stored value
					/// except errorCode, which keeps its own value.
					/// </summary>
					public void Assimilate(RItem refItem)
					{
						myCalRecord = refItem.myCalRecord;
						cType = refItem.cType;

						calTableID.Value = refItem.calTableID.Value;
						sensorClass.Value = refItem.sensorClass.Value;
						inputChannelID.Value = refItem.inputChannelID.Value;
						calStandard.Value = refItem.calStandard.Value;
						oldValue.Value = refItem.oldValue.Value;
						newValue.Value = refItem.newValue.Value;
						oldTm.Value = refItem.oldTm.Value;
						newTm.Value = refItem.newTm.Value;
					}
					#endregion Public Members ================
				
					#region ICalibrationResultItem implementation
					/// <summary>
					/// Always reads 0, and the setter discards its value.
					/// </summary>
					public int CalibrationTableID { get { return 0; } set { } }
					public int CalibrationTableItemID
					{
						get { return calTableID.Value; }
						set { calTableID.Translate(value); }
					}
					public edbCalibrationType CalibrationType
					{
						get { return cType; }
						set { cType = value; }
					}
					public float CalStandard { get { return calStandard.Value; } }
					public edbCalibrationError ComponentError { get { return errorCode.Value; } }
					/// <summary>
					/// ComponentValue, RawValue and GetComponentValue all report the calibration
					/// standard, and their setters do nothing.
					/// </summary>
					public float ComponentValue { get { return calStandard.Value; } set { /* Not Implemented */ } }
					/// <summary>
					/// Same rule that Record.Read uses to decide which items get a table entry.
					/// </summary>
					public bool IsValid { get { return calTableID.Value < 64; } }
					public DTAnalysisTicks NewTicks { get { return newTm; } }
					public float NewValue { get { return newValue.Value; } }
					public DTAnalysisTicks OldTicks { get { return oldTm; } }
					public float OldValue { get { return oldValue.Value; } }
					/// <summary>
					/// Comes from the attached table entry, or -1 when none has been attached.
					/// </summary>
					public int PivotID { get { return myCalRecord != null ? ((IMoleComponentCalItem)myCalRecord).PivotID : -1; } set { /* im hybrid we get it form the cal table */ } }
					public float RawValue { get { return calStandard.Value; } set { /* Not Implemented */ } }
					public edbSensorClass SensorClass { get { return sensorClass.Value; } }
					public int SensorID { get { return inputChannelID.Value; } }
					
					public float GetComponentValue(IMoleComponentCalItem calItem)
					{
						return calStandard.Value;
					}
					public void RemapCalInfo(IMoleComponentCalItem calItem)
					{
						// do nothing
					}
					public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
					{
						// not implemented
					}
					/// <summary>
					/// Six sensor classes share the five standard columns, TCD gets eight, and any
					/// other class gets null. These sets match the column counts PublishRawData
					/// produces.
					/// </summary>
					public string[] GetRawDataHeaders()
					{
						switch (sensorClass.Value)
						{
							default:
								return null;
							
							case edbSensorClass.Standard:
							case edbSensorClass.Application:
							case edbSensorClass.H2S:
							case edbSensorClass.H2O:
							case edbSensorClass.CO2:
							case edbSensorClass.O2:
								return _getStdHeaders();

							case edbSensorClass.TCD:
								return _getTcdHeaders();
						};
					}
					public void Initialize(IMoleComponentCalItem calItem)
					{
						// not used; implemented via IHybridMoleComponentCalTable instead
					}
					public void PublishEvents(List<ITimedEvent> list, bool isFiltered)
					{
					}
					/// <summary>
					/// Returns null when no table entry is attached or the sensor class is not one
					/// of those listed. The component name is looked up in the pivot table by the
					/// entry's PivotID.
					/// </summary>
					public string[] PublishRawData()
					{
						string[] list = null;
					
						if (myCalRecord != null)
						{
							IMoleComponentCalItem calRec = myCalRecord as IMoleComponentCalItem;
							IMoleComponentsHybrid pivTable = App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
						
							switch (sensorClass.Value)
							{
								default:
									return null;
								
								case edbSensorClass.Standard:
								case edbSensorClass.Application:
								case edbSensorClass.H2S:
								case edbSensorClass.H2O:
								case edbSensorClass.CO2:
								case edbSensorClass.O2:
									// Five columns, in the order given by _getStdHeaders:
									// component, standard, old value, new value and percent
									// deviation.
									list = new string[] {
										pivTable.Properties[calRec.PivotID].ObjectName,
										DTSingle.Format(calStandard.Value),
										DTSingle.Format(oldValue.Value),
										DTSingle.Format(newValue.Value),
										DTSingle.Format(calcDev(oldValue.Value, newValue.Value))
									};
									break;

								case edbSensorClass.TCD:
									// TCD adds the old time, the new time and their absolute
									// difference, matching the eight headers of _getTcdHeaders.
									list = new string[] {
										pivTable.Properties[calRec.PivotID].ObjectName,
										DTSingle.Format(calStandard.Value),
										DTSingle.Format(oldValue.Value),
										DTSingle.Format(newValue.Value),
										DTSingle.Format(calcDev(oldValue.Value, newValue.Value)),
										DTAnalysisTicks.Format((int)oldTm.Value),
										DTAnalysisTicks.Format((int)newTm.Value),
										DTAnalysisTicks.Format_ss_ss(Math.Abs(oldTm.Value - newTm.Value))
									};
									break;
							};
						}
						return list;
					}
					#endregion ICalibrationResultItem implementation
				
					#region Private Support ================
					/// <summary>
					/// Deviation is measured relative to the first value. For example, old 2.0 and
					/// new 2.5 give 0.5 / 2.0 × 100 = 25; an old value of 0 yields 0 instead of
					/// dividing by zero.
					/// </summary>
					private static float calcDev(float v1, float v2)
					{
						float diff = Math.Abs(v1 - v2);
						return (v1 != 0 ? ((diff / v1) * 100) : 0);
					}
					private static string[] _getStdHeaders()
					{
						return new string[] {
						Language.Name(21, DeviceContext.Generic),		// Component
						Language.Name(118, DeviceContext.Generic),		// Standard
						"Old Gain",
						"New Gain",
						"% Dev.",
					};
					}
					private static string[] _getTcdHeaders()
					{
						return new string[] {
						Language.Name(21, DeviceContext.Generic),		// Component
						Language.Name(118, DeviceContext.Generic),		// Standard
						"Old RF",
						"New RF",
						"% Dev.",
						"Old RT",
						"New RT",
						Language.Name(126, DeviceContext.GasChromatograph),		// Diff
					};
					}
					#endregion Private Support =============
				}
				#endregion Instance Child DataTypes =======
								
				#region Section Overrides ================
				/// <summary>
				/// Ordinals start at 0, so ordinal 0 displays as "#1".
				/// </summary>
				public override string ToString()
				{
					return string.Format("{0} #{1}", Language.Name(180, App), Ordinal + 1);
				}
				#endregion Section Overrides =============
			}
		}
	}
}
