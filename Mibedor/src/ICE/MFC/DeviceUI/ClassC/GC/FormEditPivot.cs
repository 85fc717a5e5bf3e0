/*
 * Edits the pivot table section: the grid shows and commits the pivot properties, a group of five
 * text boxes edits the first five component splits when the application section offers
 * IParametersAGA5, and a lower control shows two calibration tables and stream masks when the
 * basic section offers ISystemBasics2251. Load fills the grid and hides the lower control and its
 * splitter if that basic interface is absent. Calling OnContentChanged with null refreshes splits,
 * tables and masks from the device. Commit writes splits first, then masks, then hands off to the
 * grid.
 */
using System;
using System.Windows.Forms;
using Mibedor.ICE;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.GC
{
    [Section(SectionCode.Setup_Pivot_Table)]
    partial class FormEditPivot : DeskContent
    {

        #region Constructor

        public FormEditPivot()
        {
            // Labels must exist before their IDs are assigned below.
            InitializeComponent();

            // Assign property table component ID's
            label5.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.Hexane);
            // Each label sits beside one split box, label5 with textBox4 through label9 with
            // textBox8.
            label6.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.Heptane);
            label7.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.Octane);
            label8.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.Nonane);
            label9.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.Decane);
        }

        #endregion

        #region DeskContent Event Handlers

        public override void OnContentLoad()
        {
            IPivotTable ipivot = DeviceApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            sectionGrid1.OnContentLoad( ipivot.Properties );

            ISystemBasics2251 isim = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
            if(isim == null)
            {
                userControlSim22511.Visible = false;
                // The splitter is hidden too, so no empty divider stays above the grid.
                splitter2.Visible = false;
            }

            base.OnContentLoad();
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            sectionGrid1.OnContentChanged(pIObj);
            // The grid gets every change, but splits and the lower control reload only when the
            // changed object is null.
            if (pIObj == null)
            {
                updateSplits();

                ISystemBasics2251 isim = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
                if (isim != null)
                {
                    userControlSim22511.SetTable1(isim.CalTable1);
                    userControlSim22511.SetTable2(isim.CalTable2);

                    userControlSim22511.Stream1Mask = isim.StreamMask1;
                    userControlSim22511.Stream2Mask = isim.StreamMask2;
                }
            }
        }

        public override void OnContentCommit()
        {
            commitSplits();

            ISystemBasics2251 isim = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
            if (isim != null)
            {
                isim.StreamMask1 = userControlSim22511.Stream1Mask;
                isim.StreamMask2 = userControlSim22511.Stream2Mask;
            }

            sectionGrid1.OnContentCommit();
        }

        #endregion

        #region Splits

        /// <summary>
        /// Writes the five boxes into split indices 0 to 4 in the same order updateSplits reads
        /// them.
        /// </summary>
        private void commitSplits()
        {
            IParametersAGA5 ipar = DeviceApp[SectionCode.Setup_Application] as IParametersAGA5;
            // With no split source there is nothing to write, so all edits are dropped.
            if (ipar == null) return;

            DTSingles splits = ipar.ComponentSplits;
            if (splits == null) return;

            float value;

            // TryParse uses the current culture; text that fails to parse, such as "abc", leaves
            // that split unchanged rather than zeroing it.
            if (float.TryParse(textBox4.Text, out value))
                splits[0] = value;

            if (float.TryParse(textBox5.Text, out value))
                splits[1] = value;

            if (float.TryParse(textBox6.Text, out value))
                splits[2] = value;

            if (float.TryParse(textBox7.Text, out value))
                splits[3] = value;

            if (float.TryParse(textBox8.Text, out value))
                splits[4] = value;
        }

        private void updateSplits()
        {
            IParametersAGA5 ipar = DeviceApp[SectionCode.Setup_Application] as IParametersAGA5;
            if (ipar == null)
            {
                // Hiding the group stops edits that commitSplits could not store.
                groupBoxSplits.Visible = false;
                return;
            }

            DTSingles splits = ipar.ComponentSplits;
            if (splits == null)
            {
                groupBoxSplits.Visible = false;
                return;
            }

            // Rewriting the boxes discards any unparsed text left from a failed commit.
            textBox4.Text = splits[0].ToString();
            textBox5.Text = splits[1].ToString();
            textBox6.Text = splits[2].ToString();
            textBox7.Text = splits[3].ToString();
            textBox8.Text = splits[4].ToString();

            groupBoxSplits.Visible = true;
        }

        private void textBoxSplit_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Enter does not match and commits nothing.
            if ( e.KeyData == Keys.Return )
            {
                commitSplits();
                // Reloading after the commit shows the stored values in their formatted form.
                updateSplits();
            }
            else if( e.KeyData == Keys.Escape )
                updateSplits();
        }

        #endregion

        #region Misc..

        public override string ToString()
        {
            // The title text is looked up per device application.
            return Language.Name(UserForms.Editors.Strings.ID.FormTitle_Pivot, DeviceApp);
        }

        #endregion
    }
}
