/*
 * Lets a user keep a list of gas-composition profiles, edit one at a time and run an AGA5
 * calculation on it. Choosing a row in the profile list calls setActiveProfile, which fills the
 * name box, the viewed and hidden component lists, the calc-base combo and the parameter boxes
 * from that profile. Edits flow back through event handlers that change the active profile in
 * place. Two flags, listUpdate and profileUpdate, are raised while code refills controls, so the
 * selection events that refilling raises do not write stale values back. calculate copies the
 * parameter boxes into the profile, builds AGA5 stream data from the viewed components and fills
 * the two result lists, and the file buttons route through the shared
 * AGA5DataProfile.LastFileName.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices.Calculations;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Calculations
{
    /// <summary>
    /// Edits named gas-composition profiles, each with its own calc base, base conditions and split
    /// of components into viewed and hidden lists. The whole profile list is saved to and loaded
    /// from one binary file.
    /// </summary>
    public class FormAGA5 : UserControl
    {
        /// <summary>
        /// While true, listBoxView_SelectedIndexChanged ignores events, so refilling a list box
        /// does not overwrite textBoxMolePrct.
        /// </summary>
        bool                        listUpdate             = false;
        /// <summary>
        /// While true, selection and calc-base events do not write back into activeProfile. It is
        /// set while a profile is being shown or the profile list is rebuilt.
        /// </summary>
        bool                        profileUpdate          = false;
        /// <summary>
        /// One shared table is used to build every profile and is passed to every calculation.
        /// </summary>
        AGA5.RecordData[]           tableData              = AGA5.GetTable();
        /// <summary>
        /// The profile the editor shows, or null when none is chosen; every handler checks for null
        /// before using it. It is cleared when that profile is deleted, when a file is loaded and
        /// when the list is reset with New, so it does not keep pointing at a profile that is no
        /// longer in profiles.
        /// </summary>
        AGA5DataProfile             activeProfile          = null;
        /// <summary>
        /// Profiles in display and file order. listView1 holds one row per profile with the profile
        /// as its Tag, and the add, duplicate, delete, load and New paths each change both
        /// together.
        /// </summary>
        List<AGA5DataProfile>       profiles               = new List<AGA5DataProfile>();
        /// <summary>
        /// Set by contextMenuStrip1_Opening to the row under the cursor and read by the Duplicate
        /// and Delete items. It is not reset after those items run.
        /// </summary>
        ListViewItem                selectedLvi            = null;

        /// <summary>
        /// Owns the context menu, so Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Controls created and laid out by InitializeComponent, which also attaches their events
        /// to the handlers in this class.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFileName;
        private System.Windows.Forms.Panel panelProfiles;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeviceNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TextBox textBoxProfileName;
        private System.Windows.Forms.Panel panelComponentSelect;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.ListBox listBoxView;
        private System.Windows.Forms.Label labelComponentTotal;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonDn;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panelVHControl;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelHidden;
        private System.Windows.Forms.ListBox listBoxHide;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelParameters;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.ListView listViewComponents;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.ListView listViewCalculated;
        private System.Windows.Forms.Label labelStdTemp;
        private System.Windows.Forms.Label labelBaseTemp;
        private System.Windows.Forms.Label labelBasePress;
        private Mibedor.ICE.MFC.Decorations.DbComboBox comboBoxAGA5;
        private Mibedor.ICE.MFC.Decorations.DbLabel label4;
        private Mibedor.ICE.MFC.Decorations.DbTextBox textBoxStdTemp;
        private Mibedor.ICE.MFC.Decorations.DbTextBox textBoxBasePress;
        private Mibedor.ICE.MFC.Decorations.DbTextBox textBoxBaseTemp;
        private Mibedor.ICE.MFC.Decorations.DbButton buttonCalculate;
        private TextBox textBoxMolePrct;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private CheckBox checkBoxNorm;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
 
        /// <summary>
        /// InitializeComponent must run before the load below, because _doLoad fills listView1.
        /// </summary>
        public FormAGA5()
        {
            InitializeComponent();
            // This reopens the last file used. If that file is gone, the shared LastFileName is
            // cleared, so Save falls back to Save As.
            if (!String.IsNullOrEmpty(AGA5DataProfile.LastFileName) && File.Exists(AGA5DataProfile.LastFileName))
            {
                // The name is set first because _doLoad reads the path from LastFileName rather
                // than taking it as an argument.
                _setFileName(AGA5DataProfile.LastFileName);
                _doLoad();
            }
            else
                AGA5DataProfile.LastFileName = null;
        }
        /// <summary>
        /// With no selection the cast yields null, and that null is what MoveUp receives. The list
        /// is refilled only when MoveUp returns true, and populateListBox puts the selection back
        /// on the same component, so repeated clicks keep moving one item.
        /// </summary>
        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            if (activeProfile != null)
                if (activeProfile.MoveUp(listBoxView.SelectedItem as AGA5DataProfile.Component))
                    populateListBox(activeProfile.Viewed, listBoxView);
        }
        /// <summary>
        /// Mirror of the Up button, using MoveDn. The refill keeps the moved component selected.
        /// </summary>
        private void toolStripButtonDn_Click(object sender, EventArgs e)
        {
            if (activeProfile != null)
                if (activeProfile.MoveDn(listBoxView.SelectedItem as AGA5DataProfile.Component))
                    populateListBox(activeProfile.Viewed, listBoxView);
        }
        /// <summary>
        /// Moves the selected viewed component to the hidden list. Both list boxes are refilled
        /// because a move changes both, and populateListBoxes does not restore a selection.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (activeProfile != null)
                if (activeProfile.MoveToHidden(listBoxView.SelectedItem as AGA5DataProfile.Component))
                    populateListBoxes(activeProfile);
        }
        /// <summary>
        /// Moves the selected hidden component back to the viewed list and refills both boxes.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            if (activeProfile != null)
                if(activeProfile.MoveToViewed(listBoxHide.SelectedItem as AGA5DataProfile.Component))
                    populateListBoxes(activeProfile);
        }
        /// <summary>
        /// Double-clicking a viewed component does the same as the right-arrow picture.
        /// </summary>
        private void listBoxView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (activeProfile != null)
                if (activeProfile.MoveToHidden(listBoxView.SelectedItem as AGA5DataProfile.Component))
                    populateListBoxes(activeProfile);
        }
        /// <summary>
        /// Double-clicking a hidden component does the same as the left-arrow picture.
        /// </summary>
        private void listBoxHide_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (activeProfile != null)
                if (activeProfile.MoveToViewed(listBoxHide.SelectedItem as AGA5DataProfile.Component))
                    populateListBoxes(activeProfile);
        }
        /// <summary>
        /// Each new profile is built from the shared tableData. It becomes active at once, but its
        /// row is added to listView1 without being selected.
        /// </summary>
        private void toolStripButtonDeviceNew_Click(object sender, EventArgs e)
        {
            AGA5DataProfile profile = new AGA5DataProfile(tableData);
            // Names are not checked for uniqueness. After a delete, Count + 1 can repeat an
            // existing name.
            profile.Name = string.Format("Profile #{0}", profiles.Count + 1);
            profiles.Add(profile);
            setActiveProfile(profile);
            _addProfileToListView(profile);
        }
        private void textBoxMolePrct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                AGA5DataProfile.Component component = listBoxView.SelectedItem as AGA5DataProfile.Component;
                // TryParse reads the text with the current culture, so "12.5" gives 12.5 where the
                // point is the decimal separator.
                float parsedValue;
                if (Single.TryParse(textBoxMolePrct.Text, out parsedValue) && (component != null))
                {
                    component.MolePercent = parsedValue;
                    // Putting the same object back at its index makes the ListBox redraw its text
                    // with the new value.
                    listBoxView.Items[listBoxView.SelectedIndex] = component;
                    // Moving to the next component raises listBoxView_SelectedIndexChanged, which
                    // loads that value into the box and selects it, so values can be typed one
                    // after another. On the last item the selection stays put. Text that does not
                    // parse is ignored.
                    if (listBoxView.SelectedIndex < (listBoxView.Items.Count - 1))
                        listBoxView.SelectedIndex++;
                    // The total label is recomputed from every viewed component after each
                    // accepted entry.
                    _totalize();
                }
            }
        }
        /// <summary>
        /// Copies the chosen component's percent into the entry box and selects the text, so typing
        /// replaces it and Return stores it.
        /// </summary>
        private void listBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!listUpdate)
            {
                AGA5DataProfile.Component component = listBoxView.SelectedItem as AGA5DataProfile.Component;
                if (component != null)
                {
                    textBoxMolePrct.Text = component.MolePercent.ToString();
                    textBoxMolePrct.SelectAll();
                }
            }
        }
        private void textBoxProfileName_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Clicking a profile row makes that profile active and loads it into the editor.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!profileUpdate)
            {
                // Changing the selection fires once for the deselect, with no items selected, and
                // once for the new item. The empty case is skipped.
                if (listView1.SelectedItems.Count > 0)
                {
                    AGA5DataProfile profile = listView1.SelectedItems[0].Tag as AGA5DataProfile;
                    if (profile != null)
                        setActiveProfile(profile);
                }
            }
        }
        private void comboBoxAGA5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo shows nothing, and that case is skipped.
            if (comboBoxAGA5.SelectedIndex >= 0)
                if (activeProfile != null && !profileUpdate)
                {
                    // The index is cast straight to edbCalcBase, so the combo items must stay in
                    // the same order as the enum values. The profileUpdate check stops
                    // setActiveProfile, which sets SelectedIndex itself, from writing the value
                    // back into the profile it is loading.
                    activeProfile.CalcBase = (AGA5.edbCalcBase)comboBoxAGA5.SelectedIndex;
                    // The profile keeps Celsius and kPa. Publishing converts those stored values
                    // into the new units. Anything typed in the text boxes but not yet collected
                    // is overwritten, because only calculate copies the boxes into the profile.
                    publishParameters();
                }
        }
        /// <summary>
        /// All the work is in calculate, which does nothing when no profile is active.
        /// </summary>
        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            calculate();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The item is found by hit-testing the cursor rather than from the selection, so
            // Duplicate and Delete act on the row that was right-clicked. Opening over empty space
            // cancels the menu and clears selectedLvi.
            Point p = listView1.PointToClient(Cursor.Position);
            // When no row rectangle holds the point, n ends equal to Items.Count. With three rows
            // and the cursor below them, n becomes 3 and the menu is cancelled.
            int n;
            for (n = 0; n < listView1.Items.Count; n++)
                if (listView1.GetItemRect(n).Contains(p))
                    break;
            if(n < listView1.Items.Count)
                selectedLvi = listView1.Items[n];
            else
            {
                selectedLvi = null;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the right-clicked profile through Clone and appends the copy after all existing
        /// profiles. The editor keeps showing whatever was active before.
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedLvi != null)
            {
                AGA5DataProfile profile = selectedLvi.Tag as AGA5DataProfile;
                if (profile != null)
                {
                    // The copy is added to the list but not made active.
                    profile = profile.Clone() as AGA5DataProfile;
                    profiles.Add(profile);
                    _addProfileToListView(profile);
                }
            }
        }

        /// <summary>
        /// Removes the right-clicked profile from both profiles and listView1, so the two stay in
        /// step.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedLvi != null)
            {
                AGA5DataProfile profile = selectedLvi.Tag as AGA5DataProfile;
                if (profile != null)
                {
                    profiles.Remove(profile);
                    listView1.Items.Remove(selectedLvi);
                    // If the active profile is deleted, the editor is cleared so it no longer
                    // refers to a removed profile.
                    if (activeProfile == profile)
                        setActiveProfile(null);
                }
            }
        }
        /// <summary>
        /// Return applies the typed name to the active profile and its list row. Leaving the box
        /// does the same.
        /// </summary>
        private void textBoxProfileName_KeyDown(object sender, KeyEventArgs e)
        {
            if (activeProfile != null && (e.KeyCode == Keys.Return))
                _setProfileName(textBoxProfileName.Text);
        }
        private void textBoxProfileName_Leave(object sender, EventArgs e)
        {
            // Leave can fire with no active profile. _setProfileName checks for that itself.
            _setProfileName(textBoxProfileName.Text);
        }
        /// <summary>
        /// Refills one list box from the given list while listUpdate is set.
        /// </summary>
        private void populateListBox(List<AGA5DataProfile.Component> list, ListBox lb)
        {
            // The selection is restored by reference after the refill, so a moved component stays
            // selected.
            AGA5DataProfile.Component hasSelectedItem = lb.SelectedItem as AGA5DataProfile.Component;
            listUpdate = true;
            lb.BeginUpdate();
            lb.Items.Clear();
            foreach (AGA5DataProfile.Component c in list)
                lb.Items.Add(c);
            lb.EndUpdate();
            // Restoring the selection raises SelectedIndexChanged while listUpdate is still true,
            // so the entry box is not refreshed by this step.
            if (hasSelectedItem != null)
                lb.SelectedItem = hasSelectedItem;
            listUpdate = false;
        }
        /// <summary>
        /// Refills both component lists from the profile, or empties them when profile is null.
        /// Unlike populateListBox it does not restore any selection.
        /// </summary>
        private void populateListBoxes(AGA5DataProfile profile)
        {
            listUpdate = true;
            listBoxView.BeginUpdate();
            listBoxHide.BeginUpdate();
            listBoxView.Items.Clear();
            listBoxHide.Items.Clear();
            if (profile != null)
            {
                foreach (AGA5DataProfile.Component c in profile.Viewed)
                    listBoxView.Items.Add(c);
                foreach (AGA5DataProfile.Component c in profile.Hidden)
                    listBoxHide.Items.Add(c);
            }
            listBoxView.EndUpdate();
            listBoxHide.EndUpdate();
            listUpdate = false;
        }
        /// <summary>
        /// Loads a profile into every editor control, or clears them all for null. profileUpdate
        /// stays set for the whole body so the events raised by these assignments do not write back
        /// into activeProfile.
        /// </summary>
        private void setActiveProfile(AGA5DataProfile profile)
        {
            profileUpdate = true;
            activeProfile = profile;
            if (profile != null)
            {
                textBoxProfileName.Text = profile.Name;
                // With a profile set, the result lists are not cleared, so output from an earlier
                // calculation stays on screen until calculate runs again.
                populateListBoxes(profile);
                // This assignment raises comboBoxAGA5_SelectedIndexChanged, which does nothing
                // while profileUpdate is set. That is why publishParameters is called explicitly
                // on the next line.
                comboBoxAGA5.SelectedIndex = (int)profile.CalcBase;
                publishParameters();
            }
            else
            {
                textBoxProfileName.Text = null;
                populateListBoxes(null);
                listViewComponents.Items.Clear();
                listViewCalculated.Items.Clear();
            }
            // The total runs in both branches, so clearing the profile also resets the label.
            _totalize();
            profileUpdate = false;
        }
        /// <summary>
        /// Shows the active profile's stored values in the units of its calc base. ToUserTemp and
        /// ToUserPress convert from the Celsius and kPa the profile holds, and the labels are
        /// switched to match.
        /// </summary>
        private void publishParameters()
        {
            if (activeProfile != null)
            {
                // Only Imperial uses °F and psi. SI and ISO both show °C and kPa.
                if (activeProfile.CalcBase == AGA5.edbCalcBase.AGA5_Imperial)
                {
                    labelStdTemp.Text = "Standard Temp. (F)";
                    labelBaseTemp.Text = "Base Temp. (F)";
                    labelBasePress.Text = "Base Press. (psi)";
                }
                else
                {
                    labelStdTemp.Text = "Standard Temp. (C)";
                    labelBaseTemp.Text = "Base Temp. (C)";
                    labelBasePress.Text = "Base Press. (kpa)";
                }
                checkBoxNorm.Checked    = activeProfile.UseNormalized;
                textBoxStdTemp.Text   = AGA5DataProfile.ToUserTemp(activeProfile.CalcBase, activeProfile.StandardDegreesCelcius).ToString();
                textBoxBaseTemp.Text  = AGA5DataProfile.ToUserTemp(activeProfile.CalcBase, activeProfile.BaseDegreesCelcius).ToString();
                textBoxBasePress.Text = AGA5DataProfile.ToUserPress(activeProfile.CalcBase, activeProfile.BaseKiloPascals).ToString();
            }
        }
        /// <summary>
        /// Reverse of publishParameters. The box text is read back through FromUserTemp and
        /// FromUserPress using the profile's CalcBase, so the CalcBase must already match the units
        /// shown, which the combo handler ensures by publishing after each change.
        /// </summary>
        private void collectParameters()
        {
            if (activeProfile != null)
            {
                activeProfile.UseNormalized = checkBoxNorm.Checked;
                activeProfile.StandardDegreesCelcius = AGA5DataProfile.FromUserTemp(activeProfile.CalcBase, textBoxStdTemp.Text);
                activeProfile.BaseDegreesCelcius = AGA5DataProfile.FromUserTemp(activeProfile.CalcBase, textBoxBaseTemp.Text); 
                activeProfile.BaseKiloPascals = AGA5DataProfile.FromUserPress(activeProfile.CalcBase, textBoxBasePress.Text);
            }
        }
        /// <summary>
        /// Runs one calculation for the active profile and redraws both result lists. Nothing is
        /// cached: every click rebuilds the stream data from scratch.
        /// </summary>
        private void calculate()
        {
            if (activeProfile != null)
            {
                // The text boxes are read into the profile before the stream data is built, so the
                // calculation always uses what is on screen, converted back to Celsius and kPa.
                collectParameters();
                AGA5.StreamData streamData = new AGA5.StreamData();
                // Mole percents are indexed by component ID, not by list position. Only Viewed
                // components are written here, so hidden components keep whatever StreamData
                // starts with.
                foreach (AGA5DataProfile.Component c in activeProfile.Viewed)
                {
                    // The component ID doubles as the array index, so every ID must fall inside
                    // the StreamData arrays.
                    int i = (int)c.ID;
                    streamData.unnormalized[i] = c.MolePercent;
                }
                float stdTempC = activeProfile.StandardDegreesCelcius;
                float baseTempC = activeProfile.BaseDegreesCelcius;
                float basePressKiloPa = activeProfile.BaseKiloPascals;
                IMoleComponentAGA5[] table = tableData;
                // Calculate takes mole fractions; with UseNormalized they are scaled to a 100% total
                // first, so the calculation works from the normalized percents.
                float total = 0;
                // The total covers every slot of unnormalized, hidden slots included.
                foreach (float v in streamData.unnormalized) total += v;
                // Worked example: viewed percents 40 and 40 give a total of 80. With UseNormalized
                // the scale is 1/80 and each fraction is 0.5. Without it the scale is 0.01 and
                // each fraction is 0.4. A zero total falls back to 0.01, so nothing is divided by
                // zero.
                float scale = (activeProfile.UseNormalized && total != 0) ? 1f / total : 0.01f;
                float[] moleFracs = new float[streamData.unnormalized.Length];
                for (int i = 0; i < moleFracs.Length; i++) moleFracs[i] = streamData.unnormalized[i] * scale;
                // Calculate fills the normalized percents and the result arrays of streamData that
                // the rows below read.
                AGA5.Calculate(table, streamData, moleFracs, stdTempC, baseTempC, basePressKiloPa);
                listViewComponents.BeginUpdate();
                listViewComponents.Items.Clear();
                // Rows are built only for viewed components, in their list order, and read each
                // result array at the component's ID.
                foreach (AGA5DataProfile.Component c in activeProfile.Viewed)
                {
                    int i = (int)c.ID;
                    ListViewItem lvi = new ListViewItem(c.Name);
                    lvi.SubItems.Add(c.MolePercent.ToString());
                    lvi.SubItems.Add(streamData.normalized[i].ToString());
                    lvi.SubItems.Add(streamData.sZBase[i].ToString());
                    lvi.SubItems.Add(streamData.sGPM[i].ToString());
                    lvi.SubItems.Add(streamData.sHVG[i].ToString());
                    lvi.SubItems.Add(streamData.sHVN[i].ToString());
                    lvi.SubItems.Add(streamData.dLvPrct[i].ToString());
                    lvi.SubItems.Add(streamData.dWtPrct[i].ToString());
                    listViewComponents.Items.Add(lvi);
                }
                listViewComponents.EndUpdate();
                // The suffix takes the base temperature as typed in the box, with the unit chosen
                // by calc base.
                string temperature;
                if (activeProfile.CalcBase == AGA5.edbCalcBase.AGA5_Imperial)
                    temperature = string.Format(" @ {0} °F", textBoxBaseTemp.Text);
                else
                    temperature = string.Format(" @ {0} °C", textBoxBaseTemp.Text);
                listViewCalculated.BeginUpdate();
                listViewCalculated.Items.Clear();
                // Each number is a text ID for Language.Name, and the rows appear in this fixed
                // order. Items passed null units get no Units column entry.
                addListViewItem(listViewCalculated, 607, streamData.sIdealGasMolarVolumeAtPbTb, "litres");
                addListViewItem(listViewCalculated, 608, streamData.sDeltaHforLiquidWater, "kJ/mole" + temperature);
                addListViewItem(listViewCalculated, 609, streamData.sHeatOfVaporizationOfWater, "kJ/mole" + temperature);
                addListViewItem(listViewCalculated, 606, streamData.sZAirAtPbTb, null);
                addListViewItem(listViewCalculated, 286, streamData.dZAtPbTb, null);
                addListViewItem(listViewCalculated, 610, streamData.dGrossHVAtPbTb, "MJ/m³");
                addListViewItem(listViewCalculated, 611, streamData.dNetHVAtPbTb, "MJ/m³");
                addListViewItem(listViewCalculated, 612, streamData.dGrossBTUAtPbTb, "BTU/ft³");
                addListViewItem(listViewCalculated, 613, streamData.dNetBTUAtPbTb, "BTU/ft³");
                // The ISO base reads slot 1 of the relative density and Wobbe arrays. Imperial and
                // SI both read slot 0.
                if (activeProfile.CalcBase == AGA5.edbCalcBase.ISO_6976)
                {
                    addListViewItem(listViewCalculated, 615, streamData.dIdealGasRelativeDensity[1], null);
                    addListViewItem(listViewCalculated, 617, streamData.dRealGasRelativeDensity[1], null);
                    addListViewItem(listViewCalculated, 619, streamData.dWobbeHV[1], "MJ/m³");
                    addListViewItem(listViewCalculated, 621, streamData.dWobbeBTU[1], "BTU/ft³");
                }
                else
                {
                    addListViewItem(listViewCalculated, 614, streamData.dIdealGasRelativeDensity[0], null);
                    addListViewItem(listViewCalculated, 616, streamData.dRealGasRelativeDensity[0], null);
                    addListViewItem(listViewCalculated, 618, streamData.dWobbeHV[0], "MJ/m³");
                    addListViewItem(listViewCalculated, 620, streamData.dWobbeBTU[0], "BTU/ft³");
                }
                listViewCalculated.EndUpdate();
            }
        }
        /// <summary>
        /// The number is passed to Language.Name for the row label. The units column is left out
        /// when units is null or empty.
        /// </summary>
        private void addListViewItem(ListView lv, int dbID, float value, string units)
        {
            ListViewItem lvi = new ListViewItem(Language.Name(dbID));
            lvi.SubItems.Add(value.ToString());
            if (!string.IsNullOrEmpty(units))
                lvi.SubItems.Add(units);
            lv.Items.Add(lvi);
        }
        private void toolStripButtonFileNew_Click(object sender, EventArgs e)
        {
            // This clears everything in memory but leaves LastFileName as it is, so Save will
            // write the empty list to the last file.
            profiles.Clear();
            listView1.Items.Clear();
            setActiveProfile(null);
        }
        /// <summary>
        /// Cancelling the dialog leaves the file name and the profiles unchanged.
        /// </summary>
        private void toolStripButtonFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.AGA5);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The name is stored before loading, because _doLoad reads its path from
                // LastFileName.
                _setFileName(ofd.FileName);
                _doLoad();
            }
        }
        private void toolStripButtonFileSave_Click(object sender, EventArgs e)
        {
            // A missing or vanished file goes through Save As, so _doSave always has a path.
            if(String.IsNullOrEmpty(AGA5DataProfile.LastFileName) || !File.Exists(AGA5DataProfile.LastFileName))
                toolStripButtonFileSaveAs_Click(null, null);
            else
                _doSave();
        }
        /// <summary>
        /// Always asks for a path. The chosen name becomes LastFileName before _doSave runs,
        /// because _doSave writes to that shared name.
        /// </summary>
        private void toolStripButtonFileSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.AGA5);
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                _setFileName(sfd.FileName);
                _doSave();
            }
        }
        /// <summary>
        /// Renames the active profile and its list row. Any string is accepted, including an empty
        /// one, and nothing is done when no profile is active.
        /// </summary>
        private void _setProfileName(string name)
        {
            if (activeProfile != null)
            {
                // The list item is found by reference through its Tag. The name itself is not used
                // as a key.
                activeProfile.Name = name;
                for (int n = 0; n < listView1.Items.Count; n++)
                    if (listView1.Items[n].Tag == activeProfile)
                    {
                        listView1.Items[n].Text = name;
                        break;
                    }
            }
        }
        /// <summary>
        /// The label shows the file name without folder or extension, so a path ending in gas.dat
        /// shows gas. LastFileName keeps the full path.
        /// </summary>
        private void _setFileName(string text)
        {
            // An empty name clears only the label and leaves LastFileName as it was.
            if (String.IsNullOrEmpty(text))
                toolStripLabelFileName.Text = null;
            else
            {
                toolStripLabelFileName.Text = Path.GetFileNameWithoutExtension(text);
                AGA5DataProfile.LastFileName = text;
            }
        }
        /// <summary>
        /// Does nothing when LastFileName is empty. The callers route around that case through Save
        /// As.
        /// </summary>
        private void _doSave()
        {
            if (!String.IsNullOrEmpty(AGA5DataProfile.LastFileName))
            {
                // The file layout is an Int32 profile count followed by each profile's own Write
                // output. _doLoad reads it back in exactly that order.
                using (BinaryWriter bw = new BinaryWriter(new FileStream(AGA5DataProfile.LastFileName, FileMode.OpenOrCreate)))
                {
                    bw.Write(profiles.Count);
                    foreach (AGA5DataProfile p in profiles)
                        p.Write(bw);
                    // Close runs inside the using block, and the using block also disposes the
                    // writer when Write throws.
                    bw.Close();
                }
            }
        }
        /// <summary>
        /// Replaces all profiles with the file's contents, but only when the shared file name
        /// points to an existing file.
        /// </summary>
        private void _doLoad()
        {
            if (!String.IsNullOrEmpty(AGA5DataProfile.LastFileName) && File.Exists(AGA5DataProfile.LastFileName))
            {
                // The old profiles are dropped before reading, so the list holds only what this
                // file contains.
                profiles.Clear();
                using (BinaryReader br = new BinaryReader(new FileStream(AGA5DataProfile.LastFileName, FileMode.Open)))
                {
                    // This must mirror _doSave: a count, then that many profiles, each built
                    // against the same tableData.
                    int n = br.ReadInt32();
                    for(int i = 0; i < n; i++)
                        profiles.Add(new AGA5DataProfile(br, tableData));
                    br.Close();

                }
                // profileUpdate keeps listView1_SelectedIndexChanged from activating a profile
                // while the list is rebuilt. Afterwards the editor is cleared, so it no longer
                // refers to a profile from the old list.
                profileUpdate = true;
                listView1.BeginUpdate();
                listView1.Items.Clear();
                foreach (AGA5DataProfile p in profiles)
                    _addProfileToListView(p);
                listView1.EndUpdate();
                profileUpdate = false;
                setActiveProfile(null);
            }
        }
        /// <summary>
        /// The Tag links the row to its profile. Selection, the context menu items and renaming all
        /// find the profile through it.
        /// </summary>
        private void _addProfileToListView(AGA5DataProfile profile)
        {
            ListViewItem lvi = new ListViewItem(profile.Name);
            lvi.Tag = profile;
            listView1.Items.Add(lvi);
        }
        /// <summary>
        /// Writes the sum of viewed mole percents to the label. For example, viewed values 50, 30
        /// and 19.5 show "Total = 99.5%".
        /// </summary>
        private void _totalize()
        {
            if (activeProfile != null)
            {
                float total = 0.0f;
                // Only Viewed components count toward the total. Hidden ones are left out even if
                // they hold a percent.
                foreach (AGA5DataProfile.Component c in activeProfile.Viewed)
                    total += c.MolePercent;
                labelComponentTotal.Text = string.Format("Total = {0}%", total);
            }
            else
                labelComponentTotal.Text = "Total = 0%";
        }

        /// <summary>
        /// Standard control disposal. components owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and attaches the event handlers, so a handler added
        /// to this class runs only once it is hooked up here. The combo items are listed in
        /// calc-base order, because the combo handler casts the index straight to the enum.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabelFileName = new ToolStripLabel();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonFileNew = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonFileOpen = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonFileSave = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButtonFileSaveAs = new ToolStripButton();
            this.panelProfiles = new Panel();
            this.listView1 = new ListView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.duplicateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip2 = new ToolStrip();
            this.toolStripButtonDeviceNew = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.splitter1 = new Splitter();
            this.textBoxProfileName = new TextBox();
            this.panelComponentSelect = new Panel();
            this.panelHidden = new Panel();
            this.listBoxHide = new ListBox();
            this.label2 = new Label();
            this.panelVHControl = new Panel();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.splitter2 = new Splitter();
            this.panelView = new Panel();
            this.listBoxView = new ListBox();
            this.toolStrip3 = new ToolStrip();
            this.toolStripButtonUp = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButtonDn = new ToolStripButton();
            this.textBoxMolePrct = new TextBox();
            this.labelComponentTotal = new Label();
            this.panelParameters = new Panel();
            this.checkBoxNorm = new CheckBox();
            this.buttonCalculate = new Mibedor.ICE.MFC.Decorations.DbButton();
            this.comboBoxAGA5 = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.label4 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBoxStdTemp = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.labelStdTemp = new Label();
            this.labelBasePress = new Label();
            this.textBoxBasePress = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.textBoxBaseTemp = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.labelBaseTemp = new Label();
            this.splitter3 = new Splitter();
            this.listViewComponents = new ListView();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.splitter4 = new Splitter();
            this.listViewCalculated = new ListView();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.panelProfiles.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panelComponentSelect.SuspendLayout();
            this.panelHidden.SuspendLayout();
            this.panelVHControl.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelView.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panelParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabelFileName,
                this.toolStripSeparator5,
                this.toolStripButtonFileNew,
                this.toolStripSeparator1,
                this.toolStripButtonFileOpen,
                this.toolStripSeparator2,
                this.toolStripButtonFileSave,
                this.toolStripSeparator3,
                this.toolStripButtonFileSaveAs});
            this.toolStrip1.Location = new Point(127, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(966, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabelFileName
            // 
            this.toolStripLabelFileName.Name = "toolStripLabelFileName";
            this.toolStripLabelFileName.Size = new Size(0, 22);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.AutoSize = false;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(25, 25);
            // 
            // toolStripButtonFileNew
            // 
            this.toolStripButtonFileNew.Image = global::Mibedor.ICE.MFC.Properties.Resources.filenew;
            this.toolStripButtonFileNew.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFileNew.Name = "toolStripButtonFileNew";
            this.toolStripButtonFileNew.Size = new Size(60, 22);
            this.toolStripButtonFileNew.Text = "New...";
            this.toolStripButtonFileNew.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.toolStripButtonFileNew.Click += new EventHandler(this.toolStripButtonFileNew_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(20, 25);
            // 
            // toolStripButtonFileOpen
            // 
            this.toolStripButtonFileOpen.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileopen1;
            this.toolStripButtonFileOpen.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFileOpen.Name = "toolStripButtonFileOpen";
            this.toolStripButtonFileOpen.Size = new Size(65, 22);
            this.toolStripButtonFileOpen.Text = "Open...";
            this.toolStripButtonFileOpen.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.toolStripButtonFileOpen.Click += new EventHandler(this.toolStripButtonFileOpen_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(20, 25);
            // 
            // toolStripButtonFileSave
            // 
            this.toolStripButtonFileSave.Image = global::Mibedor.ICE.MFC.Properties.Resources.filesave;
            this.toolStripButtonFileSave.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFileSave.Name = "toolStripButtonFileSave";
            this.toolStripButtonFileSave.Size = new Size(51, 22);
            this.toolStripButtonFileSave.Text = "Save";
            this.toolStripButtonFileSave.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.toolStripButtonFileSave.Click += new EventHandler(this.toolStripButtonFileSave_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AutoSize = false;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(20, 25);
            // 
            // toolStripButtonFileSaveAs
            // 
            this.toolStripButtonFileSaveAs.Image = global::Mibedor.ICE.MFC.Properties.Resources.filesaveas;
            this.toolStripButtonFileSaveAs.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFileSaveAs.Name = "toolStripButtonFileSaveAs";
            this.toolStripButtonFileSaveAs.Size = new Size(76, 22);
            this.toolStripButtonFileSaveAs.Text = "Save As...";
            this.toolStripButtonFileSaveAs.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.toolStripButtonFileSaveAs.Click += new EventHandler(this.toolStripButtonFileSaveAs_Click);
            // 
            // panelProfiles
            // 
            this.panelProfiles.Controls.Add(this.listView1);
            this.panelProfiles.Controls.Add(this.toolStrip2);
            this.panelProfiles.Dock = DockStyle.Left;
            this.panelProfiles.Location = new Point(0, 0);
            this.panelProfiles.Name = "panelProfiles";
            this.panelProfiles.Size = new Size(127, 621);
            this.panelProfiles.TabIndex = 2;
            // 
            // listView1
            // 
            this.listView1.BackColor = SystemColors.ControlLight;
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 25);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(127, 596);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.List;
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.duplicateToolStripMenuItem,
                this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new Size(100, 48);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.Size = new Size(99, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate";
            this.duplicateToolStripMenuItem.Click += new EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(99, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = SystemColors.ActiveCaption;
            this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonDeviceNew,
                this.toolStripSeparator6});
            this.toolStrip2.Location = new Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(127, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButtonDeviceNew
            // 
            this.toolStripButtonDeviceNew.Image = global::Mibedor.ICE.MFC.Properties.Resources.filenew;
            this.toolStripButtonDeviceNew.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeviceNew.Name = "toolStripButtonDeviceNew";
            this.toolStripButtonDeviceNew.Size = new Size(51, 22);
            this.toolStripButtonDeviceNew.Text = "New";
            this.toolStripButtonDeviceNew.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.toolStripButtonDeviceNew.ToolTipText = "Create New Device";
            this.toolStripButtonDeviceNew.Click += new EventHandler(this.toolStripButtonDeviceNew_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // splitter1
            // 
            this.splitter1.Location = new Point(127, 47);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(3, 574);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // textBoxProfileName
            // 
            this.textBoxProfileName.Dock = DockStyle.Top;
            this.textBoxProfileName.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxProfileName.Location = new Point(127, 25);
            this.textBoxProfileName.Name = "textBoxProfileName";
            this.textBoxProfileName.Size = new Size(966, 22);
            this.textBoxProfileName.TabIndex = 4;
            this.textBoxProfileName.Text = "Profile Name";
            this.textBoxProfileName.KeyDown += new KeyEventHandler(this.textBoxProfileName_KeyDown);
            this.textBoxProfileName.Leave += new EventHandler(this.textBoxProfileName_Leave);
            // 
            // panelComponentSelect
            // 
            this.panelComponentSelect.Controls.Add(this.panelHidden);
            this.panelComponentSelect.Controls.Add(this.panelVHControl);
            this.panelComponentSelect.Controls.Add(this.splitter2);
            this.panelComponentSelect.Controls.Add(this.panelView);
            this.panelComponentSelect.Controls.Add(this.panelParameters);
            this.panelComponentSelect.Dock = DockStyle.Left;
            this.panelComponentSelect.Location = new Point(130, 47);
            this.panelComponentSelect.Name = "panelComponentSelect";
            this.panelComponentSelect.Size = new Size(413, 574);
            this.panelComponentSelect.TabIndex = 5;
            // 
            // panelHidden
            // 
            this.panelHidden.Controls.Add(this.listBoxHide);
            this.panelHidden.Controls.Add(this.label2);
            this.panelHidden.Dock = DockStyle.Fill;
            this.panelHidden.Location = new Point(223, 0);
            this.panelHidden.Name = "panelHidden";
            this.panelHidden.Size = new Size(190, 409);
            this.panelHidden.TabIndex = 8;
            // 
            // listBoxHide
            // 
            this.listBoxHide.Dock = DockStyle.Fill;
            this.listBoxHide.FormattingEnabled = true;
            this.listBoxHide.Location = new Point(0, 43);
            this.listBoxHide.Name = "listBoxHide";
            this.listBoxHide.Size = new Size(190, 366);
            this.listBoxHide.TabIndex = 1;
            this.listBoxHide.MouseDoubleClick += new MouseEventHandler(this.listBoxHide_MouseDoubleClick);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Top;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(190, 43);
            this.label2.TabIndex = 0;
            this.label2.Text = "Unused";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelVHControl
            // 
            this.panelVHControl.Controls.Add(this.pictureBox2);
            this.panelVHControl.Controls.Add(this.pictureBox1);
            this.panelVHControl.Dock = DockStyle.Left;
            this.panelVHControl.Location = new Point(181, 0);
            this.panelVHControl.Name = "panelVHControl";
            this.panelVHControl.Size = new Size(42, 409);
            this.panelVHControl.TabIndex = 7;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Mibedor.ICE.MFC.Properties.Resources.prev;
            this.pictureBox2.Location = new Point(3, 92);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(36, 35);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Mibedor.ICE.MFC.Properties.Resources.next;
            this.pictureBox1.Location = new Point(3, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(36, 35);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // splitter2
            // 
            this.splitter2.Location = new Point(178, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new Size(3, 409);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.listBoxView);
            this.panelView.Controls.Add(this.toolStrip3);
            this.panelView.Controls.Add(this.textBoxMolePrct);
            this.panelView.Controls.Add(this.labelComponentTotal);
            this.panelView.Dock = DockStyle.Left;
            this.panelView.Location = new Point(0, 0);
            this.panelView.Name = "panelView";
            this.panelView.Size = new Size(178, 409);
            this.panelView.TabIndex = 1;
            // 
            // listBoxView
            // 
            this.listBoxView.Dock = DockStyle.Fill;
            this.listBoxView.FormattingEnabled = true;
            this.listBoxView.Location = new Point(0, 43);
            this.listBoxView.Name = "listBoxView";
            this.listBoxView.Size = new Size(178, 321);
            this.listBoxView.TabIndex = 1;
            this.listBoxView.SelectedIndexChanged += new EventHandler(this.listBoxView_SelectedIndexChanged);
            this.listBoxView.MouseDoubleClick += new MouseEventHandler(this.listBoxView_MouseDoubleClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.AutoSize = false;
            this.toolStrip3.Dock = DockStyle.Bottom;
            this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonUp,
                this.toolStripSeparator4,
                this.toolStripButtonDn});
            this.toolStrip3.Location = new Point(0, 364);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new Size(178, 45);
            this.toolStrip3.TabIndex = 2;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Image = global::Mibedor.ICE.MFC.Properties.Resources.gotopage2;
            this.toolStripButtonUp.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonUp.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new Size(48, 42);
            this.toolStripButtonUp.Text = "toolStripButton1";
            this.toolStripButtonUp.Click += new EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AutoSize = false;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(45, 25);
            // 
            // toolStripButtonDn
            // 
            this.toolStripButtonDn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDn.Image = global::Mibedor.ICE.MFC.Properties.Resources.gotopage;
            this.toolStripButtonDn.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonDn.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDn.Name = "toolStripButtonDn";
            this.toolStripButtonDn.Size = new Size(48, 42);
            this.toolStripButtonDn.Text = "toolStripButton2";
            this.toolStripButtonDn.Click += new EventHandler(this.toolStripButtonDn_Click);
            // 
            // textBoxMolePrct
            // 
            this.textBoxMolePrct.Dock = DockStyle.Top;
            this.textBoxMolePrct.Location = new Point(0, 23);
            this.textBoxMolePrct.Name = "textBoxMolePrct";
            this.textBoxMolePrct.Size = new Size(178, 20);
            this.textBoxMolePrct.TabIndex = 3;
            this.textBoxMolePrct.Text = "Mole %";
            this.textBoxMolePrct.KeyDown += new KeyEventHandler(this.textBoxMolePrct_KeyDown);
            // 
            // labelComponentTotal
            // 
            this.labelComponentTotal.Dock = DockStyle.Top;
            this.labelComponentTotal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelComponentTotal.Location = new Point(0, 0);
            this.labelComponentTotal.Name = "labelComponentTotal";
            this.labelComponentTotal.Size = new Size(178, 23);
            this.labelComponentTotal.TabIndex = 0;
            this.labelComponentTotal.Text = "Component";
            this.labelComponentTotal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelParameters
            // 
            this.panelParameters.Controls.Add(this.checkBoxNorm);
            this.panelParameters.Controls.Add(this.buttonCalculate);
            this.panelParameters.Controls.Add(this.comboBoxAGA5);
            this.panelParameters.Controls.Add(this.label4);
            this.panelParameters.Controls.Add(this.textBoxStdTemp);
            this.panelParameters.Controls.Add(this.labelStdTemp);
            this.panelParameters.Controls.Add(this.labelBasePress);
            this.panelParameters.Controls.Add(this.textBoxBasePress);
            this.panelParameters.Controls.Add(this.textBoxBaseTemp);
            this.panelParameters.Controls.Add(this.labelBaseTemp);
            this.panelParameters.Dock = DockStyle.Bottom;
            this.panelParameters.Location = new Point(0, 409);
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Size = new Size(413, 165);
            this.panelParameters.TabIndex = 9;
            // 
            // checkBoxNorm
            // 
            this.checkBoxNorm.AutoSize = true;
            this.checkBoxNorm.Location = new Point(91, 5);
            this.checkBoxNorm.Name = "checkBoxNorm";
            this.checkBoxNorm.RightToLeft = RightToLeft.Yes;
            this.checkBoxNorm.Size = new Size(100, 17);
            this.checkBoxNorm.TabIndex = 22;
            this.checkBoxNorm.Text = "Use Normalized";
            this.checkBoxNorm.UseVisualStyleBackColor = true;
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Location = new Point(11, 123);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.ObjectID = 368;
            this.buttonCalculate.Size = new Size(287, 31);
            this.buttonCalculate.TabIndex = 21;
            this.buttonCalculate.Text = "Calculate";
            this.buttonCalculate.UseVisualStyleBackColor = true;
            this.buttonCalculate.Click += new EventHandler(this.buttonCalculate_Click);
            // 
            // comboBoxAGA5
            // 
            this.comboBoxAGA5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.comboBoxAGA5.FormattingEnabled = true;
            this.comboBoxAGA5.Items.AddRange(new object[] {
                "Imperial",
                "SI (Metric)",
                "ISO"});
            this.comboBoxAGA5.Location = new Point(177, 24);
            this.comboBoxAGA5.Name = "comboBoxAGA5";
            this.comboBoxAGA5.ObjectID = -1;
            this.comboBoxAGA5.Size = new Size(121, 21);
            this.comboBoxAGA5.TabIndex = 19;
            this.comboBoxAGA5.SelectedIndexChanged += new EventHandler(this.comboBoxAGA5_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new Point(112, 28);
            this.label4.Name = "label4";
            this.label4.ObjectID = 272;
            this.label4.Size = new Size(58, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Calc. Type";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBoxStdTemp
            // 
            this.textBoxStdTemp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxStdTemp.Location = new Point(177, 49);
            this.textBoxStdTemp.Name = "textBoxStdTemp";
            this.textBoxStdTemp.ObjectID = -1;
            this.textBoxStdTemp.Size = new Size(121, 20);
            this.textBoxStdTemp.TabIndex = 14;
            // 
            // labelStdTemp
            // 
            this.labelStdTemp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelStdTemp.Location = new Point(6, 52);
            this.labelStdTemp.Name = "labelStdTemp";
            this.labelStdTemp.Size = new Size(165, 13);
            this.labelStdTemp.TabIndex = 13;
            this.labelStdTemp.Text = "Standard Temperature (C)";
            this.labelStdTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelBasePress
            // 
            this.labelBasePress.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelBasePress.Location = new Point(6, 101);
            this.labelBasePress.Name = "labelBasePress";
            this.labelBasePress.Size = new Size(165, 13);
            this.labelBasePress.TabIndex = 17;
            this.labelBasePress.Text = "Base Pressure (kPa)";
            this.labelBasePress.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBoxBasePress
            // 
            this.textBoxBasePress.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxBasePress.Location = new Point(177, 97);
            this.textBoxBasePress.Name = "textBoxBasePress";
            this.textBoxBasePress.ObjectID = -1;
            this.textBoxBasePress.Size = new Size(121, 20);
            this.textBoxBasePress.TabIndex = 18;
            // 
            // textBoxBaseTemp
            // 
            this.textBoxBaseTemp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.textBoxBaseTemp.Location = new Point(177, 73);
            this.textBoxBaseTemp.Name = "textBoxBaseTemp";
            this.textBoxBaseTemp.ObjectID = -1;
            this.textBoxBaseTemp.Size = new Size(121, 20);
            this.textBoxBaseTemp.TabIndex = 16;
            // 
            // labelBaseTemp
            // 
            this.labelBaseTemp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelBaseTemp.Location = new Point(6, 76);
            this.labelBaseTemp.Name = "labelBaseTemp";
            this.labelBaseTemp.Size = new Size(165, 13);
            this.labelBaseTemp.TabIndex = 15;
            this.labelBaseTemp.Text = "Base Temperature (C)";
            this.labelBaseTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // splitter3
            // 
            this.splitter3.Location = new Point(543, 47);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new Size(3, 574);
            this.splitter3.TabIndex = 6;
            this.splitter3.TabStop = false;
            // 
            // listViewComponents
            // 
            this.listViewComponents.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader10,
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4,
                this.columnHeader5,
                this.columnHeader6,
                this.columnHeader8,
                this.columnHeader9});
            this.listViewComponents.Dock = DockStyle.Top;
            this.listViewComponents.Location = new Point(546, 47);
            this.listViewComponents.Name = "listViewComponents";
            this.listViewComponents.Size = new Size(547, 403);
            this.listViewComponents.TabIndex = 7;
            this.listViewComponents.UseCompatibleStateImageBehavior = false;
            this.listViewComponents.View = View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Comp.";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Un-Norm";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Norm.";
            this.columnHeader2.Width = 58;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Base Z";
            this.columnHeader3.Width = 66;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "GPM";
            this.columnHeader4.Width = 72;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Gross HV";
            this.columnHeader5.Width = 68;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Net HV";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "LV%";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Wt%";
            // 
            // splitter4
            // 
            this.splitter4.Dock = DockStyle.Top;
            this.splitter4.Location = new Point(546, 450);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new Size(547, 3);
            this.splitter4.TabIndex = 8;
            this.splitter4.TabStop = false;
            // 
            // listViewCalculated
            // 
            this.listViewCalculated.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader11,
                this.columnHeader12,
                this.columnHeader13});
            this.listViewCalculated.Dock = DockStyle.Fill;
            this.listViewCalculated.Location = new Point(546, 453);
            this.listViewCalculated.Name = "listViewCalculated";
            this.listViewCalculated.Size = new Size(547, 168);
            this.listViewCalculated.TabIndex = 9;
            this.listViewCalculated.UseCompatibleStateImageBehavior = false;
            this.listViewCalculated.View = View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Type";
            this.columnHeader11.Width = 250;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Value";
            this.columnHeader12.Width = 120;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Units";
            this.columnHeader13.Width = 120;
            // 
            // FormAGA5
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listViewCalculated);
            this.Controls.Add(this.splitter4);
            this.Controls.Add(this.listViewComponents);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.panelComponentSelect);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.textBoxProfileName);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelProfiles);
            this.Name = "FormAGA5";
            this.Size = new Size(1093, 621);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelProfiles.ResumeLayout(false);
            this.panelProfiles.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelComponentSelect.ResumeLayout(false);
            this.panelHidden.ResumeLayout(false);
            this.panelVHControl.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelView.ResumeLayout(false);
            this.panelView.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panelParameters.ResumeLayout(false);
            this.panelParameters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
