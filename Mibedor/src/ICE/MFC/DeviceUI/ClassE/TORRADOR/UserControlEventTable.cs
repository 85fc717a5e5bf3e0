/*
 * Edits one timed-event table of the analysis setup. On load, each event is sorted by code into
 * one of three grids: discrete (valve) outputs, integration events or spectrum gain events. Each
 * grid row is a pseudo-record that wraps one ITimedEvent with its own combo boxes and time box.
 * The Analysis_End and Cycle_End events stay out of the grids and are edited through two text
 * boxes, which are checked against each other and against the latest grid event. DoCommit writes
 * the rows and both end times back, sorts the table and copies the cycle time into every hybrid
 * analysis that uses this table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using System.Drawing;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Properties;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal partial class UserControlEventTable : GCUserControl
    {
        /// <summary>
        /// Set to true by ValidateBeforeLeaving before the base check runs.
        /// </summary>
        private bool haveLeftPage = false;

        /// <summary>
        /// Position of the edited table within the Setup_Events_Analysis tables. It is also matched
        /// against IHybridAnalysis.TimedEventTableIndex. It stays -1 with the parameterless
        /// constructor, which leaves iTblEvents null, so OnLoad builds nothing.
        /// </summary>
        private int tableIndex = -1;
        /// <summary>
        /// The table this control edits, captured once in the constructor. It is null when
        /// tableIndex falls outside the table list.
        /// </summary>
        private ITimedEventTable iTblEvents = null;
        /// <summary>
        /// Row records of the valve grid (customLayoutTbl1), kept in the same order as the rows
        /// they own. They are sorted by ticks after loading.
        /// </summary>
        private List<IGCPseudoRecord> pListVT = new List<IGCPseudoRecord>();
        /// <summary>
        /// Row records of the integration grid (customLayoutTbl2), handled the same way as pListVT.
        /// </summary>
        private List<IGCPseudoRecord> pListIGR = new List<IGCPseudoRecord>();
        /// <summary>
        /// Row records of the spectrum gain grid (customLayoutTbl3), handled the same way as
        /// pListVT.
        /// </summary>
        private List<IGCPseudoRecord> pListSpec = new List<IGCPseudoRecord>();
        /// <summary>
        /// The Analysis_End event found or created in OnLoad. Its text fills textBoxAnalysisTime,
        /// and DoCommit writes that box back into it.
        /// </summary>
        private ITimedEvent iTevtAnalysisTime = null;
        /// <summary>
        /// The Cycle_End event found or created in OnLoad. DoCommit writes textBoxCycleTime into it
        /// and then copies its text to the matching analyses.
        /// </summary>
        private ITimedEvent iTevtCycleTime = null;
        /// <summary>
        /// True while OnLoad builds rows or DoUpdate refreshes them. While it is set,
        /// analysisTimeValCheck returns false, EventTimeboxUpdate_Callback skips its lookup, and
        /// DoUpdate will not start again.
        /// </summary>
        private bool pageLoading = false;
        /// <summary>
        /// Container disposed by the Dispose override when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region UserControlEventTable Constructor

        /// <summary>
        /// Builds only the designer controls. No table is bound and no handlers are attached, so
        /// OnLoad does nothing for this instance.
        /// </summary>
        public UserControlEventTable()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Binds the control to table pTableIndex of the application's event tables and wires the
        /// end-time boxes.
        /// </summary>
        public UserControlEventTable(MainFormGC pForm, int pTableIndex)
            : base(pForm)
        {
            tableIndex = pTableIndex;

            // Must run before the handler hookups below, because the text box fields are created
            // here.
            InitializeComponent();

            // Looks up the table list. Out-of-range indexes, including -1, leave iTblEvents null.
            ITimedEventTables tL = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            if ((tableIndex >= 0) && (tableIndex < tL.Tables.Count))
                iTblEvents = tL.Tables[tableIndex];

            // Subscribing here refreshes the events counter each time TabEventClass raises a tab
            // event.
            TabEventClass.TE_TabEvent += TabSelectSubscribingMth;
            textBoxCycleTime.Click += Populate.SelectContent_OnClick;
            textBoxAnalysisTime.Click += Populate.SelectContent_OnClick;
            // Adds the key filter, Return and Leave handlers for both end-time boxes.
            setupHookupsForAnaAndCycle();
        }

        #endregion

        /// <summary>
        /// When analog input 1 is not a TCD sensor, events whose SensorIndex is 1 are taken out of
        /// the given table, so they never get a row. Indexing AnalogInputs[1] requires at least two
        /// analog inputs.
        /// </summary>
        private void RemoveDET2Events(ITimedEventTable eventTbl)
        {
            IAnalogIns tI = dg.IApp[SectionCode.Setup_Analog_Input] as IAnalogIns;

            if (tI.AnalogInputs[1].SensorClass != Devices.edbSensorClass.TCD)
            {

                for (int i = 0; i < eventTbl.Events.Count; i++)
                {
                    ITimedEvent evt = eventTbl.Events[i];
                    if (evt.SensorIndex == 1)
                    {
                        eventTbl.Events.RemoveAt(i);
                    }
                }

            }
        }

        /// <summary>
        /// Runs only when a table is bound. Each event is routed to its grid or to an end-time
        /// slot, then the rows are sorted and any missing end events are created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (iTblEvents != null)
            {
                pageLoading = true;
                float progress = 0;
                int maxTick = 0;
                // The progress maximum is taken before any events are removed. Progress then
                // advances once per pass of the loop below.
                dg.ProgressMax = iTblEvents.Events.Count;

                //making it so the DET2 events don't get loaded in.
                RemoveDET2Events(iTblEvents);

                // The order of tests matters: both end codes are claimed before the Formatting
                // category checks, so an end event never becomes a grid row.
                for (int i = 0; i < iTblEvents.Events.Count; i++)
                {
                    ITimedEvent evt = iTblEvents.Events[i];
                    bool handled = true;
                    if (evt.Code == (byte)edbAnalysisEventCode.Analysis_End)
                        iTevtAnalysisTime = evt;
                    else if (evt.Code == (byte)edbAnalysisEventCode.Cycle_End)
                        iTevtCycleTime = evt;
                    else if (Formatting.IsDiscreteOutputEvent(evt.Code))
                        addRecord(new PseudoRecordVT(this, evt), pListVT, customLayoutTbl1);
                    else if (Formatting.IsIntegrationEvent(evt.Code))
                        addRecord(new PseudoRecordIGR(this, evt), pListIGR, customLayoutTbl2);
                    else if (Formatting.IsSpectrumGain(evt.Code))
                        addRecord(new PseudoRecordSpec(this, evt), pListSpec, customLayoutTbl3);
                    else
                    {
                        // An event with no known category is deleted from the table. The i-- makes
                        // the loop revisit index i, which now holds the next event. Setting
                        // handled to false keeps its ticks out of maxTick.
                        iTblEvents.Events.RemoveAt(i--);
                        handled = false;
                    }

                    // maxTick tracks the largest Ticks among kept events, including an existing
                    // Analysis_End. It later seeds a missing Cycle_End.
                    if (handled) maxTick = Math.Max(maxTick, evt.Ticks);
                    progress = dg.ProgressUpdate(progress);
                }

                // Field index 2 matches the Ticks case of PseudoRecord._compare, so each grid is
                // ordered by event time.
                var iCmp = new GCRecordSorter(2, false);
                pListVT.Sort(iCmp);
                pListIGR.Sort(iCmp);
                pListSpec.Sort(iCmp);

                // Resets the progress indicator after loading finishes.
                dg.ProgressVal = 0f;

                // With no Analysis_End in the table, one is added at 0 ticks, but only if the
                // table reports room for another item.
                if (iTevtAnalysisTime == null)
                {
                    if (iTblEvents != null)
                    {
                        if (iTblEvents.Events.CanAddItem)
                        {
                            iTevtAnalysisTime = iTblEvents.Events.Add() as ITimedEvent;
                            iTevtAnalysisTime.Code = (byte)edbAnalysisEventCode.Analysis_End;
                            iTevtAnalysisTime.Ticks = 0;
                        }
                    }
                }

                if (iTevtCycleTime == null)
                {
                    if (iTblEvents != null)
                    {
                        if (iTblEvents.Events.CanAddItem)
                        {
                            iTevtCycleTime = iTblEvents.Events.Add() as ITimedEvent;
                            iTevtCycleTime.Code = (byte)edbAnalysisEventCode.Cycle_End;
                            // A new Cycle_End takes maxTick when it exceeds 150, otherwise 300 *
                            // 15 = 4500 ticks. For example, kept events at 90 and 120 ticks give
                            // 4500; an event at 600 ticks gives 600.
                            iTevtCycleTime.Ticks = (maxTick > 150) ? maxTick : (300 * 15);
                        }
                    }
                }

                // The boxes are filled only when both end events exist. Otherwise they keep their
                // empty designer text.
                if (iTevtAnalysisTime != null && iTevtCycleTime != null)
                {
                    textBoxAnalysisTime.Text = iTevtAnalysisTime.TicksText;
                    textBoxCycleTime.Text = iTevtCycleTime.TicksText;
                }

                // Refreshes the counter now that pageLoading is still true and the table is
                // complete.
                UpdateEventsNumDisplay();
                pageLoading = false;
            }
        }

        /// <summary>
        /// KeyPress goes to the shared Populate character filter. KeyDown catches Return and Leave
        /// catches focus moving away, so either commits an edit.
        /// </summary>
        private void setupHookupsForAnaAndCycle()
        {
            textBoxAnalysisTime.KeyPress += Populate.CtlLetterVal_OnKeyDown;
            textBoxAnalysisTime.KeyDown += textBoxAnalysisTime_OnEnter;
            textBoxAnalysisTime.Leave += textBoxAnalysisTime_OnLeave;

            textBoxCycleTime.KeyPress += Populate.CtlLetterVal_OnKeyDown;
            textBoxCycleTime.KeyDown += textBoxCycleTime_OnEnter;
            textBoxCycleTime.Leave += textBoxCycleTime_OnLeave;
        }

        #region Cycle Time Textbox
        /*
            We want to know when the enter key is pressed OR the user clicks off the textbox.
            Then we will call our function to add or edit the event time for cycle time.
        */

        private void textBoxCycleTime_OnEnter(object sender, KeyEventArgs e)
        {
            // Only Return commits. tbCycleTimeVal validates and also writes the text into the
            // first Cycle_End. When it returns true, the Cycle_End is rebuilt and the analyses are
            // updated.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                if (tbCycleTimeVal(sender))
                {
                    var tb = sender as TextBox;
                    handleEndOfCycleTimeEvt(tb.Text);
                    assignAnalsisObjCycleTime();
                }
            }
        }

        /// <summary>
        /// Same commit path as pressing Return, triggered when focus leaves the box.
        /// </summary>
        private void textBoxCycleTime_OnLeave(object sender, EventArgs e)
        {
            if (tbCycleTimeVal(sender))
            {
                var tb = sender as TextBox;
                handleEndOfCycleTimeEvt(tb.Text);
                assignAnalsisObjCycleTime();
            }
        }

        /// <summary>
        /// Copies the box text into CycleTime of every hybrid analysis whose TimedEventTableIndex
        /// equals tableIndex. All matches are updated, not only the first.
        /// </summary>
        private void assignAnalsisObjCycleTime()
        {
            IHybridAnalyses iA = dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

            bool haveFound = false;
            for (int i = 0; i < iA.Array.Count; i++)
            {
                IHybridAnalysis a = iA.Array[i];
                if (a.TimedEventTableIndex == this.tableIndex)
                {
                    a.CycleTime = textBoxCycleTime.Text;
                    haveFound = true;
                }
            }
        }

        /// <summary>
        /// Replaces the Cycle_End event: existing ones are removed first, then a fresh one is added
        /// with the box text. The iTevtCycleTime field is not reassigned here.
        /// </summary>
        private void handleEndOfCycleTimeEvt(string newCycleTime)
        {
            lookForExistingCycleTimeEvtToRemove(iTblEvents);
            createEndOfCycleTimeEvent(iTblEvents, newCycleTime);
        }

        /// <summary>
        /// Removes events coded Cycle_End from the given table. The parameter shadows the field of
        /// the same name.
        /// </summary>
        private void lookForExistingCycleTimeEvtToRemove(ITimedEventTable iTblEvents)
        {
            for (int i = 0; i < iTblEvents.Events.Count; i++)
            {
                ITimedEvent evt = iTblEvents.Events[i];
                if (evt.Code == (byte)edbAnalysisEventCode.Cycle_End)
                {
                    iTblEvents.Events.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds a new event, marks it Cycle_End and lets ChangeTimeAndDisplay store the box text.
        /// The event's formatted text is then echoed back into the box.
        /// </summary>
        private void createEndOfCycleTimeEvent(ITimedEventTable iTblEvents, string newCycleTime)
        {
            ITimedEvent evt = iTblEvents.Events.Add() as ITimedEvent;
            evt.Code = (byte)edbAnalysisEventCode.Cycle_End;
            ChangeTimeAndDisplay(evt, textBoxCycleTime);

        }

        /// <summary>
        /// Validates the cycle-time box against the current analysis end. On success it writes the
        /// text into the first Cycle_End and returns true. If no Cycle_End exists, it adds one but
        /// returns false. On failure the box is restored from the analyses.
        /// </summary>
        private bool tbCycleTimeVal(object sender)
        {
            var tb = sender as TextBox;

            var iHybAnalyses = dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            float currentAnaEndTime = -1;
            ITimedEventTables tbls = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            // Reads the table fresh by tableIndex rather than using the field. The index must be
            // in range, or the indexer is reached with a bad index.
            ITimedEventTable iTblEvents = tbls.Tables[tableIndex];

            float timeOfLastEvt = 0;
            int lastEvtIndex = iTblEvents.Events.Count - 1;

            // Finds the timed event with the latest time, ignoring both end codes. It may be null.
            ITimedEvent lastEvt = getLastEvent(iTblEvents, lastEvtIndex);

            if(lastEvt != null)
            {
                timeOfLastEvt = getTimeOfLastEvt(lastEvt);
            }
            // This call can itself add an Analysis_End event when none exists and the table has
            // room.
            currentAnaEndTime = getCurrentAnalysisEndTime(lastEvt, iTblEvents);
            // A null hybrid-analyses section takes the failure path, just like an invalid time.
            if (cycleTimeValCheck(tb.Text, currentAnaEndTime) && iHybAnalyses != null)
            {

                bool haveFound = false;

                for (int i = 0; i < iTblEvents.Events.Count; i++)
                {
                    ITimedEvent evt = iTblEvents.Events[i];
                    if (evt.Code == (byte)edbAnalysisEventCode.Cycle_End)
                    {
                        // Only the first Cycle_End gets the text. The immediate return makes the
                        // caller's rebuild path run.
                        evt.TicksText = textBoxCycleTime.Text;
                        haveFound = true;
                        return true;
                    }
                }
                // Reached only when no Cycle_End exists. A new one is added, the box shows its
                // formatted text, and the method falls through to return false.
                if (!haveFound)
                {
                    ITimedEvent evt = iTblEvents.Events.Add() as ITimedEvent;
                    evt.Code = (byte)edbAnalysisEventCode.Cycle_End;
                    evt.TicksText = tb.Text;
                    textBoxCycleTime.Text = evt.TicksText;
                }
            }
            else
            {
                // On a rejected value the box is reset from the analyses before false is returned.
                rtnCycleTimePrevValue(currentAnaEndTime);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Puts the stored cycle time back into the box. When several analyses match, the last one
        /// scanned wins. With no match the box gets "300".
        /// </summary>
        private void rtnCycleTimePrevValue(float currAnaEndTime)
        {
            IHybridAnalyses iA = dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            bool haveFound = false;
            for (int i = 0; i < iA.Array.Count; i++)
            {
                IHybridAnalysis a = iA.Array[i];
                if (a.TimedEventTableIndex == this.tableIndex)
                {

                    textBoxCycleTime.Text = a.CycleTime;
                    haveFound = true;
                }
            }
            if (!haveFound)
            {
                textBoxCycleTime.Text = "300";
                return;
            }
        }

        /// <summary>
        /// Converts the text to whole seconds through Populate and parses it as an int. The value
        /// is accepted only when it is above 0, below 4300, and at least currentAnaTime + 10. For
        /// example, with analysis end 120, "125" is rejected and "130" accepted. A converted value
        /// that is not an integer returns false with no message.
        /// </summary>
        private bool cycleTimeValCheck(string incommingCycleEnd, float currentAnaTime)
        {
            int parseCycleTime = -1;
            var tmFrmtParts = Populate.splitTimeFormat(incommingCycleEnd);
            var convertedCycTime = Populate.convertToSeconds(tmFrmtParts);
            var parseComplete = int.TryParse(convertedCycTime, out parseCycleTime);

            if (parseComplete)
            {

                // With no Analysis_End found, currentAnaTime is -1, so the lower bound becomes 9
                // seconds.
                if (parseCycleTime > 0 && parseCycleTime < 4300 && parseCycleTime >= currentAnaTime + 10)
                    return true;

                else
                {
                    bool stop = false;
                    // stop is never set, so the body runs once and shows at most one warning.
                    do
                    {
                        if (parseCycleTime < currentAnaTime + 10)
                        {
                            MessageBox.Show("Cycle Time must be 10 seconds more than Analysis Time", "Warning");
                            break;
                        }
                        else if (parseCycleTime > 4300)
                        {
                            MessageBox.Show("Cycle Time must be less than 4300 seconds", "Warning");
                            break;
                        }
                    } while (stop);
                    return false;
                }
            }
            else
                return false;

        }

        #endregion

        #region Analysis End Textbox

        /// <summary>
        /// Commits the analysis time only on Return, and only when analysisTimeValCheck accepts
        /// both boxes together.
        /// </summary>
        private void textBoxAnalysisTime_OnEnter(object sender, KeyEventArgs e)
        {
            /* Goal here:
             * to know when the user as pressed the enter key OR clicks off of the textbox
             * Once we know the values been changed we can call our toutine to create new events
             * or update existing events.
             * */
            var tb = sender as TextBox;
            if (e.KeyCode == System.Windows.Forms.Keys.Return && analysisTimeValCheck())
            {
                handleEndOfAnalysisEvt(tb.Text);
            }
        }

        /// <summary>
        /// Leaving the box takes the same validate-then-replace path as pressing Return.
        /// </summary>
        private void textBoxAnalysisTime_OnLeave(object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            if (analysisTimeValCheck())
            {
                handleEndOfAnalysisEvt(tb.Text);
            }
        }

        /// <summary>
        /// Re-fetches the table by index, removes every Analysis_End and adds one carrying
        /// newAnaTime. getCurrentAnalysisEndTime also calls this to seed a missing end event.
        /// </summary>
        private void handleEndOfAnalysisEvt(string newAnaTime)
        {
            ITimedEventTables tbls = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            ITimedEventTable iTblEvents = tbls.Tables[tableIndex];
            lookForExistingEvtToRemove(iTblEvents);

            createEndOfAnalysisTimedEvent(iTblEvents, newAnaTime);
        }

        /// <summary>
        /// Removes events coded Analysis_End from the given table. The parameter shadows the field.
        /// </summary>
        private void lookForExistingEvtToRemove(ITimedEventTable iTblEvents)
        {
            for (int i = 0; i < iTblEvents.Events.Count; i++)
            {
                ITimedEvent evt = iTblEvents.Events[i];
                if (evt.Code == (byte)edbAnalysisEventCode.Analysis_End)
                {
                    iTblEvents.Events.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds the replacement Analysis_End. If Add does not yield an ITimedEvent, nothing is set.
        /// The text stored comes from textBoxAnalysisTime, not from newAnaTime.
        /// </summary>
        private void createEndOfAnalysisTimedEvent(ITimedEventTable iTblEvents, string newAnaTime)
        {
            ITimedEvent evt = iTblEvents.Events.Add() as ITimedEvent;
            if (evt == null) return;
            evt.Code = (byte)edbAnalysisEventCode.Analysis_End;
            ChangeTimeAndDisplay(evt, textBoxAnalysisTime);
        }
        /// <summary>
        /// Returns false while loading or when the table lookup yields null. For an empty table,
        /// the end time stays -1 and the last-event time stays 0 before both boxes are checked.
        /// </summary>
        private bool analysisTimeValCheck()
        {
            float currentAnaEndTime = -1;

            ITimedEventTables tbls = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            ITimedEventTable iTblEvents = tbls.Tables[tableIndex];

            if (iTblEvents != null && !pageLoading)
            {
                float timeOfLastEvt = 0;
                int lastEvtIndex = iTblEvents.Events.Count - 1;

                if (iTblEvents.Events.Count > 0)
                {
                    ITimedEvent lastEvt = getLastEvent(iTblEvents, lastEvtIndex);

                    if (lastEvt != null)
                    {
                        timeOfLastEvt = getTimeOfLastEvt(lastEvt);
                    }
                    currentAnaEndTime = getCurrentAnalysisEndTime(lastEvt, iTblEvents);
                }



                // The boxes' text is checked against the end time and latest event time gathered
                // above.
                return validateIncommingTime(currentAnaEndTime, timeOfLastEvt);
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the Analysis_End time in seconds and adds an Analysis_End event when none
        /// exists and the table has room (otherwise -1 is returned), so a read here can change the
        /// table. When several exist, the last one scanned
        /// wins.
        /// </summary>
        private float getCurrentAnalysisEndTime(ITimedEvent lastEvt, ITimedEventTable iTblEvents)
        {
            float currentAnaEndTime = -1;

            // Scans for an Analysis_End. If none is found, one is added and the table is scanned
            // again. The loop exits as soon as a value other than -1 is read, or when the table
            // cannot take another item.
            while (currentAnaEndTime == -1)
            {
                for (int i = 0; i < iTblEvents.Events.Count; i++)
                {
                    ITimedEvent evt = iTblEvents.Events[i];
                    if (evt.Code == (byte)edbAnalysisEventCode.Analysis_End)
                    {
                        //Make this .TicksText ready for seconds

                        decimal tick = -1;

                        var tmFrmtPrts = Populate.splitTimeFormat(evt.TicksText);
                        var convertVal = Populate.convertToSeconds(tmFrmtPrts);
                        // float.TryParse sets the output to 0 on failure. An end event whose text
                        // does not convert therefore yields 0, not -1, and ends the loop.
                        var convRslt = float.TryParse(convertVal, out currentAnaEndTime);

                        // The decimal parse is used only when float parsing failed but decimal
                        // succeeded. The value is then rounded to an int.
                        if (decimal.TryParse(convertVal, out tick))
                        {
                            if (!convRslt)
                            {
                                var TickStr = Convert.ToInt32(tick);
                                currentAnaEndTime = TickStr;
                            }
                        }
                    }
                }
                if (currentAnaEndTime == -1)
                {
                    if (!iTblEvents.Events.CanAddItem)
                        break;
                    // With no timed events, the new end is seeded from "0". Otherwise the seed
                    // string is built from the last event's TicksText.
                    if (lastEvt == null)
                    {
                        handleEndOfAnalysisEvt("0");
                    }
                    else
                    {
                        handleEndOfAnalysisEvt(lastEvt.TicksText + 10);
                    }
                }
            }
            return currentAnaEndTime;
        }



        /// <summary>
        /// Returns the event with the greatest time, skipping Analysis_End, Cycle_End and events
        /// shown as "----". TicksText is parsed to suit the user's time display format. Ties keep
        /// the first event found, and null is returned when nothing qualifies.
        /// </summary>
        private ITimedEvent getLastEvent(ITimedEventTable iTblEvents, int lastEvtIndex)
        {
            ITimedEvent lastEvt = iTblEvents.Events[lastEvtIndex];
            if (iTblEvents.Events.Count > 0)
            {
                ITimedEvent lastEvent = null;
                // In the Ticks and seconds formats, TicksText is a plain number, so it is compared
                // as a float.
                if (BaseUserPreferences.TicksFormat == BaseUserPreferences.TicksDisplayFormat.Ticks
                || BaseUserPreferences.TicksFormat == BaseUserPreferences.TicksDisplayFormat.ss)
                {
                    float currTimeStamp = -1;
                    for (int i = 0; i < iTblEvents.Events.Count; i++)
                    {
                        ITimedEvent evt = iTblEvents.Events[i];
                        float checkTicks = -1;

                        float.TryParse(evt.TicksText, out checkTicks);

                        if (checkTicks != -1 && evt.TicksText != "----" && checkTicks > currTimeStamp && evt.Code != (byte)edbAnalysisEventCode.Analysis_End && evt.Code != (byte)edbAnalysisEventCode.Cycle_End)
                        {
                            lastEvent = evt;
                            currTimeStamp = checkTicks;
                        }
                    }

                    return lastEvent;

                }
                else if (BaseUserPreferences.TicksFormat == BaseUserPreferences.TicksDisplayFormat.mm_ss_ss)
                {
                    // In the minutes format, text like "2:05.50" parses exactly as 2 min 5.5 s.
                    // Starting from a zero TimeSpan, only times above zero can be chosen.
                    var currTimeStamp = new TimeSpan();
                    for (int i = 0; i < iTblEvents.Events.Count; i++)
                    {
                        ITimedEvent evt = iTblEvents.Events[i];
                        var checkTicks = new TimeSpan();

                        TimeSpan.TryParseExact(evt.TicksText, "m\\:ss\\.ff", null, out checkTicks);

                        if (evt.TicksText != "----" && checkTicks > currTimeStamp && evt.Code != (byte)edbAnalysisEventCode.Analysis_End && evt.Code != (byte)edbAnalysisEventCode.Cycle_End)
                        {
                            lastEvent = evt;
                            currTimeStamp = checkTicks;
                        }
                    }

                    return lastEvent;
                }
                else
                {
                    // Any other format falls back to the general TimeSpan parser, again counting
                    // only times above zero.
                    var currTimeStamp = new TimeSpan();
                    for (int i = 0; i < iTblEvents.Events.Count; i++)
                    {
                        ITimedEvent evt = iTblEvents.Events[i];
                        TimeSpan checkTicks = new TimeSpan();
                        TimeSpan.TryParse(evt.TicksText, out checkTicks);

                        if (evt.TicksText != "----" && checkTicks > currTimeStamp && evt.Code != (byte)edbAnalysisEventCode.Analysis_End && evt.Code != (byte)edbAnalysisEventCode.Cycle_End)
                        {
                            lastEvent = evt;
                            currTimeStamp = checkTicks;
                        }
                    }

                    return lastEvent;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts the event's text to a seconds string and parses it. Text that does not parse
        /// gives 0.
        /// </summary>
        private float getTimeOfLastEvt(ITimedEvent lastEvt)
        {
            float timeStampOfLastEvt;
            var convtTimSt = TimeFormatConverter.ConvertToSeconds(lastEvt.TicksText);
            float.TryParse(convtTimSt, out timeStampOfLastEvt);
            return timeStampOfLastEvt;
        }

        /// <summary>
        /// Reads both boxes in seconds. The pair is accepted when cycle &gt;= analysis + 10,
        /// analysis &gt;= latest event time, and analysis &lt; 4300. For example, with the last
        /// event at 200 s, analysis 250 and cycle 300 pass. Analysis 295 fails, because 300 &lt;
        /// 305.
        /// </summary>
        private bool validateIncommingTime(float currentAnaEndTime, float timeOfLastEvt)
        {
            IHybridAnalyses iA = dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

            float anaTime = -1;
            var tmFrmtParts1 = Populate.splitTimeFormat(textBoxAnalysisTime.Text);
            var convertedAnaEndTime = Populate.convertToSeconds(tmFrmtParts1);
            float.TryParse(convertedAnaEndTime, out anaTime);

            float cycleTime = -1;
            var tmFrmtPrts = Populate.splitTimeFormat(textBoxCycleTime.Text);
            var convertedStrtCCTm = Populate.convertToSeconds(tmFrmtPrts);
            float.TryParse(convertedStrtCCTm, out cycleTime);


            // float.TryParse leaves 0 on failure, so this guard only excludes text that converts
            // to exactly -1.
            if (anaTime != -1 && cycleTime != -1)
            {
                if (cycleTime >= anaTime + 10 && anaTime >= timeOfLastEvt && anaTime < 4300)
                    return true;
                else
                {
                    bool stop = false;
                    // The body runs once. The first matching rule shows its warning and resets the
                    // box to the known end time, or to "---" when none is known.
                    do
                    {
                        if (!pageLoading)
                        {
                            if (anaTime > 4300)
                            {
                                MessageBox.Show("Analysis time is out of bounds", "Warning");
                                if (currentAnaEndTime >= 0)
                                    textBoxAnalysisTime.Text = currentAnaEndTime.ToString();
                                else
                                    textBoxAnalysisTime.Text = "---";
                                break;
                            }
                            else if (cycleTime < anaTime + 10)
                            {
                                MessageBox.Show("Cycle time must be 10 seconds more than the analysis time", "Warning");
                                if (currentAnaEndTime >= 0)
                                    textBoxAnalysisTime.Text = currentAnaEndTime.ToString();
                                else
                                    textBoxAnalysisTime.Text = "---";
                                break;
                            }
                            else if (anaTime < timeOfLastEvt)
                            {
                                MessageBox.Show("Analysis time can not be less than time of last event", "Warning");
                                if (currentAnaEndTime >= 0)
                                    textBoxAnalysisTime.Text = currentAnaEndTime.ToString();
                                else
                                    textBoxAnalysisTime.Text = "---";
                                break;
                            }
                            else
                            {
                                MessageBox.Show("Incorrect Entry", "Warning");
                                if (currentAnaEndTime >= 0)
                                    textBoxAnalysisTime.Text = currentAnaEndTime.ToString();
                                else
                                    textBoxAnalysisTime.Text = "---";
                                break;
                            }
                        }
                    } while (stop);
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Looks up the TicksText property on the event's runtime type and keeps it in the box's
        /// Tag. The box text is written through that property, then TicksText is read back so the
        /// box shows the event's own formatting.
        /// </summary>
        private void ChangeTimeAndDisplay(ITimedEvent item, TextBox tb)
        {
            tb.Tag = item.GetType().GetProperty("TicksText");
            var iProp = tb.Tag as System.Reflection.PropertyInfo;

            if (iProp.PropertyType == typeof(string))
            {
                iProp.SetValue(item, tb.Text, null);
                tb.Text = item.TicksText;
            }

        }

        #endregion

        /// <summary>
        /// Records that the page is being left, then defers to the base check.
        /// </summary>
        public override bool ValidateBeforeLeaving()
        {
            haveLeftPage = true;
            return base.ValidateBeforeLeaving();
        }

        public override bool OnShowing()
        {
            return base.OnShowing();
        }

        /// <summary>
        /// Shows the total from getTotalEventsNum minus 10, over 118. For example, 60 counted
        /// events across all tables shows "50/118".
        /// </summary>
        private void UpdateEventsNumDisplay()
        {
            var TotalEvents2Check = getTotalEventsNum();
            var eventNum = iTblEvents.Events.Count;
            var userAccessible = eventNum - 2;
            var difference = TotalEvents2Check - 10;
            Label_TimedEventsNumDisplay.Text = string.Format("{0}/118", difference);
        }
        /// <summary>
        /// Sums event counts over all tables. It adds one more for each table that has no event
        /// whose ObjectName contains "Analysis End". For example, tables of 5 and 7 events, with
        /// only the second lacking an end, give 13.
        /// </summary>
        private int getTotalEventsNum()
        {
            int total = 0;
            ITimedEventTables tbls = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;

            for (int t = 0; t < tbls.Tables.Count; t++)
            {
                ITimedEventTable iTblEvents = tbls.Tables[t];
                var eventNum = iTblEvents.Events.Count;
                total = total + eventNum;
            }

            int numOfTablesMissingEnd = 0;
            for (int tbl = 0; tbl < tbls.Tables.Count; tbl++)
            {
                bool foundEnd = false;
                ITimedEventTable iTblEvents = tbls.Tables[tbl];
                for (int j = 0; j < iTblEvents.Events.Count; j++)
                {
                    ITimedEvent curEvnt = iTblEvents.Events[j];

                    if (curEvnt.ObjectName.Contains("Analysis End"))
                    {
                        foundEnd = true;
                    }
                }
                if (!foundEnd)
                {
                    numOfTablesMissingEnd++;
                }
            }

            int TotalEvents2Check = total + numOfTablesMissingEnd;

            return TotalEvents2Check;
        }

        /// <summary>
        /// Handler for TabEventClass.TE_TabEvent. The message text is ignored; it only refreshes
        /// the counter.
        /// </summary>
        public void TabSelectSubscribingMth(string message)
        {
            UpdateEventsNumDisplay();
        }

        /// <summary>
        /// Registered by each row's time box through addTextBox. It works out the current analysis
        /// end, which can add an Analysis_End to the table, and parses the box's time in seconds.
        /// When nothing is loading and the table has events, that parse runs against the end time.
        /// </summary>
        public void EventTimeboxUpdate_Callback(TextBox tb)
        {
            float currentAnaEndTime = -1;
            ITimedEventTables tbls = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            ITimedEventTable iTblEvents = tbls.Tables[tableIndex];

            float timeOfLastEvt = 0;
            int lastEvtIndex = iTblEvents.Events.Count - 1;

            // Skipped while loading or for an empty table, which leaves the end time at -1 and the
            // parse below unused.
            if(iTblEvents.Events.Count > 0 && !pageLoading)
            {
                ITimedEvent lastEvt = getLastEvent(iTblEvents, lastEvtIndex);

                if(lastEvt != null)
                {
                    timeOfLastEvt = getTimeOfLastEvt(lastEvt);
                }
                currentAnaEndTime = getCurrentAnalysisEndTime(lastEvt, iTblEvents);
            }

            float newTimeSt = -1;

            if (currentAnaEndTime >= 0)
            {
                var tmFrmtPrts = Populate.splitTimeFormat(tb.Text);
                var tm2FrmtTm = Populate.convertToSeconds(tmFrmtPrts);
                float.TryParse(tm2FrmtTm, out newTimeSt);
                if (newTimeSt >= 0)
                {

                    if (currentAnaEndTime < newTimeSt)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes rows when a discrete-output or events object changes, unless its Text is "255"
        /// or a refresh or load is already running. Rows whose event is named "Invalid" are removed
        /// through delRecordOnDisplay_SpecRow; the others re-read their event.
        /// </summary>
        public override void DoUpdate(IDeviceObject iObj)
        {
            if (iObj != null && ((iObj.Section.SectionID == SectionCode.Setup_Discrete_Output) || (iObj.Section.SectionID == SectionCode.Setup_Events_Analysis)) && iObj.Text != "255" && !pageLoading)
            {
                // Setting pageLoading blocks re-entry and suppresses validation while rows change.
                pageLoading = true;
                int iLastCount = iTblEvents.Events.Count;
                for (int i = 0; i < pListVT.Count; i++)
                {
                    IGCPseudoRecord iRcd = pListVT[i];
                    ITimedEvent iT = iRcd.TargetObject as ITimedEvent;
                    if (iT.ObjectName != "Invalid")
                    {
                        iRcd.Update();
                    }
                    else
                    {
                        delRecordOnDisplay_SpecRow(pListVT, customLayoutTbl1, iRcd, i);
                    }
                }

                for (int i = 0; i < pListIGR.Count; i++)
                {
                    IGCPseudoRecord iRcd = pListIGR[i];
                    ITimedEvent iT = iRcd.TargetObject as ITimedEvent;
                    if (iT.ObjectName != "Invalid")
                    {
                        iRcd.Update();

                    }
                    else
                    {
                        delRecordOnDisplay_SpecRow(pListIGR, customLayoutTbl2, iRcd, i);
                    }
                }

                for (int i = 0; i < pListSpec.Count; i++)
                {
                    IGCPseudoRecord iRcd = pListSpec[i];
                    ITimedEvent iT = iRcd.TargetObject as ITimedEvent;
                    if (iT.ObjectName != "Invalid")
                    {
                        iRcd.Update();
                    }
                    else
                    {
                        delRecordOnDisplay_SpecRow(pListSpec, customLayoutTbl3, iRcd, i);
                    }
                }

                // Cleared before the counter refresh so later edits validate normally.
                pageLoading = false;
                UpdateEventsNumDisplay();
            }
        }

        /// <summary>
        /// Order matters. Rows commit first so each event holds its final code, sensor and time.
        /// Then the end times are written, the table is sorted with TimedEventComparer, and the
        /// cycle text is copied to matching analyses. It returns true in every case.
        /// </summary>
        public override bool DoCommit()
        {
            foreach (IGCPseudoRecord iRcd in pListVT)
                iRcd.Commit();
            foreach (IGCPseudoRecord iRcd in pListIGR)
                iRcd.Commit();
            foreach (IGCPseudoRecord iRcd in pListSpec)
                iRcd.Commit();

            if (iTevtAnalysisTime != null)
                iTevtAnalysisTime.TicksText = textBoxAnalysisTime.Text;
            if (iTevtCycleTime != null)
                iTevtCycleTime.TicksText = textBoxCycleTime.Text;
            if (iTblEvents != null)
                iTblEvents.Events.Sort(new Devices.Utilities.LogicalLayout.TimedEventComparer());
            IHybridAnalyses iA = dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            for (int i = 0; i < iA.Array.Count; i++)
                if (iTevtCycleTime != null && iA.Array[i].TimedEventTableIndex == this.tableIndex) iA.Array[i].CycleTime = iTevtCycleTime.TicksText;

            return true;
        }

        #region Valve Event

        /// <summary>
        /// Passed to _update. Only Spectrum and Integration make it sync the code combo with the
        /// event's code; Valve rows fill their code list through Populate instead.
        /// </summary>
        private enum TEV_EvntTyp
        {
            Valve,
            Integration,
            Spectrum
        }

        /// <summary>
        /// Adds a valve event, starting as Valve_Num_1, only while the counted total is below 128.
        /// The new row is appended at the bottom without re-sorting.
        /// </summary>
        private void toolStripButtonVlvAdd_Click(object sender, EventArgs e)
        {
            if (getTotalEventsNum() < 128)
            {
                var evt = iTblEvents.Events.Add() as ITimedEvent;
                if (evt != null)
                {
                    evt.Code = (byte)edbAnalysisEventCode.Valve_Num_1;
                    addRecord(new PseudoRecordVT(this, evt), pListVT, customLayoutTbl1);
                    UpdateEventsNumDisplay();
                }
            }
            else
            {
                MessageBox.Show("You have already created the total amount if timed events", "Warning");
            }
        }

        /// <summary>
        /// Removes a record from the valve list and its grid through the shared delRecord, then
        /// refreshes the counter.
        /// </summary>
        private void toolStripButtonVlvDel_Click(object sender, EventArgs e)
        {
            delRecord(pListVT, customLayoutTbl1);
            int eventTblCount = iTblEvents.Events.Count;
            UpdateEventsNumDisplay();
        }

        /// <summary>
        /// Re-orders the valve rows by field 2, which is ticks.
        /// </summary>
        private void toolStripButtonVlvSort_Click(object sender, EventArgs e)
        {
            performSort(pListVT, customLayoutTbl1, 2);
        }
        #endregion

        #region IGR Event
        /// <summary>
        /// Adds an integration event, starting as Integrate_INT, when the counted total is 128 or
        /// less.
        /// </summary>
        private void toolStripButtonIgrAdd_Click(object sender, EventArgs e)
        {
            if (!(getTotalEventsNum() > 128))
            {
                var evt = iTblEvents.Events.Add() as ITimedEvent;
                if (evt != null)
                {
                    evt.Code = (byte)edbAnalysisEventCode.Integrate_INT;
                    addRecord(new PseudoRecordIGR(this, evt), pListIGR, customLayoutTbl2);
                    UpdateEventsNumDisplay();
                }
            }
            else
            {
                MessageBox.Show("You have already created the total amount if timed events", "Warning");
            }
        }

        /// <summary>
        /// Removes a record from the integration list and grid, then refreshes the counter.
        /// </summary>
        private void toolStripButtonIgrDel_Click(object sender, EventArgs e)
        {
            delRecord(pListIGR, customLayoutTbl2);
            UpdateEventsNumDisplay();
        }

        /// <summary>
        /// Re-orders integration rows by ticks.
        /// </summary>
        private void toolStripButtonIgrSort_Click(object sender, EventArgs e)
        {
            performSort(pListIGR, customLayoutTbl2, 2);
        }
        #endregion

        #region SPEC Event
        /// <summary>
        /// Adds a spectrum event, starting as Gain_1, when the counted total is 128 or less.
        /// </summary>
        private void toolStripButtonSpcAdd_Click(object sender, EventArgs e)
        {
            if (!(getTotalEventsNum() > 128))
            {
                var evt = iTblEvents.Events.Add() as ITimedEvent;
                if (evt != null)
                {
                    evt.Code = (byte)edbAnalysisEventCode.Gain_1;
                    addRecord(new PseudoRecordSpec(this, evt), pListSpec, customLayoutTbl3);
                    UpdateEventsNumDisplay();
                }
            }
            else
            {
                MessageBox.Show("You have already created the total amount if timed events", "Warning");
            }
        }

        /// <summary>
        /// Removes a record from the spectrum list and grid, then refreshes the counter.
        /// </summary>
        private void toolStripButtonSpcDel_Click(object sender, EventArgs e)
        {
            delRecord(pListSpec, customLayoutTbl3);
            UpdateEventsNumDisplay();
        }

        /// <summary>
        /// Re-orders spectrum rows by ticks.
        /// </summary>
        private void toolStripButtonSpcSort_Click(object sender, EventArgs e)
        {
            performSort(pListSpec, customLayoutTbl3, 2);
        }
        #endregion

        #region Events Pseudo Records Base Class
        /// <summary>
        /// Shared base for the grid rows. It wraps one ITimedEvent, passed both to the base as its
        /// target object and kept as iItem. The inherited df flag makes the selection handlers
        /// ignore changes while controls are being filled.
        /// </summary>
        class PseudoRecord : GCPseudoRecord
        {
            public ITimedEvent iItem;

            protected UserControlEventTable myWin;
            /// <summary>
            /// myWin gives the row access to the owning control's dg and its time-box callback.
            /// </summary>
            public PseudoRecord(UserControlEventTable pWin, ITimedEvent pItem)
                : base(pItem)
            {
                myWin = pWin;
                iItem = pItem;
            }
            /// <summary>
            /// Syncs a row's controls to its event with df raised. Spectrum and Integration rows
            /// select the code item matching the event's code, or the first item when none matches.
            /// The detector list is rebuilt and the time text is copied from the event.
            /// </summary>
            protected static void _update(PseudoRecord rec, ComboBox cbCodes, ComboBox cbDets, TextBox tbTime, TEV_EvntTyp eventType)
            {
                rec.df = true;
                if ((eventType == TEV_EvntTyp.Spectrum) || (eventType == TEV_EvntTyp.Integration))
                {
                    if (cbCodes != null)
                    {
                        int cbIndex = 0;
                        for (; cbIndex < cbCodes.Items.Count; cbIndex++)
                        {
                            Formatting.TimedEventCode code = cbCodes.Items[cbIndex] as Formatting.TimedEventCode;

                            if ((byte)code.code == rec.iItem.Code)
                            {
                                cbCodes.SelectedIndex = cbIndex;
                                break;
                            }
                        }
                        if (cbIndex >= cbCodes.Items.Count) cbCodes.SelectedIndex = 0;
                    }
                }

                if (cbDets != null)
                {
                    cbDets.Items.Clear();
                    Populate.UpdateChannelIndexes(cbDets, rec.myWin.dg.IApp);
                    // With a single detector, any SensorIndex of 1 or more is cleared to -1, in
                    // both the combo and the event itself. For example, sensor 1 becomes -1.
                    if (cbDets.Items.Count == 1)
                    {
                        if ((rec.iItem.SensorIndex == 1) || (rec.iItem.SensorIndex > 1))
                        {
                            cbDets.SelectedIndex = -1;
                            rec.iItem.SensorIndex = -1;
                        }
                        else
                        {
                            cbDets.SelectedIndex = rec.iItem.SensorIndex;
                        }
                    }
                    else
                    {
                        // With several detectors, only index 0 or 1 is shown. -1 and anything of 2
                        // or more leave the combo blank.
                        if ((rec.iItem.SensorIndex <= 1) && (rec.iItem.SensorIndex != -1))
                        {
                            cbDets.SelectedIndex = rec.iItem.SensorIndex;
                        }
                        else
                        {
                            cbDets.SelectedIndex = -1;
                        }

                    }
                }

                tbTime.Text = rec.iItem.TicksText;
                tbTime.KeyPress += Populate.CtlLetterVal_OnKeyDown;
                rec.df = false;
            }
            /// <summary>
            /// Sorts by the chosen field of the two events. The other record must also be a
            /// PseudoRecord.
            /// </summary>
            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                return _compare(iItem, (iRec as PseudoRecord).iItem, fieldIndex);
            }
            /// <summary>
            /// Disposing a row also deletes its event. The event is removed from its parent array
            /// by Ordinal, so the parent must be a TDeviceArray of ITimedEvent.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                if (iItem != null)
                {
                    TDeviceArray<ITimedEvent> iEvts = iItem.Parent as TDeviceArray<ITimedEvent>;
                    iEvts.RemoveAt(iItem.Ordinal);
                }
            }
            /// <summary>
            /// Writes the chosen code into the event, unless the row is being filled or nothing is
            /// selected.
            /// </summary>
            private void comboBoxEvent_SelectedIndexChanged(object sender, EventArgs e)
            {
                ComboBox cb = sender as ComboBox;
                if (!df && (cb.SelectedIndex >= 0))
                {
                    var tc = cb.SelectedItem as Formatting.TimedEventCode;
                    iItem.Code = (byte)tc.code;
                }
            }
            /// <summary>
            /// The selected position in the detector list becomes the event's SensorIndex.
            /// </summary>
            private void comboBoxDetector_SelectedIndexChanged(object sender, EventArgs e)
            {
                ComboBox cb = sender as ComboBox;
                if (!df && (cb.SelectedIndex >= 0)) iItem.SensorIndex = cb.SelectedIndex;
            }

            /// <summary>
            /// Creates an empty, styled drop-down list with no items and no handler, and adds it to
            /// the row. The caller fills it and wires its events.
            /// </summary>
            protected static ComboBox _makeComboBox(PseudoRecord rec)
            {
                var cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Dock = DockStyle.Fill;
                cb.FormattingEnabled = true;
                cb.Location = new System.Drawing.Point(763, 33);
                cb.Name = "comboBox1";
                cb.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                cb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cb.Size = new System.Drawing.Size(78, 21);


                cb.EndUpdate();
                rec.addControl(cb);
                return cb;
            }
            /// <summary>
            /// Builds the event-code combo for this row from the given code list.
            /// </summary>
            protected ComboBox initCodesComboBox(Formatting.TimedEventCode[] codes)
            {
                return _initCodesComboBox(this, codes);
            }
            /// <summary>
            /// Lists every given code except Width_28000 and Width_37000, so those two can never be
            /// picked. Selection changes go to the base code handler.
            /// </summary>
            private static ComboBox _initCodesComboBox(PseudoRecord rec, Formatting.TimedEventCode[] codes)
            {
                var cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Dock = DockStyle.Fill;
                cb.FormattingEnabled = true;
                cb.Location = new System.Drawing.Point(763, 33);
                cb.Name = "comboBox1";
                cb.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                cb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cb.Size = new System.Drawing.Size(78, 21);

                cb.BeginUpdate();
                for (int i = 0; i < codes.Length; i++)
                {
                    if (codes[i].code != edbAnalysisEventCode.Width_28000 && codes[i].code != edbAnalysisEventCode.Width_37000)
                    {
                        cb.Items.Add(codes[i]);
                    }
                }

                cb.EndUpdate();
                cb.SelectedIndexChanged += rec.comboBoxEvent_SelectedIndexChanged;
                rec.addControl(cb);
                return cb;
            }
            /// <summary>
            /// Builds the detector combo for this row.
            /// </summary>
            protected ComboBox initDetectorComboBox()
            {
                return _initDetectorComboBox(this);
            }
            /// <summary>
            /// Fills the list from Populate.UpdateChannelIndexes for the current application, and
            /// routes selections to the detector handler.
            /// </summary>
            private static ComboBox _initDetectorComboBox(PseudoRecord rec)
            {
                var cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Dock = DockStyle.Fill;
                cb.FormattingEnabled = true;
                cb.Location = new System.Drawing.Point(763, 33);
                cb.Name = "comboBox2";
                cb.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                cb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cb.Size = new System.Drawing.Size(78, 21);

                cb.BeginUpdate();
                Populate.UpdateChannelIndexes(cb, rec.myWin.dg.IApp);
                cb.EndUpdate();
                cb.SelectedIndexChanged += rec.comboBoxDetector_SelectedIndexChanged;
                rec.addControl(cb);
                return cb;
            }
            /// <summary>
            /// Builds the time box for this row.
            /// </summary>
            protected TextBox initTimeTextBox()
            {
                return _initTimeTextBox(this);
            }
            /// <summary>
            /// Tag holds the TicksText PropertyInfo, as in ChangeTimeAndDisplay. addTextBox ties
            /// the box to the owner's EventTimeboxUpdate_Callback, fired on Enter.
            /// </summary>
            private static TextBox _initTimeTextBox(PseudoRecord rec)
            {
                var tb = new TextBox();
                tb.Dock = DockStyle.Fill;
                tb.Location = new System.Drawing.Point(563, 33);
                tb.Name = "textBox1";
                tb.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                tb.Size = new System.Drawing.Size(194, 20);
                tb.Tag = rec.iItem.GetType().GetProperty("TicksText");
                tb.Click += Populate.SelectContent_OnClick;
                rec.addTextBox(tb, rec.myWin.EventTimeboxUpdate_Callback, GCPseudoRecord.dataEntryType.OnEnter);

                return tb;
            }
            /// <summary>
            /// Field 0 compares Code, 1 compares SensorIndex and 2 compares Ticks, all as ints. Any
            /// other index leaves both at 0, so the records compare equal.
            /// </summary>
            private static int _compare(ITimedEvent evtX, ITimedEvent evtY, int fieldIndex)
            {
                int x = 0;
                int y = 0;

                switch (fieldIndex)
                {
                    case 0: x = evtX.Code; y = evtY.Code; break;
                    case 1: x = evtX.SensorIndex; y = evtY.SensorIndex; break;
                    case 2: x = evtX.Ticks; y = evtY.Ticks; break;
                }

                if (x < y)
                    return -1;
                if (x > y)
                    return 1;
                return 0;
            }
        }
        #endregion

        #region VT record class
        /// <summary>
        /// Valve row with four controls: a discrete-output picker, a two-entry state list, a
        /// detector list and a time box. A GCTimedEventDiscrete tracks the output and state and
        /// yields the event code.
        /// </summary>
        class PseudoRecordVT : PseudoRecord
        {
            private ComboBox cbVarOptions;
            private ComboBox comboBox2;
            private ComboBox comboBox3;
            private TextBox tbValveTime;
            private GCTimedEventDiscrete eventManager;
            public PseudoRecordVT(UserControlEventTable pWin, ITimedEvent pItem)
                : base(pWin, pItem)
            {
                // df stays raised while the controls are built and wired, so filling them does not
                // write back into the event.
                df = true;
                // Derives the discrete output and its state from the event's current code.
                eventManager = Populate.CreateDiscreteEvent(pItem);
                cbVarOptions = _makeComboBox(this);
                cbVarOptions.SelectedIndexChanged += comboBoxEvent_SelectedIndexChanged;
                cbVarOptions.MouseWheel += Populate.Control_MouseWheel;
                Populate.UpdateTimedEventDiscretes(cbVarOptions, iItem);
                comboBox2 = _makeComboBox(this);
                _updateOptions(comboBox2, eventManager);
                comboBox2.SelectedIndexChanged += comboBoxState_SelectedIndexChanged;
                comboBox2.MouseWheel += Populate.Control_MouseWheel;
                comboBox3 = initDetectorComboBox();
                comboBox3.MouseWheel += Populate.Control_MouseWheel;
                // A SensorIndex beyond the detector list leaves nothing selected.
                comboBox3.SelectedIndex = (pItem.SensorIndex < comboBox3.Items.Count) ? pItem.SensorIndex : -1;
                tbValveTime = initTimeTextBox();
                tbValveTime.Text = iItem.TicksText;
                tbValveTime.KeyPress += Populate.CtlLetterVal_OnKeyDown;

                // Lowered before _update, which raises and lowers df itself.
                df = false;
                _update(this, cbVarOptions, comboBox3, tbValveTime, TEV_EvntTyp.Valve);
                // A preferences change re-runs _update, so the time text follows the new display
                // format.
                TORRADOR_Callbacks.PreferencesChangedEvent += TORRADOR_Callbacks_PreferencesChangedEvent;
            }
            /// <summary>
            /// Rebuilds the discrete manager from the picked output and refreshes the state list.
            /// The combined code is then stored in the event.
            /// </summary>
            private void comboBoxEvent_SelectedIndexChanged(object sender, EventArgs e)
            {
                ComboBox cb = sender as ComboBox;
                if (!df && (cb.SelectedIndex >= 0))
                {
                    eventManager = Populate.CreateDiscreteEvent(cb, eventManager);
                    _updateOptions(comboBox2, eventManager);
                    iItem.Code = eventManager.Code;
                }
            }
            /// <summary>
            /// Index 1 is the second state entry, built from GetCodeText(true). So any index above
            /// 0 sets State true before the code is recomputed.
            /// </summary>
            private void comboBoxState_SelectedIndexChanged(object sender, EventArgs e)
            {
                ComboBox cb = sender as ComboBox;
                if (!df && (cb.SelectedIndex >= 0))
                {
                    eventManager.State = (comboBox2.SelectedIndex > 0);
                    iItem.Code = eventManager.Code;
                }
            }

            void TORRADOR_Callbacks_PreferencesChangedEvent()
            {
                _update(this, cbVarOptions, comboBox3, tbValveTime, TEV_EvntTyp.Valve);
            }
            /// <summary>
            /// Refreshes only the output picker and time text from the event. State and detector
            /// are left as they are.
            /// </summary>
            public override void Update()
            {
                Populate.UpdateTimedEventDiscretes(cbVarOptions, iItem);
                tbValveTime.Text = iItem.TicksText;
            }
            /// <summary>
            /// After the base commit, the code is recomputed from the state list. No detector
            /// selected stores sensor 0. The time text is written last.
            /// </summary>
            public override void Commit()
            {
                base.Commit();
                eventManager.State = (comboBox2.SelectedIndex > 0);
                iItem.Code = eventManager.Code;
                iItem.SensorIndex = (comboBox3.SelectedIndex >= 0) ? comboBox3.SelectedIndex : 0;
                iItem.TicksText = tbValveTime.Text;
            }
            /// <summary>
            /// Fills the state list with the false text first and the true text second, then
            /// selects the entry matching the current State.
            /// </summary>
            private static void _updateOptions(ComboBox cb, GCTimedEventDiscrete evt)
            {
                cb.BeginUpdate();
                cb.Items.Clear();
                cb.Items.Add(evt.GetCodeText(false));
                cb.Items.Add(evt.GetCodeText(true));
                cb.SelectedIndex = evt.State ? 1 : 0;
                cb.EndUpdate();
            }
        }
        #endregion

        #region IGR record class
        /// <summary>
        /// Integration row: a code list limited to Formatting.IntegrationEvents, a detector list
        /// and a time box.
        /// </summary>
        class PseudoRecordIGR : PseudoRecord
        {
            private ComboBox comboBox1;
            private ComboBox cbDets;
            private TextBox tbIntigrationTime;
            public PseudoRecordIGR(UserControlEventTable pWin, ITimedEvent pItem)
                : base(pWin, pItem)
            {
                // df is held up through _update, so syncing the combos does not fire their
                // write-back handlers.
                df = true;
                comboBox1 = initCodesComboBox(Formatting.IntegrationEvents);
                comboBox1.MouseWheel += Populate.Control_MouseWheel;
                cbDets = initDetectorComboBox();
                cbDets.MouseWheel += Populate.Control_MouseWheel;
                tbIntigrationTime = initTimeTextBox();
                TORRADOR_Callbacks.PreferencesChangedEvent += TORRADOR_Callbacks_PreferencesChangedEvent;
                _update(this, comboBox1, cbDets, tbIntigrationTime, TEV_EvntTyp.Integration);
                df = false;
            }
            void TORRADOR_Callbacks_PreferencesChangedEvent()
            {
                _update(this, comboBox1, cbDets, tbIntigrationTime, TEV_EvntTyp.Integration);
            }
            /// <summary>
            /// Only the time text is refreshed from the event.
            /// </summary>
            public override void Update()
            {
                System.Type t = TargetObject.GetType();
                ITimedEvent iT = TargetObject as ITimedEvent;
                if (iT.ObjectName != "Invalid")
                {
                    
                }
                else
                {
                }
                tbIntigrationTime.Text = iItem.TicksText;
            }
        }
        #endregion

        #region Spectrum record class
        /// <summary>
        /// Spectrum row: a code list limited to Formatting.SpectrumGainEvents, a detector list and
        /// a time box.
        /// </summary>
        class PseudoRecordSpec : PseudoRecord
        {
            private ComboBox comboBox1;
            private ComboBox comboBox2;
            private TextBox tbSpecTime;
            public PseudoRecordSpec(UserControlEventTable pWin, ITimedEvent pItem)
                : base(pWin, pItem)
            {
                // As in the integration row, df covers construction and the first _update.
                df = true;
                comboBox1 = initCodesComboBox(Formatting.SpectrumGainEvents);
                comboBox1.MouseWheel += Populate.Control_MouseWheel;
                comboBox2 = initDetectorComboBox();
                comboBox2.MouseWheel += Populate.Control_MouseWheel;
                tbSpecTime = initTimeTextBox();
                TORRADOR_Callbacks.PreferencesChangedEvent += TORRADOR_Callbacks_PreferencesChangedEvent;
                _update(this, comboBox1, comboBox2, tbSpecTime, TEV_EvntTyp.Spectrum);
                df = false;
            }
            void TORRADOR_Callbacks_PreferencesChangedEvent()
            {
                _update(this, comboBox1, comboBox2, tbSpecTime, TEV_EvntTyp.Spectrum);
            }
            /// <summary>
            /// Refreshes the time text, then runs the base update.
            /// </summary>
            public override void Update()
            {
                tbSpecTime.Text = iItem.TicksText;
                base.Update();
            }
        }
        #endregion
    }
}
