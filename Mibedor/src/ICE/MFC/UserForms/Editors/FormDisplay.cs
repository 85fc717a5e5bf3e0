/*
 * Edits the display section of the current device. Each handler looks up Setup_Display in
 * DeviceApp, and when it is an IGraphicDisplay it goes to a graphic-options control, with its
 * Array going to a section grid. Otherwise only its item array goes to the grid. The grid and the
 * options control share one extended keypad, registered once in the constructor. Change and commit
 * calls reach only the options control, and double-clicked lists of variable attributes are passed
 * to the grid as keys.
 */
using System;
using System.Windows.Forms;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.Devices;
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// Editor for the display section. Graphic displays get the options panel and the extended
    /// keypad, while other displays get only the grid of display items.
    /// </summary>
    [Section(SectionCode.Setup_Display )] 
    class FormDisplay : Desktop.DeskContent
    {
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private Decorations.UserControlGraphicOptions userControlGraphicOptions1;
        private Decorations.UserControlExtendedASCIIKeypad userControlExtendedASCIIKeypad1;
        private Panel panel2;
        private Panel panel1;
        private Splitter splitter1;
        private Splitter splitter2;
        private System.ComponentModel.IContainer components = null;

        public FormDisplay()
        {
            InitializeComponent();
            // The grid and the options panel register the same keypad instance, so one keypad
            // serves both editors.
            sectionGrid1.RegisterExtendedKeypad(userControlExtendedASCIIKeypad1);
            userControlGraphicOptions1.RegisterExtendedKeypad(userControlExtendedASCIIKeypad1);
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // The section is fetched again in every handler instead of being kept in a field, so
            // each call works on what DeviceApp holds at that time.
            IDeviceSection pBase = DeviceApp[SectionCode.Setup_Display ];
            if (pBase is IGraphicDisplay)
            {
                userControlGraphicOptions1.OnContentLoad(pBase as IGraphicDisplay);
                // The grid gets the graphic display's Array, while the options control above gets
                // the display object itself.
                sectionGrid1.OnContentLoad((pBase as IGraphicDisplay).Array);
                // This compares DeviceClass values by order, so every class from ClassC upward
                // hides the keypad. Reordering the enum changes which devices keep it.
                if (pBase.App.Link.Class >= DeviceClass.ClassC)
                    userControlExtendedASCIIKeypad1.Visible = false;
            }
            else
            {
                // Hiding both leaves the left panel with just the grid, and panel2 stays in place
                // with nothing visible in it.
                userControlGraphicOptions1.Visible = false;
                userControlExtendedASCIIKeypad1.Visible = false;
                // A section that is not an IGraphicDisplay is taken to be IDisplayItems.
                sectionGrid1.OnContentLoad((pBase as IDisplayItems).Array);
            }
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            IDeviceSection pBase = DeviceApp[SectionCode.Setup_Display ];
            // Only graphic displays have options to refresh here. The grid is not refreshed by
            // this page.
            if (pBase is IGraphicDisplay) userControlGraphicOptions1.OnContentChanged(pBase as IGraphicDisplay);
        }

        public override void OnPrepareShow()
        {
            SetVariableDatabaseVisible(Desktop.DatabaseDisplayStyle.Tree);
        }

        public override void OnContentCommit()
        {
            base.OnContentCommit();
            IDeviceSection pBase = DeviceApp[SectionCode.Setup_Display];
            // The base commit runs first, and then only the graphic options are written back
            // explicitly.
            if (pBase is IGraphicDisplay) userControlGraphicOptions1.OnContentCommit(pBase as IGraphicDisplay);
        }

        public override string ToString()
        {
            // Returns the text that Language.Name gives for a fixed index and the current
            // DeviceApp.
            return Language.Name(224, DeviceApp);
        }

        private void _showGraphicsControl()
        {
            IDeviceSection pBase = DeviceApp[SectionCode.Setup_Display];
            if (pBase is IGraphicDisplay) userControlGraphicOptions1.Visible = true;
            else userControlGraphicOptions1.Visible = false;
        }

        public override void AddOnDoubleClick(object node)
        {
            // Only a list of IVariableAttribute is added as grid keys. Any other node type is
            // ignored.
            if (node is List<IVariableAttribute>)
            {
                List<IVariableAttribute> vars = node as List<IVariableAttribute>;
                // The whole list goes to the grid in one call.
                sectionGrid1.AddKeys(vars);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // call runs, which disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added last are docked first. So panel1 takes the left edge, splitter2 (a
        /// Splitter, which docks left by default) sits against it and lets the user resize panel1,
        /// and panel2 fills the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionGrid1 = new MFC.Decorations.Geometrics.SectionGrid();
            this.userControlExtendedASCIIKeypad1 = new Decorations.UserControlExtendedASCIIKeypad();
            this.userControlGraphicOptions1 = new Decorations.UserControlGraphicOptions();
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.splitter1 = new Splitter();
            this.splitter2 = new Splitter();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = DockStyle.Top;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(508, 511);
            this.sectionGrid1.TabIndex = 0;
            // 
            // userControlExtendedASCIIKeypad1
            // 
            this.userControlExtendedASCIIKeypad1.BorderStyle = BorderStyle.Fixed3D;
            this.userControlExtendedASCIIKeypad1.Cursor = Cursors.Hand;
            this.userControlExtendedASCIIKeypad1.Dock = DockStyle.Fill;
            this.userControlExtendedASCIIKeypad1.Location = new System.Drawing.Point(0, 511);
            this.userControlExtendedASCIIKeypad1.Name = "userControlExtendedASCIIKeypad1";
            this.userControlExtendedASCIIKeypad1.Size = new System.Drawing.Size(508, 110);
            this.userControlExtendedASCIIKeypad1.TabIndex = 1;
            this.userControlExtendedASCIIKeypad1.TabStop = false;
            // 
            // userControlGraphicOptions1
            // 
            this.userControlGraphicOptions1.BackColor = System.Drawing.Color.Black;
            this.userControlGraphicOptions1.BorderStyle = BorderStyle.Fixed3D;
            this.userControlGraphicOptions1.Dock = DockStyle.Top;
            this.userControlGraphicOptions1.ForeColor = System.Drawing.Color.White;
            this.userControlGraphicOptions1.Location = new System.Drawing.Point(0, 0);
            this.userControlGraphicOptions1.Name = "userControlGraphicOptions1";
            this.userControlGraphicOptions1.Size = new System.Drawing.Size(312, 268);
            this.userControlGraphicOptions1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.userControlGraphicOptions1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(511, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(312, 621);
            this.panel2.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.userControlExtendedASCIIKeypad1);
            this.panel1.Controls.Add(this.sectionGrid1);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(508, 621);
            this.panel1.TabIndex = 8;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 511);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(508, 5);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(508, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 621);
            this.splitter2.TabIndex = 9;
            this.splitter2.TabStop = false;
            // 
            // FormDisplay
            // 
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Name = "FormDisplay";
            this.Size = new System.Drawing.Size(823, 621);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
