/*
 * Exposes one timed-event table of the device application as three editable BindingLists for grid
 * binding: valve-type rows, integration rows and screen-gain rows. The constructor fetches the
 * table by ordinal, then each nested row type's Populate copies in only the events whose code its
 * own _getLocalTypeCode accepts. Rows keep a reference to the underlying ITimedEvent, so reading
 * or editing a row property reads or rewrites that event's Code, SensorIndex or time text
 * directly. Adding, inserting and deleting rows all work on the table's event array, and adds and
 * inserts then place a wrapper in the matching list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Devices.ClassE;
using Mibedor.ICE.Devices.ClassE.Skin;

namespace Mibedor.ICE.Devices.ClassE.Skin.BTU_App.Definitions
{
	/// <summary>
	/// Owns the three row lists for one table and keeps them tied to iTable: every row created
	/// here, by AddNew or by the insert methods, is backed by a fresh element from
	/// iTable.Array.Add().
	/// </summary>
	internal class TimedEventTable
	{
		/// <summary>
		/// Each property returns the same list instance for the object's life, since the fields are
		/// only assigned where they are declared.
		/// </summary>
		public BindingList<TimedEventValve> Valves { get { return valveEvents; } }
		public BindingList<TimedEventIntegration> Integrations { get { return integrationEvents; } }
		public BindingList<TimedEventScreenGain> ScreenGains { get { return screenGainEvents; } }

		/// <summary>
		/// The application the table is read from; it is also passed to
		/// TimedEventValve.ParseOptions.
		/// </summary>
		private IDeviceApplication	iApp;
		private BindingList<TimedEventValve>	valveEvents = new BindingList<TimedEventValve>();
		private BindingList<TimedEventIntegration>	integrationEvents = new BindingList<TimedEventIntegration>();
		private BindingList<TimedEventScreenGain>	screenGainEvents = new BindingList<TimedEventScreenGain>();
		/// <summary>
		/// The underlying table whose Array holds the events; all three lists wrap elements of it,
		/// and all add, insert and remove operations work on it.
		/// </summary>
		private ITimedEventTable	iTable;
		/// <summary>
		/// Absolute position of the table, used with GetAbsItem to pick it from the analysis events
		/// section.
		/// </summary>
		private int ordinal;

		/// <summary>
		/// Sets the lists up for grid editing, builds the shared output-name cache, resolves the
		/// table and then fills all three lists from it.
		/// </summary>
		public TimedEventTable(int pOrdinal, IDeviceApplication pIApp)
		{
			iApp = pIApp;
			ordinal = pOrdinal;
			// Allowing new rows lets a bound grid call AddNew, which raises AddingNew and so
			// reaches the handlers attached below.
			valveEvents.AllowEdit = integrationEvents.AllowEdit = screenGainEvents.AllowEdit = true;
			valveEvents.AllowNew = integrationEvents.AllowNew = screenGainEvents.AllowNew = true;
			valveEvents.AllowRemove = integrationEvents.AllowRemove = screenGainEvents.AllowRemove = true;
			valveEvents.AddingNew += valve_AddingNew;
			integrationEvents.AddingNew += igr_AddingNew;
			screenGainEvents.AddingNew += screenGain_AddingNew;
			// Fills the static output-name cache shared by every valve row; once it has been
			// built, later calls leave it as is.
			TimedEventValve.ParseOptions(iApp);
			// The section returned for Setup_Events_Analysis must implement ITimedEventTables;
			// otherwise the as-cast yields null and the next line throws.
			ITimedEventTables iTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
			iTable = iTables.Array.GetAbsItem(ordinal);
			// Populate uses BindingList.Add, which does not raise AddingNew, so loading the
			// existing events adds nothing to the table.
			TimedEventValve.Populate(valveEvents, iTable);
			TimedEventIntegration.Populate(integrationEvents, iTable);
			TimedEventScreenGain.Populate(screenGainEvents, iTable);
		}

		/// <summary>
		/// Runs when a grid adds a row through AddNew: a new element is created in the table's
		/// array and wrapped as a valve row. If Add does not return an ITimedEvent, NewObject is
		/// left unset.
		/// </summary>
		private void valve_AddingNew(object sender, AddingNewEventArgs e)
		{
			ITimedEvent tEvt = iTable.Array.Add() as ITimedEvent;
			if (tEvt != null)
				e.NewObject = new TimedEventValve(tEvt);
		}

		/// <summary>
		/// Removes the row's event from the table's array; the valveEvents list itself is not
		/// changed here.
		/// </summary>
		public bool DeleteEventValve(TimedEventValve evt)
		{
			return testRemove(evt);
		}

		/// <summary>
		/// Inserts a new valve row at index, in front of the row currently there. It works for 0
		/// &lt;= index &lt; Count; otherwise nothing is created and false is returned. Example:
		/// with 3 rows, index 0 puts the new row first and index 3 fails. The event comes from
		/// iTable.Array.Add(), so its position in the table array is set by Add, not by index.
		/// </summary>
		public bool InsertBeforeValve(int index)
		{
			ITimedEvent iEvt = testAddBefore(index, valveEvents);
			// BindingList.Insert does not raise AddingNew, so the event made by testAddBefore is
			// the only one added to the table.
			if (iEvt != null)
				valveEvents.Insert(index, new TimedEventValve(iEvt));
			return iEvt != null;
		}

		/// <summary>
		/// Inserts after the row at index, that is at index + 1. testAddAfter accepts only index
		/// &lt; Count - 1, so with 3 rows index 1 inserts at position 2, while index 2 returns
		/// false, as does any index on an empty list.
		/// </summary>
		public bool InsertAfterValve(int index)
		{
			ITimedEvent iEvt = testAddAfter(index, valveEvents);
			if (iEvt != null)
				valveEvents.Insert(index + 1, new TimedEventValve(iEvt));
			return iEvt != null;
		}

        /// <summary>
        /// Same as valve_AddingNew but wraps the event as an integration row; if the new event's
        /// code is not an integration code, the row's Type reads Inhibit because _convertCode turns
        /// -1 into 0.
        /// </summary>
        private void igr_AddingNew(object sender, AddingNewEventArgs e)
		{
			ITimedEvent tEvt = iTable.Array.Add() as ITimedEvent;
			if (tEvt != null)
				e.NewObject = new TimedEventIntegration(tEvt);
		}

		/// <summary>
		/// Removes the row's event from the table array only; see testRemove.
		/// </summary>
		public bool DeleteEventIntegration(TimedEventIntegration evt)
		{
			return testRemove(evt);
		}

		/// <summary>
		/// Same index rule as InsertBeforeValve, applied to the integration list.
		/// </summary>
		public bool InsertBeforeIntegration(int index)
		{
			ITimedEvent iEvt = testAddBefore(index, integrationEvents);
			if (iEvt != null)
				integrationEvents.Insert(index, new TimedEventIntegration(iEvt));
			return iEvt != null;
		}

		/// <summary>
		/// Same index rule as InsertAfterValve: the last integration row cannot be followed.
		/// </summary>
		public bool InsertAfterIntegration(int index)
		{
			ITimedEvent iEvt = testAddAfter(index, integrationEvents);
			if (iEvt != null)
				integrationEvents.Insert(index + 1, new TimedEventIntegration(iEvt));
			return iEvt != null;
		}

		/// <summary>
		/// Same as valve_AddingNew but wraps the event as a screen-gain row; Gain reads null until
		/// a screen-gain code is written.
		/// </summary>
		private void screenGain_AddingNew(object sender, AddingNewEventArgs e)
		{
			ITimedEvent tEvt = iTable.Array.Add() as ITimedEvent;
			if (tEvt != null)
				e.NewObject = new TimedEventScreenGain(tEvt);
		}

		/// <summary>
		/// Removes the row's event from the table array only; see testRemove.
		/// </summary>
		public bool DeleteEventScreenGain(TimedEventScreenGain evt)
		{
			return testRemove(evt);
		}

		/// <summary>
		/// Same index rule as InsertBeforeValve, applied to the screen-gain list.
		/// </summary>
		public bool InsertBeforeScreen(int index)
		{
			ITimedEvent iEvt = testAddBefore(index, screenGainEvents);
			if (iEvt != null)
				screenGainEvents.Insert(index, new TimedEventScreenGain(iEvt));
			return iEvt != null;
		}

		/// <summary>
		/// Same index rule as InsertAfterValve: the last screen-gain row cannot be followed.
		/// </summary>
		public bool InsertAfterScreen(int index)
		{
			ITimedEvent iEvt = testAddAfter(index, screenGainEvents);
			if (iEvt != null)
				screenGainEvents.Insert(index + 1, new TimedEventScreenGain(iEvt));
			return iEvt != null;
		}

		/// <summary>
		/// Looks the wrapped event up in the table array by reference and removes the first match;
		/// it returns false for a null row or when the event is not found. Since it works through
		/// IPseudoEvent, rows of all three kinds share it.
		/// </summary>
		private bool testRemove(IPseudoEvent iEvt)
		{
			if (iEvt != null)
			{
				ITimedEvent tEvt = iEvt.Item;
				for (int i = 0; i < iTable.Array.Count; i++)
					if (tEvt == iTable.Array[i])
					{
						iTable.Array.RemoveAt(i);
						return true;
					}
			}
			return false;
		}

		/// <summary>
		/// Creates a table event only when index names an existing row of list; the list is used
		/// solely for its Count.
		/// </summary>
		private ITimedEvent testAddBefore(int index, IBindingList list)
		{
			if (index >= 0 && index < list.Count)
				return iTable.Array.Add() as ITimedEvent;
			return null;
		}

		/// <summary>
		/// Like testAddBefore, but the upper bound is Count - 1, so the row at index must have a
		/// row after it.
		/// </summary>
		private ITimedEvent testAddAfter(int index, IBindingList list)
		{
			if (index >= 0 && index < list.Count - 1)
				return iTable.Array.Add() as ITimedEvent;
			return null;
		}

		/// <summary>
		/// Grid row for valve, sample and purge events. code is the local type index into types,
		/// computed from the event's code in the constructor and changed afterwards only by the
		/// Type setter.
		/// </summary>
		public class TimedEventValve : IPseudoEvent
		{
			/// <summary>
			/// Display names indexed by code; the order must match the values returned by
			/// _getLocalTypeCode (0 Output, 1 SFLO, 2 Str Switch).
			/// </summary>
			static private string[] types = { "Output", "SFLO", "Str Switch" };
			static private string[] states = { "Off", "On" };
			/// <summary>
			/// Discrete-output names shared by all valve rows of all tables; null until
			/// ParseOptions finds at least one output, and cleared by ResetOptions.
			/// </summary>
			static private string[] outputs = null;

			private ITimedEvent	iTEvt;
			private int code;
			/// <summary>
			/// Index into outputs; it starts at 0 and is set only by the DiscreteOut setter, never
			/// read from the event.
			/// </summary>
			private int discreteOutputID;
			private bool state;

			/// <summary>
			/// Exact-match linear search; any unmatched name, including null, gives 0, so bad input
			/// quietly selects the first entry.
			/// </summary>
			private static int _findName(string[] list, string name)
			{
				for (int i = 0; i < list.Length; i++)
					if (list[i] == name)
						return i;
				return 0; // don't fail
			}

			// Access
			public ITimedEvent Item { get { return iTEvt; } }

			private string[] vlvOptions = null;

			/// <summary>
			/// Tells the grid whether a column applies to this row, based on the cached code.
			/// </summary>
			public bool IsColumnValid(int colNum)
			{
				return _isColumnValid(this, colNum);
			}

			[Browsable(false)]
			static public string[] ValveTypes { get { return types; } }
			[Browsable(false)]
			static public string[] ValveStates { get { return states; } }
			[Browsable(false)]
			static public string[] ValveOutputs { get { return outputs; } }

			/// <summary>
			/// The setter changes only the cached code, which drives Type, DiscreteOut and
			/// IsColumnValid; the event's own code is not rewritten. Example: setting "SFLO" gives
			/// code 1, after which DiscreteOut reads empty.
			/// </summary>
			public string Type
			{
				get { return types[code]; }
				set { code = _findName(types, value); }
			}

			/// <summary>
			/// Shows a name only for Output rows, and only once outputs exists; an out-of-range
			/// index falls back to the first name. Setting is ignored while outputs is null.
			/// </summary>
			public string DiscreteOut
			{
				get
				{
					if (code == 0 && outputs != null)
						return discreteOutputID >= 0 && discreteOutputID < outputs.Length ? outputs[discreteOutputID] : outputs[0];
					return string.Empty;
				}
				set
				{
					if (outputs != null)
						discreteOutputID = _findName(outputs, value);
				}
			}

			/// <summary>
			/// Derived from the event's current code through _getState: the OFF codes, PURGE_NEXT
			/// and SAMPLE_SHUTOFF read "Off", the ON codes and SAMPLE_TURNON read "On", and any
			/// other code reads "Off".
			/// </summary>
			public string State
			{
				get
				{
					edbAnalysisEventCode eCode = (edbAnalysisEventCode)iTEvt.Code;
					bool on = _getState(eCode);
					return on ? "On" : "Off";
				}
				set
				{ }	// only non-readonly to set as CheckBox
			}

			/// <summary>
			/// Passed straight to the event: the getter shows its tick text and the setter hands
			/// the typed text to Translate.
			/// </summary>
			public string TimeOf
			{
				get { return iTEvt.TicksText; }
				set { iTEvt.Translate(value); }
			}

			public TimedEventValve(ITimedEvent pIEvt)
			{
				iTEvt = pIEvt;
				code = _convertCode((edbAnalysisEventCode)iTEvt.Code);
			}

			/// <summary>
			/// Maps the event code to a type index, turning unknown codes (-1) into 0 so that
			/// types[code] stays in range.
			/// </summary>
			private static int _convertCode(edbAnalysisEventCode eCode)
			{
				int i = _getLocalTypeCode(eCode);
				return i < 0 ? 0 : i;
			}

			/// <summary>
			/// Column 3 (TimeOf) is valid for every row. Output rows (code 0) accept columns 0 to
			/// 3; SFLO and Str Switch rows accept only 0 and 2, so column 1, the discrete output,
			/// is off for them. Any other code gives false.
			/// </summary>
			private static bool _isColumnValid(TimedEventValve vlv, int colNum)
			{
				if (colNum == 3)	// TimeOf
					return true;
				switch (vlv.code)
				{
				case 0: // type (output), dis output, state, timeof
					return colNum >= 0 && colNum < 4;
				case 1: // type (sflow), state, timeof
					return colNum == 0 || colNum == 2;
				case 2: // type (strswitch), state, timeof
					return colNum == 0 || colNum == 2;
				}
				return false;
			}

			/// <summary>
			/// Category test used by the constructor and by Populate: relays, solenoids and valves
			/// give 0, sample shut-off and turn-on give 1, and purge next gives 2. Every other
			/// code, listed or not, gives -1 and keeps the event out of the valve list.
			/// </summary>
			private static int _getLocalTypeCode(edbAnalysisEventCode eCode)
			{
				switch (eCode)
				{
				case edbAnalysisEventCode.RELAY_1_ON:
				case edbAnalysisEventCode.RELAY_1_OFF:
				case edbAnalysisEventCode.RELAY_2_ON:
				case edbAnalysisEventCode.RELAY_2_OFF:
				case edbAnalysisEventCode.RELAY_3_ON:
				case edbAnalysisEventCode.RELAY_3_OFF:
				case edbAnalysisEventCode.RELAY_4_ON:
				case edbAnalysisEventCode.RELAY_4_OFF:
				case edbAnalysisEventCode.SOLENOID_1_ON:
				case edbAnalysisEventCode.SOLENOID_1_OFF:
				case edbAnalysisEventCode.SOLENOID_2_ON:
				case edbAnalysisEventCode.SOLENOID_2_OFF:
				case edbAnalysisEventCode.SOLENOID_3_ON:
				case edbAnalysisEventCode.SOLENOID_3_OFF:
				case edbAnalysisEventCode.SOLENOID_4_ON:
				case edbAnalysisEventCode.SOLENOID_4_OFF:
				case edbAnalysisEventCode.SOLENOID_5_ON:
				case edbAnalysisEventCode.SOLENOID_5_OFF:
				case edbAnalysisEventCode.VALVE_1_ON:
				case edbAnalysisEventCode.VALVE_1_OFF:
				case edbAnalysisEventCode.VALVE_2_ON:
				case edbAnalysisEventCode.VALVE_2_OFF:
				case edbAnalysisEventCode.VALVE_3_ON:
				case edbAnalysisEventCode.VALVE_3_OFF:
				case edbAnalysisEventCode.VALVE_4_ON:
				case edbAnalysisEventCode.VALVE_4_OFF:
					return 0;
				case edbAnalysisEventCode.PURGE_NEXT:
					return 2;
				case edbAnalysisEventCode.SAMPLE_SHUTOFF:
				case edbAnalysisEventCode.SAMPLE_TURNON:
					return 1;
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
				case edbAnalysisEventCode.DETECT_POSITIVE_PEAK:
				case edbAnalysisEventCode.DETECT_NEGATIVE_PEAK:
				case edbAnalysisEventCode.WIDTH_DETECT_OFF:
				case edbAnalysisEventCode.WIDTH_DETECT_ON:
				case edbAnalysisEventCode.FILTER_SYNC17000:
				case edbAnalysisEventCode.FILTER_RAW:
				case edbAnalysisEventCode.FILTER_AVE8:
				case edbAnalysisEventCode.FILTER_SYNC250:
				case edbAnalysisEventCode.FILTER_SYNC500:
				case edbAnalysisEventCode.FILTER_SYNC1000:
				case edbAnalysisEventCode.FILTER_SYNC2000:
				case edbAnalysisEventCode.FILTER_SYNC4000:
				case edbAnalysisEventCode.FILTER_SYNC8500:
					return -1;
				}
				return -1;
			}

			/// <summary>
			/// Returns true only for the ON codes and SAMPLE_TURNON; the N/A cases and any unlisted
			/// code fall through to false.
			/// </summary>
			private static bool _getState(edbAnalysisEventCode eCode)
			{
				switch (eCode)
				{
				// Off
				case edbAnalysisEventCode.VALVE_1_OFF:
				case edbAnalysisEventCode.VALVE_2_OFF:
				case edbAnalysisEventCode.VALVE_3_OFF:
				case edbAnalysisEventCode.VALVE_4_OFF:
				case edbAnalysisEventCode.SOLENOID_1_OFF:
				case edbAnalysisEventCode.SOLENOID_2_OFF:
				case edbAnalysisEventCode.SOLENOID_3_OFF:
				case edbAnalysisEventCode.SOLENOID_4_OFF:
				case edbAnalysisEventCode.SOLENOID_5_OFF:
				case edbAnalysisEventCode.RELAY_1_OFF:
				case edbAnalysisEventCode.RELAY_2_OFF:
				case edbAnalysisEventCode.RELAY_3_OFF:
				case edbAnalysisEventCode.RELAY_4_OFF:
				case edbAnalysisEventCode.PURGE_NEXT:
				case edbAnalysisEventCode.SAMPLE_SHUTOFF:
					return false;
				// ON
				case edbAnalysisEventCode.VALVE_1_ON:
				case edbAnalysisEventCode.VALVE_2_ON:
				case edbAnalysisEventCode.VALVE_3_ON:
				case edbAnalysisEventCode.VALVE_4_ON:
				case edbAnalysisEventCode.SOLENOID_1_ON:
				case edbAnalysisEventCode.SOLENOID_2_ON:
				case edbAnalysisEventCode.SOLENOID_3_ON:
				case edbAnalysisEventCode.SOLENOID_4_ON:
				case edbAnalysisEventCode.SOLENOID_5_ON:
				case edbAnalysisEventCode.RELAY_1_ON:
				case edbAnalysisEventCode.RELAY_2_ON:
				case edbAnalysisEventCode.RELAY_3_ON:
				case edbAnalysisEventCode.RELAY_4_ON:
				case edbAnalysisEventCode.SAMPLE_TURNON:
					return true;
				// Unused or N/A
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
				case edbAnalysisEventCode.DETECT_POSITIVE_PEAK:
				case edbAnalysisEventCode.DETECT_NEGATIVE_PEAK:
				case edbAnalysisEventCode.WIDTH_DETECT_OFF:
				case edbAnalysisEventCode.WIDTH_DETECT_ON:
				case edbAnalysisEventCode.FILTER_SYNC17000:
				case edbAnalysisEventCode.FILTER_RAW:
				case edbAnalysisEventCode.FILTER_AVE8:
				case edbAnalysisEventCode.FILTER_SYNC250:
				case edbAnalysisEventCode.FILTER_SYNC500:
				case edbAnalysisEventCode.FILTER_SYNC1000:
				case edbAnalysisEventCode.FILTER_SYNC2000:
				case edbAnalysisEventCode.FILTER_SYNC4000:
				case edbAnalysisEventCode.FILTER_SYNC8500:
					break;
				}
				return false;
			}

			private static void _setState(ITimedEvent iEvt, bool state)
			{
				edbAnalysisEventCode eCode = (edbAnalysisEventCode)iEvt.Code;
				switch (eCode)
				{
				case edbAnalysisEventCode.VALVE_1_OFF:
				case edbAnalysisEventCode.VALVE_1_ON:
					iEvt.Code = state ? (byte)edbAnalysisEventCode.VALVE_1_ON : (byte)edbAnalysisEventCode.VALVE_1_OFF;
					break;
				case edbAnalysisEventCode.VALVE_2_OFF:
				case edbAnalysisEventCode.VALVE_2_ON:
					iEvt.Code = state ? (byte)edbAnalysisEventCode.VALVE_2_ON : (byte)edbAnalysisEventCode.VALVE_2_OFF;
					break;
				case edbAnalysisEventCode.VALVE_3_OFF:
				case edbAnalysisEventCode.VALVE_3_ON:
					iEvt.Code = state ? (byte)edbAnalysisEventCode.VALVE_3_ON : (byte)edbAnalysisEventCode.VALVE_3_OFF;
					break;
				case edbAnalysisEventCode.VALVE_4_OFF:
				case edbAnalysisEventCode.VALVE_4_ON:
					iEvt.Code = state ? (byte)edbAnalysisEventCode.VALVE_4_ON : (byte)edbAnalysisEventCode.VALVE_4_OFF;
					break;
				case edbAnalysisEventCode.SOLENOID_1_OFF:
				case edbAnalysisEventCode.SOLENOID_1_ON:
					iEvt.Code = state ? (byte)edbAnalysisEventCode.SOLENOID_1_ON : (byte)edbAnalysisEventCode.SOLENOID_1_OFF;
					break;
				case edbAnalysisEventCode.RELAY_1_OFF:
				case edbAnalysisEventCode.RELAY_1_ON:
				case edbAnalysisEventCode.RELAY_2_OFF:
				case edbAnalysisEventCode.RELAY_2_ON:
				case edbAnalysisEventCode.RELAY_3_OFF:
				case edbAnalysisEventCode.RELAY_3_ON:
				case edbAnalysisEventCode.RELAY_4_OFF:
				case edbAnalysisEventCode.RELAY_4_ON:
				case edbAnalysisEventCode.SOLENOID_2_OFF:
				case edbAnalysisEventCode.SOLENOID_2_ON:
				case edbAnalysisEventCode.SOLENOID_3_OFF:
				case edbAnalysisEventCode.SOLENOID_3_ON:
				case edbAnalysisEventCode.SOLENOID_4_OFF:
				case edbAnalysisEventCode.SOLENOID_4_ON:
				case edbAnalysisEventCode.PURGE_NEXT:
				case edbAnalysisEventCode.SAMPLE_SHUTOFF:
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
				case edbAnalysisEventCode.DETECT_POSITIVE_PEAK:
				case edbAnalysisEventCode.DETECT_NEGATIVE_PEAK:
				case edbAnalysisEventCode.WIDTH_DETECT_OFF:
				case edbAnalysisEventCode.WIDTH_DETECT_ON:
				case edbAnalysisEventCode.FILTER_SYNC17000:
				case edbAnalysisEventCode.FILTER_RAW:
				case edbAnalysisEventCode.FILTER_AVE8:
				case edbAnalysisEventCode.FILTER_SYNC250:
				case edbAnalysisEventCode.FILTER_SYNC500:
				case edbAnalysisEventCode.FILTER_SYNC1000:
				case edbAnalysisEventCode.FILTER_SYNC2000:
				case edbAnalysisEventCode.FILTER_SYNC4000:
				case edbAnalysisEventCode.FILTER_SYNC8500:
				    break;
				}
			}

			/// <summary>
			/// Clears the shared output cache so that the next ParseOptions call rebuilds it from
			/// the application.
			/// </summary>
			public static void ResetOptions()
			{
				outputs = null;
			}

			// assumes TimedEventTables already parsed (!! in case of last backup this must be true, as records cannot be changed)
			// It builds list of valve options
			public static void ParseOptions(IDeviceApplication iApp)
			{
				// The cache is built only while outputs is null, so each new table reuses the
				// result of the first build.
				if (outputs == null)
				{
					IDiscreteOuts iDOuts = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
					if (iDOuts != null)
					{
						List<string> outList = new List<string>();
						int count = iDOuts.DiscreteOutputs.Count;
						for (int i = 0; i < count; i++)
						{
							IDiscreteOut iDOut = iDOuts.DiscreteOutputs[i];
							// Only outputs with Ordinal up to 12 are offered, and the names keep
							// the order of the discrete-output list.
							if (iDOut.Ordinal <= 12)
								outList.Add(iDOut.Name);
						}
						// An empty result leaves outputs null, so DiscreteOut reads empty and a
						// later call tries again.
						if (outList.Count > 0)
							outputs = outList.ToArray();
					}
				}
			}

			/// <summary>
			/// Clears list and refills it, in table order, with a row for each event whose code
			/// _getLocalTypeCode accepts. A null list does nothing, and a null table leaves the
			/// list empty.
			/// </summary>
			public static void Populate(BindingList<TimedEventValve> list, ITimedEventTable table)
			{
				if (list != null)
				{
					list.Clear();
					if (table != null)
					{
						int count = table.Array.Count;
						for (int i = 0; i < count; i++)
						{
							ITimedEvent iEvt = table.Array[i];
							if (_getLocalTypeCode((edbAnalysisEventCode)iEvt.Code) >= 0)
								list.Add(new TimedEventValve(iEvt));
						}
					}
				}
			}
		} // TimedEventValve

		/// <summary>
		/// Grid row for inhibit, summation, slope-detect and peak-width events. code indexes types;
		/// unlike the valve row, changing Type rewrites the event's code, and Value then picks a
		/// setting within that type.
		/// </summary>
		public class TimedEventIntegration : IPseudoEvent
		{
			static private string[] types = { "Inhibit", "Summation", "Slope Det.", "Peak Wd." };
			static private string[] detectors = { "Det 1", "Det 2" };
			static private string[] boolValues = { "Off", "On" };
			/// <summary>
			/// Positions match the cases of _getValueText; slopeValues[3] "20" is the text shown
			/// for SLOPE_DET_22.
			/// </summary>
			static private string[] slopeValues = { "7", "10", "15", "20", "30" };
			/// <summary>
			/// gainValues[i] is the text for the i-th PEAK_WIDTH code in _getValueText, from
			/// PEAK_WIDTH_x_60 to PEAK_WIDTH_x_37000.
			/// </summary>
			static private string[] gainValues = { ".1", ".2", ".3", ".5", ".75", "1", "1.5", "2", "3", "4", "5", "6", "7", "15", "20", "28", "37" };

			private int code = 0;
			private ITimedEvent	iTEvt;

			private static int _findName(string[] list, string name)
			{
				for (int i = 0; i < list.Length; i++)
					if (list[i] == name)
						return i;
				return 0; // don't fail
			}

			// Access
			public ITimedEvent Item { get { return iTEvt; } }

			public bool IsColumnValid(int colNum)
			{
				return _isColumnValid(this, colNum);
			}

			static public string[] IgrTypes { get { return types; } }
			static public string[] IgrDetectors { get { return detectors; } }
			static public string[] BoolValues { get { return boolValues; } }
			static public string[] SlopeValues { get { return slopeValues; } }
			static public string[] GainValues { get { return gainValues; } }

			/// <summary>
			/// Allowed Value texts for the event's current code, or null when the code belongs to
			/// no integration type.
			/// </summary>
			public string[] Options
			{
				get
				{
					return options(iTEvt);
				}
			}

			/// <summary>
			/// Choosing a different type resets the event to that type's first code: Inhibit gives
			/// INHIBIT_OFF, Summation gives SUMATION_OFF, Slope Det. gives SLOPE_DET_10 and Peak
			/// Wd. gives PEAK_WIDTH_x_60. Choosing the current type again changes nothing, and an
			/// unknown name counts as Inhibit.
			/// </summary>
			public string Type
			{
				get { return types[code]; }
				set
				{
					int i = _findName(types, value);
					if (code != i)
					{
						code = i;
						switch (code)
						{
						case 0: // inhibit
							iTEvt.Code = (byte)edbAnalysisEventCode.INHIBIT_OFF;
							break;
						case 1: // summation
							iTEvt.Code = (byte)edbAnalysisEventCode.SUMATION_OFF;
							break;
						case 2: // Slope Detector
							iTEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_10;
							break;
						case 3: // Peak Width
							iTEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_60;
							break;
						}
					}
				}
			}

			/// <summary>
			/// Reads and writes the setting encoded in the event's code; which texts are accepted
			/// depends on the current type, see Options.
			/// </summary>
			public string Value
			{
				get { return _getValueText(iTEvt); }
				set { _setValueText(iTEvt, value); }
			}

			/// <summary>
			/// SensorIndex 0 reads "Det 1" and any other value reads "Det 2"; an unknown name sets
			/// 0.
			/// </summary>
			public string Detector
			{
				get { return iTEvt.SensorIndex == 0 ? detectors[0] : detectors[1]; }
				set { iTEvt.SensorIndex = _findName(detectors, value); }
			}

			public string TimeOf
			{
				get { return iTEvt.TicksText; }
				set { iTEvt.Translate(value); }
			}

			public TimedEventIntegration(ITimedEvent pIEvt)
			{
				iTEvt = pIEvt;
				code = _convertCode((edbAnalysisEventCode)iTEvt.Code);
			}

			private static string[] options(ITimedEvent tEvt)
			{
				switch ((edbAnalysisEventCode)tEvt.Code)
				{
				case edbAnalysisEventCode.INHIBIT_OFF:
				case edbAnalysisEventCode.INHIBIT_ON:
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
					return boolValues;
				case edbAnalysisEventCode.SLOPE_DET_7:
				case edbAnalysisEventCode.SLOPE_DET_10:
				case edbAnalysisEventCode.SLOPE_DET_15:
				case edbAnalysisEventCode.SLOPE_DET_22:
				case edbAnalysisEventCode.SLOPE_DET_30:
					return slopeValues;
				case edbAnalysisEventCode.PEAK_WIDTH_x_60:
				case edbAnalysisEventCode.PEAK_WIDTH_x_200:
				case edbAnalysisEventCode.PEAK_WIDTH_x_333:
				case edbAnalysisEventCode.PEAK_WIDTH_x_500:
				case edbAnalysisEventCode.PEAK_WIDTH_x_733:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1533:
				case edbAnalysisEventCode.PEAK_WIDTH_x_2000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_3000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_4000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_5000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_6000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_7000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_15000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_20000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_28000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_37000:
					return gainValues;
				}
				return null;
			}

			/// <summary>
			/// Clamps -1 to 0, so code always stays in 0..3, and an unrecognised event shows as
			/// Inhibit.
			/// </summary>
			private static int _convertCode(edbAnalysisEventCode eCode)
			{
				int i = _getLocalTypeCode(eCode);
				return i < 0 ? 0 : i;
			}

			/// <summary>
			/// Populate filter: 0 inhibit, 1 summation, 2 slope detect, 3 peak width; every other
			/// code gives -1 and is left out of the integration list.
			/// </summary>
			private static int _getLocalTypeCode(edbAnalysisEventCode eCode)
			{
				switch (eCode)
				{
				case edbAnalysisEventCode.INHIBIT_ON:
				case edbAnalysisEventCode.INHIBIT_OFF:
					return 0;
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
					return 1;
				case edbAnalysisEventCode.SLOPE_DET_7:
				case edbAnalysisEventCode.SLOPE_DET_10:
				case edbAnalysisEventCode.SLOPE_DET_15:
				case edbAnalysisEventCode.SLOPE_DET_22:
				case edbAnalysisEventCode.SLOPE_DET_30:
					return 2;
				case edbAnalysisEventCode.PEAK_WIDTH_x_60:
				case edbAnalysisEventCode.PEAK_WIDTH_x_200:
				case edbAnalysisEventCode.PEAK_WIDTH_x_333:
				case edbAnalysisEventCode.PEAK_WIDTH_x_500:
				case edbAnalysisEventCode.PEAK_WIDTH_x_733:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1533:
				case edbAnalysisEventCode.PEAK_WIDTH_x_2000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_3000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_4000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_5000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_6000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_7000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_15000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_20000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_28000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_37000:
					return 3;

					// Unused or N/A
				case edbAnalysisEventCode.DETECT_POSITIVE_PEAK:
				case edbAnalysisEventCode.DETECT_NEGATIVE_PEAK:
				case edbAnalysisEventCode.WIDTH_DETECT_OFF:
				case edbAnalysisEventCode.WIDTH_DETECT_ON:
				case edbAnalysisEventCode.FILTER_SYNC17000:
				case edbAnalysisEventCode.PURGE_NEXT:
				case edbAnalysisEventCode.FILTER_RAW:
				case edbAnalysisEventCode.FILTER_AVE8:
				case edbAnalysisEventCode.FILTER_SYNC250:
				case edbAnalysisEventCode.FILTER_SYNC500:
				case edbAnalysisEventCode.FILTER_SYNC1000:
				case edbAnalysisEventCode.FILTER_SYNC2000:
				case edbAnalysisEventCode.FILTER_SYNC4000:
				case edbAnalysisEventCode.FILTER_SYNC8500:
				case edbAnalysisEventCode.SCREEN_GAIN_x_1:
				case edbAnalysisEventCode.SCREEN_GAIN_x_2:
				case edbAnalysisEventCode.SCREEN_GAIN_x_5:
				case edbAnalysisEventCode.SCREEN_GAIN_x_10:
				case edbAnalysisEventCode.SAMPLE_SHUTOFF:
					return -1;
				}
				return -1;
			}

			/// <summary>
			/// Display text for the current code, or null if the code is not an integration code.
			/// </summary>
			private static string _getValueText(ITimedEvent tEvt)
			{
				switch ((edbAnalysisEventCode)tEvt.Code)
				{
				case edbAnalysisEventCode.INHIBIT_OFF:
					return boolValues[0];
				case edbAnalysisEventCode.INHIBIT_ON:
					return boolValues[1];
				case edbAnalysisEventCode.SUMATION_OFF:
					return boolValues[0];
				case edbAnalysisEventCode.SUMATION_ON:
					return boolValues[1];
				case edbAnalysisEventCode.SLOPE_DET_7:
					return slopeValues[0];
				case edbAnalysisEventCode.SLOPE_DET_10:
					return slopeValues[1];
				case edbAnalysisEventCode.SLOPE_DET_15:
					return slopeValues[2];
				case edbAnalysisEventCode.SLOPE_DET_22:
					return slopeValues[3];
				case edbAnalysisEventCode.SLOPE_DET_30:
					return slopeValues[4];
				case edbAnalysisEventCode.PEAK_WIDTH_x_60:
					return gainValues[0];
				case edbAnalysisEventCode.PEAK_WIDTH_x_200:
					return gainValues[1];
				case edbAnalysisEventCode.PEAK_WIDTH_x_333:
					return gainValues[2];
				case edbAnalysisEventCode.PEAK_WIDTH_x_500:
					return gainValues[3];
				case edbAnalysisEventCode.PEAK_WIDTH_x_733:
					return gainValues[4];
				case edbAnalysisEventCode.PEAK_WIDTH_x_1000:
					return gainValues[5];
				case edbAnalysisEventCode.PEAK_WIDTH_x_1533:
					return gainValues[6];
				case edbAnalysisEventCode.PEAK_WIDTH_x_2000:
					return gainValues[7];
				case edbAnalysisEventCode.PEAK_WIDTH_x_3000:
					return gainValues[8];
				case edbAnalysisEventCode.PEAK_WIDTH_x_4000:
					return gainValues[9];
				case edbAnalysisEventCode.PEAK_WIDTH_x_5000:
					return gainValues[10];
				case edbAnalysisEventCode.PEAK_WIDTH_x_6000:
					return gainValues[11];
				case edbAnalysisEventCode.PEAK_WIDTH_x_7000:
					return gainValues[12];
				case edbAnalysisEventCode.PEAK_WIDTH_x_15000:
					return gainValues[13];
				case edbAnalysisEventCode.PEAK_WIDTH_x_20000:
					return gainValues[14];
				case edbAnalysisEventCode.PEAK_WIDTH_x_28000:
					return gainValues[15];
				case edbAnalysisEventCode.PEAK_WIDTH_x_37000:
					return gainValues[16];
				}
				return null;
			}

			/// <summary>
			/// value must not be null because ToUpper is called on it. For inhibit and summation
			/// only "on", in any case, turns the setting on; any other text turns it off. For the
			/// numeric types the parsed number is mapped to a band, and unparsable text leaves the
			/// code as it was.
			/// </summary>
			private static void _setValueText(ITimedEvent tEvt, string value)
			{
				value = value.ToUpper();
				switch ((edbAnalysisEventCode)tEvt.Code)
				{
				case edbAnalysisEventCode.INHIBIT_OFF:
				case edbAnalysisEventCode.INHIBIT_ON:
					tEvt.Code = value == boolValues[1].ToUpper() ? (byte)edbAnalysisEventCode.INHIBIT_ON : (byte)edbAnalysisEventCode.INHIBIT_OFF;
					break;
				case edbAnalysisEventCode.SUMATION_OFF:
				case edbAnalysisEventCode.SUMATION_ON:
					tEvt.Code = value == boolValues[1].ToUpper() ? (byte)edbAnalysisEventCode.SUMATION_ON : (byte)edbAnalysisEventCode.SUMATION_OFF;
					break;
				case edbAnalysisEventCode.SLOPE_DET_7:
				case edbAnalysisEventCode.SLOPE_DET_10:
				case edbAnalysisEventCode.SLOPE_DET_15:
				case edbAnalysisEventCode.SLOPE_DET_22:
				case edbAnalysisEventCode.SLOPE_DET_30:
					float slope;
					// float.TryParse follows the current culture. Each bound lies between two
					// steps: 12 gives SLOPE_DET_10, 13 gives SLOPE_DET_15, 20 gives SLOPE_DET_22
					// and anything from 25 up gives SLOPE_DET_30.
					if (float.TryParse(value, out slope))
					{
						if (slope < 9.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_7;
						else if (slope < 13.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_10;
						else if (slope < 19.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_15;
						else if (slope < 25.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_22;
						else
							tEvt.Code = (byte)edbAnalysisEventCode.SLOPE_DET_30;
					}
					break;
				case edbAnalysisEventCode.PEAK_WIDTH_x_60:
				case edbAnalysisEventCode.PEAK_WIDTH_x_200:
				case edbAnalysisEventCode.PEAK_WIDTH_x_333:
				case edbAnalysisEventCode.PEAK_WIDTH_x_500:
				case edbAnalysisEventCode.PEAK_WIDTH_x_733:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_1533:
				case edbAnalysisEventCode.PEAK_WIDTH_x_2000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_3000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_4000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_5000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_6000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_7000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_15000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_20000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_28000:
				case edbAnalysisEventCode.PEAK_WIDTH_x_37000:
					float gain;
					// Each bound lies between two neighbouring gainValues, so ".75" gives
					// PEAK_WIDTH_x_733 and "16" gives PEAK_WIDTH_x_15000; zero and negative
					// numbers give PEAK_WIDTH_x_60, and anything above 31 gives
					// PEAK_WIDTH_x_37000.
					if (float.TryParse(value, out gain))
					{
						if (gain <= 0.15f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_60;
						else if (gain <= 0.25f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_200;
						else if (gain <= 0.35f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_333;
						else if (gain <= 0.65f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_500;
						else if (gain <= 0.85f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_733;
						else if (gain <= 1.25f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_1000;
						else if (gain <= 1.75f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_1533;
						else if (gain <= 2.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_2000;
						else if (gain <= 3.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_3000;
						else if (gain <= 4.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_4000;
						else if (gain <= 5.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_5000;
						else if (gain <= 6.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_6000;
						else if (gain <= 7.5f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_7000;
						else if (gain <= 17.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_15000;
						else if (gain <= 23.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_20000;
						else if (gain <= 31.0f)
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_28000;
						else
							tEvt.Code = (byte)edbAnalysisEventCode.PEAK_WIDTH_x_37000;
					}
					break;
				}
			}

			/// <summary>
			/// Because code is always in 0..3, this returns true for every column number.
			/// </summary>
			private static bool _isColumnValid(TimedEventIntegration evt, int colNum)
			{
				if (colNum == 3)	// TimeOf
					return true;
				switch (evt.code)
				{
				case 0: // type, detector, value, timeof
					return true;
				case 1: // type, detector, value, timeof
					return true;
				case 2: // type, detector, value, timeof
					return true;
				case 3: // type, detector, value, timeof
					return true;
				}
				return false;
			}

			/// <summary>
			/// Empty: integration rows keep no shared option cache.
			/// </summary>
			public static void ResetOptions()
			{ }

			public static void ParseOptions(IDeviceApplication iApp)
			{ }

			/// <summary>
			/// Same fill rule as the valve Populate, using the integration filter.
			/// </summary>
			public static void Populate(BindingList<TimedEventIntegration> list, ITimedEventTable table)
			{
				if (list != null)
				{
					list.Clear();
					if (table != null)
					{
						int count = table.Array.Count;
						for (int i = 0; i < count; i++)
						{
							ITimedEvent iEvt = table.Array[i];
							if (_getLocalTypeCode((edbAnalysisEventCode)iEvt.Code) >= 0)
								list.Add(new TimedEventIntegration(iEvt));
						}
					}
				}
			}
		} // TimedEventIntegration

		/// <summary>
		/// Grid row for screen-gain events. It keeps no local type code; Detector and Gain read and
		/// write the wrapped event directly.
		/// </summary>
		public class TimedEventScreenGain : IPseudoEvent
		{
			static private string[] detectors = { "Detector 1", "Detector 2" };
			private ITimedEvent	iTEvt;

			private static int _findName(string[] list, string name)
			{
				for (int i = 0; i < list.Length; i++)
					if (list[i] == name)
						return i;
				return 0; // don't fail
			}

			// Access
			public ITimedEvent Item { get { return iTEvt; } }

			public bool IsColumnValid(int colNum)
			{
				return _isColumnValid(this, colNum);
			}

			/// <summary>
			/// The setter writes 1 only for the exact name "Detector 2"; any other text writes 0.
			/// </summary>
			public string Detector
			{
				get { return iTEvt.SensorIndex == 0 ? detectors[0] : detectors[1]; }
				set
				{
					if (_findName(detectors, value) == 1)
						iTEvt.SensorIndex = 1;
					else
						iTEvt.SensorIndex = 0;
				}
			}

			public string Gain
			{
				get { return _getValueText(iTEvt); }
				set { _setValueText(iTEvt, value); }
			}

			public string TimeOf
			{
				get { return iTEvt.TicksText; }
				set { iTEvt.Translate(value); }
			}

			public TimedEventScreenGain(ITimedEvent pIEvt)
			{
				iTEvt = pIEvt;
			}

			/// <summary>
			/// Maps the eight screen-gain codes to their factor text; any other code gives null.
			/// </summary>
			private static string _getValueText(ITimedEvent tEvt)
			{
				switch ((edbAnalysisEventCode)tEvt.Code)
				{
				case edbAnalysisEventCode.SCREEN_GAIN_x_1:
					return "1";
				case edbAnalysisEventCode.SCREEN_GAIN_x_2:
					return "2";
				case edbAnalysisEventCode.SCREEN_GAIN_x_5:
					return "5";
				case edbAnalysisEventCode.SCREEN_GAIN_x_10:
					return "10";
				case edbAnalysisEventCode.SCREEN_GAIN_x_20:
					return "20";
				case edbAnalysisEventCode.SCREEN_GAIN_x_30:
					return "30";
				case edbAnalysisEventCode.SCREEN_GAIN_x_40:
					return "40";
				case edbAnalysisEventCode.SCREEN_GAIN_x_50:
					return "50";
				}
				return null;
			}

			/// <summary>
			/// Accepts integer text only: "2.5" fails int.TryParse and leaves the code unchanged.
			/// Parsed values map to bands, for example 3 gives SCREEN_GAIN_x_2, 12 gives
			/// SCREEN_GAIN_x_10, anything below 2 (negatives included) gives SCREEN_GAIN_x_1, and
			/// 45 or more gives SCREEN_GAIN_x_50.
			/// </summary>
			private static void _setValueText(ITimedEvent tEvt, string value)
			{
				int gain;
				if (int.TryParse(value, out gain))
				{
					if (gain < 2)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_1;
					else if (gain < 4)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_2;
					else if (gain < 8)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_5;
					else if (gain < 15)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_10;
					else if (gain < 25)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_20;
					else if (gain < 35)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_30;
					else if (gain < 45)
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_40;
					else
						tEvt.Code = (byte)edbAnalysisEventCode.SCREEN_GAIN_x_50;
				}
			}

			/// <summary>
			/// Columns 0 through 2 are valid and every other number is not; this row has no
			/// type-dependent columns.
			/// </summary>
			private static bool _isColumnValid(TimedEventScreenGain evt, int colNum)
			{
				return colNum >= 0 && colNum <= 2;
			}

			/// <summary>
			/// Populate filter: any of the eight screen-gain codes gives 0, and everything else
			/// gives -1.
			/// </summary>
			private static int _getLocalTypeCode(edbAnalysisEventCode eCode)
			{
				switch (eCode)
				{
				case edbAnalysisEventCode.SCREEN_GAIN_x_1:
				case edbAnalysisEventCode.SCREEN_GAIN_x_2:
				case edbAnalysisEventCode.SCREEN_GAIN_x_5:
				case edbAnalysisEventCode.SCREEN_GAIN_x_10:
				case edbAnalysisEventCode.SCREEN_GAIN_x_20:
				case edbAnalysisEventCode.SCREEN_GAIN_x_30:
				case edbAnalysisEventCode.SCREEN_GAIN_x_40:
				case edbAnalysisEventCode.SCREEN_GAIN_x_50:
					return 0;
				}
				return -1;
			}

			/// <summary>
			/// Same fill rule as the other Populate methods, using the screen-gain filter.
			/// </summary>
			public static void Populate(BindingList<TimedEventScreenGain> list, ITimedEventTable table)
			{
				if (list != null)
				{
					list.Clear();
					if (table != null)
					{
						int count = table.Array.Count;
						for (int i = 0; i < count; i++)
						{
							ITimedEvent iEvt = table.Array[i];
							if (_getLocalTypeCode((edbAnalysisEventCode)iEvt.Code) >= 0)
								list.Add(new TimedEventScreenGain(iEvt));
						}
					}
				}
			}
		} // TimedEventScreenGain

		/// <summary>
		/// Common access to the wrapped event, which lets testRemove delete rows of any of the
		/// three kinds.
		/// </summary>
		public interface IPseudoEvent
		{
			ITimedEvent Item { get; }
		}
	}
}
