/*
 * Runs a test window with a bottom panel and a right panel that can be hidden together to leave
 * only the form's black client area. The constructor hooks owner-draw handlers on comboBox1 and
 * adds two Data entries, each painted as a coloured 15-pixel swatch followed by its "CGM #n" text.
 * OnShown calls setViewMode(false) so both panels and the splitter start visible, and each
 * Ctrl+Alt+M keypress flips isNativeMode through the same method. MonFakeEventTable wraps an
 * IDeviceApplication and hands out timed event tables by index.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Helper;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC
{
    internal partial class TestForm1 : Form
    {
        /// <summary>
        /// Written only by setViewMode and read by ProcessCmdKey to decide the next state; true
        /// means panelBottom, panelRight and splitterRight are hidden.
        /// </summary>
        private bool isNativeMode = false;

        private class MonFakeEventTable
        {
            private IDeviceApplication iApp;
            private ITimedEventTables iTables;

            public MonFakeEventTable(IDeviceApplication pIApp)
            {
                iApp = pIApp;
                // The section object is looked up once here; if it is not an ITimedEventTables,
                // the as cast leaves iTables null and every later indexer call fails.
                iTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            }

            /// <summary>
            /// The index is passed straight to Tables with no range check, so an out-of-range index
            /// behaves however Tables does.
            /// </summary>
            public ITimedEventTable this[int index]
            {
                get
                {
                    return iTables.Tables[index];
                }
            }
        }

        private class Data
        {
            private int ordinal;
            private SolidBrush color;
            public SolidBrush MyColor
            {
                get
                {
                    return color;
                }
            }
            public Data(int pOrdinal, Color pColor)
            {
                ordinal = pOrdinal;
                // One brush is created per item and reused on every repaint of that item.
                color = new SolidBrush(pColor);
            }

            /// <summary>
            /// Supplies both the list text and the drawn label, e.g. ordinal 2 gives "CGM #2".
            /// </summary>
            public override string ToString()
            {
                return string.Format("CGM #{0}", ordinal);
            }
        }

        public TestForm1()
        {
            InitializeComponent();
            comboBox1.DrawItem += new DrawItemEventHandler(comboboxCGMList_DrawItem);
            comboBox1.MeasureItem += new MeasureItemEventHandler(comboboxCGMList_MeasureItem);
            comboBox1.Items.Add(new Data(1, Color.Blue));
            comboBox1.Items.Add(new Data(2, Color.Red));
        }

        private void comboboxCGMList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can arrive with Index -1, for example when no item is selected, so nothing
            // is painted then.
            if (e.Index < 0 || e.Index >= comboBox1.Items.Count)
                return;
            var item = comboBox1.Items[e.Index] as Data;
            if (item != null)
            {
                // The 15x15 swatch fills the row's top-left corner and matches the 15-pixel row
                // height set in MeasureItem.
                e.Graphics.FillRectangle(item.MyColor, e.Bounds.X, e.Bounds.Y, 15, 15);
                // The text starts 15 pixels into the row, just right of the 15-pixel swatch.
                e.Graphics.DrawString(item.ToString(), comboBox1.Font, Brushes.Black, e.Bounds.X + 15, e.Bounds.Y + 1);
            }
        }

        /// <summary>
        /// Raised per item because the designer sets DrawMode.OwnerDrawVariable; every row gets the
        /// same fixed 15-pixel height and 600-pixel width.
        /// </summary>
        private void comboboxCGMList_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 15;
            e.ItemWidth = 600;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            setViewMode(false);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // WM_SYSKEYDOWN is checked too because key combinations that include Alt arrive as
            // system key messages.
            if (msg.Msg == (int)WindowsMessage.WM_KEYDOWN ||
                msg.Msg == (int)WindowsMessage.WM_SYSKEYDOWN)
            {
                if (keyData == (Keys.M | Keys.Control | Keys.Alt))
                {
                    setViewMode(!isNativeMode);
                }
            }
            // The base call runs even after a toggle, so the key still reaches normal processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void setViewMode(bool mode)
        {
            isNativeMode = mode;
            // Suspending layout makes the three visibility changes produce a single layout pass on
            // ResumeLayout.
            SuspendLayout();
            if (isNativeMode)
            {
                panelBottom.Visible = false;
                panelRight.Visible = false;
                splitterRight.Visible = false;
            }
            else
            {
                panelBottom.Visible = true;
                panelRight.Visible = true;
                splitterRight.Visible = true;
            }
            ResumeLayout();

        }

        private void buttonArchive_Click(object sender, EventArgs e)
        {
            
        }

        private void buttonFileOpen_Click(object sender, EventArgs e)
        {

        }

        private void buttonBaselines_Click(object sender, EventArgs e)
        {

        }

        private void buttonRawData_Click(object sender, EventArgs e)
        {

        }

        private void buttonGraphEdit_Click(object sender, EventArgs e)
        {

        }

        private void buttonGraphCursor_Click(object sender, EventArgs e)
        {

        }

        private void buttonGraphPrint_Click(object sender, EventArgs e)
        {

        }

        #region Chromatogram
        private void buttonCGMEdit_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMResults_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMDesc_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMSave_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMRemove_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMForcedCal_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMCur_All_Click(object sender, EventArgs e)
        {

        }

        private void buttonCGMSaveCmp_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
