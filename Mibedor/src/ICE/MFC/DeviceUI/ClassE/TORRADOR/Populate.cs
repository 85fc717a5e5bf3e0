using static Mibedor.Devices.DeviceEvents;
using static Mibedor.Devices.ReportFormatting;
using Mibedor.ICE.MFC.DeviceUI;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.Services;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Holds only static members, so all its state is shared by every screen that uses it.
    /// </summary>
    internal sealed class Populate
    {
        #region Variables declared below
        /// <summary>
        /// Pivot table properties copied by SetApplication; exposed through AllComponents and used
        /// to fill component combo boxes.
        /// </summary>
        static IPivotItem[] allComponents;
        /// <summary>
        /// Discrete inputs of the current application; UpdateDiscreteInputsCb and
        /// UpdateDIAndPassFailCb list its first four entries.
        /// </summary>
        static TDeviceArray<IDiscreteIn> iArrayDis;
        /// <summary>
        /// Discrete outputs of the current application, the source for both iDOTimedEvents and
        /// iDOControls.
        /// </summary>
        static TDeviceArray<IDiscreteOut> iArrayDos;
        /// <summary>
        /// The core results child whose ObjectID is GCBitPatterns; its Children are indexed by the
        /// same positions as the discrete input combo box entries.
        /// </summary>
        static DTBits<uint> resultDis;
        /// <summary>
        /// Up to 20 mapped discrete outputs offered as control outputs; slots at or past the output
        /// count stay null.
        /// </summary>
        static IDiscreteOut[] iDOControls;
        /// <summary>
        /// Twelve outputs bound to timed events, taken from the absolute output positions 0 to 7
        /// and 9 to 12.
        /// </summary>
        static IDiscreteOut[] iDOTimedEvents;
        /// <summary>
        /// Fifteen timed-event templates; combo box positions filled by UpdateTimedEventDiscretes
        /// equal indexes into this array.
        /// </summary>
        static GCTimedEventDiscrete[] tevDiscretes;
        #endregion

        #region Functions below
        /// <summary>
        /// Compares each open popout's exact runtime type with usingForm, so a subclass of
        /// usingForm does not count as a match; null entries in the list are skipped and an empty
        /// list gives false.
        /// </summary>
        public static bool checkIfPopoutOpen(MainFormGC mainForm, Type usingForm)
        {
            List<GCUserControl> currentPopouts = mainForm.returnListOfOpenPopouts();

            for (int i = 0; i < currentPopouts.Count; i++)
            {
                GCUserControl eachPopOut = currentPopouts[i];
                if (eachPopOut != null)
                {
                    Type findOutType = eachPopOut.GetType();

                    if (usingForm == findOutType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The hover look comes from swapping BackgroundImage in the enter and leave handlers, so
        /// the built-in flat hover colour is made transparent and the border removed to keep them
        /// from showing over the image.
        /// </summary>
        public static void Button_HookUpHoverEffect(Button button)
        {
            button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.BorderSize = 0;
            button.MouseEnter += Button_OnEnter_BackgroundHover;
            button.MouseLeave += Button_OnLeave_BackgroundHover;
        }
        /// <summary>
        /// Same wiring as the single-button overload for each button in the list, except that the
        /// border size is left as it is.
        /// </summary>
        public static void Button_HookUpHoverEffect(List<Button> buttons)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                Button eachButton = buttons[i];
                eachButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
                eachButton.MouseEnter += Button_OnEnter_BackgroundHover;
                eachButton.MouseLeave += Button_OnLeave_BackgroundHover;
            }
        }
        /// <summary>
        /// Shows the selected image while the pointer is over the button; sender must be a Button.
        /// </summary>
        public static void Button_OnEnter_BackgroundHover(object sender, EventArgs e)
        {
            Button button = sender as Button;
            button.BackgroundImage = Resources.buttonArchivesEmpty_Selected;
        }
        /// <summary>
        /// Puts back the normal image when the pointer leaves; paired with the enter handler above.
        /// </summary>
        public static void Button_OnLeave_BackgroundHover(object sender, EventArgs e)
        {
            Button button = sender as Button;
            button.BackgroundImage = Resources.ButtonAverages_TORRADOR;
        }
        /// <summary>
        /// Add this event to all controls in the GUI that take dig/numb input and it will limit the input characters to only such types
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void CtlLetterVal_OnKeyDown(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the character; control characters such as backspace stay
            // allowed so the text can still be edited, and '.' and ':' are allowed for decimal and
            // time entry such as "1:30.5".
            if (!Char.IsControl(e.KeyChar)
                && !Char.IsDigit(e.KeyChar)
                && (e.KeyChar != '.')
                && (e.KeyChar != ':'))
            {
                e.Handled = true;
            }
        }
        public static void SelectContent_OnClick(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
        /// <summary>
        /// Runs only when Return is pressed: an integer outside 0 to 4300 or any non-empty text
        /// that is not an integer is replaced by currentVal. For example "5000" and "12.5" both
        /// revert, while an empty box is left empty here.
        /// </summary>
        public static void CtrLimitlVal_OnEnter(object sender, KeyEventArgs e, string currentVal)
        {
            if (e.KeyCode == Keys.Return)
            {
                TextBox currentValue = sender as TextBox;
                string val = currentValue.Text;
                int result = -1;
                bool restrictVal = int.TryParse(val, out result);
                if (restrictVal)
                {
                    if ((result < 0) || (result > 4300))
                        currentValue.Text = currentVal;
                }
                else
                {
                    if (val != String.Empty)
                        currentValue.Text = currentVal;
                }
            }
        }
        /// <summary>
        /// Same range check as the Return handler, but when leaving the box an empty or non-integer
        /// text also reverts to currentVal, so the box never stays empty after focus moves.
        /// </summary>
        public static void CtrLimitlVal_OnLeave(object sender, EventArgs e, string currentVal)
        {
            TextBox currentValue = sender as TextBox;
            string val = currentValue.Text;
            int result = -1;
            bool restrictVal = int.TryParse(val, out result);
            if (restrictVal)
            {
                if ((result < 0) || (result > 4300))
                    currentValue.Text = currentVal;
            }
            else
            {
                currentValue.Text = currentVal;
            }
        }

        /// <summary>
        /// Used to make all textboxes read only regardless
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ReadOnlyCtlVal(object sender, KeyPressEventArgs e)
        {
            // Every key press is discarded whenever there is a sender, so users can select and
            // copy text but not type into it.
            if (sender != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// True only for whole numbers from 0 to 100 inclusive; "100" passes, while "101", "-1",
        /// "50.5" and "" all give false.
        /// </summary>
        public static bool PercentageVal(string text)
        {
            bool result = false;
            int percent;
            if(int.TryParse(text,out percent))
            {
                if (percent >= 0 && percent <= 100)
                {
                    result = true;
                    return result;
                }
                else { result = false; return result; }
            }
            else return false;
        }

        /// <summary>
        /// deal with scrolling out of controls when hovering over them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Control_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel event args are cast to HandledMouseEventArgs and marked handled, which
            // stops the hovered control from acting on the wheel; the cast assumes the event
            // really is a mouse wheel event.
            System.Windows.Forms.HandledMouseEventArgs ev = e as System.Windows.Forms.HandledMouseEventArgs;
            ev.Handled = true;
        }


        /// <summary>
        /// Toggles the panel and keeps the button image in step: the selected image while the panel
        /// is shown, the normal image once it is hidden.
        /// </summary>
        public static void ShowHideVariableManu(Panel panel_VarOptions, Button button)
        {
            if (panel_VarOptions.Visible)
            {
                panel_VarOptions.Visible = false;
                button.BackgroundImage = Resources.ButtonAverages_TORRADOR;
            }
            else
            {
                panel_VarOptions.Visible = true;
                button.BackgroundImage = Resources.buttonArchivesEmpty_Selected;
            }
        }

        /// <summary>
        /// A new ToolTip object is created on every call, so calling it twice for one button
        /// creates two tooltips.
        /// </summary>
        public static void createDragAndDropTooltip(Button btn)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btn, "This control is drag and drop compatable. Use the 'Variable Options' menu to drag over variables to this control.");
        }
        /// <summary>
        /// Reads the variable on the second input lead (index 1) of the first PID gate found by
        /// GetPIDLogicGate; null when there is no PID gate.
        /// </summary>
        public static IVariableAttribute GetSetpoint(IDeviceApplication iApp)
        {
            ILogicGate gate = GetPIDLogicGate(iApp);
            if (gate != null)
                return gate.InputLeads[1].Variable;
            else
                return null;
        }
        /// <summary>
        /// Returns the first Subtract gate of the first diagram named "Oven Lockout" that has one,
        /// without checking the rest of the diagram's layout; null when none is found.
        /// </summary>
        public static ILogicGate GetLockoutLogicGate(IDeviceApplication iApp)
        {
            ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (diagrams.UIElementDiagrams.Count > 0)
            {
                for (int i = 0; i < diagrams.UIElementDiagrams.Count; i++)
                {
                    ILogicDiagram diagram = diagrams.UIElementDiagrams[i];
                    if (diagram.Name == "Oven Lockout")
                    {
                        for (int j = 0; j < diagram.Array.Count; j++)
                        {
                            ILogicGate gate = diagram.Array[j];
                            if (gate.LogicType == edbLogicType.Subtract)
                                return gate;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Like GetLockoutLogicGate, but a diagram counts only when its first four gates pass the
        /// layout checks and its wait-for event runs every sample. Because checkGateOne requires
        /// gate 0 to be Subtract, the gate returned is always the diagram's first gate.
        /// </summary>
        public static ILogicGate GetLockoutLogicSubGate(IDeviceApplication iApp)
        {
            ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (diagrams.UIElementDiagrams.Count > 0)
            {
                for (int i = 0; i < diagrams.UIElementDiagrams.Count; i++)
                {
                    ILogicDiagram diagram = diagrams.UIElementDiagrams[i];
                    if (diagram.Name == "Oven Lockout")
                    {
                        // All five checks are evaluated before testing, so checkLockoutEvent runs
                        // even when a gate check has already failed.
                        bool gate1 = checkGateOne(diagram);
                        bool gate2 = checkGateTwo(diagram);
                        bool gate3 = checkGateThree(diagram);
                        bool gate4 = checkGateFour(diagram);
                        bool checkEvent = checkLockoutEvent(diagram);
                        if ((gate1 && gate2 && gate3) && gate4)
                        {
                            if (checkEvent)
                            {
                                for (int j = 0; j < diagram.Array.Count; j++)
                                {
                                    ILogicGate gate = diagram.Array[j];
                                    if (gate.LogicType == edbLogicType.Subtract)
                                        return gate;
                                }
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first "Oven Lockout" diagram that passes all four gate checks and the
        /// every-sample event check, or null; a diagram with the right name that fails lets the
        /// search go on to later diagrams.
        /// </summary>
        public static ILogicDiagram TestGetLockoutDiagram(IDeviceApplication iApp)
        {
            ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (diagrams.UIElementDiagrams.Count > 0)
            {
                for (int i = 0; i < diagrams.UIElementDiagrams.Count; i++)
                {
                    ILogicDiagram diagram = diagrams.UIElementDiagrams[i];
                    if (diagram.Name == "Oven Lockout")
                    {
                        bool gate1 = checkGateOne(diagram);
                        bool gate2 = checkGateTwo(diagram);
                        bool gate3 = checkGateThree(diagram);
                        bool gate4 = checkGateFour(diagram);
                        bool checkEvent = checkLockoutEvent(diagram);
                        if ((gate1 && gate2 && gate3) && gate4)
                        {
                            if (checkEvent)
                            {
                               return diagram;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a status code: 100 when an "Oven Lockout" diagram has the expected gates and an
        /// every-sample event, 102 when the gates match but the event does not, and 101 when no
        /// diagram with that name has the expected gates.
        /// </summary>
        public static int IsLockoutBlockSetup(IDeviceApplication iApp)
        {
            ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (diagrams.UIElementDiagrams.Count > 0)
            {
                for (int i = 0; i < diagrams.UIElementDiagrams.Count; i++)
                {
                    ILogicDiagram diagram = diagrams.UIElementDiagrams[i];
                    if (diagram.Name == "Oven Lockout")
                    {
                        bool gate1 = checkGateOne(diagram);
                        bool gate2 = checkGateTwo(diagram);
                        bool gate3 = checkGateThree(diagram);
                        bool gate4 = checkGateFour(diagram);
                        bool checkEvent = checkLockoutEvent(diagram);
                        // A named diagram whose gates fail neither returns nor stops the loop, so
                        // a later diagram with the same name can still give 100 or 102.
                        if ((gate1 && gate2 && gate3) && gate4)
                        {
                            if (checkEvent)
                            {
                                return 100;
                            }
                            else
                                return 102;
                        }
                    }
                }
            }
            return 101;
        }

        /// <summary>
        /// The lockout layout is fixed by position: gate 0 must be Subtract with both input leads
        /// set. The count check returns false for a diagram with no gates instead of indexing past
        /// the end.
        /// </summary>
        private static bool checkGateOne(ILogicDiagram iDgm)
        {
            bool result = false;
            if (iDgm.Array.Count < 1)
                return result;
            ILogicGate gate1 = iDgm.Array[0];
            if (gate1.LogicType == edbLogicType.Subtract &&
                gate1.InputLeads[0] != null && gate1.InputLeads[1] != null)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Gate 1 must be Abs with its first input lead set; fewer than two gates gives false.
        /// </summary>
        private static bool checkGateTwo(ILogicDiagram iDgm)
        {
            bool result = false;
            if (iDgm.Array.Count < 2)
                return result;
            ILogicGate gate2 = iDgm.Array[1];
            if (gate2.LogicType == edbLogicType.Abs &&
                   gate2.InputLeads[0] != null)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Gate 2 must be GT with both input leads set; fewer than three gates gives false.
        /// </summary>
        private static bool checkGateThree(ILogicDiagram iDgm)
        {
            bool result = false;
            if (iDgm.Array.Count < 3)
                return result;
            ILogicGate gate3 = iDgm.Array[2];
            if (gate3.LogicType == edbLogicType.GT &&
                   gate3.InputLeads[0] != null && gate3.InputLeads[1] != null)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Gate 3 must be OR with both input leads set; fewer than four gates gives false.
        /// </summary>
        private static bool checkGateFour(ILogicDiagram iDgm)
        {
            bool result = false;
            if (iDgm.Array.Count < 4)
                return result;
            ILogicGate gate4 = iDgm.Array[3];
            if (gate4.LogicType == edbLogicType.OR &&
                   gate4.InputLeads[0] != null && gate4.InputLeads[1] != null)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// True only when the diagram waits on an event generator whose wrapped object is a
        /// GeneratorWrapper with interval EverySample; a diagram with no generator gives false.
        /// </summary>
        private static bool checkLockoutEvent(ILogicDiagram iDgm)
        {
            bool result = false;
            if (iDgm.WaitFor.EventFlagGenerator != null)
            {
                GeneratorWrapper gw = iDgm.WaitFor.EventFlagGenerator.MorphedObject as GeneratorWrapper;
                if (gw.interval == Mibedor.Devices.DeviceEvents.edbSchedule.EverySample)
                {
                    result = true;
                }
            }
            return result;
        }



        /// <summary>
        /// Scans every diagram in order and every gate in each diagram, returning the first PID
        /// gate met; null when there are none. The empty-count branch does nothing, and an empty
        /// diagram list simply skips the loop.
        /// </summary>
        public static ILogicGate GetPIDLogicGate(IDeviceApplication iApp)
        {
            ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (diagrams.UIElementDiagrams.Count == 0)
            {
            }
            for (int i = 0; i < diagrams.UIElementDiagrams.Count; i++)
            {
                ILogicDiagram diagram = diagrams.UIElementDiagrams[i];
                for (int j = 0; j < diagram.Array.Count; j++)
                {
                    ILogicGate gate = diagram.Array[j];
                    if (gate.LogicType == edbLogicType.PID)
                        return gate;
                }
            }
            return null;
        }
        /// <summary>
        /// Pivot items cached by SetApplication; setting it replaces the array that
        /// UpdateAllComponentsList uses.
        /// </summary>
        public static IPivotItem[] AllComponents
        {
            get
            {
                return allComponents;
            }

            set
            {
                allComponents = value;
            }
        }
        #region SendReportToExcel
        /// <summary>
        /// Writes the report as text to the clipboard, then opens a new visible Excel workbook and
        /// pastes the clipboard into cell A1, so the workbook receives whatever the clipboard holds
        /// at paste time. Windows Forms clipboard calls need an STA thread.
        /// </summary>
        public static void SendReportToExcel(ReportDocument rptDoc)
        {
            if (rptDoc != null)
            {
                // Clearing first means an empty report leaves nothing on the clipboard to paste,
                // rather than older clipboard content.
                System.Windows.Forms.Clipboard.Clear();
                StringBuilder sb = new StringBuilder();
                Reporting.ToStringBuilder(rptDoc, sb);
                if (sb.Length > 0)
                    System.Windows.Forms.Clipboard.SetData(DataFormats.Text, sb.ToString());

                //Declaration
                Microsoft.Office.Interop.Excel.Application xlAp;
                Microsoft.Office.Interop.Excel.Workbook xlWb;
                Microsoft.Office.Interop.Excel.Worksheet xlWs;
                Microsoft.Office.Interop.Excel.Range xlCell;

                //Instantiate Excel and start a new workbook.
                xlAp = new Microsoft.Office.Interop.Excel.Application();
                // Excel is made visible and left open for the user; this method does not close or
                // release it.
                xlAp.Visible = true;
                xlWb = xlAp.Workbooks.Add("");

                xlWs = (Microsoft.Office.Interop.Excel.Worksheet)xlWb.ActiveSheet;
                // Centres every cell of the sheet before the paste, so pasted values show centred.
                xlWs.Cells.Style.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                //Get instance of clipboard object for copy pasting data to excel. 
                var xx = System.Windows.Forms.Clipboard.GetDataObject();
                string blah = System.Windows.Forms.Clipboard.GetText();
                xlCell = xlWs.Range["A1"];
                // Paste works from the clipboard that was filled above; xx and blah only read it
                // back and are not passed on.
                xlWs.Paste(xlCell, false);
            }
        }
        #endregion
        /// <summary>
        /// Splits "h:m:s" text on ':'; "1:02:03" gives {"1","02","03"} and text without a colon
        /// gives a one-item array.
        /// </summary>
        public static string[] splitTimeFormat(string text)
        {
            return text.Split(':');
        }
        /// <summary>
        /// Rounds, in place, each part that contains a '.' to a whole number and returns the same
        /// array. Rounding uses Math.Round's default to-even rule, so "30.6" becomes "31" and "2.5"
        /// becomes "2"; a part that fails to parse becomes "0".
        /// </summary>
        public static string[] roundDecimalForSplit(string[] timeArray)
        {

            for (int i = 0; i < timeArray.Length; i++)
            {
                string item = timeArray[i];
                if (item.Contains("."))
                {
                    decimal d;
                    decimal.TryParse(item, out d);
                    decimal result = Math.Round(d, 0);
                    timeArray[i] = result.ToString();
                }
            }
            return timeArray;
        }
        /// <summary>
        /// Adds the parts from the right: the last part counts as seconds, the one before it as
        /// minutes, the third from the end as hours, and any further parts are ignored. For
        /// {"1","02","03"}: 3 + 2·60 + 1·3600 = 3723, returned as "3723".
        /// </summary>
        public static string convertToSeconds(string[] timeArray)
        {
            string result;
            float sumation = 0;
            int count = 0;
            // Walking from the end lets "90" mean 90 seconds and "1:30" mean 90 seconds, whatever
            // the number of parts.
            for (int i = timeArray.Length - 1; i >= 0; i--)
            {
                count += 1;
                string item = timeArray[i];
                switch (count)
                {
                    case 1:
                        sumation += parseTime(timeArray[i]);
                        break;
                    case 2:
                        sumation += parseTime(timeArray[i]) * 60;
                        break;
                    case 3:
                        sumation += parseTime(timeArray[i]) * 3600;
                        break;
                    case 4:
                        break;

                }
            }
            result = sumation.ToString();
            return result.ToString();
        }
        /// <summary>
        /// Same summing as convertToSeconds after splitting on ':', but the parts are not rounded
        /// first: "1:30.5" gives 30.5 + 60 = 90.5 and returns "90.5".
        /// </summary>
        public static string RoundToSeconds(string text)
        {
            string result;
            string[] timeArray = splitTimeFormat(text);
            float sumation = 0;
            int count = 0;
            for (int i = timeArray.Length - 1; i >= 0; i--)
            {
                count += 1;
                string item = timeArray[i];
                switch (count)
                {
                    case 1:
                        sumation += parseTime(timeArray[i]);
                        break;
                    case 2:
                        sumation += parseTime(timeArray[i]) * 60;
                        break;
                    case 3:
                        sumation += parseTime(timeArray[i]) * 3600;
                        break;
                    case 4:
                        break;

                }
            }
            result = sumation.ToString();
            return result.ToString();
        }
        /// <summary>
        /// Parses with the current culture; text that fails to parse counts as 0 because TryParse
        /// sets the result to 0, so "a:30" gives 30 seconds.
        /// </summary>
        static private float parseTime(string text)
        {
            float result;
            float.TryParse(text, out result);
            return result;

        }
        /// <summary>
        /// Collects the leaves under parent depth-first in tree order; a node with no children
        /// returns itself. For a root with child A (leaves a1, a2) and leaf B the result is a1, a2,
        /// B.
        /// </summary>
        public static List<TreeNode> getDropNodes(TreeNode parent)
        {
            List<TreeNode> ret = new List<TreeNode>();
            if (parent.Nodes.Count == 0)
            {
                ret.Add(parent);
            }
            else
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    List<TreeNode> nl = getDropNodes(child);
                    foreach (TreeNode node in nl)
                        ret.Add(node);
                }
            }
            return ret;

        }
        /// <summary>
        /// Depth-first over the leaves: each leaf whose Tag is an IDeviceObject becomes a variable
        /// attribute in the graphic item's section; branch nodes and leaves with other tags add
        /// nothing, so the list may be empty.
        /// </summary>
        public static List<IVariableAttribute> _getDropNodes(TreeNode parent, IDeviceApplication iapp, IGraphicDisplayItem IItem)
        {
            List<IVariableAttribute> ret = new List<IVariableAttribute>();
            if (parent.Nodes.Count == 0)
            {
                if (parent.Tag is IDeviceObject)
                {
                    uint? offset = (parent.Tag as IDeviceObject).ByteOffset;
                    ret.Add(iapp.CreateVariableAttribute(IItem.Section, parent.Tag as IDeviceObject));
                }
            }
            else
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    List<IVariableAttribute> nl = _getDropNodes(child, iapp, IItem);
                    if (nl.Count > 0)
                        ret.AddRange(nl);
                }
            }
            return ret;

        }
        /// <summary>
        /// Same walk as the graphic-item overload, with the section taken from the user archive.
        /// </summary>
        public static List<IVariableAttribute> _getDropNodes(TreeNode parent, IDeviceApplication iapp, IUserArchive IItem)
        {
            List<IVariableAttribute> ret = new List<IVariableAttribute>();
            if (parent.Nodes.Count == 0)
            {
                if (parent.Tag is IDeviceObject)
                {
                    uint? offset = (parent.Tag as IDeviceObject).ByteOffset;
                    ret.Add(iapp.CreateVariableAttribute(IItem.Section, parent.Tag as IDeviceObject));
                }
            }
            else
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    List<IVariableAttribute> nl = _getDropNodes(child, iapp, IItem);
                    if (nl.Count > 0)
                        ret.AddRange(nl);
                }
            }
            return ret;

        }
        /// <summary>
        /// Same walk as the graphic-item overload, with the section taken from the period sample.
        /// </summary>
        public static List<IVariableAttribute> _getDropNodes(TreeNode parent, IDeviceApplication iapp, IPeriodSample IItem)
        {
            List<IVariableAttribute> ret = new List<IVariableAttribute>();
            if (parent.Nodes.Count == 0)
            {
                if (parent.Tag is IDeviceObject)
                {
                    uint? offset = (parent.Tag as IDeviceObject).ByteOffset;
                    ret.Add(iapp.CreateVariableAttribute(IItem.Section, parent.Tag as IDeviceObject));
                }
            }
            else
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    List<IVariableAttribute> nl = _getDropNodes(child, iapp, IItem);
                    if (nl.Count > 0)
                        ret.AddRange(nl);
                }
            }
            return ret;
        }
        /// <summary>
        /// Brings an application to the layout these screens expect: at least five analysis timed
        /// events, fixed scaling on analog inputs 0 to 2, and analysis and archive entries for
        /// every product stream. Inputs 0 and 1 span 0 to 2^28 counts, and input 2 maps 0 to 65535
        /// counts onto 0 to 250.
        /// </summary>
        public static void Validate(IDeviceApplication iapp)
        {
            IHybridMoleComponentCalTables calTables = iapp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            ITimedEventTable iTimedEvt = iapp[SectionCode.Setup_Events_Analysis] as ITimedEventTable;
            // Adds events until there are five; a table that already has five or more is left as
            // it is.
            while (iTimedEvt.Events.Count < 5)
            {
                iTimedEvt.Events.Add();
            }

            IAnalogIns iAIN = iapp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            // This comparison has an empty body, so input 0 is set to TCD whatever its class was.
            if (iAIN.AnalogInputs[0].SensorClass != edbSensorClass.TCD)
            { };
            iAIN.AnalogInputs[0].SensorClass = edbSensorClass.TCD;
            iAIN.AnalogInputs[0].InputZero = 0F;
            iAIN.AnalogInputs[0].InputSpan = (float)Math.Pow(2, 28);
            iAIN.AnalogInputs[1].InputZero = 0F;
            iAIN.AnalogInputs[1].InputSpan = (float)Math.Pow(2, 28);
            iAIN.AnalogInputs[2].SensorClass = edbSensorClass.Standard;
            iAIN.AnalogInputs[2].InputZero = 0F;
            iAIN.AnalogInputs[2].InputSpan = (float)Math.Pow(2, 16) - 1;
            iAIN.AnalogInputs[2].OutputZero = 0F;
            iAIN.AnalogInputs[2].OutputSpan = 250F;

            // Each stream goes through the stream overload so the analyses and user archives grow
            // to cover its ordinal.
            IProductStreams iPS = iapp[SectionCode.Setup_Streams] as IProductStreams;
            for (int i = 0; i < iPS.Array.Count; i++)
            {
                IHybridProductStream stream = iPS.Array[i] as IHybridProductStream;
                Validate(stream);
            }
        }
        /// <summary>
        /// Grows the analyses and user-archive lists until each holds at least as many entries as
        /// the stream's Ordinal; for ordinal 3 both end with at least three entries and existing
        /// entries are kept.
        /// </summary>
        public static void Validate(IHybridProductStream stream)
        {
            int streamIndex = stream.Ordinal;
            IHybridAnalyses iAna = stream.App[SectionCode.Setup_Analyses] as IHybridAnalyses;
            while (iAna.Array.Count < streamIndex)
            {
                iAna.Array.Add();
            }
            IUserArchives iArc = stream.App[SectionCode.Setup_Archives_User] as IUserArchives;
            while (iArc.Array.Count < streamIndex)
            {
                iArc.Array.Add();
            }

        }
        /// <summary>
        /// Fills every static cache from iApp and must run before the Update*, Create* and
        /// SetDiscreteInputIndex helpers. Calling it again with another application replaces all
        /// cached state.
        /// </summary>
        public static void SetApplication(IDeviceApplication iApp)
        {
            IApplicationIO appIo = iApp[SectionCode.Setup_IOChannels] as IApplicationIO;
            // Channel 38 is toggled only when it is not already of Frequency type, so repeated
            // calls leave it set to Frequency instead of switching it back.
            IIOChannel frequencyChannel = appIo[38];
            if (frequencyChannel.IOType != edbChannelType.Frequency)
                appIo.ToggleIOType(38);

            List<IPivotItem> pivotItems = new List<IPivotItem>();
            IPivotTable pt = iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            for (int i = 0; i < pt.Properties.Count; i++)
                pivotItems.Add(pt.Properties[i]);
            allComponents = pivotItems.ToArray();

            iArrayDis = (iApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns).DiscreteInputs;
            iArrayDos = (iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts).DiscreteOutputs;

            iDOTimedEvents = new IDiscreteOut[12];
            // Timed-event outputs 0 to 7 are absolute outputs 0 to 7, and outputs 8 to 11 are
            // absolute outputs 9 to 12, so absolute output 8 is skipped.
            for (int i = 0; i < 8; i++)
                iDOTimedEvents[i] = iArrayDos.GetAbsItem(i);
            for (int i = 8; i < 12; i++)
                iDOTimedEvents[i] = iArrayDos.GetAbsItem(i + 1);
            iDOControls = new IDiscreteOut[20];
            // Slots are filled only for positions below the output count, so with 12 outputs
            // positions 12 to 19 stay null; UpdateContolOutputs skips those nulls.
            for (int i = 0; i < 20; i++)
            {
                if (i < iArrayDos.Count)
                {
                    iDOControls[i] = iArrayDos.GetMappedObject(i) as IDiscreteOut;
                }
            }


            // The first twelve templates each pair one timed-event output with its low and high
            // event codes; the last three are named events without an output, each with its on and
            // off codes.
            tevDiscretes = new GCTimedEventDiscrete[15];
            tevDiscretes[0] = new GCTimedEventDiscrete(iDOTimedEvents[0], edbAnalysisEventCode.TimedEvent1Half1Low, edbAnalysisEventCode.TimedEvent1Half1High);
            tevDiscretes[1] = new GCTimedEventDiscrete(iDOTimedEvents[1], edbAnalysisEventCode.TimedEvent1Half2Low, edbAnalysisEventCode.TimedEvent1Half2High);
            tevDiscretes[2] = new GCTimedEventDiscrete(iDOTimedEvents[2], edbAnalysisEventCode.TimedEvent2Half1Low, edbAnalysisEventCode.TimedEvent2Half1High);
            tevDiscretes[3] = new GCTimedEventDiscrete(iDOTimedEvents[3], edbAnalysisEventCode.TimedEvent2Half2Low, edbAnalysisEventCode.TimedEvent2Half2High);
            tevDiscretes[4] = new GCTimedEventDiscrete(iDOTimedEvents[4], edbAnalysisEventCode.TimedEvent3Half1Low, edbAnalysisEventCode.TimedEvent3Half1High);
            tevDiscretes[5] = new GCTimedEventDiscrete(iDOTimedEvents[5], edbAnalysisEventCode.TimedEvent3Half2Low, edbAnalysisEventCode.TimedEvent3Half2High);
            tevDiscretes[6] = new GCTimedEventDiscrete(iDOTimedEvents[6], edbAnalysisEventCode.TimedEvent4Half1Low, edbAnalysisEventCode.TimedEvent4Half1High);
            tevDiscretes[7] = new GCTimedEventDiscrete(iDOTimedEvents[7], edbAnalysisEventCode.TimedEvent4Half2Low, edbAnalysisEventCode.TimedEvent4Half2High);
            tevDiscretes[8] = new GCTimedEventDiscrete(iDOTimedEvents[8], edbAnalysisEventCode.TimedEvent5Half1Low, edbAnalysisEventCode.TimedEvent5Half1High);
            tevDiscretes[9] = new GCTimedEventDiscrete(iDOTimedEvents[9], edbAnalysisEventCode.TimedEvent5Half2Low, edbAnalysisEventCode.TimedEvent5Half2High);
            tevDiscretes[10] = new GCTimedEventDiscrete(iDOTimedEvents[10], edbAnalysisEventCode.TimedEvent6Half1Low, edbAnalysisEventCode.TimedEvent6Half1High);
            tevDiscretes[11] = new GCTimedEventDiscrete(iDOTimedEvents[11], edbAnalysisEventCode.TimedEvent6Half2Low, edbAnalysisEventCode.TimedEvent6Half2High);
            tevDiscretes[12] = new GCTimedEventDiscrete("Summation", edbAnalysisEventCode.TimedEventSummationOn, edbAnalysisEventCode.TimedEventSummationOff);
            tevDiscretes[13] = new GCTimedEventDiscrete("Width Detect", edbAnalysisEventCode.TimedEventHalfWidthOn, edbAnalysisEventCode.TimedEventHalfWidthOff);
            tevDiscretes[14] = new GCTimedEventDiscrete("Sample Shutoff", edbAnalysisEventCode.TimedEventSampleShutoff, edbAnalysisEventCode.TimedEventSampleShutoffOff);

            ICoreResults cr = iApp[SectionCode.Results_Core_System] as ICoreResults;
            // Keeps the first child whose ObjectID is GCBitPatterns; when no child matches,
            // resultDis keeps whatever value it already had.
            for (int i = 0; i < cr.Children.Length; i++)
                if (cr.Children[i].ObjectID == (byte)CoreDiscreteIndexEnum.GCBitPatterns)
                {
                    resultDis = cr.Children[i] as DTBits<uint>;
                    break;
                }
        }
        #region Create End Of Analysis System Event
        /// <summary>
        /// Adds one EndOfAnalysis monitored system event when none exists, so repeated calls never
        /// create duplicates.
        /// </summary>
        private static void checkFor_EndOfAna_SysEvt(IDeviceApplication iApp)
        {
            bool found = false;
            IMonitoredEvents iMonEvts = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            for (int i = 0; i < iMonEvts.Array.Count; i++)
            {
                ISystemEvent iSysEvt = iMonEvts.Array[i];
                if (iSysEvt.Event == edbClassification.EndOfAnalysis)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                ISystemEvent iSysEvt = iMonEvts.Array.Add() as ISystemEvent;
                iSysEvt.Event = edbClassification.EndOfAnalysis;
            }
        }
        #endregion
        /// <summary>
        /// varIndex is a discrete input combo position: 0 is the "None" entry and gives null, while
        /// n &gt; 0 builds a variable from resultDis.Children[n], the same positions
        /// SetDiscreteInputIndex uses.
        /// </summary>
        public static IVariableAttribute CreateDiscreteIVa(int varIndex, IDeviceApplication iApp)
        {
            if (varIndex > 0)
            {
                IDeviceObject iDevO = resultDis.Children[varIndex];
                return iApp.CreateVariableAttribute(iDevO.Section, iDevO);
            }
            else
                return null;
        }
        /// <summary>
        /// Lists the days Sunday to Saturday at positions 0 to 6 and selects RolloverDOW when it
        /// falls inside that range; otherwise nothing is selected.
        /// </summary>
        public static void setupDOW_Combobox(IParametersHybrid iParam, ComboBox cb)
        {
            cb.Items.Clear();
            cb.Items.Add("Sunday");
            cb.Items.Add("Monday");
            cb.Items.Add("Tuesday");
            cb.Items.Add("Wednesday");
            cb.Items.Add("Thursday");
            cb.Items.Add("Friday");
            cb.Items.Add("Saturday");


            if ((iParam.RolloverDOW >= 0) && (iParam.RolloverDOW < cb.Items.Count))
            {
                cb.SelectedIndex = (int)iParam.RolloverDOW;
            }
            else
            {
                cb.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Lists the first 28 localized day-of-month names, so days 29 to 31 are never offered.
        /// </summary>
        public static void setDOM_ComboboxOptions(ComboBox cb)
        {
            cb.Items.Clear();
            string[] values = Language.EnumGetValues(typeof(edbDeviceDayOfMonth), null);
            for (int i = 0; i < 28; i++)
            {
                cb.Items.Add(values[i]);
            }
        }
        /// <summary>
        /// Fills the 28 day-of-month entries and then selects the stored rollover day, so the
        /// options exist before the index is set.
        /// </summary>
        public static void setDOM_ComboboxOptionsAndIndex(IParametersHybrid iParam, ComboBox cb)
        {
            cb.Items.Clear();
            string[] values = Language.EnumGetValues(typeof(edbDeviceDayOfMonth), null);
            for (int i = 0; i < 28; i++)
            {
                cb.Items.Add(values[i]);
            }
            setDOMSelectedIndex_Combobox(iParam, cb);

        }
        /// <summary>
        /// Adds one display item per clock enum value, in the order Enum.GetValues returns them (by
        /// underlying value); each item shows its display name and keeps the enum value in Tag.
        /// </summary>
        public static void setHourlyRollover_CbOptions(ComboBox cb)
        {
            cb.Items.Clear();
            foreach (LocalEnums.LocalEnums.TwentyFourHrClock day in (LocalEnums.LocalEnums.TwentyFourHrClock[])Enum.GetValues(typeof(LocalEnums.LocalEnums.TwentyFourHrClock)))
            {
                string descpString = EnumExtensions.GetDisplayName(day);
                var displayItem = new RolloverDisplayItems
                {
                    DisplayName = descpString,
                    Tag = day
                };

                cb.Items.Add(displayItem);
            }
        }
        /// <summary>
        /// Uses RolloverHour directly as the list position, relying on the items being filled by
        /// setHourlyRollover_CbOptions in hour order.
        /// </summary>
        public static void setHourlyRollover_CbIndex(IParametersHybrid iParam, ComboBox cb)
        {
            cb.SelectedIndex = (int)iParam.RolloverHour;
        }
        /// <summary>
        /// RolloverDOM is 1-based and the list 0-based: day 15 selects position 14. A stored 0 is
        /// corrected to day 1 in the parameters and position 0 is selected.
        /// </summary>
        public static void setDOMSelectedIndex_Combobox(IParametersHybrid iParam, ComboBox cb)
        {
            int rolloverDOM = iParam.RolloverDOM;
            if ((rolloverDOM - 1) >= 0)
            {
                cb.SelectedIndex = rolloverDOM - 1;
            }
            else
            {
                iParam.RolloverDOM = 1;
                cb.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Converts the 0-based selection back to a 1-based day: position 14 stores 15; with
        /// nothing selected (-1) it stores 0.
        /// </summary>
        public static void setDOM_IParam(IParametersHybrid iParam, ComboBox cb)
        {
            int tempDOM_index = cb.SelectedIndex;
            int iParamDOM = tempDOM_index + 1;
            iParam.RolloverDOM = (byte)iParamDOM;
        }
        /// <summary>
        /// Item for the hourly rollover combo box; ToString returns DisplayName, which is the text
        /// the ComboBox shows.
        /// </summary>
        private class RolloverDisplayItems {
            string displayName;
            public string DisplayName {
                get;
                set;
            }
            object tag;

            public object Tag {
                get;
                set;
            }
            public override string ToString() {
                return DisplayName;
            }
        }
        /// <summary>
        /// Copies the rollover settings into each period sample's clear schedule: daily schedules
        /// get the hour, weekly ones hour and day of week, monthly ones hour and day of month.
        /// Hourly schedules and samples without a ClearOn generator are left as they are, and a
        /// null section does nothing.
        /// </summary>
        public static void updateClearOnTimesForPSamples(IPeriodSamples iSecPSamples, IParametersHybrid iParam)
        {
            if (iSecPSamples != null)
            {
                for (int i = 0; i < iSecPSamples.Array.Count; i++)
                {
                    IPeriodSample eachPSample = iSecPSamples.Array[i];
                    if (eachPSample.ClearOn != null)
                    {
                        if (eachPSample.ClearOn.EventFlagGenerator != null)
                        {
                            switch (eachPSample.ClearOn.EventFlagGenerator.IndexOf)
                            {
                                case (byte)DeviceEvents.edbSchedule.Hourly:
                                    break;
                                case (byte)DeviceEvents.edbSchedule.Daily://at time
                                    WrapperScheduleDay spdo = eachPSample.ClearOn.EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                                    // The type check skips a generator whose wrapped object is not
                                    // the expected schedule type instead of failing.
                                    if (spdo != null)
                                    {
                                        spdo.Hour = iParam.RolloverHour;
                                    }
                                    break;
                                case (byte)DeviceEvents.edbSchedule.Weekly://at day
                                    WrapperScheduleDOW spdow = eachPSample.ClearOn.EventFlagGenerator.MorphedObject as WrapperScheduleDOW;
                                    if (spdow != null)
                                    {
                                        spdow.Hour = iParam.RolloverHour;
                                        spdow.Day = iParam.RolloverDOW;
                                    }
                                    break;
                                case (byte)DeviceEvents.edbSchedule.Monthly://at date
                                    WrapperScheduleDOM spdom = eachPSample.ClearOn.EventFlagGenerator.MorphedObject as WrapperScheduleDOM;
                                    if (spdom != null)
                                    {
                                        spdom.Hour = iParam.RolloverHour;
                                        spdom.Day = iParam.RolloverDOM;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Selects the entry for iVa: an invalid variable selects "None" at position 0; an external
        /// discrete input selects the first VariableWrapper entry that refers to the external
        /// inputs; any other variable selects the position of the resultDis child that is the same
        /// object. When nothing matches, the selection is left unchanged.
        /// </summary>
        public static void SetDiscreteInputIndex(ComboBox cb, IVariableAttribute iVa)
        {
            if (!iVa.IsValid)
                cb.SelectedIndex = 0;
            else
            {
                if (iVa.ReferenceObject.ObjectID == (int)CoreDiscreteIndexEnum.ExternalDIs)
                {
                    for (int i = 0; i < cb.Items.Count; i++)
                    {
                        VariableWrapper item = cb.Items[i] as VariableWrapper;
                        if (item != null)
                            if (((IVariableAttribute)item.Ivar).ReferenceObject.ObjectID == (int)CoreDiscreteIndexEnum.ExternalDIs)
                            {
                                cb.SelectedIndex = i;
                                break;
                            }
                    }
                }
                else
                {
                    // Starts at 1 because position 0 is the "None" entry, so combo position i
                    // stands for resultDis.Children[i].
                    for (int i = 1; i < resultDis.Children.Length; i++)
                        if ((object)resultDis.Children[i] == (object)iVa.ReferenceObject)
                        {
                            cb.SelectedIndex = i;
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Finds the lowest set bit in ctrl and selects the item whose Ordinal equals that bit; any
        /// higher bits are ignored. ctrl = 0b1000 looks for ordinal 3; zero, or a bit with no
        /// matching item, selects position 0.
        /// </summary>
        public static void SetDiscreteOutSelection(ComboBox cb, UInt64 ctrl)
        {
            for (int j = 0; j < 64; j++)
            {
                if ((ctrl & 1) != 0)
                {
                    // The search starts at 1 to skip the "None" entry, which is not an
                    // IDiscreteOut.
                    for (int i = 1; i < cb.Items.Count; i++)
                    {
                        IDiscreteOut item = cb.Items[i] as IDiscreteOut;
                        if (item.Ordinal == j)
                        {
                            DefaultComboBox(cb, i);
                            return;
                        }
                    }
                    break;
                }
                ctrl >>= 1;
            }
            DefaultComboBox(cb, 0);
        }
        /// <summary>
        /// Checks every item whose output Ordinal matches any set bit in ctrl, so ctrl = 0b1001
        /// checks ordinals 0 and 3. Items are only ever checked here, never unchecked.
        /// </summary>
        public static void SetDiscreteOutSelection(CustomControlListBox cclb, UInt64 ctrl)
        {
            for (int j = 0; j < 64; j++)
            {
                if ((ctrl & 1) != 0)
                {
                    for (int i = 0; i < cclb.EmbededCLB.Items.Count; i++)
                    {
                        CustomComboListBoxItem item = cclb.EmbededCLB.Items[i] as CustomComboListBoxItem;
                        IDiscreteOut iDO = item.Tag as IDiscreteOut;
                        if (iDO.Ordinal == j)
                        {
                            item.CheckState = true;

                            // Both the item's own CheckState and the list's check mark are set;
                            // DisplayOrdinal is the position given to the item when it was built,
                            // passed as the list position.
                            cclb.EmbededCLB.SetItemChecked(item.DisplayOrdinal, true);
                        }
                    }
                }
                ctrl >>= 1;
            }
        }
        /// <summary>
        /// Counts items whose own CheckState is set and shows the result as text such as "3 out of
        /// 12".
        /// </summary>
        public static void setCustomCtlListBoxText(CustomControlListBox customCb_bPurgeOutputs)
        {
            int sum = 0;
            for (int i = 0; i < customCb_bPurgeOutputs.EmbededCLB.Items.Count; i++)
            {
                CustomComboListBoxItem iDO = customCb_bPurgeOutputs.EmbededCLB.Items[i] as CustomComboListBoxItem;
                if (iDO.CheckState)
                {
                    sum++;
                }
            }
            customCb_bPurgeOutputs.Text = string.Format("{0} out of {1}", sum, customCb_bPurgeOutputs.EmbededCLB.Items.Count);
        }
        /// <summary>
        /// Rebuilds the list as "None" followed by the first four discrete inputs, then restores
        /// the previous selection when it is still in range, else position 0.
        /// </summary>
        public static void UpdateDiscreteInputsCb(ComboBox cb)
        {
            int previousIndex = cb.SelectedIndex;
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add(Language.Name((int)MsgIndex.NrNone));
            for (int i = 0; i < 4; i++)
                cb.Items.Add(iArrayDis[i].ToString());

            DefaultComboBox(cb, previousIndex);
            cb.EndUpdate();
        }
        /// <summary>
        /// Same list as UpdateDiscreteInputsCb, with one more VariableWrapper entry for the overall
        /// pass/fail output when the core results contain it.
        /// </summary>
        public static void UpdateDIAndPassFailCb(ComboBox cb, IDeviceApplication iapp)
        {
            int previousIndex = cb.SelectedIndex;
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add(Language.Name((int)MsgIndex.NrNone));
            for (int i = 0; i < 4; i++)
                cb.Items.Add(iArrayDis[i].ToString());
            ICoreResults icorers = iapp[SectionCode.Results_Core_System] as ICoreResults;
            IDeviceObject CoreResultOutput_Overall_Pass_Fail = null;
            for (int i = 0; i < icorers.Children.Length; i++)
            {
                if (icorers.Children[i].ObjectID == (int)CoreOverallMapIndexEnum.OverallOutput)
                {
                    // The first child of the OverallOutput entry is taken as the pass/fail value.
                    CoreResultOutput_Overall_Pass_Fail = icorers.Children[i].Children[0];
                    break;
                }
            }
            if (CoreResultOutput_Overall_Pass_Fail != null)
            {
                var ivar = iapp.CreateVariableAttribute(icorers.Section, CoreResultOutput_Overall_Pass_Fail);
                VariableWrapper vWrapper = new VariableWrapper(ivar);
                cb.Items.Add(vWrapper);
            }
            DefaultComboBox(cb, previousIndex);
            cb.EndUpdate();
        }
        /// <summary>
        /// Lists "None" followed by each non-null control output; the outputs themselves are the
        /// items, so GetControlOutput can read their Ordinal.
        /// </summary>
        public static void UpdateContolOutputs(ComboBox cb)
        {
            int previousIndex = cb.SelectedIndex;
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add(Language.Name((int)MsgIndex.NrNone));
            foreach (IDiscreteOut iDO in iDOControls)
                if (iDO != null)
                    cb.Items.Add(iDO);

            DefaultComboBox(cb, previousIndex);
            cb.EndUpdate();
        }
        /// <summary>
        /// Wraps each non-null control output in an unchecked item that keeps the output in Tag and
        /// its position in ControlOutputs as DisplayOrdinal; the previous selection is not
        /// restored.
        /// </summary>
        public static void UpdateContolOutputs(CheckedListBox clb)
        {
            int previousIndex = clb.SelectedIndex;
            clb.BeginUpdate();
            clb.Items.Clear();
            for (int i = 0; i < iDOControls.Length; i++)
            {
                IDiscreteOut item = iDOControls[i];
                if (item == null)
                    continue;
                clb.Items.Add(new CustomComboListBoxItem(item.Name, false, item, i));
            }

            clb.EndUpdate();
        }
        /// <summary>
        /// The control output table built by SetApplication; null before the first call.
        /// </summary>
        public static IDiscreteOut[] ControlOutputs
        {
            get { return iDOControls; }
        }
        /// <summary>
        /// Lists all fifteen timed-event templates and selects the last one whose codes match the
        /// event; with no match the cleared list has no selection, so DefaultComboBox selects
        /// position 0.
        /// </summary>
        public static void UpdateTimedEventDiscretes(ComboBox cb, ITimedEvent iTevt)
        {
            int i = -1;
            cb.BeginUpdate();
            cb.Items.Clear();
            for (int j = 0; j < tevDiscretes.Length; j++)
            {
                if (tevDiscretes[j].IsMatch(iTevt.Code))
                    i = j;
                cb.Items.Add(tevDiscretes[j].ToString());
            }
            DefaultComboBox(cb, i);
            cb.EndUpdate();
        }
        /// <summary>
        /// Fills the list with the cached pivot items and restores the previous selection when it
        /// is still in range.
        /// </summary>
        public static void UpdateAllComponentsList(ComboBox cb)
        {
            int previousIndex = cb.SelectedIndex;
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.AddRange(allComponents);

            DefaultComboBox(cb, previousIndex);
            cb.EndUpdate();
        }
        /// <summary>
        /// The TextBox's Tag must hold the PropertyInfo to write. String properties take the text
        /// as is; DTANSIString and DTByteString values are updated in place through Translate;
        /// floats are parsed first. Returns false, leaving the value unchanged, when the float does
        /// not parse or the property has any other type.
        /// </summary>
        public static bool UpdateFromTextBox(object targetObj, object sender)
        {
            TextBox tb = sender as TextBox;
            PropertyInfo PI = tb.Tag as PropertyInfo;
            bool success = true;
            if (PI.PropertyType == typeof(string))
                PI.SetValue(targetObj, tb.Text, null);
            else if (PI.PropertyType == typeof(DTANSIString))
            {
                DTANSIString dAnsiStr = PI.GetValue(targetObj, null) as DTANSIString;
                dAnsiStr.Translate(tb.Text);
            }
            else if (PI.PropertyType == typeof(DTByteString))
            {
                DTByteString dByteStr = PI.GetValue(targetObj, null) as DTByteString;
                dByteStr.Translate(tb.Text);
            }
            else if (PI.PropertyType == typeof(float))
            {
                float fResult;
                if (float.TryParse(tb.Text, out fResult))
                    PI.SetValue(targetObj, fResult, null);
                else
                    success = false;
            }
            else
                success = false;
            return success;
        }
        /// <summary>
        /// Always offers "# 1" and adds "# 2" only when analog input 1 is a TCD; the selection is
        /// not restored after the rebuild.
        /// </summary>
        public static void UpdateChannelIndexes(ComboBox cb, IDeviceApplication iApp)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add("# 1");
            IAnalogIns iAIN = (IAnalogIns)iApp[SectionCode.Setup_Analog_Input];
            IAnalogIn iAIN_Channel1 = iAIN.AnalogInputs[1];
            if (iAIN_Channel1.SensorClass == edbSensorClass.TCD)
            {
                cb.Items.Add("# 2");
            }
            cb.EndUpdate();
        }
        /// <summary>
        /// Calls SetStreamCalibrationTableIndex for each analysis whose calibration table index
        /// equals tableIndex, using the analysis ordinal; analyses with -1 are skipped, so passing
        /// -1 changes nothing.
        /// </summary>
        public static void UpdateAnalysisComponents(IDeviceApplication iApp, int tableIndex)
        {
            IHybridAnalyses iAnal = (IHybridAnalyses)iApp[SectionCode.Setup_Analyses];
            for (int i = 0; i < iAnal.Array.Count; i++)
            {
                IHybridAnalysis iAnlyz = iAnal.Array[i];
                if (iAnlyz.VirtualCalibrationTableIndex != -1)//-1 = uninitialized
                {
                    if (iAnlyz.VirtualCalibrationTableIndex == tableIndex)
                    {
                        GCStreamGen.SetStreamCalibrationTableIndex(iApp, iAnlyz.Ordinal, tableIndex);
                    }
                }
            }
        }
        /// <summary>
        /// Takes the first template that matches the event code, or template 0 when none does, and
        /// returns a clone filled from the event, so the shared template is never changed.
        /// </summary>
        public static GCTimedEventDiscrete CreateDiscreteEvent(ITimedEvent evt)
        {
            GCTimedEventDiscrete discreteEvent = tevDiscretes[0];
            for (int i = 0; i < tevDiscretes.Length; i++)
                if (tevDiscretes[i].IsMatch(evt.Code))
                {
                    discreteEvent = tevDiscretes[i];
                    break;
                }
            GCTimedEventDiscrete ret = discreteEvent.Clone() as GCTimedEventDiscrete;
            ret.MapFromTimedEvent(evt);
            return ret;
        }
        /// <summary>
        /// The combo position is used as the index into the templates, so cb must have been filled
        /// by UpdateTimedEventDiscretes; the clone takes its State from evt.
        /// </summary>
        public static GCTimedEventDiscrete CreateDiscreteEvent(ComboBox cb, GCTimedEventDiscrete evt)
        {
            GCTimedEventDiscrete discreteEvent = tevDiscretes[cb.SelectedIndex];
            GCTimedEventDiscrete ret = discreteEvent.Clone() as GCTimedEventDiscrete;
            ret.State = evt.State;
            return ret;
        }
        /// <summary>
        /// Position 0 is "None" and gives 0; otherwise the selected output sets the bit at its
        /// Ordinal, so ordinal 5 gives 32.
        /// </summary>
        public static ulong GetControlOutput(ComboBox cb)
        {
            if (cb.SelectedIndex > 0)
            {
                IDiscreteOut iDO = cb.SelectedItem as IDiscreteOut;
                return (ulong)(1u << iDO.Ordinal);
            }
            else
                return 0;
        }
        /// <summary>
        /// Uses the highlighted item, not the checked ones; an output with ordinal 2 gives 4 and no
        /// selection gives 0.
        /// </summary>
        public static ulong GetControlOutput(CheckedListBox clb)
        {
            if (clb.SelectedIndex >= 0)
            {
                CustomComboListBoxItem item = clb.SelectedItem as CustomComboListBoxItem;
                IDiscreteOut iDO = item.Tag as IDiscreteOut;
                return (ulong)(1u << iDO.Ordinal);
            }
            else
                return 0;
        }
        /// <summary>
        /// ORs together one bit per item whose own CheckState is set; ordinals 0 and 3 checked give
        /// 1 | 8 = 9, and nothing checked gives 0. The result is the mask that the list overload of
        /// SetDiscreteOutSelection reads back.
        /// </summary>
        public static ulong getPurgeOutputsPersistanceValue(CheckedListBox clb)
        {
            List<CustomComboListBoxItem> checkedItems = new List<CustomComboListBoxItem>();
            CustomComboListBoxItem selectedItem = clb.SelectedIndex >= 0 ? clb.Items[clb.SelectedIndex] as CustomComboListBoxItem : null;
            for (int i = 0; i < clb.Items.Count; i++)
            {
                CustomComboListBoxItem eachItem = clb.Items[i] as CustomComboListBoxItem;
                if (eachItem != null)
                {
                    if (eachItem.CheckState == true)
                    {
                        checkedItems.Add(eachItem);
                    }
                }
            }

            ulong result = 0;

            for (int i = 0; i < checkedItems.Count; i++)
            {
                CustomComboListBoxItem eachItem = checkedItems[i];
                IDiscreteOut iDO = eachItem.Tag as IDiscreteOut;
                UInt64 processedOutput = (ulong)(1u << (int)iDO.Ordinal);
                result = result | processedOutput;

            }

            return result;
        }
        /// <summary>
        /// This is metod sets a combobx to have a selected index. If the last known index is within range it is selected;
        /// otherwise, if nothing is selected yet and the combobox has items, it will set the selected index at 0.
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="lastKnownIndex"></param>
        public static void DefaultComboBox(ComboBox cb, int lastKnownIndex)
        {
            // After a list is cleared SelectedIndex is -1, so a previous index that no longer fits
            // (for example 3 in a list of two items) falls back to position 0.
            if (lastKnownIndex >= 0 && lastKnownIndex < cb.Items.Count)
                cb.SelectedIndex = lastKnownIndex;
            else if (cb.SelectedIndex < 0 && cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the position of the last stream statistic whose stream Ordinal equals
        /// streamIndex, or -1 when none does or the list is empty.
        /// </summary>
        public static int getStreamStatsIndex(int streamIndex, EntireReport ReportProp)
        {
            int index = -1;
            for (int i = 0; i < ReportProp.StreamStats.Count; i++)
            {
                StreamStatistics srs = ReportProp.StreamStats[i];
                if(srs.Stream.Ordinal == streamIndex)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Passes pIndex straight to ComponentsIDClass and returns its text unchanged.
        /// </summary>
        public static string getSim2251ID_Num(int pIndex)
        {
            string cid = ComponentsIDClass.getSim2251ComppID(pIndex);

            return cid;
        }

        #endregion

       
    }
}
