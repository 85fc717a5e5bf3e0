/*
 * Hosts an editable drawing of one logic diagram: gates and their input leads are painted on the
 * control, a header panel holds the diagram name, the triggering event and a diagnostics toggle,
 * and a checked list on the right picks the discrete outputs the diagram drives. OnContentLoad
 * must supply the diagram before OnContentChanged, which fills the event and output lists and, on
 * a full reload, builds one drawing per gate and links each lead to the gate feeding it. Mouse
 * handlers drag gates, wire a selected gate's output to leads and open context menus, while
 * drag-and-drop binds a device object to a lead. In diagnostics mode editing is blocked and
 * ProgramLogic.ExecuteLogic recomputes values after input changes. OnContentCommit writes the
 * links, name, event and output mask back to the diagram.
 */
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GateDrawingInfo = Mibedor.ICE.MFC.Services.ProgramLogic.GateDrawingInfo;
using LeadDrawingInfo = Mibedor.ICE.MFC.Services.ProgramLogic.LeadDrawingInfo;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    #region UserControlNoteIndicator
    /// <summary>
    /// Editor for a single logic diagram: its gates, lead connections, triggering event and controlled outputs.
    /// </summary>
    internal class UserControlLogicDiagram : UserControl
    {
        /// <summary>
        /// Diagram being edited; set by OnContentLoad and read by almost every other member, so it
        /// must be assigned before content is loaded.
        /// </summary>
        private ILogicDiagram diagram;
        /// <summary>
        /// Discrete output section, re-read from the diagram's app on each OnContentChanged; its
        /// DiscreteOutputs order matches the rows of listViewOutputs.
        /// </summary>
        private IDiscreteOuts iSecDiscreteOuts;

        /// <summary>
        /// Outputs currently checked, in list order; OnPaint writes their names beside the
        /// rightmost gate output.
        /// </summary>
        private List<IDiscreteOut> enabledOutputs = new List<IDiscreteOut>();

        /// <summary>
        /// One drawing per gate, built in diagram.Array order on a full reload; lead-to-gate links
        /// point into this list.
        /// </summary>
        private List<GateDrawingInfo> gates = new List<GateDrawingInfo>();
        /// <summary>
        /// Gate picked up by the current left-button drag; it stays set until the mouse is released
        /// or the gate is deleted.
        /// </summary>
        private GateDrawingInfo gateCurrentlyDragging = null;
        /// <summary>
        /// Gate whose output was selected by double-click; the next left click on another gate's
        /// input lead connects that lead to it.
        /// </summary>
        private GateDrawingInfo gateSelectedForConnection = null;
        /// <summary>
        /// Lead right-clicked for the fixed-value menu; the dialog callback writes the chosen
        /// variable to it.
        /// </summary>
        private LeadDrawingInfo leadSelectedForVaUpdate = null;

        /// <summary>
        /// Last mouse position seen during a drag, so each move applies only the change since the
        /// previous event.
        /// </summary>
        private Point draggingPosition;
        /// <summary>
        /// When set, editing is blocked and painting and double-clicks work with computed lead
        /// values instead.
        /// </summary>
        private bool inDiagnosticsMode = false;
        /// <summary>
        /// Raised while controls are filled from the diagram so change handlers do not write back
        /// into it.
        /// </summary>
        private bool isLoading = false;

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem setLeadCounttoolStripMenuItem;
        private ToolStripTextBox leadCounttoolStripTextBox;
        private ToolStripMenuItem modifyTypeToolStripMenuItem;
        private ToolStripMenuItem deleteGateToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Button buttonDelete;

        /// <summary>
        /// Last cursor position in screen coordinates, used to tell real movement from repeated
        /// move events.
        /// </summary>
        private Point lastCursosPos = new Point(0, 0);
        /// <summary>
        /// Set on real movement so OnMouseHover shows a tooltip only once per stop of the cursor.
        /// </summary>
        private bool didMove = false;
        private Button buttonDiags;
        private TextBox textBoxEditValueInDiagnostics;
        private Splitter splitter1;
        private ListView listViewOutputs;
        private Panel panel1;
        private TextBox textBoxDiagramName;
        private ComboBox comboBoxEvents;


        public UserControlLogicDiagram()
        {
            InitializeComponent();

            // Blocks write-back from handlers such as the name TextChanged event while the
            // controls are set up.
            isLoading = true;

            this.textBoxDiagramName.Text = string.Empty;
            this.textBoxEditValueInDiagnostics.Visible = false;

            // Double buffering keeps gates and paths from flickering during drags, which repaint
            // on every mouse move.
            this.DoubleBuffered = true;

            //
            // Add sub items into the 'modify type' menu of the context menu for right click feature.
            this.modifyTypeToolStripMenuItem.DropDownItems.Clear();
            // One menu entry per logic type that has a symbol; types with an empty symbol get no
            // entry.
            foreach (edbLogicType type in Enum.GetValues(typeof(edbLogicType)))
            {
                string typeSymbol = ProgrammingLogic.GateSymbolText(type);
                if (!string.IsNullOrEmpty(typeSymbol))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(typeSymbol);
                    // The type is kept in Tag so gateTypeChangeTo_Click and prepContextMenuForGate
                    // can read it back from the item.
                    item.Tag = type;
                    item.Click += this.gateTypeChangeTo_Click;
                    this.modifyTypeToolStripMenuItem.DropDownItems.Add(item);
                }
            }

            //
            // ContextMenuStrip clicks
            this.deleteGateToolStripMenuItem.Click += this.deleteGateToolStripMenuItem_Click;

            //
            // Other control key based actions
            this.leadCounttoolStripTextBox.KeyDown += this.leadCounttoolStripTextBox_KeyDown;

            this.isLoading = false;
        }
        /// <summary>
        /// The logic diagram associated with this control.
        /// </summary>
        public void OnContentLoad(ILogicDiagram pDiagram)
        {
            // Only stores the reference; nothing is drawn until OnContentChanged runs.
            this.diagram = pDiagram;
        }
        /// <summary>
        /// Load the diagram with refreshed information from file of current instance.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object means a full reload; an object from the monitored events or discrete
            // output section refreshes only that list, and any non-null object refreshes the unfed
            // lead values.
            this.isLoading = true;

            // Fetched on every call so the output list and _getCurrentOutputs use the section as
            // it is now.
            this.iSecDiscreteOuts = this.diagram.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

            if (pIObj == null ||
                pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
            {
                this.comboBoxEvents.BeginUpdate();
                this.comboBoxEvents.Items.Clear();

                IMonitoredEvents events = this.diagram.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                for (int i = 0; i < events.Array.Count; i++)
                    this.comboBoxEvents.Items.Add(events.Array[i].ObjectName);

                // A stored event index beyond the list falls back to the first event; an empty
                // list leaves nothing selected.
                if (this.diagram.WaitFor.EventIndex < this.comboBoxEvents.Items.Count)
                    this.comboBoxEvents.SelectedIndex = this.diagram.WaitFor.EventIndex;
                else if (this.comboBoxEvents.Items.Count > 0)
                    this.comboBoxEvents.SelectedIndex = 0;

                this.comboBoxEvents.EndUpdate();
            }
            if (pIObj == null ||
                pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output)
            {
                // Rebuilt together with the list rows so both stay in the same order.
                this.enabledOutputs.Clear();

                this.listViewOutputs.BeginUpdate();
                this.listViewOutputs.Items.Clear();

                IDiscreteOut output;
                for (int i = 0; i < this.iSecDiscreteOuts.DiscreteOutputs.Count; i++)
                {
                    output = this.iSecDiscreteOuts.DiscreteOutputs[i];
                    var item = new ListViewItem(output.Name);
                    // The checkbox reflects the output's bit in the diagram's Controls mask, the
                    // same mask _getCurrentOutputs builds.
                    item.Checked = Miscellaneous.GetBitState(this.diagram.Controls, output.Ordinal);
                    this.listViewOutputs.Items.Add(item);

                    if (item.Checked)
                        this.enabledOutputs.Add(output);
                }

                this.listViewOutputs.EndUpdate();
            }

            if (pIObj == null)
            {
                // A full reload always leaves diagnostics mode, so values shown afterwards come
                // from the loaded content.
                this.inDiagnosticsMode = false;

                //
                // Load the diagram all from file content
                this.textBoxDiagramName.Text = this.diagram.Name;
                if (this.diagram.WaitFor.EventIndex < this.comboBoxEvents.Items.Count)
                    this.comboBoxEvents.SelectedIndex = this.diagram.WaitFor.EventIndex;
                else if (this.comboBoxEvents.Items.Count > 0)
                    this.comboBoxEvents.SelectedIndex = 0;

                // Gate drawings are recreated from the diagram, dropping any previous links, drag
                // or selection state held by the old drawings.
                this.gates.Clear();
                for (int i = 0; i < this.diagram.Array.Count; i++)
                    this.gates.Add(ProgramLogic.CreateLogicImage(this.diagram.Array[i]));

                var firstIndex = this.diagram.FirstGateIndex;
                foreach (var g in this.gates)
                {
                    foreach (var lead in g.InputLeads)
                    {
                        lead.GateFeedingThisInput = null;
                        // Stored gate indexes are offset by FirstGateIndex; for example with
                        // FirstGateIndex 10, GateIndex 12 links the lead to gates[2]. An index
                        // outside that range leaves the lead unfed.
                        if (lead.Lead.GateIndex - firstIndex < this.gates.Count &&
                            lead.Lead.GateIndex >= firstIndex)
                            lead.GateFeedingThisInput = this.gates[lead.Lead.GateIndex - firstIndex];

                        // An unfed lead takes its starting value from the text of the object its
                        // variable refers to, when that text parses as a number.
                        if (lead.GateFeedingThisInput == null)
                        {
                            var iTag = lead.Lead.Variable.ReferenceObject;
                            if (iTag != null)
                            {
                                float value = 0.0f;
                                if (float.TryParse(iTag.Text, out value))
                                    lead.Value = value;
                            }
                        }
                    }
                }

                // Paths are built only after every lead link is set, because each path joins a
                // lead to its feeding gate.
                this.rebuildPaths();
            }
            else
            {
                // A partial refresh keeps the existing drawings and links and only pulls fresh
                // values into leads that no gate feeds.
                foreach (var g in this.gates)
                {
                    foreach (var lead in g.InputLeads)
                    {
                        if (lead.GateFeedingThisInput == null)
                        {
                            var iTag = lead.Lead.Variable.ReferenceObject;
                            if (iTag != null)
                            {
                                float value = 0.0f;
                                if (float.TryParse(iTag.Text, out value))
                                    lead.Value = value;
                            }
                        }
                    }
                }

                // Values are recomputed only in diagnostics mode, where they are shown.
                if (this.inDiagnosticsMode)
                    ProgramLogic.ExecuteLogic(this.gates);
            }

            this.isLoading = false;

            this.Invalidate();
        }
        /// <summary>
        /// Commits any user interface changes to the logic diagram.
        /// </summary>
        public void OnContentCommit()
        {
            // Sorting comes first because the gate indexes written below are positions in
            // diagram.Array, and sorting afterwards would leave them pointing at other gates.
            this.diagram.SortGates();

            // Fix the lead->gate reference (if they are still linked)
            for (int i = 0; i < this.gates.Count; i++)
            {
                var g = this.gates[i];
                for (int j = 0; j < g.InputLeads.Length; j++)
                {
                    var lead = g.InputLeads[j];
                    if (lead.GateFeedingThisInput != null)
                        lead.Lead.GateIndex = (byte)this.diagram.Array.IndexOf(lead.GateFeedingThisInput.Gate);
                    else
                        lead.Lead.GateIndex = 255;
                }
            }

            this.diagram.Name = this.textBoxDiagramName.Text;
            // With no events available the event index is stored as 255.
            if (this.comboBoxEvents.Items.Count > 0)
                this.diagram.WaitFor.EventIndex = (byte)this.comboBoxEvents.SelectedIndex;
            else
                this.diagram.WaitFor.EventIndex = 255;

            // Also refreshes enabledOutputs from the checked rows.
            this.diagram.Controls = this._getCurrentOutputs();
        }
        /// <summary>
        /// Occurs when user interface settings are updated and changes need to be applied to in-memory instance.
        /// </summary>
        public void OnSettingsChanged()
        {
            // Images are rebuilt first so the paths are then computed from the updated gates.
            foreach (var g in this.gates)
                g.RebuildImage();
            this.rebuildPaths();

            this.Invalidate();
        }
        /// <summary>
        /// Add a new gate to the diagram 
        /// </summary>
        public void AddGate(Point location, GateDrawingInfo gInfo)
        {
            // Gates cannot be added while diagnostics mode is on.
            if (!this.inDiagnosticsMode)
            {
                gInfo.MoveTo(location.X, location.Y);

                // The add is wrapped in BeginUpdate and CancelUpdates on the app, the same pair
                // used when the output checks change.
                diagram.App.BeginUpdate();
                diagram.Add(gInfo.Gate);
                this.gates.Add(gInfo);
                diagram.App.CancelUpdates();

                this.rebuildPaths();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Returns the object ordinal which this object represents.
        /// </summary>
        public int Ordinal
        {
            get
            {
                // Passes through the diagram's own ordinal.
                return this.diagram.Ordinal;
            }
        }
        #endregion

        #region Event Trigger Methods
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Recorded on every press so a drag that starts on this press measures from here.
            this.draggingPosition = e.Location;
            var gFound = this._findGate(e.X, e.Y);

            // Each press clears the previous context menu target, the open value editor and the
            // fixed-value lead, so stale targets are not reused.
            this.contextMenuStrip1.Tag = null;
            bool changed = false;
            this.textBoxEditValueInDiagnostics.Hide();
            this.textBoxEditValueInDiagnostics.Tag = null;
            this.leadSelectedForVaUpdate = null;

            if (gFound != null &&
                !this.inDiagnosticsMode)
            {
                // Lead under the cursor, if any; leadIndex is not used further here.
                var lead = gFound[e.Location];
                var leadIndex = gFound.GetLeadIndex(e.Location);
                if (e.Button == MouseButtons.Left)
                {
                    // A click on a lead of the selected gate itself is ignored, so a gate cannot
                    // be wired to its own input.
                    if (lead != null &&
                        lead.Gate != this.gateSelectedForConnection)
                    {
                        // A click on a connected lead disconnects it; on an unconnected lead it
                        // connects the selected gate, which leaves it unfed when no gate is
                        // selected.
                        if (lead.ConnectionPath != null)
                            lead.GateFeedingThisInput = null;
                        else
                            lead.GateFeedingThisInput = this.gateSelectedForConnection;
                        if (lead.GateFeedingThisInput != null)
                        {
                            // The lead's own variable is invalidated once the lead is fed by a
                            // gate, and paths are rebuilt to draw the new link.
                            lead.Lead.Variable.Invalidate();
                            this.rebuildPaths();
                        }
                        else
                            lead.ConnectionPath = null;
                        changed = true;
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // Gate specific right click
                    if (gFound.GateDrawingArea.Contains(e.X - gFound.X, e.Y - gFound.Y))
                        this.prepContextMenuForGate(gFound, this.PointToScreen(e.Location));
                    // Lead specific right click
                    else if (lead != null)
                    {
                        this.leadSelectedForVaUpdate = lead;
                        // A one-item menu is built for each right click on a lead; its text comes
                        // from the localized name table.
                        ToolStripMenuItem itemVaFixed = new ToolStripMenuItem(Language.Name(514, this.diagram.App));
                        itemVaFixed.Click += this.contextMenuSetFixedValue_Click;
                        ContextMenuStrip menu = new ContextMenuStrip();
                        menu.Items.AddRange(new ToolStripItem[] { itemVaFixed });
                        menu.Show(this.PointToScreen(e.Location));
                    }
                }
            }
            // Releases any capture from this press; OnMouseMove takes capture again once a drag
            // starts.
            this.Capture = false;

            if (changed)
                this.Invalidate();
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (e.Button == MouseButtons.Left)
            {
                this.textBoxEditValueInDiagnostics.Hide();
                this.textBoxEditValueInDiagnostics.Tag = null;

                bool changed = false;
                var gFound = this._findGate(e.X, e.Y);
                if (gFound != null)
                {
                    var lead = gFound[e.Location];
                    // The gate decides the action from the click position and the current mode.
                    switch (gFound.OnMouseDoubleClick(e, this.inDiagnosticsMode))
                    {
                        case GateDrawingInfo.MouseClickAction.InputBooleanToggle:
                            // A toggled input changes the logic result, so the whole diagram is
                            // evaluated again.
                            ProgramLogic.ExecuteLogic(this.gates);
                            changed = true;
                            break;

                        case GateDrawingInfo.MouseClickAction.InputInvertToggle:
                            changed = true;
                            break;

                        case GateDrawingInfo.MouseClickAction.SelectedOutputToggle:
                            // Output selection is exclusive: selecting one gate clears every other
                            // gate's flag and makes it the connection source, while deselecting
                            // clears the source.
                            if (gFound.IsOutputSelected)
                            {
                                foreach (var g in this.gates)
                                    if (g != gFound)
                                        g.IsOutputSelected = false;
                                this.gateSelectedForConnection = gFound;
                            }
                            else
                                this.gateSelectedForConnection = null;
                            changed = true;
                            break;

                        case GateDrawingInfo.MouseClickAction.InputAnalogEdit:
                            // The value editor is placed at the lead's end point and remembers the
                            // lead in Tag for the Enter handler.
                            var pt = lead.EndPoint;
                            this.textBoxEditValueInDiagnostics.Location = new Point((int)pt.X, (int)pt.Y);
                            this.textBoxEditValueInDiagnostics.Tag = lead;
                            this.textBoxEditValueInDiagnostics.Show();
                            break;
                    }

                    if (changed)
                        this.Invalidate();
                }
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Dragging and tooltips are off in diagnostics mode.
            if (!this.inDiagnosticsMode)
            {
                //
                // When left mouse is held
                if (e.Button == MouseButtons.Left)
                {
                    // draggingPosition is reset after each move, so dX and dY are steps since the
                    // last event; a move of 3 then 2 pixels moves the gate 3 then 2.
                    var dX = e.X - this.draggingPosition.X;
                    var dY = e.Y - this.draggingPosition.Y;
                    if (Math.Abs(dX) > 0 ||
                        Math.Abs(dY) > 0)
                    {
                        // Find the gate being dragged around.
                        if (this.gateCurrentlyDragging == null)
                            this.gateCurrentlyDragging = this._findGate(e.X, e.Y);
                        if (this.gateCurrentlyDragging != null)
                        {
                            // Capture the mouse so the drag is not lost when the cursor leaves the control.
                            if (!this.Capture)
                                this.Capture = true;
                            this.gateCurrentlyDragging.MoveBy(dX, dY);
                            this.Invalidate();
                        }
                        // Updated even when no gate is hit, so a later pickup does not jump by the
                        // accumulated distance.
                        this.draggingPosition = e.Location;
                    }
                }
                //
                // Hide the tooltip when the mouse moves and re-arm the hover event.
                if (this.lastCursosPos != Cursor.Position)
                {
                    this.lastCursosPos = Cursor.Position;
                    Mibedor.ICE.MFC.UserForms.Decorations.Misc.HideToolTip(this);
                    this.didMove = true;
                    this.ResetMouseEventArgs();
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Gates are re-sorted and paths rebuilt only when a drag took the capture, which
            // happens after the gate has moved.
            if (this.gateCurrentlyDragging != null)
            {
                this.gateCurrentlyDragging = null;
                if (this.Capture)
                {
                    // Uses the same SortGates call as OnContentCommit; paths are rebuilt because
                    // the gate's position changed.
                    this.diagram.SortGates();
                    this.rebuildPaths();
                }

                this.Invalidate();
            }
            this.Capture = false;
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            // Only the first hover after a move shows a tooltip; didMove is cleared so a repeated
            // hover does nothing.
            if (this.didMove)
            {
                this.didMove = false;
                Point pt = this.PointToClient(Cursor.Position);
                LeadDrawingInfo lead = this._findLead(pt);
                if (lead != null)
                {
                    // Update the display required ToolTip to show
                    IVariableAttribute displayVariable = lead.Lead.Variable;
                    // The tooltip for the lead's variable is placed a little left of and above the
                    // cursor.
                    Misc.ShowToolTip(displayVariable, this, pt.X - 10, pt.Y - 44);
                }
            }
        }

        //
        // Paint the user control
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn for an empty diagram, including the output names.
            if (this.gates.Count > 0)
            {
                //
                // For the more complex paths, smoothen the edges
                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                //
                // Draw the gates and their connection paths
                var locationMostRight = this.gates[0].GetLeadEndPoint(-1);
                for (int i = 0; i < this.gates.Count; i++)
                {
                    this.gates[i].Draw(e.Graphics);
                    // In diagnostics mode the gate data shows computed values.
                    this.gates[i].DrawData(e.Graphics, this.inDiagnosticsMode);

                    for (int iL = 0; iL < this.gates[i].InputLeads.Length; iL++)
                        if (this.gates[i].InputLeads[iL].ConnectionPath != null)
                            e.Graphics.DrawLines(System.Drawing.Pens.WhiteSmoke, this.gates[i].InputLeads[iL].ConnectionPath);

                    // Index -1 selects the gate's output instead of an input lead.
                    var pt = this.gates[i].GetLeadEndPoint(-1); // Select the output node
                    if (pt.X > locationMostRight.X)
                    {
                        locationMostRight.X = pt.X;
                        locationMostRight.Y = pt.Y;
                    }
                }
                //
                // If dragging, draw the "dragging" gate with focu borders
                if(this.gateCurrentlyDragging != null)
                    this.gateCurrentlyDragging.DrawBorder(e.Graphics, System.Drawing.Pens.Gray);

                //
                // Names to draw next to the output pipes
                if (this.gates.Count > 0 &&
                    this.enabledOutputs.Count > 0)
                {
                    // The height of one line of text spaces the output names; "M" is only a sample
                    // glyph for measuring.
                    var outputTextSize = e.Graphics.MeasureString("M", ProgramLogic.ItlFont);
                    // Adjust the height so point to outputs
                    locationMostRight.Y -= (outputTextSize.Height * this.enabledOutputs.Count) / 2.0f;

                    for (int i = 0; i < this.enabledOutputs.Count; i++)
                    {
                        e.Graphics.DrawString(this.enabledOutputs[i].Name, ProgramLogic.ItlFont, System.Drawing.Brushes.Gray, locationMostRight.X, locationMostRight.Y);
                        locationMostRight.Y += outputTextSize.Height;
                    }
                }
            }
        }
        #endregion

        #region Drag and Drop
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            // A drop is offered only when a single data object is held over an input lead.
            if (this._extractObject(drgevent) != null &&
                this._findLead(drgevent) != null)
                drgevent.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            var iMapped = this._extractObject(drgevent);
            if (iMapped != null)
            {
                var lead = this._findLead(drgevent);
                if (lead != null)
                {
                    // The lead is bound to a new variable for the dropped object and cut from any
                    // feeding gate, so the dropped data replaces the wire.
                    lead.Lead.Variable = this.diagram.App.CreateVariableAttribute(this.diagram.Section, iMapped);
                    lead.Lead.GateIndex = 255;
                    lead.GateFeedingThisInput = null;
                    lead.ConnectionPath = null;

                    // The lead's shown value starts from the object's text when it parses as a
                    // number; otherwise it keeps its old value.
                    float value = 0.0f;
                    if (float.TryParse(iMapped.Text, out value))
                        lead.Value = value;

                    this.Invalidate();
                }
            }
        }
        #endregion

        #region OnResize
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            //
            // Report back to the Device Definition the height of the workspace having adjusted for
            if (this.diagram != null)
                this.diagram.ScreenHeight = (ushort)this.Height;
        }
        #endregion

        #region Visjects Methods
        private void buttonDiags_Click(object sender, EventArgs e)
        {
            // Entering diagnostics evaluates the diagram at once so the computed values are ready
            // when painted.
            this.inDiagnosticsMode = !this.inDiagnosticsMode;
            if (this.inDiagnosticsMode)
                ProgramLogic.ExecuteLogic(this.gates);

            this.textBoxEditValueInDiagnostics.Hide();
            this.textBoxEditValueInDiagnostics.Tag = null;

            // The button image shows which mode a click would switch to.
            this.buttonDiags.BackgroundImage = this.inDiagnosticsMode ? Properties.Resources.button_cancel : Properties.Resources.find;
            this.Invalidate();
        }
        private void contextMenuSetFixedValue_Click(object sender, EventArgs e)
        {
            if (this.leadSelectedForVaUpdate != null)
            {
                var pt = this.leadSelectedForVaUpdate.EndPoint;
                var location = new Point((int)pt.X, (int)pt.Y);
                // The dialog opens at the lead's end point in screen coordinates and calls back
                // only when a fixed value is set.
                var FixedValueDlg = new DialogVaFixedEntry(this, this.leadSelectedForVaUpdate.Lead.Variable);
                FixedValueDlg.Location = this.PointToScreen(location);
                FixedValueDlg.CallbackIfFixedValueSet = this.callbackOnSetFixedVa;
                FixedValueDlg.ShowDialog();

            }
        }
        private void callbackOnSetFixedVa(IVariableAttribute va)
        {
            // The lead is the one stored by the right click; a null lead means no update.
            if (this.leadSelectedForVaUpdate != null)
            {
                this.leadSelectedForVaUpdate.Lead.Variable = va;
                this.Invalidate();
            }
        }
        private IDeviceObject _extractObject(DragEventArgs drgevent)
        {
            try
            {
                //
                // Veryify can be read
                var node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
                // Only a tree node whose Tag is a device object is accepted, and only when it has
                // no children; an object with column children is refused.
                if (node != null &&
                    node.Tag is IDeviceObject)
                {
                    //
                    // Return only a single data point (no column children)...
                    if (((IDeviceObject)node.Tag).Children == null ||
                        ((IDeviceObject)node.Tag).Children.Length == 0)
                        return node.Tag as IDeviceObject;
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading the drag data is reported and treated as no object.
                Program.PostException(ex, true);
            }
            return null;
        }
        private LeadDrawingInfo _findLead(DragEventArgs drgevent)
        {
            // Drag coordinates are in screen space, so they are converted to client coordinates
            // before the lead search.
            return this._findLead(this.PointToClient(new Point(drgevent.X, drgevent.Y)));
        }
        private LeadDrawingInfo _findLead(Point pt)
        {
            // The first gate in list order that has a lead at the point wins.
            for (int i = 0; i < this.gates.Count; i++)
            {
                var lead = this.gates[i][pt];
                if (lead != null)
                    return lead;
            }

            return null;
        }
        private GateDrawingInfo _findGate(int x, int y)
        {
            // Returns the first gate in list order containing the point, or null.
            for (int i = 0; i < this.gates.Count; i++)
                if (this.gates[i].Contains(x, y))
                    return this.gates[i];
            return null;
        }

        //
        // Calculate the paths between objects
        private void rebuildPaths()
        {
            // Every path is cleared before any is rebuilt, so no path from an earlier layout
            // remains while new ones are computed.
            foreach (var gate in this.gates)
                foreach (var lead in gate.InputLeads)
                    lead.ConnectionPath = null;
            foreach (var gate in this.gates)
                foreach (var lead in gate.InputLeads)
                    lead.ConnectionPath = ProgramLogic.BuildConnectionPath(this.gates, lead.GateFeedingThisInput, lead);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Acts only if the cursor is still over the button when the click is raised.
            if (this.buttonDelete.ClientRectangle.Contains(this.buttonDelete.PointToClient(System.Windows.Forms.Cursor.Position)))
            {
                var iLogicDiagrams = this.diagram.Section as ILogicDiagrams;
                if (this.Parent != null)
                {
                    // A splitter stored in Tag is removed along with this control from the parent.
                    if (this.Tag is Splitter)
                        this.Parent.Controls.Remove(this.Tag as Splitter);
                    this.Parent.Controls.Remove(this);
                }
                // Deletion from the section happens even when the control has no parent.
                iLogicDiagrams.DeletDiagram(this.diagram);
            }
        }
        private void deleteGateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The gate is the one stored by prepContextMenuForGate when the menu was opened.
            var gInfo = this.contextMenuStrip1.Tag as GateDrawingInfo;
            if (gInfo != null)
            {
                // remove gates from the leads
                foreach (var g in this.gates)
                    foreach (var lead in g.InputLeads)
                        if (lead.GateFeedingThisInput == gInfo)
                            lead.GateFeedingThisInput = null;

                this.diagram.Remove(gInfo.Gate);
                this.gates.Remove(gInfo);
                // Drag and connection state pointing at the deleted gate is cleared so later
                // clicks cannot act on it.
                if (this.gateCurrentlyDragging == gInfo)
                    this.gateCurrentlyDragging = null;
                if (this.gateSelectedForConnection == gInfo)
                    this.gateSelectedForConnection = null;

                this.rebuildPaths();
                this.Invalidate();
            }
        }
        private void leadCounttoolStripTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter applies the count; text that does not parse as an integer is ignored.
            if (e.KeyCode == Keys.Return)
            {
                this.contextMenuStrip1.Hide();
                var gInfo = this.contextMenuStrip1.Tag as GateDrawingInfo;
                if (gInfo != null)
                {
                    int leadCount;
                    if (int.TryParse(this.leadCounttoolStripTextBox.Text, out leadCount))
                    {
                        gInfo.SetLeadCount(leadCount);
                        this.Invalidate();
                    }
                }
                // Suppressing the key stops the Enter from reaching the text box.
                e.SuppressKeyPress = true;
            }
        }
        private void gateTypeChangeTo_Click(object sender, EventArgs e)
        {
            var gInfo = this.contextMenuStrip1.Tag as GateDrawingInfo;
            if (gInfo != null)
            {
                var menu = sender as ToolStripMenuItem;
                // The item's Tag holds the logic type set in the constructor.
                gInfo.SetLogicType((edbLogicType)menu.Tag);
                this.Invalidate();
            }
        }
        private void prepContextMenuForGate(GateDrawingInfo gInfo, Point pt)
        {
            var gateType = gInfo.Gate.LogicType;
            // Handlers for the menu items read the gate back from this Tag.
            this.contextMenuStrip1.Tag = gInfo;

            //
            // Fix the drop down menu to only support dropdowns to alternative Logic types.
            for (int i = 0; i < this.modifyTypeToolStripMenuItem.DropDownItems.Count; i++)
            {
                edbLogicType type = (edbLogicType)this.modifyTypeToolStripMenuItem.DropDownItems[i].Tag;
                // Hides the gate's current type, so only other types are offered.
                this.modifyTypeToolStripMenuItem.DropDownItems[i].Visible = (type != gateType);
            }

            //
            // Preset the items of the context menu based on current location.
            this.leadCounttoolStripTextBox.Text = gInfo.InputLeads.Length.ToString();
            // The lead count entry is shown only for types whose maximum lead count is negative.
            this.setLeadCounttoolStripMenuItem.Visible = ProgrammingLogic.GateMaxiumLeads(gateType) < 0;
            this.contextMenuStrip1.Show(pt);
        }
        private void textBoxEditValueInDiagnostics_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The editor hides on Enter whether or not the text parses.
                this.textBoxEditValueInDiagnostics.Hide();
                // Set the input value of the lead when inside the diagnostics mode.
                var lead = this.textBoxEditValueInDiagnostics.Tag as LeadDrawingInfo;
                if (lead != null)
                {
                    float value;
                    if (float.TryParse(this.textBoxEditValueInDiagnostics.Text, out value))
                    {
                        // In diagnostics mode the value only drives the simulation and the diagram
                        // is evaluated again.
                        if (this.inDiagnosticsMode)
                        {
                            lead.Value = value;
                            ProgramLogic.ExecuteLogic(this.gates);
                        }
                        // Outside the diagnostics mode, allow for update of attribute value within
                        // the device definition itself.
                        else
                        {
                            // In edit mode the variable becomes a fixed float whose locator holds
                            // the value's bits from Serialization.ConvertToUInt.
                            lead.Lead.Variable.Attribute = lead.Lead.App.GetAttributes(edbDataTypeCode.FixedFloat);
                            lead.Lead.Variable.Locator = Serialization.ConvertToUInt(value);
                        }

                        this.Invalidate();
                    }
                }

                // Suppressing the key stops the Enter from reaching the text box.
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Get all the outputs that are currently in use (checked) by any logic diagram.
        /// </summary>
        private ulong _getCurrentOutputs()
        {
            // Row i of the list is taken to be DiscreteOutputs[i], the order OnContentChanged adds
            // them in.
            ulong outputs = 0;
            // enabledOutputs is rebuilt here so painted output names match the mask returned.
            this.enabledOutputs.Clear();
            for (int i = 0; i < this.listViewOutputs.Items.Count; i++)
            {
                if (this.listViewOutputs.Items[i] != null &&
                    this.listViewOutputs.Items[i].Checked)
                {
                    var output = this.iSecDiscreteOuts.DiscreteOutputs[i];
                    this.enabledOutputs.Add(output);

                    // The 32-bit shift uses only the low five bits of the count, so for ordinals
                    // above 31 it sets bit (Ordinal - 32), and the extra 32-bit shift below moves
                    // it up. For example, ordinal 40 gives 1 << 8 = 256, then << 32, which is bit
                    // 40. Ordinal 3 gives 8.
                    ulong oChecked = (ulong)(1u << output.Ordinal);
                    if (output.Ordinal > 31)
                        oChecked <<= 32;
                    outputs |= oChecked;
                }
            }
            return outputs;
        }
        private void listViewOutputs_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Checks set while the list is being filled do not write to the diagram.
            if (!this.isLoading)
            {
                this.diagram.App.BeginUpdate();
                // Uses the same BeginUpdate and CancelUpdates pair as AddGate around the write to
                // Controls.
                this.diagram.Controls = this._getCurrentOutputs();
                this.diagram.App.CancelUpdates();

                this.Invalidate();
            }
        }
        private void textBoxDiagramName_TextChanged(object sender, EventArgs e)
        {
            // Skipped while loading and before a diagram is assigned, such as when the constructor
            // clears the text.
            if (!this.isLoading &&
                this.diagram != null)
                this.diagram.Name = this.textBoxDiagramName.Text;
        }
        private void buttonBestFit_Click(object sender, EventArgs e)
        {
            // Does nothing when the control is 50 pixels high or less.
            if (this.Height > 50)
            {
                bool changes = false;
                for (int i = 0; i < this.gates.Count; i++)
                {
                    // Gates above the top move to 0 and gates below the bottom move 20 pixels
                    // above it; for example with height 261 a gate at top 300 moves to 241.
                    if (this.gates[i].Top < 0)
                    {
                        this.gates[i].MoveTo(this.gates[i].X, 0);
                        changes = true;
                    }
                    else if (this.gates[i].Top > this.Bounds.Height)
                    {
                        this.gates[i].MoveTo(this.gates[i].X, this.Bounds.Height - 20);
                        changes = true;
                    }
                }

                if (changes)
                    this.Invalidate();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed here; child controls are handled by the
            // base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initializes the code 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Valve #1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Valve #2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Valve #3");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Valve #4");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Relay #1");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Relay #2");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Relay #3");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Relay #4");
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setLeadCounttoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leadCounttoolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.modifyTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteGateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDiags = new System.Windows.Forms.Button();
            this.textBoxEditValueInDiagnostics = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listViewOutputs = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxEvents = new System.Windows.Forms.ComboBox();
            this.textBoxDiagramName = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setLeadCounttoolStripMenuItem,
            this.modifyTypeToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteGateToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 76);
            // 
            // setLeadCounttoolStripMenuItem
            // 
            this.setLeadCounttoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leadCounttoolStripTextBox});
            this.setLeadCounttoolStripMenuItem.Name = "setLeadCounttoolStripMenuItem";
            this.setLeadCounttoolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.setLeadCounttoolStripMenuItem.Text = "Leads";
            this.setLeadCounttoolStripMenuItem.ToolTipText = "Set # of leads for the gate";
            // 
            // leadCounttoolStripTextBox
            // 
            this.leadCounttoolStripTextBox.Name = "leadCounttoolStripTextBox";
            this.leadCounttoolStripTextBox.Size = new System.Drawing.Size(100, 23);
            // 
            // modifyTypeToolStripMenuItem
            // 
            this.modifyTypeToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.edit;
            this.modifyTypeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.modifyTypeToolStripMenuItem.Name = "modifyTypeToolStripMenuItem";
            this.modifyTypeToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.modifyTypeToolStripMenuItem.Text = "Modify Type";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(136, 6);
            // 
            // deleteGateToolStripMenuItem
            // 
            this.deleteGateToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.button_cancel;
            this.deleteGateToolStripMenuItem.Name = "deleteGateToolStripMenuItem";
            this.deleteGateToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.deleteGateToolStripMenuItem.Text = "Delete Gate";
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.Color.Black;
            this.buttonDelete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.fileclose;
            this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Location = new System.Drawing.Point(844, 0);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(24, 23);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDiags
            // 
            this.buttonDiags.BackColor = System.Drawing.Color.Black;
            this.buttonDiags.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.find;
            this.buttonDiags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDiags.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDiags.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonDiags.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDiags.Location = new System.Drawing.Point(401, 0);
            this.buttonDiags.Name = "buttonDiags";
            this.buttonDiags.Size = new System.Drawing.Size(24, 23);
            this.buttonDiags.TabIndex = 2;
            this.buttonDiags.UseVisualStyleBackColor = false;
            this.buttonDiags.Click += new System.EventHandler(this.buttonDiags_Click);
            // 
            // textBoxEditValueInDiagnostics
            // 
            this.textBoxEditValueInDiagnostics.Location = new System.Drawing.Point(34, 114);
            this.textBoxEditValueInDiagnostics.Name = "textBoxEditValueInDiagnostics";
            this.textBoxEditValueInDiagnostics.Size = new System.Drawing.Size(100, 21);
            this.textBoxEditValueInDiagnostics.TabIndex = 3;
            this.textBoxEditValueInDiagnostics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEditValueInDiagnostics_KeyDown);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(739, 27);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 234);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // listViewOutputs
            // 
            this.listViewOutputs.BackColor = System.Drawing.Color.Black;
            this.listViewOutputs.CheckBoxes = true;
            this.listViewOutputs.Dock = System.Windows.Forms.DockStyle.Right;
            this.listViewOutputs.ForeColor = System.Drawing.Color.White;
            this.listViewOutputs.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            this.listViewOutputs.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8});
            this.listViewOutputs.Location = new System.Drawing.Point(742, 27);
            this.listViewOutputs.MultiSelect = false;
            this.listViewOutputs.Name = "listViewOutputs";
            this.listViewOutputs.ShowGroups = false;
            this.listViewOutputs.Size = new System.Drawing.Size(130, 234);
            this.listViewOutputs.TabIndex = 6;
            this.listViewOutputs.UseCompatibleStateImageBehavior = false;
            this.listViewOutputs.View = System.Windows.Forms.View.SmallIcon;
            this.listViewOutputs.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewOutputs_ItemChecked);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonDiags);
            this.panel1.Controls.Add(this.comboBoxEvents);
            this.panel1.Controls.Add(this.textBoxDiagramName);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(872, 27);
            this.panel1.TabIndex = 7;
            // 
            // comboBoxEvents
            // 
            this.comboBoxEvents.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxEvents.FormattingEnabled = true;
            this.comboBoxEvents.Location = new System.Drawing.Point(221, 0);
            this.comboBoxEvents.Name = "comboBoxEvents";
            this.comboBoxEvents.Size = new System.Drawing.Size(180, 23);
            this.comboBoxEvents.TabIndex = 4;
            // 
            // textBoxDiagramName
            // 
            this.textBoxDiagramName.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxDiagramName.Location = new System.Drawing.Point(0, 0);
            this.textBoxDiagramName.Name = "textBoxDiagramName";
            this.textBoxDiagramName.Size = new System.Drawing.Size(221, 21);
            this.textBoxDiagramName.TabIndex = 3;
            this.textBoxDiagramName.Text = "MMMMMMMMMMMMMMMMMMM";
            this.textBoxDiagramName.TextChanged += new System.EventHandler(this.textBoxDiagramName_TextChanged);
            // 
            // UserControlLogicDiagram
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.textBoxEditValueInDiagnostics);
            this.Controls.Add(this.listViewOutputs);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UserControlLogicDiagram";
            this.Size = new System.Drawing.Size(872, 261);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
