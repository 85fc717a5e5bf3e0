/*
 * Keeps a scrollable panel of logic-diagram editor controls in step with the diagram set held by
 * DeviceApp, and provides a toolbar to add diagrams, place gates and change layout settings. Each
 * diagram control sits in the panel next to its own Splitter, so the panel's child controls always
 * come in pairs. Choosing a gate calls setGateAdd, which turns a drawing of that gate into the
 * mouse cursor and captures the mouse; the next mouse-down on this form drops the gate on the
 * diagram under the pointer, and endGateAdd then releases the capture. The three toolbar boxes
 * write static ProgramLogic settings when Enter is pressed and then make every diagram control
 * refresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.UserForms.Attributes;
using System.Collections.Generic;

using Mibedor.ICE.Devices.ClassE.UI.Decorations;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.UI
{
    [Section(SectionCode.Setup_Logic_Diagrams)]
    partial class FormLogicDiagram : Mibedor.ICE.Desktop.DeskContent
    {
		/// <summary>
		/// Set while OnLoad fills the toolbar boxes and while a KeyDown handler applies a value;
		/// the handlers do nothing while it is set.
		/// </summary>
		bool isLoading = false;
        public FormLogicDiagram()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        	// The boxes show the current static ProgramLogic settings; lead spacing is shown with
        	// one decimal, so a value of 3 appears as "3.0".
        	isLoading = true;
        	
        	toolStripTextBoxGatePadding.Text = ProgramLogic.GatePadding.ToString();
            toolStripTextBoxLeadSpacing.Text = ProgramLogic.LeadSeparation.ToString("F1");
            toolStripTextBoxNameCount.Text = ProgramLogic.NameCount.ToString();
            	
            isLoading = false;
        }
        public override void OnContentLoad()
        {
            // Emptying the panel leaves zero control pairs, so the next OnContentChanged(null)
            // rebuilds one pair for every diagram in the set.
            panel1.Controls.Clear(); //Clear controls from previous section
        }
        public override void OnContentChanged(Types.IDeviceObject pIObj)
        {
            // A null object means a full refresh: first make the panel's control pairs match the
            // diagram list, then recalculate every control.
            if (pIObj == null)
            {
                ILogicDiagrams iDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
                if (iDiagrams != null)
                {
                    // Pairs are stored splitter first, so an even index holds a Splitter and the
                    // next index holds its UserControlLogicDiagram, as addDiagramControl arranges.
                    for (int i = 0; i < panel1.Controls.Count; i += 2)
                    {
                        int Ordinal = ((Decorations.UserControlLogicDiagram)panel1.Controls[i + 1]).Ordinal;
                        // Controls whose Ordinal falls past the end of the list are dropped; with
                        // two diagrams left, a control with Ordinal 2 is removed.
                        if (Ordinal >= iDiagrams.UIElementDiagrams.Count) //Remove UI diagram
                        {
                            // The first RemoveAt takes the Splitter; its diagram control then
                            // shifts down into index i and the second RemoveAt takes it.
                            panel1.Controls.RemoveAt(i);
                            panel1.Controls.RemoveAt(i);
                            i -= 2; //Back up one to query control that just fell into i
                        }
                    }
                    // Adds diagrams until there is one pair per diagram, taking the next diagram
                    // by pair count: with 4 controls (2 pairs) and 3 diagrams,
                    // UIElementDiagrams[2] is added.
                    while (panel1.Controls.Count / 2 < iDiagrams.UIElementDiagrams.Count)//Add UI diagram
                        addDiagramControl(iDiagrams.UIElementDiagrams[panel1.Controls.Count / 2]);
                }
            }
            // The object is then forwarded to every diagram control, skipping the splitters.
            foreach (Control ctrl in panel1.Controls)
                if (ctrl is Decorations.UserControlLogicDiagram)
                    ((Decorations.UserControlLogicDiagram)ctrl).OnContentChanged(pIObj);
        }
        public override void OnContentCommit()
        {
        	// Every control commits its edits before PreprocessOnCommit runs, so the preprocessing
        	// step runs after all of them.
        	foreach (Control ctrl in panel1.Controls)
                if (ctrl is Decorations.UserControlLogicDiagram)
                    ((Decorations.UserControlLogicDiagram)ctrl).OnContentCommit();
       		
       		ILogicDiagrams iDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
        	if(iDiagrams != null)
        		iDiagrams.PreprocessOnCommit();
        }
        private void toolStripButtonAddDiagram_Click(object sender, EventArgs e)
        {
            // CreateDiagram's result goes straight to addDiagramControl, which ignores null.
            ILogicDiagrams iDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (iDiagrams != null)
                addDiagramControl(iDiagrams.CreateDiagram());
        }

        static Bitmap bitmapFromButton(ToolStripButton btn)
        {
            // Draws the button's text in the button's own font as a bitmap through
            // Misc.CreateBitmapOfText.
            return Misc.CreateBitmapOfText(btn.Text, btn.Font, Brushes.White, Brushes.Black);
        }
        void endGateAdd()
        {
            // Mouse capture marks a pending gate placement; only then are the cursor restored and
            // the requested gate dropped.
            if (this.Capture)
            {
                this.Cursor = Cursors.Default;
                this.Capture = false;
                reqGate = null;
            }
        }
        /// <summary>
        /// Add a diagram with a controls that edits the diagram. Splitter is added for separation.
        /// </summary>
        /// <param name="diagram">Diagram used by control and from Setup</param>
        void addDiagramControl(Types.Interfaces.ILogicDiagram diagram)
        {
            // Height comes from the diagram's saved ScreenHeight, or 200 when that is zero or
            // negative; the width of 100 does not matter because Dock Top stretches the control
            // across the panel.
            if (diagram != null)
            {
                Decorations.UserControlLogicDiagram control = new Decorations.UserControlLogicDiagram();
                control.Size = new Size(100, diagram.ScreenHeight <= 0 ? 200 : diagram.ScreenHeight);
                control.Dock = DockStyle.Top;
                // The diagram is loaded first, and then a null change makes the control calculate
                // everything.
                control.OnContentLoad(diagram);
                control.OnContentChanged(null); //No specific a dependency - do total calculate

                Splitter linker = new Splitter();
                linker.Dock = DockStyle.Top;

                // Splitter and control point at each other through Tag.
                linker.Tag = control;
                control.Tag = linker;
                //Adding control to form

                panel1.SuspendLayout();
                // Controls.Add appends, so the existing controls are copied, cleared and re-added
                // after the new pair; this puts the Splitter at index 0 and its control at index
                // 1, keeping the even/odd pairing that OnContentChanged depends on.
                List<Control> tmp = new List<Control>();
                for (int i = 0; i < panel1.Controls.Count; i++)
                    tmp.Add(panel1.Controls[i]);
                panel1.Controls.Clear();

                // WinForms docks from the end of the collection, so the existing controls keep
                // their places at the top, the new control goes below them and its Splitter goes
                // below it.
                panel1.Controls.Add(linker);
                panel1.Controls.Add(control);
                panel1.Controls.AddRange(tmp.ToArray());

                panel1.ResumeLayout();
            }
        }
        /// <summary>
        /// Drawing info for the gate waiting to be placed; setGateAdd sets it and endGateAdd clears
        /// it.
        /// </summary>
        ProgramLogic.GateDrawingInfo reqGate = null;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // While the mouse is captured, the click comes to this form even over child controls,
            // so e.Location is in form coordinates.
            if (this.Capture && reqGate != null)
            {
                foreach (Control ctrl in panel1.Controls)
                {
                    if (ctrl is Decorations.UserControlLogicDiagram)
                    {
                        // Only the first diagram control whose Bounds contain the point gets the
                        // gate.
                        if (ctrl.Bounds.Contains(e.Location))
                        {
                            // The point is made relative to the control by subtracting its Bounds
                            // origin and 25 more; a click at (150, 300) over bounds starting at
                            // (0, 200) gives (150, 75).
                            Point location = new Point(e.X - ctrl.Bounds.X, e.Y - ctrl.Bounds.Y - 25);// -25 to offset for new button bitmap
                            Decorations.UserControlLogicDiagram diagram = ctrl as Decorations.UserControlLogicDiagram;
                            diagram.AddGate(location, reqGate);
                            break;
                        }
                    }
                }
            }
            // Any click ends placement, whether or not it hit a diagram.
            endGateAdd();
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape cancels a pending placement before normal key handling runs.
            if (e.KeyCode == Keys.Escape)
                endGateAdd();
            base.OnKeyDown(e);
        }
        public override string ToString()
        {
            // The display name comes from the language table through Language.Name for this device
            // app.
            return Language.Name(526, DeviceApp);
        }
        /// <summary>
        /// Each menu handler maps its entry to one edbLogicType and starts placement; Sum maps to
        /// Add and Delta maps to Subtract.
        /// </summary>
        private void eQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.EQ);
        }
        private void nEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NE);
        }
        private void gTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.GT);
        }
        private void gEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.GE);
        }
        private void lEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.LE);
        }
        private void lTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.LT);
        }
        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.AND);
        }
        private void nANDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NAND);
        }
        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.OR);
        }
        private void nORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NOR);
        }
        private void xORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.XOR);
        }
        private void xNORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.XNOR);
        }
        private void nOTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NOT);
        }
        private void log10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Log10);
        }
        private void naturalLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NaturalLog);
        }
        private void squareRootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.SquareRoot);
        }
        private void inverseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Inverse);
        }
        private void absoluteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Abs);
        }
        private void arcSineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.ArcSine);
        }
        private void arcCosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.ArcCosine);
        }
        private void arcTanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.ArcTangent);
        }
        private void sineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Sine);
        }
        private void cosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Cosine);
        }
        private void tangentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Tangent);
        }
        private void radiansToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Radians);
        }
        private void degreesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Degrees);
        }
        private void changeSignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.ChangeSign);
        }
        private void multPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Multiply_by_PI);
        }
        private void divPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Divide_by_PI);
        }
        private void sumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Add);
        }
        private void deltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Subtract);
        }
        private void productToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Multiply);
        }
        private void quotientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Divide);
        }
        private void powerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Power);
        }
        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Linear);
        }
        private void polynomialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.Polynomial);
        }
        private void pidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.PID);
        }
        /// <summary>
        /// These use the same mapping as the menu handlers but run on mouse-down.
        /// </summary>
        private void toolStripButtonANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.AND);
        }

        private void toolStripButtonNANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NAND);
        }

        private void toolStripButtonORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.OR);
        }

        private void toolStripButtonNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NOR);
        }

        private void toolStripButtonXORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.XOR);
        }

        private void toolStripButtonXNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.XNOR);
        }

        private void toolStripButtonNOTGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.NOT);
        }

        private void toolStripButtonGTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.GT);
        }

        private void toolStripButtonGECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.GE);
        }

        private void toolStripButtonLTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.LT);
        }

        private void toolStripButtonLECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Types.Enumerations.edbLogicType.LE);
        }

        void setGateAdd(Types.Enumerations.edbLogicType lType)
        {
            // CreateLogicImage can return null for a type, and in that case any pending placement
            // is ended instead.
            reqGate = ProgramLogic.CreateLogicImage(DeviceApp, lType);
            if (reqGate != null)
            {
                Bitmap btmandle = reqGate.Image.Clone() as Bitmap; //Image floats - clone off it!!
                // Moves the pointer to the form-client point equal to the image size, so a 60x40
                // image puts it at (60, 40) on this form.
                Cursor.Position = this.PointToScreen(new Point(reqGate.Image.Width, reqGate.Image.Height));
                // The hotspot is at 0,0, so the click point is the top-left corner of the cursor
                // image.
                this.Cursor = Misc.CreateCursorNoResize(btmandle, 0, 0);
                // Capture sends the next mouse-down to OnMouseDown and tells endGateAdd that a
                // placement is pending.
                this.Capture = true;
            }
            else endGateAdd();
        }

        /// <summary>
        /// Advise change, mainly used on gate distance spacing and lead sizing impact diagram object.
        /// </summary>
        void updateDiagamImages()
        {
            // Only diagram controls are told to refresh; splitters are skipped.
            foreach (Control control in panel1.Controls)
                if (control is Decorations.UserControlLogicDiagram)
                    ((Decorations.UserControlLogicDiagram)control).OnSettingsChanged();
        }

        private void toolStripTextBoxGatePadding_KeyDown(object sender, KeyEventArgs e)
        {
        	// Every Enter is marked handled, even when the value is skipped or fails to parse.
        	if(e.KeyCode == Keys.Return)//Only apply on enter else user types of busy system.
        	{
				if(!this.isLoading)
				{
					isLoading = true;
					int gatePadded;
					// When the text is not an integer, the box keeps the bad text and the setting
					// stays unchanged.
					if(int.TryParse(toolStripTextBoxGatePadding.Text, out gatePadded))
					{
        				ProgramLogic.GatePadding = gatePadded;
           				// The text is rewritten from the property, so the box shows the value
           				// ProgramLogic holds after the assignment.
           				toolStripTextBoxGatePadding.Text = ProgramLogic.GatePadding.ToString();
						//Reset buttons for drag
            			updateDiagamImages();
					}
					isLoading = false;
				}
        		e.Handled = true;
            }
        }

        private void toolStripTextBoxLeadSpacing_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)//Only apply on enter else user types of busy system.
            {
                if (!this.isLoading)
                {
                    isLoading = true;
                    float leadSpace;
                    // float.TryParse uses the current culture, so the decimal separator the user
                    // must type depends on the system settings.
                    if (float.TryParse(toolStripTextBoxLeadSpacing.Text, out leadSpace))
                    {
                        ProgramLogic.LeadSeparation = leadSpace;
                        // The text is shown again with one decimal, so an entry of 2 becomes
                        // "2.0".
                        toolStripTextBoxLeadSpacing.Text = ProgramLogic.LeadSeparation.ToString("F1");
                        //Reset buttons for drag
                        updateDiagamImages();
                    }
                    isLoading = false;
                }
                e.Handled = true;
            }
        }

        private void toolStripTextBoxNameCount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)//Only apply on enter else user types of busy system.
            {
                if (!this.isLoading)
                {
                    isLoading = true;
                    int nameCount;
                    if (int.TryParse(toolStripTextBoxNameCount.Text, out nameCount))
                    {
                        // After the count is stored, each diagram control is repainted and then
                        // also gets OnSettingsChanged.
                        ProgramLogic.NameCount = nameCount;
                        toolStripTextBoxNameCount.Text = ProgramLogic.NameCount.ToString();
                        //Reset buttons for drag
                        foreach (Control control in panel1.Controls)
                            if (control is Decorations.UserControlLogicDiagram)
                                control.Invalidate(); //No backing fact change, Repaint only
                        updateDiagamImages();
                    }
                    isLoading = false;
                }
                e.Handled = true;
            }
        }
    }
}
