/*
 * Presents the device's alarm setups as an editable grid. When content loads, the alarm section is
 * fetched from DeviceApp and its setups are handed to sectionGrid1. Before the form is shown, the
 * whole variable database is made visible. A double-click on a selection of variables there adds
 * them to the grid as new keys.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// The attribute carries the same section code that OnContentLoad uses to fetch the alarm
    /// section from DeviceApp.
    /// </summary>
    [Section(SectionCode.Setup_Alarms)]
    class FormAlarms : DeskContent
    {
        private SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        public FormAlarms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same as the parameterless constructor, except that the basket is passed on to
        /// DeskContent first.
        /// </summary>
        public FormAlarms(BasketDevice basket) : base(basket)
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            // The lookup uses "as", so if the section is missing or is not an IAlarms, the grid
            // keeps whatever it held and nothing throws.
            IAlarms pISection = DeviceApp[SectionCode.Setup_Alarms] as IAlarms;
            if (pISection != null) sectionGrid1.OnContentLoad(pISection.AlarmSetups);
        }

        public override void OnPrepareShow()
        {
            // Alarms can be built from any variable, so the full database is shown and not a
            // filtered subset.
            SetVariableDatabaseVisible(DatabaseDisplayStyle.All);
        }

        /// <summary>
        /// Only a List&lt;IVariableAttribute&gt; is acted on; any other node type is ignored. The
        /// selection is passed to the grid in one AddKeys call.
        /// </summary>
        public override void AddOnDoubleClick(object node)
        {
            if (node is List<IVariableAttribute>)
            {
                List<IVariableAttribute> iSelection = node as List<IVariableAttribute>;
                List<TreeNode> pAreas = new List<TreeNode>();
                foreach (IVariableAttribute iAttribute in iSelection)
                {
                    TreeNode pNode = new TreeNode();
                    pNode.Tag = iAttribute;
                    pAreas.Add(pNode);
                }
                sectionGrid1.AddKeys(iSelection);
            }
        }

        public override string ToString()
        {
            return Language.Name(225, DeviceApp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(953, 565);
            this.sectionGrid1.TabIndex = 0;
            // 
            // FormAlarms
            // 
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormAlarms";
            this.Size = new System.Drawing.Size(953, 565);
            this.ResumeLayout(false);

        }
    }
}
