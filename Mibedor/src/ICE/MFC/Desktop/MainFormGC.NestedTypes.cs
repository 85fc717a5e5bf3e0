/*
 * Nested helper types for the main form: a fixed set of autocomplete prompts, a panel that paints
 * a proportional fill bar, a menu renderer that paints selected items in its own blue, and a
 * handler that reacts to numeric lockout scan codes. The renderer and the lockout handler each
 * keep a reference to the owning MainFormGC and read its menu items or its iApp sections.
 * LockoutScanHandler routes codes through a dictionary. Code 102 links the "Oven Lockout" logic
 * diagram to an every-sample interval event and creates that event if none exists.
 */
using Mibedor.Devices;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.Devices.Hardware.ClassD;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.Properties;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.Win32;
using PdfiumViewer;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Management;
using System.Speech.Recognition;
using System.Speech.Synthesis;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Mibedor.ICE.MFC.Desktop
{
	partial class MainFormGC : Form
	{

        /// <summary>
        /// Prompt texts offered to autocomplete; each record is built with null as its second
        /// argument.
        /// </summary>
        static AutoComplete.Record[] userPrompts = new AutoComplete.Record[]
            {
                    new AutoComplete.Record("Auto-cal Interval", null),
                    new AutoComplete.Record("Auto-cal On/Off", null),
                    new AutoComplete.Record("Auto-Cal Start Time", null),
                    new AutoComplete.Record("Baseline", null),
                    new AutoComplete.Record("Base press. for calcs", null),
                    new AutoComplete.Record("BTU-dry On/Off", null)
            };

        /// <summary>
        /// Panel that draws a left-aligned bar in ForeColor whose width follows Val within
        /// Min..Max; the brush is created on first paint, so later ForeColor changes do not recolor
        /// the bar.
        /// </summary>
        class PanelProgress : Panel
        {
            #region ------------ PROPERTIES --------------

            // Minimum
            public float Min
            {
                get { return min; }
                set
                {
                    min = value;
                    // Each setter invalidates the panel, so the bar repaints with the new bound or
                    // value.
                    this.Invalidate();
                }
            }
            private float min = 0.0f;

            // Maximum
            public float Max
            {
                get { return max; }
                set
                {
                    max = value;
                    this.Invalidate();
                }
            }
            private float max = 100.0f;

            // Value
            public float Val
            {
                get { return val; }
                set
                {
                    val = value;
                    this.Invalidate();
                }
            }
            private float val = 0.0f;

            #endregion

            #region ------------ PRIVATE FIELDS ------------

            //FIELD: Brush object, used to draw the fill
            private SolidBrush brush = null;

            #endregion

            #region ------------ CONSTRUCTOR ---------------

            public PanelProgress()
            {
                // Smooth animation (only when value is updated)
                this.DoubleBuffered = true;
            }

            #endregion

            #region ------------ EVENT HANDLERS ------------

            // Tasks performed when the container is painted
            protected override void OnPaint( PaintEventArgs e )
            {
                // Create the brush if needed
                if (brush == null) brush = new SolidBrush(this.ForeColor);

                // Paint it only when there is a progress value
                if (max > min && min <= val && val <= max)
                {
                    // Get width ratio
                    float w = this.ClientRectangle.Width;
                    // Worked example: Min 0, Max 100 and Val 25 on a 200-pixel-wide panel give r =
                    // 100, a = 0.25 and a fill 50 pixels wide.
                    float r = max - min;
                    float a = val / r;
                    float s = w * a;

                    // Draw it
                    e.Graphics.FillRectangle(brush, 0, 0, s, this.Height);
                }
                else
                {
                    // Draw with the default behavior
                    base.OnPaint(e);
                }
            }

            #endregion
        }

        /// <summary>
        /// Menu renderer whose color table makes MenuItemSelected a fixed blue; it paints selected
        /// top-level and dropdown items itself and leaves the two space items unpainted when they
        /// are selected.
        /// </summary>
        class MainMenuRenderer : ToolStripProfessionalRenderer
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses")]
            private class MyColorTable : ProfessionalColorTable
            {
                public override Color MenuItemSelected
                {
                    get { return Color.FromArgb(54, 110, 189); }
                }
            }
            private MainFormGC mainForm;
            public MainMenuRenderer( MainFormGC _mainForm ) : base(new MyColorTable())
            {
                mainForm = _mainForm;
            }

            /// <summary>
            /// Order matters here. The space items are tested first so they never get a highlight,
            /// then checkMenuItems may paint the background itself, and the base renderer runs only
            /// when neither check returned early.
            /// </summary>
            protected override void OnRenderMenuItemBackground( ToolStripItemRenderEventArgs e )
            {
                if ((e.Item == mainForm.spaceToolStripMenuItem || e.Item == mainForm.spaceToolStripMenuItem1) && e.Item.Selected)
                {
                    return;
                }

                if (checkMenuItems(e) && e.Item.Selected)
                {                    
                    return;
                }
          
                base.OnRenderMenuItemBackground(e);
            }

            /// <summary>
            /// Walks every entry of mainMenuItems and lets checkSubItems paint any selected
            /// dropdown item beneath it. When e.Item is itself a selected top-level entry, it fills
            /// the item's bounds with the selected color and returns true, so base rendering is
            /// skipped.
            /// </summary>
            bool checkMenuItems( ToolStripItemRenderEventArgs e )
            {
                for (int i = 0; i < mainForm.mainMenuItems.Count; i++)
                {
                    ToolStripMenuItem currItem = mainForm.mainMenuItems[i];
                    bool ret = checkSubItems(e, currItem); 

                    if (e.Item == currItem && e.Item.Selected && !ret)
                    {
                        var rect = new Rectangle(Point.Empty, e.Item.Size);
                        e.Graphics.FillRectangle(new SolidBrush(ColorTable.MenuItemSelected), rect);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Depth-first search through the dropdown tree under currItem. A selected item that
            /// matches gets a MenuItemSelected fill plus a white solid border, and the search then
            /// stops with false. Entries that are not ToolStripMenuItem, such as separators, fail
            /// the as-cast and are skipped.
            /// </summary>
            bool checkSubItems(ToolStripItemRenderEventArgs e, ToolStripMenuItem currItem)
            {
                for (int k = 0; k < currItem.DropDownItems.Count; k++)
                {
                    ToolStripMenuItem subItem = currItem.DropDownItems[k] as ToolStripMenuItem;

                    if (subItem != null)
                    {
                        if (e.Item == subItem && e.Item.Selected)
                        {
                            var rect = new Rectangle(Point.Empty, e.Item.Size);
                            e.Graphics.FillRectangle(new SolidBrush(ColorTable.MenuItemSelected), rect);
                            var rec = new Rectangle(Point.Empty, e.Item.Size);
                            ControlPaint.DrawBorder(e.Graphics, rec, Color.White, ButtonBorderStyle.Solid);
                            return false;
                        }
                        if (checkSubItems(e, subItem))
                        {
                            return true;
                        }
                    }
                } 
                return false;
            }
        }
        #region lockoutScanHandler

        /// <summary>
        /// Maps lockout scan codes to actions: 101 creates the lockout block, 102 wires the oven
        /// lockout diagram to an every-sample event, and 100, 103 and unknown codes do nothing
        /// here.
        /// </summary>
        public class LockoutScanHandler
        {
            private MainFormGC mainForm;
            private readonly Dictionary<int, Action> handlers;
            public bool lockoutBlockNeedsSetup = false;
            public LockoutScanHandler( MainFormGC _mainForm )
            {
                mainForm = _mainForm;
                handlers = new Dictionary<int, Action>
                {
                    { 100, HandleAllGood },
                    { 101, HandleBlockCreationNeeded },
                    { 102, HandleCode102 },
                    { 103, HandleCode103 }
                };
            }

            /// <summary>
            /// True for any code except 100 and 103. For example, 101, 102 or an unknown 999 all
            /// need setup, 100 counts as already set up, and 103 is excluded explicitly.
            /// </summary>
            public bool SetupLockoutBlockReq( int code )
            {
                if (code != 103 && !CheckLckoutBlckSetup(code))
                {
                    return true;
                }
                else return false;
            }

            /// <summary>
            /// Only code 100 counts as a lockout block that is already set up.
            /// </summary>
            public bool CheckLckoutBlckSetup( int code)
            {
                if (code == 100)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Looks the code up in the dictionary built in the constructor and runs its action;
            /// any other code falls to HandlerUnknownCode.
            /// </summary>
            public void Handle( int code )
            {
                if (handlers.TryGetValue(code, out var action))
                {
                    action();
                }
                else
                {
                    HandlerUnknownCode();
                }
            }

            private void HandleAllGood()
            {
            }

            private void HandleBlockCreationNeeded()
            {
                // Creates the lockout block for the gas chromatograph context, passing the form's
                // application object.
                Hybrid.CreateLockoutBlock(DeviceContext.GasChromatograph, mainForm.iApp);
            }

            /// <summary>
            /// First takes the first logic diagram whose Name is exactly "Oven Lockout", then finds
            /// or creates the every-sample interval event that the diagram should wait for.
            /// </summary>
            private void HandleCode102()
            {
                ILogicDiagrams uiLogic = mainForm.iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;

                ILogicDiagram lockdiag = null;

                if (uiLogic.UIElementDiagrams.Count > 0)
                {
                    for (int i = 0; i < uiLogic.UIElementDiagrams.Count; i++)
                    {
                        ILogicDiagram iDiag = uiLogic.UIElementDiagrams[i];
                        if (iDiag.Name == "Oven Lockout")
                        {
                            lockdiag = iDiag;
                            break;
                        }
                    }
                }

                Mibedor.Devices.IMonitoredEvents uiMonitored = mainForm.iApp[SectionCode.Setup_Monitored_Events] as Mibedor.Devices.IMonitoredEvents;
                GeneratorWrapper wrapper = null;
                // 255 marks "no every-sample event found" for the search below; indices are held
                // as bytes.
                byte everySampleEventIndex = 255;
                Mibedor.Devices.ISystemEvent everySampleEvent = null;
                for (int i = 0; i < uiMonitored.Array.Count; i++)
                {
                    // Only Interval events are inspected. The first one whose GeneratorWrapper
                    // schedule is EverySample is taken, and wrapper is reset after entries that
                    // don't match.
                    if (uiMonitored.Array[i].Event == edbClassification.Interval)
                    {
                        wrapper = uiMonitored.Array[i].MorphedObject as GeneratorWrapper;
                        if (wrapper.interval == edbSchedule.EverySample)
                        {
                            everySampleEventIndex = (byte)i;
                            if (everySampleEventIndex != 255)
                            {
                                everySampleEvent = uiMonitored.Array[everySampleEventIndex];
                            }
                            break;
                        }
                        wrapper = null;
                    }
                }

                // No every-sample interval event exists, so one is appended, classified as
                // Interval and scheduled EverySample; its index is the last position in the array.
                if (everySampleEventIndex == 255)
                {
                    everySampleEvent = uiMonitored.Array.Add() as Mibedor.Devices.ISystemEvent;
                    everySampleEvent.Event = edbClassification.Interval;
                    wrapper = everySampleEvent.MorphedObject as GeneratorWrapper;
                    wrapper.interval = edbSchedule.EverySample;
                    everySampleEventIndex = (byte)(uiMonitored.Array.Count - 1);
                }

                // The event is found or created even when no Oven Lockout diagram exists; only the
                // binding needs the diagram, and it points WaitFor at both the event's index and
                // the event object.
                if (lockdiag != null)
                {
                    lockdiag.WaitFor.EventIndex = everySampleEventIndex;
                    lockdiag.WaitFor.EventFlagGenerator = everySampleEvent;
                }
            }

            private void HandleCode103()
            {
            }

            private void HandlerUnknownCode()
            {
            }
        }

        #endregion
        /// <summary>
        /// Pairs a time string with an analysis as one entry of a cycle-end list.
        /// </summary>
        public class CycleEndListObj
        {
            public string time { get; set; }
            public IHybridAnalysis analysis { get; set; }
           
        }
        private delegate void NetScanCompletionCallback();

    }
}
