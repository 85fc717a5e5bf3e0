/*
 * Shows a device's logic diagrams as a stack of diagram controls under a toolbar, and lets the
 * user place gates on them. OnContentChanged(null) clears the screen and rebuilds it from the
 * ILogicDiagrams section of DeviceApp, and addDiagramControl inserts each diagram with a draggable
 * splitter under it. Picking a gate type calls setGateAdd, which stores the gate image in reqGate,
 * turns it into the cursor and captures the mouse. The next press goes to OnMouseDown, which hands
 * the gate to the diagram under the pointer, and endGateAdd then ends the placement. The three
 * toolbar text boxes write shared ProgramLogic settings on Return and then tell every diagram to
 * refresh.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// The attribute names the same section code that the methods below use to fetch the diagram
    /// list from DeviceApp.
    /// </summary>
    [Section(SectionCode.Setup_Logic_Diagrams)]
    internal class FormLogicDiagram : Mibedor.ICE.MFC.Desktop.DeskContent
    {
        /// <summary>
        /// InitializeComponent creates and wires these items. ToolStrip docks to Top by default,
        /// and this is the first control added, so the diagram controls added later sit below it.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddDiagram;
        private ToolStripDropDownButton toolStripDropDownButton1;
        /// <summary>
        /// Each menu item from here to pidToolStripMenuItem passes one edbLogicType to setGateAdd
        /// through its Click handler.
        /// </summary>
        private ToolStripMenuItem eQToolStripMenuItem;
        private ToolStripMenuItem nEToolStripMenuItem;
        private ToolStripMenuItem gTToolStripMenuItem;
        private ToolStripMenuItem gEToolStripMenuItem;
        private ToolStripMenuItem lEToolStripMenuItem;
        private ToolStripMenuItem lTToolStripMenuItem;
        private ToolStripMenuItem aNDToolStripMenuItem;
        private ToolStripMenuItem nANDToolStripMenuItem;
        private ToolStripMenuItem oRToolStripMenuItem;
        private ToolStripMenuItem nORToolStripMenuItem;
        private ToolStripMenuItem xORToolStripMenuItem;
        private ToolStripMenuItem xNORToolStripMenuItem;
        private ToolStripMenuItem nOTToolStripMenuItem;
        private ToolStripMenuItem log10ToolStripMenuItem;
        private ToolStripMenuItem naturalLogToolStripMenuItem;
        private ToolStripMenuItem squareRootToolStripMenuItem;
        private ToolStripMenuItem inverseToolStripMenuItem;
        private ToolStripMenuItem absoluteToolStripMenuItem;
        private ToolStripMenuItem arcSineToolStripMenuItem;
        private ToolStripMenuItem arcCosineToolStripMenuItem;
        private ToolStripMenuItem arcTanToolStripMenuItem;
        private ToolStripMenuItem sineToolStripMenuItem;
        private ToolStripMenuItem cosineToolStripMenuItem;
        private ToolStripMenuItem tangentToolStripMenuItem;
        private ToolStripMenuItem radiansToolStripMenuItem;
        private ToolStripMenuItem degreesToolStripMenuItem;
        private ToolStripMenuItem changeSignToolStripMenuItem;
        private ToolStripMenuItem multPIToolStripMenuItem;
        private ToolStripMenuItem divPIToolStripMenuItem;
        private ToolStripMenuItem sumToolStripMenuItem;
        private ToolStripMenuItem deltaToolStripMenuItem;
        private ToolStripMenuItem productToolStripMenuItem;
        private ToolStripMenuItem quotientToolStripMenuItem;
        private ToolStripMenuItem powerToolStripMenuItem;
        private ToolStripMenuItem linearToolStripMenuItem;
        private ToolStripMenuItem polynomialToolStripMenuItem;
        private ToolStripMenuItem pidToolStripMenuItem;
        /// <summary>
        /// Each text box edits one ProgramLogic setting when Return is pressed. The labels next to
        /// them only show captions.
        /// </summary>
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox toolStripTextBoxGatePadding;
        private ToolStripLabel toolStripLabelLeadSpacing;
        private ToolStripTextBox toolStripTextBoxLeadSpacing;
        private ToolStripLabel toolStripLabel3;
        private ToolStripTextBox toolStripTextBoxNameCount;

        /// <summary>
        /// Holds the gate waiting to be placed. It is null when no placement is in progress.
        /// </summary>
        private ProgramLogic.GateDrawingInfo reqGate = null ;   
        /// <summary>
        /// Set while code writes the text boxes. The key handlers skip their work while it is set.
        /// </summary>
        private bool isLoading = false ;

        private IContainer components = null;

        public FormLogicDiagram()
        {
            // After this call the toolbar is the only child control. Diagram controls and
            // splitters are added later by addDiagramControl.
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The settings are shown from ProgramLogic and not from this form, so every diagram
            // screen shows the same values.
            isLoading = true;
            this.toolStripTextBoxGatePadding.Text = ProgramLogic.GatePadding.ToString();
            // One decimal place is shown, so 3 is displayed as "3.0".
            this.toolStripTextBoxLeadSpacing.Text = ProgramLogic.LeadSeparation.ToString("F1");
            this.toolStripTextBoxNameCount.Text = ProgramLogic.NameCount.ToString();
            // The flag is cleared only after all three boxes have been written.
            isLoading = false;
        }


        public override void OnContentLoad()      
        {
            // This method only removes existing diagrams and splitters and adds none. The list is
            // rebuilt when OnContentChanged receives null.
            cleanWindow();
        }
       
        /// <summary>
        /// A null object means the whole section changed, so every diagram control is rebuilt from
        /// the device's list. Any other object is forwarded to each diagram so it can refresh what
        /// it shows.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)  
        {
            if (pIObj == null)
            {
                // Clearing first stops a rebuild from stacking a second copy of each diagram that
                // is already shown.
                cleanWindow();
                // The as cast gives null when the section object is not an ILogicDiagrams, and the
                // screen is then left empty.
                ILogicDiagrams logicDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
                if (logicDiagrams != null)
                {
                    // An empty list leaves the screen with only the toolbar.
                    for(int i = 0 ; i<logicDiagrams.UIElementDiagrams.Count ; i++)
                        addDiagramControl(logicDiagrams.UIElementDiagrams[i]);
                }
                
            }
            else
            {
                // Only UserControlLogicDiagram children receive the object. The as cast filters
                // out the toolbar and the splitters.
                foreach (Control c in this.Controls)
                {
                    UserControlLogicDiagram uc = c as UserControlLogicDiagram;
                    if (uc != null)
                        uc.OnContentChanged(pIObj);
                }
            }
        }

        /// <summary>
        /// Each diagram commits its edits before PreprocessOnCommit runs, so preprocessing sees
        /// every diagram's changes.
        /// </summary>
        public override void OnContentCommit()    
        {
            foreach (Control c in this.Controls)
            {
                UserControlLogicDiagram uc = c as UserControlLogicDiagram;
                if (uc != null)
                    uc.OnContentCommit();
            }
            // PreprocessOnCommit runs even when the form has no diagram controls.
            ILogicDiagrams logicDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (logicDiagrams != null)
                logicDiagrams.PreprocessOnCommit();
        }

        public override void OnPrepareShow()      
        {
            // Asks the desktop to show the variable database in its Tree style when this screen is
            // about to appear.
            SetVariableDatabaseVisible(Desktop.DatabaseDisplayStyle.Tree);
        }

        private void toolStripButtonAddDiagram_Click(object sender, EventArgs e)
        {
            // CreateDiagram may return null. addDiagramControl ignores null.
            ILogicDiagrams logicDiagrams = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (logicDiagrams != null)
                addDiagramControl(logicDiagrams.CreateDiagram());
        }

        private static Bitmap bitmapFromButton(ToolStripButton btn)
        {
            return Misc.CreateBitmapOfText(btn.Text, btn.Font, Brushes.White, Brushes.Black);
        }

        private void endGateAdd()
        {
            // This only acts while a placement is pending. Capture is set only once a gate image
            // exists, so with no pending gate there is nothing to undo.
            if (this.Capture)
            {
                // The default cursor replaces the gate image that setGateAdd set.
                this.Cursor = Cursors.Default;
                this.Capture = false;
                // reqGate is cleared together with Capture, so the next OnMouseDown, which checks
                // both, sees no pending gate.
                reqGate = null;
            }
        }

        /// <summary>
        /// Ignores null. Otherwise it wraps the diagram in a UserControlLogicDiagram, adds a
        /// splitter under it, and inserts the pair below the existing content.
        /// </summary>
        private void addDiagramControl(ILogicDiagram diagram)
        {
            if (diagram != null)
            {
                UserControlLogicDiagram u = new UserControlLogicDiagram();
                // A stored height of zero or less falls back to 200. The width of 100 has no
                // lasting effect because the Top dock stretches the control across the form.
                u.Size = new Size(100, diagram.ScreenHeight  <= 0 ? 200: diagram.ScreenHeight );
                u.Dock = DockStyle.Top;
                // The control gets its diagram through OnContentLoad and a refresh through
                // OnContentChanged(null). Both calls run before the control is added to Controls,
                // so before it is first laid out.
                u.OnContentLoad(diagram);
                u.OnContentChanged(null);
                MySplitter s = new MySplitter() ;
                // MySplitter.OnPaint draws its dots against this 8-pixel height.
                s.Height = 8;
                s.Dock = DockStyle.Top;
                s.Cursor = Cursors.HSplit;
                // Each control holds a reference to the other, so the splitter can resize the
                // diagram it sits under.
                s.Tag = u;
                u.Tag = s;
                // Layout stays suspended through the Clear and the re-adding, so the docked stack
                // is arranged once, in ResumeLayout.
                this.SuspendLayout();
                // Docking to Top lays out the last control in the collection first. Re-adding the
                // existing controls after the new pair keeps the toolbar and older diagrams on
                // top, puts the new diagram under them, and puts its splitter directly under the
                // new diagram. A plain Add would dock the new pair above everything else.
                List<Control> ctrls = new List<Control>();
                for (int i = 0; i < this.Controls.Count; i++)
                    ctrls.Add(this.Controls[i]);
                // Example: with only the toolbar present the collection becomes [s, u, toolbar],
                // shown top to bottom as toolbar, u, s. A second diagram gives [s2, u2, s, u,
                // toolbar], shown as toolbar, u, s, u2, s2.
                this.Controls.Clear();
                this.Controls.Add(s);
                this.Controls.Add(u);
                this.Controls.AddRange(ctrls.ToArray());
                this.ResumeLayout();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // While the form holds mouse capture, clicks over child diagrams arrive here in form
            // coordinates instead of going to the diagram itself.
            if (Capture && (reqGate != null))
            {
                // e.Location and each child's Bounds are both in this form's client coordinates,
                // so the two can be compared directly.
                foreach (Control c in this.Controls)
                {
                    if (c is UserControlLogicDiagram)
                    {
                        // Only the first diagram containing the point gets the gate, and break
                        // ends the search. A press on the toolbar or a splitter adds nothing.
                        if (c.Bounds.Contains(e.Location))
                        {
                            // Converts form coordinates to the diagram's own coordinates and moves
                            // the point a further 25 pixels up. For example, a click at (150, 300)
                            // on a diagram whose bounds start at (0, 225) gives (150, 50).
                            Point sp = new Point(e.X - c.Bounds.X, e.Y - c.Bounds.Y-25);
                            UserControlLogicDiagram uclg = c as UserControlLogicDiagram;
                            // The diagram receives this same reqGate object. endGateAdd afterwards
                            // only drops this form's reference to it.
                            uclg.AddGate(sp, reqGate);
                            break;
                        }
                    }
                }
            }
            // This runs on every mouse press, inside a diagram or not, so each pick from the menu
            // places at most one gate.
            endGateAdd();
        }

        /// <summary>
        /// Escape cancels a pending gate placement before the base handler runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                endGateAdd();
            }
            base.OnKeyDown(e);
        }

        public override string ToString()
        {
            // The display name comes from Language.Name for this DeviceApp rather than from a
            // fixed string.
            return Language.Name(526, DeviceApp);
        }

        private void eQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu handler only forwards its gate type. The caption the user sees is the
            // item's Text set in InitializeComponent.
            setGateAdd(edbLogicType.EQ); 
        }

        private void nEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.NE);
        }

        private void gTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.GT);
        }

        private void gEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.GE);
        }

        private void lEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.LE);
        }

        private void lTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.LT);
        }

        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.AND);
        }

        private void nANDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.NAND);
        }

        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.OR);
        }

        private void nORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.NOR);
        }

        private void xORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.XOR);
        }

        private void xNORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.XNOR);
        }

        private void nOTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.NOT);
        }
        
        private void log10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Log10);
        }

        private void naturalLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.NaturalLog);
        }

        private void squareRootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.SquareRoot);
        }

        private void inverseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Inverse);
        }

        private void absoluteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Abs);
        }

        private void arcSineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.ArcSine);
        }

        private void arcCosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.ArcCosine);
        }

        private void arcTanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.ArcTangent);
        }

        private void sineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Sine);
        }

        private void cosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Cosine);
        }

        private void tangentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Tangent);
        }

        private void radiansToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Radians);
        }

        private void degreesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Degrees);
        }

        private void changeSignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.ChangeSign);
        }

        private void multPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Multiply_by_PI);
        }

        private void divPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Divide_by_PI);
        }

        private void sumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Sum item maps to Add and the Delta item to Subtract, so the menu captions differ
            // from the enum names.
            setGateAdd(edbLogicType.Add);
        }

        private void deltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Subtract);
        }

        private void productToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Multiply);
        }

        private void quotientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Divide);
        }

        private void powerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Power);
        }

        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Linear);
        }

        private void polynomialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.Polynomial);
        }

        private void pidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(edbLogicType.PID);
        }

        private void toolStripButtonANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.AND);
        }

        private void toolStripButtonNANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.NAND);
        }

        private void toolStripButtonORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.OR);
        }

        private void toolStripButtonNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.NOR);
        }

        private void toolStripButtonXORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.XOR);
        }

        private void toolStripButtonXNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.XNOR);
        }

        private void toolStripButtonNOTGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.NOT);
        }

        private void toolStripButtonGTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.GT);
        }

        private void toolStripButtonGECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.GE);
        }

        private void toolStripButtonLTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.LT);
        }

        private void toolStripButtonLECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(edbLogicType.LE);
        }

        /// <summary>
        /// Starts placing a gate: the pointer shows the gate image and the form captures the mouse
        /// until the next press or Escape. If no image can be created, any pending placement is
        /// cancelled.
        /// </summary>
        private void setGateAdd(edbLogicType lType)
        {
            // reqGate is replaced before the null check, so a failed pick also drops any earlier
            // pending gate.
            reqGate = ProgramLogic.CreateLogicImage(DeviceApp,lType);
            if (reqGate != null)
            {
                // The cursor is built from a clone so that it does not share the Bitmap held by
                // reqGate.
                Bitmap bt = reqGate.Image.Clone() as Bitmap ;
                // Moves the pointer to the client point (image width, image height). With the
                // cursor hotspot at (0, 0), the whole image starts inside the form.
                Cursor.Position = this.PointToScreen(new Point(reqGate.Image.Width,reqGate.Image.Height));
                // With the hotspot at (0, 0), the press point is the image's top-left corner, and
                // OnMouseDown converts that corner into diagram coordinates.
                this.Cursor = Misc.CreateCursorNoResize(bt, 0, 0);
                // Capture is set last, and endGateAdd tests it to decide whether a placement is
                // pending.
                this.Capture = true;
            }
            else
                endGateAdd();
        }

        private void updateDiagamImages()
        {
            // Only diagram children get OnSettingsChanged. The toolbar and the splitters are
            // skipped.
            foreach (Control c in this.Controls)
            {
                if ((c is UserControlLogicDiagram))
                    (c as UserControlLogicDiagram).OnSettingsChanged();
            }

        }

        private void toolStripTextBoxGatePadding_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return acts. Other keys are left to the text box as usual.
            if (e.KeyCode == Keys.Return)
            {
                if (isLoading == false)
                {
                    isLoading = true;
                    int n = 0;
                    // Text that does not parse as an integer leaves the setting unchanged and the
                    // typed text in place.
                    if (int.TryParse(this.toolStripTextBoxGatePadding.Text, out n))
                    {
                        ProgramLogic.GatePadding = n;
                        // The box is rewritten from ProgramLogic after the assignment, so it shows
                        // the stored value and not the raw input.
                        this.toolStripTextBoxGatePadding.Text = ProgramLogic.GatePadding.ToString();
                        updateDiagamImages();
                    }
                    isLoading = false;
                }
                // Return is marked handled whether or not the text parsed, so it is not passed on
                // to other handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works like the gate padding handler but parses a float and shows one decimal.
        /// </summary>
        private void toolStripTextBoxLeadSpacing_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (isLoading == false)
                {
                    isLoading = true;
                    float n = 0;
                    // float.TryParse follows the current culture, so the decimal separator depends
                    // on the user's regional settings.
                    if (float.TryParse(this.toolStripTextBoxLeadSpacing.Text, out n))
                    {
                        ProgramLogic.LeadSeparation = n;
                        // Example: entering 4 shows 4.0 afterwards, if ProgramLogic keeps the
                        // value as given.
                        this.toolStripTextBoxLeadSpacing.Text = ProgramLogic.LeadSeparation.ToString("F1");
                        updateDiagamImages();
                    }
                    isLoading = false;
                }
                e.Handled = true;
            }
        }

        private void toolStripTextBoxNameCount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (isLoading == false)
                {
                    isLoading = true;
                    int n = 0;
                    // Text that does not parse leaves NameCount unchanged, and no diagram is
                    // invalidated or refreshed.
                    if (int.TryParse(this.toolStripTextBoxNameCount.Text, out n))
                    {
                        ProgramLogic.NameCount = n;
                        this.toolStripTextBoxNameCount.Text = ProgramLogic.NameCount.ToString();
                        // Diagrams are repainted first and then told the settings changed.
                        foreach (Control ctrl in this.Controls)
                        {
                            if (ctrl is UserControlLogicDiagram)
                                ctrl.Invalidate();
                        }
                        updateDiagamImages();
                    }
                    isLoading = false;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes diagram controls and splitters and keeps the toolbar.
        /// </summary>
        private void cleanWindow()
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                // The toolbar matches neither type and stays. The controls that remain are then
                // laid out again by their docking.
                if ((this.Controls[i] is MySplitter) || (this.Controls[i] is UserControlLogicDiagram))
                {
                    this.Controls.RemoveAt(i);
                    // Steps back because RemoveAt shifts the next control into index i, and
                    // skipping this would leave every second match behind.
                    i--;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose. The base class then
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar (Add button, gate drop-down and three label and text box pairs) and
        /// wires the Click and KeyDown handlers. AutoScroll lets the stacked diagrams scroll once
        /// they are taller than the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonAddDiagram = new ToolStripButton();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.eQToolStripMenuItem = new ToolStripMenuItem();
            this.nEToolStripMenuItem = new ToolStripMenuItem();
            this.gTToolStripMenuItem = new ToolStripMenuItem();
            this.gEToolStripMenuItem = new ToolStripMenuItem();
            this.lEToolStripMenuItem = new ToolStripMenuItem();
            this.lTToolStripMenuItem = new ToolStripMenuItem();
            this.aNDToolStripMenuItem = new ToolStripMenuItem();
            this.nANDToolStripMenuItem = new ToolStripMenuItem();
            this.oRToolStripMenuItem = new ToolStripMenuItem();
            this.nORToolStripMenuItem = new ToolStripMenuItem();
            this.xORToolStripMenuItem = new ToolStripMenuItem();
            this.xNORToolStripMenuItem = new ToolStripMenuItem();
            this.nOTToolStripMenuItem = new ToolStripMenuItem();
            this.log10ToolStripMenuItem = new ToolStripMenuItem();
            this.naturalLogToolStripMenuItem = new ToolStripMenuItem();
            this.squareRootToolStripMenuItem = new ToolStripMenuItem();
            this.inverseToolStripMenuItem = new ToolStripMenuItem();
            this.absoluteToolStripMenuItem = new ToolStripMenuItem();
            this.arcSineToolStripMenuItem = new ToolStripMenuItem();
            this.arcCosineToolStripMenuItem = new ToolStripMenuItem();
            this.arcTanToolStripMenuItem = new ToolStripMenuItem();
            this.sineToolStripMenuItem = new ToolStripMenuItem();
            this.cosineToolStripMenuItem = new ToolStripMenuItem();
            this.tangentToolStripMenuItem = new ToolStripMenuItem();
            this.radiansToolStripMenuItem = new ToolStripMenuItem();
            this.degreesToolStripMenuItem = new ToolStripMenuItem();
            this.changeSignToolStripMenuItem = new ToolStripMenuItem();
            this.multPIToolStripMenuItem = new ToolStripMenuItem();
            this.divPIToolStripMenuItem = new ToolStripMenuItem();
            this.sumToolStripMenuItem = new ToolStripMenuItem();
            this.deltaToolStripMenuItem = new ToolStripMenuItem();
            this.productToolStripMenuItem = new ToolStripMenuItem();
            this.quotientToolStripMenuItem = new ToolStripMenuItem();
            this.powerToolStripMenuItem = new ToolStripMenuItem();
            this.linearToolStripMenuItem = new ToolStripMenuItem();
            this.polynomialToolStripMenuItem = new ToolStripMenuItem();
            this.pidToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStripTextBoxGatePadding = new ToolStripTextBox();
            this.toolStripLabelLeadSpacing = new ToolStripLabel();
            this.toolStripTextBoxLeadSpacing = new ToolStripTextBox();
            this.toolStripLabel3 = new ToolStripLabel();
            this.toolStripTextBoxNameCount = new ToolStripTextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonAddDiagram,
                this.toolStripDropDownButton1,
                this.toolStripLabel1,
                this.toolStripTextBoxGatePadding,
                this.toolStripLabelLeadSpacing,
                this.toolStripTextBoxLeadSpacing,
                this.toolStripLabel3,
                this.toolStripTextBoxNameCount});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(663, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddDiagram
            // 
            this.toolStripButtonAddDiagram.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonAddDiagram.Image = Resources.filenew;
            this.toolStripButtonAddDiagram.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddDiagram.Name = "toolStripButtonAddDiagram";
            this.toolStripButtonAddDiagram.Size = new Size(51, 22);
            this.toolStripButtonAddDiagram.Text = "Add";
            this.toolStripButtonAddDiagram.ToolTipText = "Add new diagram";
            this.toolStripButtonAddDiagram.Click += new EventHandler(this.toolStripButtonAddDiagram_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.eQToolStripMenuItem,
                this.nEToolStripMenuItem,
                this.gTToolStripMenuItem,
                this.gEToolStripMenuItem,
                this.lEToolStripMenuItem,
                this.lTToolStripMenuItem,
                this.aNDToolStripMenuItem,
                this.nANDToolStripMenuItem,
                this.oRToolStripMenuItem,
                this.nORToolStripMenuItem,
                this.xORToolStripMenuItem,
                this.xNORToolStripMenuItem,
                this.nOTToolStripMenuItem,
                this.log10ToolStripMenuItem,
                this.naturalLogToolStripMenuItem,
                this.squareRootToolStripMenuItem,
                this.inverseToolStripMenuItem,
                this.absoluteToolStripMenuItem,
                this.arcSineToolStripMenuItem,
                this.arcCosineToolStripMenuItem,
                this.arcTanToolStripMenuItem,
                this.sineToolStripMenuItem,
                this.cosineToolStripMenuItem,
                this.tangentToolStripMenuItem,
                this.radiansToolStripMenuItem,
                this.degreesToolStripMenuItem,
                this.changeSignToolStripMenuItem,
                this.multPIToolStripMenuItem,
                this.divPIToolStripMenuItem,
                this.sumToolStripMenuItem,
                this.deltaToolStripMenuItem,
                this.productToolStripMenuItem,
                this.quotientToolStripMenuItem,
                this.powerToolStripMenuItem,
                this.linearToolStripMenuItem,
                this.polynomialToolStripMenuItem,
                this.pidToolStripMenuItem});
            this.toolStripDropDownButton1.Image = Resources.PREVIEW;
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(126, 22);
            this.toolStripDropDownButton1.Text = "Select Logic Gate";
            this.toolStripDropDownButton1.ToolTipText = "Select Logic Gate for placement on a diagram";
            // 
            // eQToolStripMenuItem
            // 
            this.eQToolStripMenuItem.Name = "eQToolStripMenuItem";
            this.eQToolStripMenuItem.Size = new Size(267, 22);
            this.eQToolStripMenuItem.Text = "EQ (=)";
            this.eQToolStripMenuItem.ToolTipText = "Compare 2 values for equality";
            this.eQToolStripMenuItem.Click += new EventHandler(this.eQToolStripMenuItem_Click);
            // 
            // nEToolStripMenuItem
            // 
            this.nEToolStripMenuItem.Name = "nEToolStripMenuItem";
            this.nEToolStripMenuItem.Size = new Size(267, 22);
            this.nEToolStripMenuItem.Text = "NE (≠)";
            this.nEToolStripMenuItem.ToolTipText = "Compare 2 values for inequality";
            this.nEToolStripMenuItem.Click += new EventHandler(this.nEToolStripMenuItem_Click);
            // 
            // gTToolStripMenuItem
            // 
            this.gTToolStripMenuItem.Name = "gTToolStripMenuItem";
            this.gTToolStripMenuItem.Size = new Size(267, 22);
            this.gTToolStripMenuItem.Text = "GT (>)";
            this.gTToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 greater than value 2";
            this.gTToolStripMenuItem.Click += new EventHandler(this.gTToolStripMenuItem_Click);
            // 
            // gEToolStripMenuItem
            // 
            this.gEToolStripMenuItem.Name = "gEToolStripMenuItem";
            this.gEToolStripMenuItem.Size = new Size(267, 22);
            this.gEToolStripMenuItem.Text = "GE (≥)";
            this.gEToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 greater than or equal to value 2";
            this.gEToolStripMenuItem.Click += new EventHandler(this.gEToolStripMenuItem_Click);
            // 
            // lEToolStripMenuItem
            // 
            this.lEToolStripMenuItem.Name = "lEToolStripMenuItem";
            this.lEToolStripMenuItem.Size = new Size(267, 22);
            this.lEToolStripMenuItem.Text = "LE (≤)";
            this.lEToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 less than or equal to value 2";
            this.lEToolStripMenuItem.Click += new EventHandler(this.lEToolStripMenuItem_Click);
            // 
            // lTToolStripMenuItem
            // 
            this.lTToolStripMenuItem.Name = "lTToolStripMenuItem";
            this.lTToolStripMenuItem.Size = new Size(267, 22);
            this.lTToolStripMenuItem.Text = "LT (<)";
            this.lTToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 less than value 2";
            this.lTToolStripMenuItem.Click += new EventHandler(this.lTToolStripMenuItem_Click);
            // 
            // aNDToolStripMenuItem
            // 
            this.aNDToolStripMenuItem.Image = Resources.AND;
            this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
            this.aNDToolStripMenuItem.Size = new Size(267, 22);
            this.aNDToolStripMenuItem.Text = "AND";
            this.aNDToolStripMenuItem.ToolTipText = "AND 2 or more boolean values";
            this.aNDToolStripMenuItem.Click += new EventHandler(this.aNDToolStripMenuItem_Click);
            // 
            // nANDToolStripMenuItem
            // 
            this.nANDToolStripMenuItem.Image = Resources.NAND;
            this.nANDToolStripMenuItem.Name = "nANDToolStripMenuItem";
            this.nANDToolStripMenuItem.Size = new Size(267, 22);
            this.nANDToolStripMenuItem.Text = "NAND";
            this.nANDToolStripMenuItem.ToolTipText = "Negative AND of 2 or more boolean values";
            this.nANDToolStripMenuItem.Click += new EventHandler(this.nANDToolStripMenuItem_Click);
            // 
            // oRToolStripMenuItem
            // 
            this.oRToolStripMenuItem.Image = Resources.OR;
            this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
            this.oRToolStripMenuItem.Size = new Size(267, 22);
            this.oRToolStripMenuItem.Text = "OR";
            this.oRToolStripMenuItem.ToolTipText = "OR 2 or more boolean values";
            this.oRToolStripMenuItem.Click += new EventHandler(this.oRToolStripMenuItem_Click);
            // 
            // nORToolStripMenuItem
            // 
            this.nORToolStripMenuItem.Image = Resources.NOR;
            this.nORToolStripMenuItem.Name = "nORToolStripMenuItem";
            this.nORToolStripMenuItem.Size = new Size(267, 22);
            this.nORToolStripMenuItem.Text = "NOR";
            this.nORToolStripMenuItem.ToolTipText = "Negative OR of 2 or more boolean values";
            this.nORToolStripMenuItem.Click += new EventHandler(this.nORToolStripMenuItem_Click);
            // 
            // xORToolStripMenuItem
            // 
            this.xORToolStripMenuItem.Image = Resources.XOR;
            this.xORToolStripMenuItem.Name = "xORToolStripMenuItem";
            this.xORToolStripMenuItem.Size = new Size(267, 22);
            this.xORToolStripMenuItem.Text = "XOR";
            this.xORToolStripMenuItem.ToolTipText = "Exclusive OR 2 or more boolean values";
            this.xORToolStripMenuItem.Click += new EventHandler(this.xORToolStripMenuItem_Click);
            // 
            // xNORToolStripMenuItem
            // 
            this.xNORToolStripMenuItem.Image = Resources.XNOR;
            this.xNORToolStripMenuItem.Name = "xNORToolStripMenuItem";
            this.xNORToolStripMenuItem.Size = new Size(267, 22);
            this.xNORToolStripMenuItem.Text = "XNOR";
            this.xNORToolStripMenuItem.ToolTipText = "Negative Exclusive OR of 2 or more boolean values";
            this.xNORToolStripMenuItem.Click += new EventHandler(this.xNORToolStripMenuItem_Click);
            // 
            // nOTToolStripMenuItem
            // 
            this.nOTToolStripMenuItem.Image = Resources.NOT;
            this.nOTToolStripMenuItem.Name = "nOTToolStripMenuItem";
            this.nOTToolStripMenuItem.Size = new Size(267, 22);
            this.nOTToolStripMenuItem.Text = "NOT";
            this.nOTToolStripMenuItem.ToolTipText = "Invert a boolean value (true->false or false->true";
            this.nOTToolStripMenuItem.Click += new EventHandler(this.nOTToolStripMenuItem_Click);
            // 
            // log10ToolStripMenuItem
            // 
            this.log10ToolStripMenuItem.Name = "log10ToolStripMenuItem";
            this.log10ToolStripMenuItem.Size = new Size(267, 22);
            this.log10ToolStripMenuItem.Text = "Base 10 Log (Log10)";
            this.log10ToolStripMenuItem.ToolTipText = "Base 10 logarithm of a value";
            this.log10ToolStripMenuItem.Click += new EventHandler(this.log10ToolStripMenuItem_Click);
            // 
            // naturalLogToolStripMenuItem
            // 
            this.naturalLogToolStripMenuItem.Name = "naturalLogToolStripMenuItem";
            this.naturalLogToolStripMenuItem.Size = new Size(267, 22);
            this.naturalLogToolStripMenuItem.Text = "Natural Log (Ln)";
            this.naturalLogToolStripMenuItem.ToolTipText = "Natural logarithm of a value";
            this.naturalLogToolStripMenuItem.Click += new EventHandler(this.naturalLogToolStripMenuItem_Click);
            // 
            // squareRootToolStripMenuItem
            // 
            this.squareRootToolStripMenuItem.Name = "squareRootToolStripMenuItem";
            this.squareRootToolStripMenuItem.Size = new Size(267, 22);
            this.squareRootToolStripMenuItem.Text = "Square Root (√)";
            this.squareRootToolStripMenuItem.ToolTipText = "Square root of a non-negative value";
            this.squareRootToolStripMenuItem.Click += new EventHandler(this.squareRootToolStripMenuItem_Click);
            // 
            // inverseToolStripMenuItem
            // 
            this.inverseToolStripMenuItem.Name = "inverseToolStripMenuItem";
            this.inverseToolStripMenuItem.Size = new Size(267, 22);
            this.inverseToolStripMenuItem.Text = "Inverse (1/x)";
            this.inverseToolStripMenuItem.ToolTipText = "Reciprocal of a value";
            this.inverseToolStripMenuItem.Click += new EventHandler(this.inverseToolStripMenuItem_Click);
            // 
            // absoluteToolStripMenuItem
            // 
            this.absoluteToolStripMenuItem.Name = "absoluteToolStripMenuItem";
            this.absoluteToolStripMenuItem.Size = new Size(267, 22);
            this.absoluteToolStripMenuItem.Text = "Absolute (Abs)";
            this.absoluteToolStripMenuItem.ToolTipText = "Absolute of a value";
            this.absoluteToolStripMenuItem.Click += new EventHandler(this.absoluteToolStripMenuItem_Click);
            // 
            // arcSineToolStripMenuItem
            // 
            this.arcSineToolStripMenuItem.Name = "arcSineToolStripMenuItem";
            this.arcSineToolStripMenuItem.Size = new Size(267, 22);
            this.arcSineToolStripMenuItem.Text = "Arc Sine (ASin(θ))";
            this.arcSineToolStripMenuItem.ToolTipText = "Arc Sine of angle θ";
            this.arcSineToolStripMenuItem.Click += new EventHandler(this.arcSineToolStripMenuItem_Click);
            // 
            // arcCosineToolStripMenuItem
            // 
            this.arcCosineToolStripMenuItem.Name = "arcCosineToolStripMenuItem";
            this.arcCosineToolStripMenuItem.Size = new Size(267, 22);
            this.arcCosineToolStripMenuItem.Text = "Arc Cosine (ACos(θ))";
            this.arcCosineToolStripMenuItem.ToolTipText = "Arc Cosine of angle θ";
            this.arcCosineToolStripMenuItem.Click += new EventHandler(this.arcCosineToolStripMenuItem_Click);
            // 
            // arcTanToolStripMenuItem
            // 
            this.arcTanToolStripMenuItem.Name = "arcTanToolStripMenuItem";
            this.arcTanToolStripMenuItem.Size = new Size(267, 22);
            this.arcTanToolStripMenuItem.Text = "Arc Tan (ATan(θ))";
            this.arcTanToolStripMenuItem.ToolTipText = "Arc Tangent of angle θ";
            this.arcTanToolStripMenuItem.Click += new EventHandler(this.arcTanToolStripMenuItem_Click);
            // 
            // sineToolStripMenuItem
            // 
            this.sineToolStripMenuItem.Name = "sineToolStripMenuItem";
            this.sineToolStripMenuItem.Size = new Size(267, 22);
            this.sineToolStripMenuItem.Text = "Sine (Sin(θ))";
            this.sineToolStripMenuItem.ToolTipText = "Sine of angle θ";
            this.sineToolStripMenuItem.Click += new EventHandler(this.sineToolStripMenuItem_Click);
            // 
            // cosineToolStripMenuItem
            // 
            this.cosineToolStripMenuItem.Name = "cosineToolStripMenuItem";
            this.cosineToolStripMenuItem.Size = new Size(267, 22);
            this.cosineToolStripMenuItem.Text = "Cosine (Cos(θ))";
            this.cosineToolStripMenuItem.ToolTipText = "Cosine of angle θ";
            this.cosineToolStripMenuItem.Click += new EventHandler(this.cosineToolStripMenuItem_Click);
            // 
            // tangentToolStripMenuItem
            // 
            this.tangentToolStripMenuItem.Name = "tangentToolStripMenuItem";
            this.tangentToolStripMenuItem.Size = new Size(267, 22);
            this.tangentToolStripMenuItem.Text = "Tangent (Tan(θ))";
            this.tangentToolStripMenuItem.ToolTipText = "Tangent of angle θ";
            this.tangentToolStripMenuItem.Click += new EventHandler(this.tangentToolStripMenuItem_Click);
            // 
            // radiansToolStripMenuItem
            // 
            this.radiansToolStripMenuItem.Name = "radiansToolStripMenuItem";
            this.radiansToolStripMenuItem.Size = new Size(267, 22);
            this.radiansToolStripMenuItem.Text = "Radians (Rad)";
            this.radiansToolStripMenuItem.ToolTipText = "Convert degrees to radians";
            this.radiansToolStripMenuItem.Click += new EventHandler(this.radiansToolStripMenuItem_Click);
            // 
            // degreesToolStripMenuItem
            // 
            this.degreesToolStripMenuItem.Name = "degreesToolStripMenuItem";
            this.degreesToolStripMenuItem.Size = new Size(267, 22);
            this.degreesToolStripMenuItem.Text = "Degrees (Deg)";
            this.degreesToolStripMenuItem.ToolTipText = "Convert radians to degrees";
            this.degreesToolStripMenuItem.Click += new EventHandler(this.degreesToolStripMenuItem_Click);
            // 
            // changeSignToolStripMenuItem
            // 
            this.changeSignToolStripMenuItem.Name = "changeSignToolStripMenuItem";
            this.changeSignToolStripMenuItem.Size = new Size(267, 22);
            this.changeSignToolStripMenuItem.Text = "Change Sign (±)";
            this.changeSignToolStripMenuItem.ToolTipText = "Change sign of a non-zero value";
            this.changeSignToolStripMenuItem.Click += new EventHandler(this.changeSignToolStripMenuItem_Click);
            // 
            // multPIToolStripMenuItem
            // 
            this.multPIToolStripMenuItem.Name = "multPIToolStripMenuItem";
            this.multPIToolStripMenuItem.Size = new Size(267, 22);
            this.multPIToolStripMenuItem.Text = "Mult. PI (x*∏)";
            this.multPIToolStripMenuItem.ToolTipText = "Multiply value by PI (∏)";
            this.multPIToolStripMenuItem.Click += new EventHandler(this.multPIToolStripMenuItem_Click);
            // 
            // divPIToolStripMenuItem
            // 
            this.divPIToolStripMenuItem.Name = "divPIToolStripMenuItem";
            this.divPIToolStripMenuItem.Size = new Size(267, 22);
            this.divPIToolStripMenuItem.Text = "Div. PI (x/∏)";
            this.divPIToolStripMenuItem.ToolTipText = "Divide value by PI (∏)";
            this.divPIToolStripMenuItem.Click += new EventHandler(this.divPIToolStripMenuItem_Click);
            // 
            // sumToolStripMenuItem
            // 
            this.sumToolStripMenuItem.Name = "sumToolStripMenuItem";
            this.sumToolStripMenuItem.Size = new Size(267, 22);
            this.sumToolStripMenuItem.Text = "Sum (+(∑))";
            this.sumToolStripMenuItem.ToolTipText = "Calculate sum of 2 or more values (value 1 + value 2 + value 3...)";
            this.sumToolStripMenuItem.Click += new EventHandler(this.sumToolStripMenuItem_Click);
            // 
            // deltaToolStripMenuItem
            // 
            this.deltaToolStripMenuItem.Name = "deltaToolStripMenuItem";
            this.deltaToolStripMenuItem.Size = new Size(267, 22);
            this.deltaToolStripMenuItem.Text = "Delta (-(Δ))";
            this.deltaToolStripMenuItem.ToolTipText = "Calculate difference of 2 or more values (value 1 - value 2 - value 3...)";
            this.deltaToolStripMenuItem.Click += new EventHandler(this.deltaToolStripMenuItem_Click);
            // 
            // productToolStripMenuItem
            // 
            this.productToolStripMenuItem.Name = "productToolStripMenuItem";
            this.productToolStripMenuItem.Size = new Size(267, 22);
            this.productToolStripMenuItem.Text = "Product (X)";
            this.productToolStripMenuItem.ToolTipText = "Create product of 2 or more values (value 1 * value 2 * value 3...)";
            this.productToolStripMenuItem.Click += new EventHandler(this.productToolStripMenuItem_Click);
            // 
            // quotientToolStripMenuItem
            // 
            this.quotientToolStripMenuItem.Name = "quotientToolStripMenuItem";
            this.quotientToolStripMenuItem.Size = new Size(267, 22);
            this.quotientToolStripMenuItem.Text = "Quotient (/)";
            this.quotientToolStripMenuItem.ToolTipText = "Create quotient of 2 or more values (value 1 / value 2 / value 3...)";
            this.quotientToolStripMenuItem.Click += new EventHandler(this.quotientToolStripMenuItem_Click);
            // 
            // powerToolStripMenuItem
            // 
            this.powerToolStripMenuItem.Name = "powerToolStripMenuItem";
            this.powerToolStripMenuItem.Size = new Size(267, 22);
            this.powerToolStripMenuItem.Text = "Power (xʸ)";
            this.powerToolStripMenuItem.ToolTipText = "Raise value 1 to the power of value 2";
            this.powerToolStripMenuItem.Click += new EventHandler(this.powerToolStripMenuItem_Click);
            // 
            // linearToolStripMenuItem
            // 
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Size = new Size(267, 22);
            this.linearToolStripMenuItem.Text = "Linear (y=mx+b)";
            this.linearToolStripMenuItem.ToolTipText = "Calculate linear correction for value";
            this.linearToolStripMenuItem.Click += new EventHandler(this.linearToolStripMenuItem_Click);
            // 
            // polynomialToolStripMenuItem
            // 
            this.polynomialToolStripMenuItem.Name = "polynomialToolStripMenuItem";
            this.polynomialToolStripMenuItem.Size = new Size(267, 22);
            this.polynomialToolStripMenuItem.Text = "Polynomial (y=k+ax+bx2+cx3+dx4)";
            this.polynomialToolStripMenuItem.ToolTipText = "Calculate non-linear correction for a value";
            this.polynomialToolStripMenuItem.Click += new EventHandler(this.polynomialToolStripMenuItem_Click);
            // 
            // pidToolStripMenuItem
            // 
            this.pidToolStripMenuItem.Name = "pidToolStripMenuItem";
            this.pidToolStripMenuItem.Size = new Size(267, 22);
            this.pidToolStripMenuItem.Text = "Proportional Integral Derivative (PID)";
            this.pidToolStripMenuItem.ToolTipText = "Calculate Proportional, Integral and Derivative output for a process value";
            this.pidToolStripMenuItem.Click += new EventHandler(this.pidToolStripMenuItem_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(142, 22);
            this.toolStripLabel1.Text = "Gate Connection Padding";
            // 
            // toolStripTextBoxGatePadding
            // 
            this.toolStripTextBoxGatePadding.BorderStyle = BorderStyle.FixedSingle;
            this.toolStripTextBoxGatePadding.Name = "toolStripTextBoxGatePadding";
            this.toolStripTextBoxGatePadding.Size = new Size(50, 25);
            this.toolStripTextBoxGatePadding.KeyDown += new KeyEventHandler(this.toolStripTextBoxGatePadding_KeyDown);
            // 
            // toolStripLabelLeadSpacing
            // 
            this.toolStripLabelLeadSpacing.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabelLeadSpacing.Name = "toolStripLabelLeadSpacing";
            this.toolStripLabelLeadSpacing.Size = new Size(78, 22);
            this.toolStripLabelLeadSpacing.Text = "Lead Spacing";
            // 
            // toolStripTextBoxLeadSpacing
            // 
            this.toolStripTextBoxLeadSpacing.BorderStyle = BorderStyle.FixedSingle;
            this.toolStripTextBoxLeadSpacing.Name = "toolStripTextBoxLeadSpacing";
            this.toolStripTextBoxLeadSpacing.Size = new Size(50, 25);
            this.toolStripTextBoxLeadSpacing.KeyDown += new KeyEventHandler(this.toolStripTextBoxLeadSpacing_KeyDown);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new Size(44, 22);
            this.toolStripLabel3.Text = "Names";
            // 
            // toolStripTextBoxNameCount
            // 
            this.toolStripTextBoxNameCount.BorderStyle = BorderStyle.FixedSingle;
            this.toolStripTextBoxNameCount.Name = "toolStripTextBoxNameCount";
            this.toolStripTextBoxNameCount.Size = new Size(50, 25);
            this.toolStripTextBoxNameCount.KeyDown += new KeyEventHandler(this.toolStripTextBoxNameCount_KeyDown);
            // 
            // FormLogicDiagram
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(32, 32, 32);
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.Name = "FormLogicDiagram";
            this.Size = new Size(663, 571);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Divider drawn under each diagram. Dragging it with the left button changes the height of
        /// the diagram stored in Tag.
        /// </summary>
        private class MySplitter : Panel
        {
            /// <summary>
            /// These dots are drawn centered in the splitter as a grip mark.
            /// </summary>
            private const string text = ".....";
            /// <summary>
            /// Set by a left-button press and cleared by any button release. Mouse moves resize the
            /// diagram only while it is set.
            /// </summary>
            private bool isDragging = false;

            /// <summary>
            /// The pointer's Y inside the splitter at the moment of the press. Every move is
            /// measured against it.
            /// </summary>
            private int yDragging = 0;

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (e.Button == MouseButtons.Left)
                {
                    // WinForms captures the mouse for the panel while a button is held, so moves
                    // keep arriving here even after the pointer leaves the 8-pixel strip.
                    isDragging = true;
                    yDragging = e.Y;

                }

            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                // Any button release ends the drag, not only the left button.
                isDragging = false;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (isDragging)
                {
                    // yDragging is never updated during a drag. Growing the diagram by dy moves
                    // this splitter down by the same dy, which brings the pointer's local Y back
                    // to the press point. For example, height 200, pressed at y=3 and moved to
                    // y=13 gives 210.
                    int dy = e.Y - yDragging;
                    if (dy != 0)
                    {
                        // Tag holds the diagram control that addDiagramControl paired with this
                        // splitter. The as cast gives null if Tag is unset or is not a Control.
                        Control u = this.Tag as Control ;
                        if (u != null)
                        {
                            int h = u.Height + dy;
                            // A new height of 20 or less is ignored, so the diagram cannot be
                            // dragged shut.
                            if (h > 20)
                            {
                                // Layout is suspended during the height change so the docked
                                // controls below are rearranged once.
                                this.Parent.SuspendLayout();
                                u.Height = h;
                                this.Parent.ResumeLayout();
                            }
                        }
                    }
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // Example: a 663-pixel-wide splitter and a text 20 pixels wide give x = 331 - 10 =
                // 321.
                SizeF sz = e.Graphics.MeasureString(text,this.Font);
                // Width / 2 is integer division before the float subtraction, so odd widths lose
                // half a pixel.
                float x = this.Width / 2 - sz.Width / 2f;
                // The dots are centered on the top edge, so only their lower half is drawn inside
                // the 8-pixel panel.
                float y = 0 - sz.Height / 2f;
                // Wheat text stands out against the form's dark background, which
                // InitializeComponent sets to RGB 32, 32, 32.
                e.Graphics.DrawString(text,this.Font,Brushes.Wheat,x,y);
            }
        }
    }
}
