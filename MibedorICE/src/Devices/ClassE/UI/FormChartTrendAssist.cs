/*
 * Fills a WinForms side panel beside a chart with one analysis's TCD calibration components and
 * its timed events, shows two detector readings, and passes device/simulation switching and forced
 * calibration to the chart container. SetVisualizer must run first. It stores the application and
 * the container, which SetContent reads to fill the two grids and to which the button handlers
 * forward their commands. OnRecieveCoreUpdate writes the first two analog input values into the
 * labels. Two nested helpers, a proxy row and a comparer, shape and order the calibration rows
 * before they reach the first grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Programming;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.Controls;
using Mibedor.ICE.KnowledgeBase;

namespace Mibedor.ICE.Devices.ClassE.UI
{
	/// <summary>
	/// Side panel for a chart view: calibrated components and timed events of one analysis in two
	/// grids, both detector readings, and the device/simulation switch with forced calibration.
	/// </summary>
	internal class FormChartTrendAssist : UserControl
	{
        /// <summary>
        /// Source of every section SetContent reads; while it is null, SetContent always takes the
        /// closedown path.
        /// </summary>
        private IDeviceApplication iApp = null;
        /// <summary>
        /// Receives the simulation-mode and forced-calibration commands from the three handlers.
        /// </summary>
        private Charting.Chart3DXToolStripContainer visualizer = null;
        private Panel panel1;
        private Desktop.Geometrics.SectionGrid sectionGrid1;
        private Splitter splitter1;
        private Splitter splitter2;
        private Desktop.Geometrics.SectionGrid sectionGrid2;
		private Label labelADC2;
		private Label label4;
		private Label labelADC1;
		private Label label1;
		private GroupBox groupBoxDisplayMode;
		private RadioButton radioButtonSimMode;
		private RadioButton radioButtonDeviceMode;
		private Button buttonForcedCal;
        private System.ComponentModel.IContainer components = null;

        public FormChartTrendAssist()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Loads no data; content appears only once SetVisualizer calls SetContent.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Both arguments are cast with "as", so a wrong type leaves the field null; the handlers
        /// below then do nothing. Shows analysis 0 with simulation controls allowed.
        /// </summary>
        public void SetVisualizer(object pIApp, object pV)
        {
            iApp = pIApp as IDeviceApplication;
            visualizer = pV as Charting.Chart3DXToolStripContainer;
            SetContent(0, true); 
        }

        public void OnContentChanged(object pIObj)
        {
            // A null object or a calibration-table object both set clearIt, but nothing is done
            // with it yet.
            bool clearIt = (pIObj == null);
            // Only IDeviceObject instances are inspected; any other non-null object leaves clearIt
            // false.
            if (!clearIt) if (pIObj is IDeviceObject) clearIt = ((IDeviceObject)pIObj).Section.SectionID == SectionCode.Archive_Calibration_Tables;
            if (clearIt) { }
        }

        public void OnLanguageChanged()
        {
        }

        /// <summary>
        /// Assumes at least two analog inputs; fewer throws an index exception.
        /// </summary>
        public void OnRecieveCoreUpdate(ICoreResults iRes)
        {
            // "F2" rounds to two decimals in the current culture, so 3.14159 shows as 3.14.
            labelADC1.Text = iRes.AIs[0].OutputValue.ToString("F2");
            labelADC2.Text = iRes.AIs[1].OutputValue.ToString("F2");
        }

        /// <summary>
        /// Loads the grids for one analysis. Any failure, a negative or out-of-range index, or no
        /// application hides everything and resets the mode to Device.
        /// </summary>
        public void SetContent(int analysisIndex, bool canSim)
        {
            bool closedown = true;
            if (analysisIndex >= 0 && iApp != null)
            {
                IHybridAnalyses iAns = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                // The range check sits outside the try, so with three analyses an index of 3 goes
                // straight to closedown.
                if (analysisIndex < iAns.Array.Count)
                {
                    try
                    {
                        IHybridAnalysis iAn = iAns.Array[analysisIndex];

                        IHybridMoleComponentCalTables icts = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                        // The table is looked up by the same index as the analysis, for the ADC
                        // sensor class. A null table is not a failure: only the first grid stays
                        // hidden.
                        IHybridMoleComponentCalTable ict = icts.GetTable(analysisIndex, edbSensorClass.ADC);

                        if (ict != null)
                        {
                            // Wraps only TCD items in LimitedComponent, so the grid shows just
                            // pivot, channel and retention time.
                            DTArray<LimitedComponent> arr = new DTArray<LimitedComponent>(64, icts);
                            // Application updates are begun and then cancelled around the building
                            // of the list rather than committed.
                            iApp.BeginAppUpdate();
                            // Items that are not TCD items are skipped, so the grid can show fewer
                            // rows than the table holds.
                            for (int i = 0; i < ict.Array.Count; i++) if (ict.Array[i] is IMoleComponentCalItemTCD) arr.AddItem(new LimitedComponent(ict.Array[i] as IMoleComponentCalItemTCD));
                            // Orders rows by retention ticks, earliest first.
                            arr.Sort(new tSort());
                            iApp.CancelAppUpdate();
                            // The grid receives proxies rather than the items themselves, so edits
                            // in it go through the proxy setters to the real items.
                            sectionGrid1.OnContentLoad(arr);
                        }

                        ITimedEventTables iTbls = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                        // The analysis's own timed event table index picks the table; a bad index
                        // throws and falls to the closedown path.
                        ITimedEventTable iTbl = iTbls.Array[iAn.TimedEventTableIndex];

                        // The event grid is bound straight to the table's item array, with no
                        // proxy or sorting.
                        sectionGrid2.OnContentLoad(iTbl.Array);

                        // Visibility is set only after both loads succeed. If the event lookup
                        // throws, grid 1 may already hold new rows, but closedown hides it.
                        sectionGrid1.Visible = (ict != null);
                        sectionGrid2.Visible = true;
						groupBoxDisplayMode.Visible = canSim;
						buttonForcedCal.Visible = canSim;
                        closedown = false;
                    }
                    catch { }
                }
            }
            if (closedown)
            {
                sectionGrid1.Visible = false;
                sectionGrid2.Visible = false;
				groupBoxDisplayMode.Visible = false;
				// Radio buttons are reset by code because hidden controls keep their last state
				// otherwise.
				radioButtonDeviceMode.Checked = true;
				radioButtonSimMode.Checked = false;
				buttonForcedCal.Visible = false;
            }
        }

		/// <summary>
		/// Only a mouse click forwards the mode; the Checked state itself is never read here.
		/// </summary>
		private void radioButtonDeviceMode_MouseClick(object sender, MouseEventArgs e)
		{
			if (visualizer != null) visualizer.SetSimulationMode(false);
		}

		private void radioButtonSimMode_MouseClick(object sender, MouseEventArgs e)
		{
			if (visualizer != null) visualizer.SetSimulationMode(true);
		}

		/// <summary>
		/// Forced calibration is delegated entirely to the chart container.
		/// </summary>
		private void buttonForcedCal_Click(object sender, EventArgs e)
		{
			if (visualizer != null) visualizer.ForcedCal();
		}

		#region private class LimitedComponent : DeviceObject
		/// <summary>
		/// Row proxy over a TCD calibration item; each property reads and writes straight through
		/// to the wrapped item.
		/// </summary>
		private class LimitedComponent : DeviceObject
        {
            /// <summary>
            /// Set only by the item constructor; the five-argument constructor leaves it null.
            /// </summary>
            private IMoleComponentCalItemTCD cmp;

            public LimitedComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
            : base(pIObj, objId, ofs, idx, fi)
            {
            }

            /// <summary>
            /// Hands the item's parent, object ID, byte offset and ordinal to the base, so the
            /// proxy carries the same identity fields as the item it wraps.
            /// </summary>
            public LimitedComponent(IMoleComponentCalItemTCD pCmp)
                : base(pCmp.Parent, pCmp.ObjectID, pCmp.ByteOffset, pCmp.Ordinal, null)
            {
                cmp = pCmp;
            }

            /// <summary>
            /// Lets tSort reach the wrapped item's retention ticks.
            /// </summary>
            internal IMoleComponentCalItemTCD Item()
            {
                return cmp;
            }

            [ObjectID(170)]
            [CrossReference(SectionCode.Setup_Pivot_Table)]
            public byte PivotID
            {
                get { return cmp.PivotID; }
                set { cmp.PivotID = value; }
            }

            [ObjectID(486)]
            [DictionaryEntry((byte)7)]
            public byte ChannelIndex
            {
                get { return cmp.ChannelIndex; }
                set { cmp.ChannelIndex = value; }
            }

            /// <summary>
            /// The grid shows this text, but the rows are ordered by RetentionTicks, a different
            /// member of the item.
            /// </summary>
            [ObjectID(125)]
            public string RetentionTime
            {
                get { return cmp.RetentionTime; }
                set { cmp.RetentionTime = value; }
            }
        }
        #endregion


        #region private class tSort : System.Collections.IComparer
        /// <summary>
        /// Items that are not TCD items sort after those that are; equal ticks compare as equal.
        /// </summary>
        private class tSort : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                // Accepts either a proxy, unwrapped through Item(), or a raw TCD item; anything
                // else becomes null.
                IMoleComponentCalItemTCD a = (x is LimitedComponent) ? ((LimitedComponent)x).Item() : x as IMoleComponentCalItemTCD;
                IMoleComponentCalItemTCD b = (y is LimitedComponent) ? ((LimitedComponent)y).Item() : y as IMoleComponentCalItemTCD;
                // With ticks 500 and 200 the method returns 1, so the 200-tick row comes first. A
                // TCD row compared with a non-TCD object returns -1.
                if (a == null && b == null) return 0;
                else if (a != null && b == null) return -1;
                else if (a == null && b != null) return 1;
                else if (a.RetentionTicks < b.RetentionTicks) return -1;
                else if (a.RetentionTicks > b.RetentionTicks) return 1;
                else return 0;
            }
        }
        #endregion


        #region Designer
        /// <summary>
        /// Releases the designer container if there is one, then lets the base dispose the control
        /// and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks the last-added control first. So panel1 takes the bottom, sectionGrid1
        /// the top, the splitters sit next to them, and sectionGrid2 fills what is left. The
        /// display-mode group starts hidden until SetContent shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxDisplayMode = new System.Windows.Forms.GroupBox();
            this.radioButtonSimMode = new System.Windows.Forms.RadioButton();
            this.radioButtonDeviceMode = new System.Windows.Forms.RadioButton();
            this.labelADC2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelADC1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.sectionGrid2 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
            this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
            this.buttonForcedCal = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBoxDisplayMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonForcedCal);
            this.panel1.Controls.Add(this.groupBoxDisplayMode);
            this.panel1.Controls.Add(this.labelADC2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.labelADC1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 594);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(357, 101);
            this.panel1.TabIndex = 0;
            // 
            // groupBoxDisplayMode
            // 
            this.groupBoxDisplayMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxDisplayMode.BackColor = System.Drawing.Color.Black;
            this.groupBoxDisplayMode.Controls.Add(this.radioButtonSimMode);
            this.groupBoxDisplayMode.Controls.Add(this.radioButtonDeviceMode);
            this.groupBoxDisplayMode.ForeColor = System.Drawing.Color.White;
            this.groupBoxDisplayMode.Location = new System.Drawing.Point(150, 44);
            this.groupBoxDisplayMode.Name = "groupBoxDisplayMode";
            this.groupBoxDisplayMode.Size = new System.Drawing.Size(192, 48);
            this.groupBoxDisplayMode.TabIndex = 17;
            this.groupBoxDisplayMode.TabStop = false;
            this.groupBoxDisplayMode.Text = "Display Mode";
            this.groupBoxDisplayMode.Visible = false;
            // 
            // radioButtonSimMode
            // 
            this.radioButtonSimMode.AutoSize = true;
            this.radioButtonSimMode.Location = new System.Drawing.Point(83, 19);
            this.radioButtonSimMode.Name = "radioButtonSimMode";
            this.radioButtonSimMode.Size = new System.Drawing.Size(73, 17);
            this.radioButtonSimMode.TabIndex = 1;
            this.radioButtonSimMode.TabStop = true;
            this.radioButtonSimMode.Text = "Simulation";
            this.radioButtonSimMode.UseVisualStyleBackColor = true;
            this.radioButtonSimMode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioButtonSimMode_MouseClick);
            // 
            // radioButtonDeviceMode
            // 
            this.radioButtonDeviceMode.AutoSize = true;
            this.radioButtonDeviceMode.Location = new System.Drawing.Point(17, 19);
            this.radioButtonDeviceMode.Name = "radioButtonDeviceMode";
            this.radioButtonDeviceMode.Size = new System.Drawing.Size(59, 17);
            this.radioButtonDeviceMode.TabIndex = 0;
            this.radioButtonDeviceMode.TabStop = true;
            this.radioButtonDeviceMode.Text = "Device";
            this.radioButtonDeviceMode.UseVisualStyleBackColor = true;
            this.radioButtonDeviceMode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioButtonDeviceMode_MouseClick);
            // 
            // labelADC2
            // 
            this.labelADC2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelADC2.BackColor = System.Drawing.Color.White;
            this.labelADC2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelADC2.Location = new System.Drawing.Point(80, 69);
            this.labelADC2.Name = "labelADC2";
            this.labelADC2.Size = new System.Drawing.Size(64, 23);
            this.labelADC2.TabIndex = 16;
            this.labelADC2.Text = "0";
            this.labelADC2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(6, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 23);
            this.label4.TabIndex = 15;
            this.label4.Text = "Detector 2";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelADC1
            // 
            this.labelADC1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelADC1.BackColor = System.Drawing.Color.White;
            this.labelADC1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelADC1.Location = new System.Drawing.Point(80, 44);
            this.labelADC1.Name = "labelADC1";
            this.labelADC1.Size = new System.Drawing.Size(64, 23);
            this.labelADC1.TabIndex = 14;
            this.labelADC1.Text = "0";
            this.labelADC1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(6, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 23);
            this.label1.TabIndex = 13;
            this.label1.Text = "Detector 1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 333);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(357, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 591);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(357, 3);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // sectionGrid2
            // 
            this.sectionGrid2.AllowDrop = true;
            this.sectionGrid2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid2.ColumnOptions = null;
            this.sectionGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid2.Location = new System.Drawing.Point(0, 336);
            this.sectionGrid2.Name = "sectionGrid2";
            this.sectionGrid2.Size = new System.Drawing.Size(357, 255);
            this.sectionGrid2.TabIndex = 4;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.ColumnOptions = null;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 23);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(357, 310);
            this.sectionGrid1.TabIndex = 1;
            // 
            // buttonForcedCal
            // 
            this.buttonForcedCal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonForcedCal.Location = new System.Drawing.Point(151, 7);
            this.buttonForcedCal.Name = "buttonForcedCal";
            this.buttonForcedCal.Size = new System.Drawing.Size(191, 31);
            this.buttonForcedCal.TabIndex = 18;
            this.buttonForcedCal.Text = "Forced Cal.";
            this.buttonForcedCal.UseVisualStyleBackColor = true;
            this.buttonForcedCal.Click += new System.EventHandler(this.buttonForcedCal_Click);
            // 
            // FormChartTrendAssist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionGrid2);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.panel1);
            this.Name = "FormChartTrendAssist";
            this.Size = new System.Drawing.Size(357, 695);
            this.panel1.ResumeLayout(false);
            this.groupBoxDisplayMode.ResumeLayout(false);
            this.groupBoxDisplayMode.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
