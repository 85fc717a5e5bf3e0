using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Mibedor.Devices;

using Mibedor.ICE.MFC.Properties;

using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
	[Section(Mibedor.Devices.SectionCode.Setup_Logic_Diagrams)]
	internal class FormLogicDiagram : Mibedor.ICE.MFC.Desktop.DeskContent
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #region DesignerViewZero
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDiagram;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem eQToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aNDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nANDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nORToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xORToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xNORToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nOTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem log10ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem naturalLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem squareRootToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inverseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absoluteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arcSineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arcCosineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arcTanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cosineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tangentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem radiansToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem degreesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeSignToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multPIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem divPIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deltaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quotientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem powerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polynomialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pidToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxGatePadding;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLeadSpacing;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLeadSpacing;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxNameCount;
        #endregion

        private Services.ProgramLogic.GateDrawingInfo reqGate = null;
        private bool isLoading = false;

        public FormLogicDiagram()
            : base()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            isLoading = true;

            toolStripTextBoxGatePadding.Text = Services.ProgramLogic.GatePadding.ToString();
            toolStripTextBoxLeadSpacing.Text = Services.ProgramLogic.LeadSeparation.ToString("F1");
            toolStripTextBoxNameCount.Text = Services.ProgramLogic.NameCount.ToString();

            isLoading = false;
        }

        public override void OnContentLoad()
        {
            cleanWindow();
         }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                cleanWindow();

                ILogicDiagrams program = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
                if (program != null)
                {
                    for (int i = 0; i < program.UIElementDiagrams.Count; i++)
                        addDiagramControl(program.UIElementDiagrams[i]);
                }
                return;
            }

            foreach (Control c in Controls)
                if (c is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                    (c as Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram).OnContentChanged(pIObj);

        }

        public override void OnContentCommit()
        {
            foreach (Control c in Controls)
                if (c is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                    (c as Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram).OnContentCommit();

            ILogicDiagrams one = DeviceApp[Mibedor.Devices.SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (one != null)
                one.PreprocessOnCommit();

        }

        public override void OnPrepareShow()
        {
            SetVariableDatabaseVisible(Mibedor.ICE.MFC.Desktop.DatabaseDisplayStyle.Tree);
        }
        private void toolStripButtonAddDiagram_Click(object sender, System.EventArgs e)
        {
            ILogicDiagrams program = DeviceApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (program != null)
                addDiagramControl(program.CreateDiagram());


        }

        private static Bitmap bitmapFromButton(ToolStripButton btn)
        {
            return Mibedor.ICE.MFC.UserForms.Decorations.Misc.CreateBitmapOfText(btn.Text, btn.Font, Brushes.White, Brushes.Black);
        }

        private void endGateAdd()
        {
            if (Capture)
            {
                Cursor = Cursors.Default;
                Capture = false;
                reqGate = null;
            }
        }

        private void addDiagramControl(ILogicDiagram diagram)
        {
            if (diagram != null)
            {

                Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram one = new Decorations.UserControlLogicDiagram();
                one.Size = new Size(100, diagram.ScreenHeight > 0 ? diagram.ScreenHeight : 200);
				one.Dock=DockStyle.Top;
            one.OnContentLoad(diagram);
            one.OnContentChanged(null);

            MySplitter sp = new MySplitter();
            sp.Height = 8;
				sp.Dock =DockStyle.Top;
				sp.Cursor = Cursors.HSplit;

				sp.Tag=one;
				one.Tag = sp;

            SuspendLayout();
            List<Control> cts = new List<Control>();
            for (int i = 0; i < Controls.Count; i++) cts.Add(Controls[i]);
            Controls.Clear();
            Controls.Add(sp);
            Controls.Add(one);
            Controls.AddRange(cts.ToArray());
            ResumeLayout();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Capture)
            {
                if (reqGate != null)
                {
                    foreach (Control c in Controls)
                    {
                        if (c is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                        {
                            if (c.Bounds.Contains(e.Location))
                            {

                                Point p = new Point(e.X - c.Bounds.X, e.Y - c.Bounds.Y - 25);
                                Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram uc = c as Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram;

                                uc.AddGate(p, reqGate);

                                break;
                            }

                        }
                    }
                }
            }
            endGateAdd();



        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) endGateAdd();
            base.OnKeyDown(e);
        }

        public override string ToString()
        {
			return Mibedor.Devices.Language.Name(526, DeviceApp);
        }

        private void eQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.EQ);
        }
        private void nEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NE);
        }
        private void gTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.GT);
        }
        private void gEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.GE);
        }
        private void lEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.LE);
        }
        private void lTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.LT);
        }

        private void aNDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.AND);
        }
        private void nANDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NAND);
        }
        private void oRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.OR);
        }
        private void nORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NOR);
        }
        private void xORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.XOR);
        }
        private void xNORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.XNOR);
        }
        private void nOTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NOT);
        }

        private void log10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Log10);
        }
        private void naturalLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NaturalLog);
        }
        private void squareRootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.SquareRoot);
        }
        private void inverseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Inverse);
        }
        private void absoluteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Abs);
        }
        private void arcSineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.ArcSine);
        }
        private void arcCosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.ArcCosine);
        }
        private void arcTanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.ArcTangent);
        }
        private void sineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Sine);
        }
        private void cosineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Cosine);
        }
        private void tangentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Tangent);
        }
        private void radiansToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Radians);
        }
        private void degreesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Degrees);
        }
        private void changeSignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.ChangeSign);
        }
        private void multPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Multiply_by_PI);
        }
        private void divPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Divide_by_PI);
        }

        private void sumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Add);
        }
        private void deltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Subtract);
        }
        private void productToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Multiply);
        }
        private void quotientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Divide);
        }
        private void powerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Power);
        }
        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Linear);
        }
        private void polynomialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.Polynomial);
        }
        private void pidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.PID);
        }

        private void toolStripButtonANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.AND);
        }
        private void toolStripButtonNANDGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NAND);
        }
        private void toolStripButtonORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.OR);
        }
        private void toolStripButtonNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NOR);
        }
        private void toolStripButtonXORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.XOR);
        }
        private void toolStripButtonXNORGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.XNOR);
        }
        private void toolStripButtonNOTGate_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.NOT);
        }

        private void toolStripButtonGTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.GT);
        }
        private void toolStripButtonGECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.GE);
        }
        private void toolStripButtonLTCompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.LT);
        }
        private void toolStripButtonLECompare_MouseDown(object sender, MouseEventArgs e)
        {
            setGateAdd(Mibedor.Devices.edbLogicType.LE);
        }

        private void setGateAdd(Mibedor.Devices.edbLogicType lType)
        {
            reqGate = Services.ProgramLogic.CreateLogicImage(DeviceApp, lType);

            if (reqGate != null)
            {
                Bitmap bmp = reqGate.Image.Clone() as Bitmap;

                Cursor.Position = PointToScreen(new Point(reqGate.Image.Width, reqGate.Image.Height));

                Cursor = Mibedor.ICE.MFC.UserForms.Decorations.Misc.CreateCursorNoResize(bmp, 0, 0);

                Capture = true;
            }
            else endGateAdd();
        }

        private void updateDiagamImages()
        {
            foreach (Control c in Controls)
            {
                if (c is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                {
                    Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram g = c as Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram;

                    g.OnSettingsChanged();
                }
            }
        }
        private void toolStripTextBoxGatePadding_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (isLoading == false)
                {
                    isLoading = true;

                    int val;
                    if (int.TryParse(toolStripTextBoxGatePadding.Text, out val))
                    {
                        Services.ProgramLogic.GatePadding = val;
                        toolStripTextBoxGatePadding.Text = Services.ProgramLogic.GatePadding.ToString();
                        updateDiagamImages();
                    }

                    isLoading = false;

                }
                e.Handled = true;
            }
        }
        private void toolStripTextBoxLeadSpacing_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (isLoading == false)
                {
                    isLoading = true;

                    float val;
                    if (float.TryParse(toolStripTextBoxLeadSpacing.Text, out val))
                    {
                        Services.ProgramLogic.LeadSeparation = val;
                        toolStripTextBoxLeadSpacing.Text = Services.ProgramLogic.LeadSeparation.ToString("F1");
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

                    int val;
                    if (int.TryParse(toolStripTextBoxNameCount.Text, out val))
                    {
                        Services.ProgramLogic.NameCount = val;
                        toolStripTextBoxNameCount.Text = Services.ProgramLogic.NameCount.ToString();

                        foreach (Control c in Controls)
                        {
                            if (c is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                            {
                                c.Invalidate();
                            }
                        }

                        updateDiagamImages();
                    }

                    isLoading = false;
                }
                e.Handled = true;
            }
        }

        private void cleanWindow()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is MySplitter || Controls[i] is Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlLogicDiagram)
                {
                    Controls.RemoveAt(i);
                    i--;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddDiagram = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.eQToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aNDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nANDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xNORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nOTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.log10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.naturalLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.squareRootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inverseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.absoluteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcSineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcCosineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcTanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cosineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tangentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radiansToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.degreesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multPIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divPIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deltaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quotientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.powerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polynomialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxGatePadding = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelLeadSpacing = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLeadSpacing = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxNameCount = new System.Windows.Forms.ToolStripTextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddDiagram,
            this.toolStripDropDownButton1,
            this.toolStripLabel1,
            this.toolStripTextBoxGatePadding,
            this.toolStripLabelLeadSpacing,
            this.toolStripTextBoxLeadSpacing,
            this.toolStripLabel3,
            this.toolStripTextBoxNameCount});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(663, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddDiagram
            // 
            this.toolStripButtonAddDiagram.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonAddDiagram.Image = Mibedor.ICE.MFC.Properties.Resources.filenew;
            this.toolStripButtonAddDiagram.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDiagram.Name = "toolStripButtonAddDiagram";
            this.toolStripButtonAddDiagram.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonAddDiagram.Text = "Add";
            this.toolStripButtonAddDiagram.ToolTipText = "Add new diagram";
            this.toolStripButtonAddDiagram.Click += new System.EventHandler(this.toolStripButtonAddDiagram_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.toolStripDropDownButton1.Image = Mibedor.ICE.MFC.Properties.Resources.PREVIEW;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(126, 22);
            this.toolStripDropDownButton1.Text = "Select Logic Gate";
            this.toolStripDropDownButton1.ToolTipText = "Select Logic Gate for placement on a diagram";
            // 
            // eQToolStripMenuItem
            // 
            this.eQToolStripMenuItem.Name = "eQToolStripMenuItem";
            this.eQToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.eQToolStripMenuItem.Text = "EQ (=)";
            this.eQToolStripMenuItem.ToolTipText = "Compare 2 values for equality";
            this.eQToolStripMenuItem.Click += new System.EventHandler(this.eQToolStripMenuItem_Click);
            // 
            // nEToolStripMenuItem
            // 
            this.nEToolStripMenuItem.Name = "nEToolStripMenuItem";
            this.nEToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.nEToolStripMenuItem.Text = "NE (≠)";
            this.nEToolStripMenuItem.ToolTipText = "Compare 2 values for inequality";
            this.nEToolStripMenuItem.Click += new System.EventHandler(this.nEToolStripMenuItem_Click);
            // 
            // gTToolStripMenuItem
            // 
            this.gTToolStripMenuItem.Name = "gTToolStripMenuItem";
            this.gTToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.gTToolStripMenuItem.Text = "GT (>)";
            this.gTToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 greater than value 2";
            this.gTToolStripMenuItem.Click += new System.EventHandler(this.gTToolStripMenuItem_Click);
            // 
            // gEToolStripMenuItem
            // 
            this.gEToolStripMenuItem.Name = "gEToolStripMenuItem";
            this.gEToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.gEToolStripMenuItem.Text = "GE (≥)";
            this.gEToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 greater than or equal to value 2";
            this.gEToolStripMenuItem.Click += new System.EventHandler(this.gEToolStripMenuItem_Click);
            // 
            // lEToolStripMenuItem
            // 
            this.lEToolStripMenuItem.Name = "lEToolStripMenuItem";
            this.lEToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.lEToolStripMenuItem.Text = "LE (≤)";
            this.lEToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 less than or equal to value 2";
            this.lEToolStripMenuItem.Click += new System.EventHandler(this.lEToolStripMenuItem_Click);
            // 
            // lTToolStripMenuItem
            // 
            this.lTToolStripMenuItem.Name = "lTToolStripMenuItem";
            this.lTToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.lTToolStripMenuItem.Text = "LT (<)";
            this.lTToolStripMenuItem.ToolTipText = "Compare 2 values for value 1 less than value 2";
            this.lTToolStripMenuItem.Click += new System.EventHandler(this.lTToolStripMenuItem_Click);
            // 
            // aNDToolStripMenuItem
            // 
            this.aNDToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.AND;
            this.aNDToolStripMenuItem.Name = "aNDToolStripMenuItem";
            this.aNDToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.aNDToolStripMenuItem.Text = "AND";
            this.aNDToolStripMenuItem.ToolTipText = "AND 2 or more boolean values";
            this.aNDToolStripMenuItem.Click += new System.EventHandler(this.aNDToolStripMenuItem_Click);
            // 
            // nANDToolStripMenuItem
            // 
            this.nANDToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.NAND;
            this.nANDToolStripMenuItem.Name = "nANDToolStripMenuItem";
            this.nANDToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.nANDToolStripMenuItem.Text = "NAND";
            this.nANDToolStripMenuItem.ToolTipText = "Negative AND of 2 or more boolean values";
            this.nANDToolStripMenuItem.Click += new System.EventHandler(this.nANDToolStripMenuItem_Click);
            // 
            // oRToolStripMenuItem
            // 
            this.oRToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.OR;
            this.oRToolStripMenuItem.Name = "oRToolStripMenuItem";
            this.oRToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.oRToolStripMenuItem.Text = "OR";
            this.oRToolStripMenuItem.ToolTipText = "OR 2 or more boolean values";
            this.oRToolStripMenuItem.Click += new System.EventHandler(this.oRToolStripMenuItem_Click);
            // 
            // nORToolStripMenuItem
            // 
            this.nORToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.NOR;
            this.nORToolStripMenuItem.Name = "nORToolStripMenuItem";
            this.nORToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.nORToolStripMenuItem.Text = "NOR";
            this.nORToolStripMenuItem.ToolTipText = "Negative OR of 2 or more boolean values";
            this.nORToolStripMenuItem.Click += new System.EventHandler(this.nORToolStripMenuItem_Click);
            // 
            // xORToolStripMenuItem
            // 
            this.xORToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.XOR;
            this.xORToolStripMenuItem.Name = "xORToolStripMenuItem";
            this.xORToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.xORToolStripMenuItem.Text = "XOR";
            this.xORToolStripMenuItem.ToolTipText = "Exclusive OR 2 or more boolean values";
            this.xORToolStripMenuItem.Click += new System.EventHandler(this.xORToolStripMenuItem_Click);
            // 
            // xNORToolStripMenuItem
            // 
            this.xNORToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.XNOR;
            this.xNORToolStripMenuItem.Name = "xNORToolStripMenuItem";
            this.xNORToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.xNORToolStripMenuItem.Text = "XNOR";
            this.xNORToolStripMenuItem.ToolTipText = "Negative Exclusive OR of 2 or more boolean values";
            this.xNORToolStripMenuItem.Click += new System.EventHandler(this.xNORToolStripMenuItem_Click);
            // 
            // nOTToolStripMenuItem
            // 
            this.nOTToolStripMenuItem.Image = Mibedor.ICE.MFC.Properties.Resources.NOT;
            this.nOTToolStripMenuItem.Name = "nOTToolStripMenuItem";
            this.nOTToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.nOTToolStripMenuItem.Text = "NOT";
            this.nOTToolStripMenuItem.ToolTipText = "Invert a boolean value (true->false or false->true";
            this.nOTToolStripMenuItem.Click += new System.EventHandler(this.nOTToolStripMenuItem_Click);
            // 
            // log10ToolStripMenuItem
            // 
            this.log10ToolStripMenuItem.Name = "log10ToolStripMenuItem";
            this.log10ToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.log10ToolStripMenuItem.Text = "Base 10 Log (Log10)";
            this.log10ToolStripMenuItem.ToolTipText = "Base 10 logarithm of a value";
            this.log10ToolStripMenuItem.Click += new System.EventHandler(this.log10ToolStripMenuItem_Click);
            // 
            // naturalLogToolStripMenuItem
            // 
            this.naturalLogToolStripMenuItem.Name = "naturalLogToolStripMenuItem";
            this.naturalLogToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.naturalLogToolStripMenuItem.Text = "Natural Log (Ln)";
            this.naturalLogToolStripMenuItem.ToolTipText = "Natural logarithm of a value";
            this.naturalLogToolStripMenuItem.Click += new System.EventHandler(this.naturalLogToolStripMenuItem_Click);
            // 
            // squareRootToolStripMenuItem
            // 
            this.squareRootToolStripMenuItem.Name = "squareRootToolStripMenuItem";
            this.squareRootToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.squareRootToolStripMenuItem.Text = "Square Root (√)";
            this.squareRootToolStripMenuItem.ToolTipText = "Square root of a non-negative value";
            this.squareRootToolStripMenuItem.Click += new System.EventHandler(this.squareRootToolStripMenuItem_Click);
            // 
            // inverseToolStripMenuItem
            // 
            this.inverseToolStripMenuItem.Name = "inverseToolStripMenuItem";
            this.inverseToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.inverseToolStripMenuItem.Text = "Inverse (1/x)";
            this.inverseToolStripMenuItem.ToolTipText = "Reciprocal of a value";
            this.inverseToolStripMenuItem.Click += new System.EventHandler(this.inverseToolStripMenuItem_Click);
            // 
            // absoluteToolStripMenuItem
            // 
            this.absoluteToolStripMenuItem.Name = "absoluteToolStripMenuItem";
            this.absoluteToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.absoluteToolStripMenuItem.Text = "Absolute (Abs)";
            this.absoluteToolStripMenuItem.ToolTipText = "Absolute of a value";
            this.absoluteToolStripMenuItem.Click += new System.EventHandler(this.absoluteToolStripMenuItem_Click);
            // 
            // arcSineToolStripMenuItem
            // 
            this.arcSineToolStripMenuItem.Name = "arcSineToolStripMenuItem";
            this.arcSineToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.arcSineToolStripMenuItem.Text = "Arc Sine (ASin(θ))";
            this.arcSineToolStripMenuItem.ToolTipText = "Arc Sine of angle θ";
            this.arcSineToolStripMenuItem.Click += new System.EventHandler(this.arcSineToolStripMenuItem_Click);
            // 
            // arcCosineToolStripMenuItem
            // 
            this.arcCosineToolStripMenuItem.Name = "arcCosineToolStripMenuItem";
            this.arcCosineToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.arcCosineToolStripMenuItem.Text = "Arc Cosine (ACos(θ))";
            this.arcCosineToolStripMenuItem.ToolTipText = "Arc Cosine of angle θ";
            this.arcCosineToolStripMenuItem.Click += new System.EventHandler(this.arcCosineToolStripMenuItem_Click);
            // 
            // arcTanToolStripMenuItem
            // 
            this.arcTanToolStripMenuItem.Name = "arcTanToolStripMenuItem";
            this.arcTanToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.arcTanToolStripMenuItem.Text = "Arc Tan (ATan(θ))";
            this.arcTanToolStripMenuItem.ToolTipText = "Arc Tangent of angle θ";
            this.arcTanToolStripMenuItem.Click += new System.EventHandler(this.arcTanToolStripMenuItem_Click);
            // 
            // sineToolStripMenuItem
            // 
            this.sineToolStripMenuItem.Name = "sineToolStripMenuItem";
            this.sineToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.sineToolStripMenuItem.Text = "Sine (Sin(θ))";
            this.sineToolStripMenuItem.ToolTipText = "Sine of angle θ";
            this.sineToolStripMenuItem.Click += new System.EventHandler(this.sineToolStripMenuItem_Click);
            // 
            // cosineToolStripMenuItem
            // 
            this.cosineToolStripMenuItem.Name = "cosineToolStripMenuItem";
            this.cosineToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.cosineToolStripMenuItem.Text = "Cosine (Cos(θ))";
            this.cosineToolStripMenuItem.ToolTipText = "Cosine of angle θ";
            this.cosineToolStripMenuItem.Click += new System.EventHandler(this.cosineToolStripMenuItem_Click);
            // 
            // tangentToolStripMenuItem
            // 
            this.tangentToolStripMenuItem.Name = "tangentToolStripMenuItem";
            this.tangentToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.tangentToolStripMenuItem.Text = "Tangent (Tan(θ))";
            this.tangentToolStripMenuItem.ToolTipText = "Tangent of angle θ";
            this.tangentToolStripMenuItem.Click += new System.EventHandler(this.tangentToolStripMenuItem_Click);
            // 
            // radiansToolStripMenuItem
            // 
            this.radiansToolStripMenuItem.Name = "radiansToolStripMenuItem";
            this.radiansToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.radiansToolStripMenuItem.Text = "Radians (Rad)";
            this.radiansToolStripMenuItem.ToolTipText = "Convert degrees to radians";
            this.radiansToolStripMenuItem.Click += new System.EventHandler(this.radiansToolStripMenuItem_Click);
            // 
            // degreesToolStripMenuItem
            // 
            this.degreesToolStripMenuItem.Name = "degreesToolStripMenuItem";
            this.degreesToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.degreesToolStripMenuItem.Text = "Degrees (Deg)";
            this.degreesToolStripMenuItem.ToolTipText = "Convert radians to degrees";
            this.degreesToolStripMenuItem.Click += new System.EventHandler(this.degreesToolStripMenuItem_Click);
            // 
            // changeSignToolStripMenuItem
            // 
            this.changeSignToolStripMenuItem.Name = "changeSignToolStripMenuItem";
            this.changeSignToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.changeSignToolStripMenuItem.Text = "Change Sign (±)";
            this.changeSignToolStripMenuItem.ToolTipText = "Change sign of a non-zero value";
            this.changeSignToolStripMenuItem.Click += new System.EventHandler(this.changeSignToolStripMenuItem_Click);
            // 
            // multPIToolStripMenuItem
            // 
            this.multPIToolStripMenuItem.Name = "multPIToolStripMenuItem";
            this.multPIToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.multPIToolStripMenuItem.Text = "Mult. PI (x*∏)";
            this.multPIToolStripMenuItem.ToolTipText = "Multiply value by PI (∏)";
            this.multPIToolStripMenuItem.Click += new System.EventHandler(this.multPIToolStripMenuItem_Click);
            // 
            // divPIToolStripMenuItem
            // 
            this.divPIToolStripMenuItem.Name = "divPIToolStripMenuItem";
            this.divPIToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.divPIToolStripMenuItem.Text = "Div. PI (x/∏)";
            this.divPIToolStripMenuItem.ToolTipText = "Divide value by PI (∏)";
            this.divPIToolStripMenuItem.Click += new System.EventHandler(this.divPIToolStripMenuItem_Click);
            // 
            // sumToolStripMenuItem
            // 
            this.sumToolStripMenuItem.Name = "sumToolStripMenuItem";
            this.sumToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.sumToolStripMenuItem.Text = "Sum (+(∑))";
            this.sumToolStripMenuItem.ToolTipText = "Calculate sum of 2 or more values (value 1 + value 2 + value 3...)";
            this.sumToolStripMenuItem.Click += new System.EventHandler(this.sumToolStripMenuItem_Click);
            // 
            // deltaToolStripMenuItem
            // 
            this.deltaToolStripMenuItem.Name = "deltaToolStripMenuItem";
            this.deltaToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.deltaToolStripMenuItem.Text = "Delta (-(Δ))";
            this.deltaToolStripMenuItem.ToolTipText = "Calculate difference of 2 or more values (value 1 - value 2 - value 3...)";
            this.deltaToolStripMenuItem.Click += new System.EventHandler(this.deltaToolStripMenuItem_Click);
            // 
            // productToolStripMenuItem
            // 
            this.productToolStripMenuItem.Name = "productToolStripMenuItem";
            this.productToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.productToolStripMenuItem.Text = "Product (X)";
            this.productToolStripMenuItem.ToolTipText = "Create product of 2 or more values (value 1 * value 2 * value 3...)";
            this.productToolStripMenuItem.Click += new System.EventHandler(this.productToolStripMenuItem_Click);
            // 
            // quotientToolStripMenuItem
            // 
            this.quotientToolStripMenuItem.Name = "quotientToolStripMenuItem";
            this.quotientToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.quotientToolStripMenuItem.Text = "Quotient (/)";
            this.quotientToolStripMenuItem.ToolTipText = "Create quotient of 2 or more values (value 1 / value 2 / value 3...)";
            this.quotientToolStripMenuItem.Click += new System.EventHandler(this.quotientToolStripMenuItem_Click);
            // 
            // powerToolStripMenuItem
            // 
            this.powerToolStripMenuItem.Name = "powerToolStripMenuItem";
            this.powerToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.powerToolStripMenuItem.Text = "Power (xʸ)";
            this.powerToolStripMenuItem.ToolTipText = "Raise value 1 to the power of value 2";
            this.powerToolStripMenuItem.Click += new System.EventHandler(this.powerToolStripMenuItem_Click);
            // 
            // linearToolStripMenuItem
            // 
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.linearToolStripMenuItem.Text = "Linear (y=mx+b)";
            this.linearToolStripMenuItem.ToolTipText = "Calculate linear correction for value";
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            // 
            // polynomialToolStripMenuItem
            // 
            this.polynomialToolStripMenuItem.Name = "polynomialToolStripMenuItem";
            this.polynomialToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.polynomialToolStripMenuItem.Text = "Polynomial (y=k+ax+bx2+cx3+dx4)";
            this.polynomialToolStripMenuItem.ToolTipText = "Calculate non-linear correction for a value";
            this.polynomialToolStripMenuItem.Click += new System.EventHandler(this.polynomialToolStripMenuItem_Click);
            // 
            // pidToolStripMenuItem
            // 
            this.pidToolStripMenuItem.Name = "pidToolStripMenuItem";
            this.pidToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.pidToolStripMenuItem.Text = "Proportional Integral Derivative (PID)";
            this.pidToolStripMenuItem.ToolTipText = "Calculate Proportional, Integral and Derivative output for a process value";
            this.pidToolStripMenuItem.Click += new System.EventHandler(this.pidToolStripMenuItem_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(142, 22);
            this.toolStripLabel1.Text = "Gate Connection Padding";
            // 
            // toolStripTextBoxGatePadding
            // 
            this.toolStripTextBoxGatePadding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxGatePadding.Name = "toolStripTextBoxGatePadding";
            this.toolStripTextBoxGatePadding.Size = new System.Drawing.Size(50, 25);
            this.toolStripTextBoxGatePadding.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxGatePadding_KeyDown);
            // 
            // toolStripLabelLeadSpacing
            // 
            this.toolStripLabelLeadSpacing.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabelLeadSpacing.Name = "toolStripLabelLeadSpacing";
            this.toolStripLabelLeadSpacing.Size = new System.Drawing.Size(78, 22);
            this.toolStripLabelLeadSpacing.Text = "Lead Spacing";
            // 
            // toolStripTextBoxLeadSpacing
            // 
            this.toolStripTextBoxLeadSpacing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxLeadSpacing.Name = "toolStripTextBoxLeadSpacing";
            this.toolStripTextBoxLeadSpacing.Size = new System.Drawing.Size(50, 25);
            this.toolStripTextBoxLeadSpacing.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxLeadSpacing_KeyDown);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabel3.Text = "Names";
            // 
            // toolStripTextBoxNameCount
            // 
            this.toolStripTextBoxNameCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxNameCount.Name = "toolStripTextBoxNameCount";
            this.toolStripTextBoxNameCount.Size = new System.Drawing.Size(50, 25);
            this.toolStripTextBoxNameCount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxNameCount_KeyDown);
            // 
            // FormLogicDiagram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.Name = "FormLogicDiagram";
            this.Size = new System.Drawing.Size(663, 571);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private class MySplitter : System.Windows.Forms.Panel
        {
            private bool isDragging = false;
            private int yDragging = 0;
            private const string text = ".....";

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                if (e.Button == MouseButtons.Left)
                {
                    isDragging = true;

                    yDragging = e.Y;
                }
            }
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

                isDragging = false;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                if (isDragging)
                {
                    int diffY = e.Y - yDragging;

                    if (diffY != 0)
                    {
                        Control c = Tag as Control;
                        if (c != null)
                        {
                            int newY = c.Height + diffY;

                            if (newY > 20)
                            {
                                this.Parent.SuspendLayout();

                                c.Height = newY;

                                this.Parent.ResumeLayout();
                            }
                        }
                    }
                }
            }
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                SizeF sz = e.Graphics.MeasureString(text, this.Font);

                float x = (this.Width / 2) - (sz.Width / 2);

                float y = 0f - (sz.Height / 2);

                e.Graphics.DrawString(text, this.Font, Brushes.Wheat, x, y);
            }
        }
    }
}
