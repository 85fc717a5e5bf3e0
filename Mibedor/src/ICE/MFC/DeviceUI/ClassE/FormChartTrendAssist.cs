/*
 * A user control that shows, for one analysis, a grid of TCD calibration components above a grid
 * of timed events, with two detector readouts in a bottom panel. SetVisualizer stores the
 * application and visualizer and then resets to the placeholder state. SetContent later reads the
 * analysis, calibration and event sections from that application by analysis index and fills both
 * grids. OnRecieveCoreUpdate refreshes the readouts from core results. The nested LimitedComponent
 * wraps calibration items so only a few of their properties pass through, and tSort orders those
 * wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX;

using Mibedor.Devices;

using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Charting;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE {
	class FormChartTrendAssist : UserControl {
		Panel panel1;
		SectionGrid sectionGrid1;
		Splitter splitter1;
		Splitter splitter2;
		SectionGrid sectionGrid2;
		Label labelADC2;
		Label label4;
		Label labelADC1;
		Label label1;
		GroupBox groupBoxDisplayMode;
		RadioButton radioButtonSimMode;
		RadioButton radioButtonDeviceMode;
		Button buttonForcedCal;

		/// <summary>
		/// Stays null until SetVisualizer receives an IDeviceApplication; while null, SetContent
		/// always ends in the placeholder state.
		/// </summary>
		IDeviceApplication iApp = null;
		Chart3DXToolStripContainer visualizer = null;

		private System.ComponentModel.IContainer components = null;

		public FormChartTrendAssist() {
			InitializeComponent();
		}

		/// <summary>
		/// Both arguments are cast with as, so an argument of another type is stored as null rather
		/// than throwing.
		/// </summary>
		public void SetVisualizer(object pIApp, object pV) {
			iApp = pIApp as IDeviceApplication;
			visualizer = pV as Chart3DXToolStripContainer;

			// With index -1, this always lands in the placeholder state.
			SetContent(-1, true);
		}

		public void OnContentChanged(object pIObj) {
			if (pIObj == null ||
				(pIObj is IDeviceObject) && ((IDeviceObject)pIObj).Section.SectionID == SectionCode.Archive_Calibration_Tables) {
			}
		}

		public void OnLanguageChanged() {
		}

		public void OnRecieveCoreUpdate(ICoreResults iRes) {
			// Expects at least two analog inputs. Values are shown with two decimals, so 3.14159
			// becomes "3.14".
			labelADC1.Text = iRes.AIs[0].OutputValue.ToString("F2");
			labelADC2.Text = iRes.AIs[1].OutputValue.ToString("F2");
		}

		/// <summary>
		/// Builds both grids for the analysis at analysisIndex. A negative index, no application,
		/// an index past the analysis count, or any exception inside the try leaves the placeholder
		/// state: grids and simulation controls hidden, Device mode selected.
		/// </summary>
		public void SetContent(int analysisIndex, bool canSim) {
			// Cleared only by the final statement of the try, so any earlier exit leaves it true.
			bool needToShowPlaceHolder = true;

			//
			//	trends
			//
			if (analysisIndex >= 0 && iApp != null) {
				IHybridAnalyses analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

				if (analysisIndex < analyses.Array.Count) {
					try {
						// The index was already checked against the array count just above.
						IHybridAnalysis analysis = analyses.Array[analysisIndex];

						// The same analysisIndex selects both the analysis and its calibration
						// table.
						IHybridMoleComponentCalTables calTables = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

						// With no TCD table, the components grid is not reloaded and is hidden, but
						// the events grid is still loaded and shown.
						IHybridSensorMoleComponentCalTable calTable = calTables.GetTable(analysisIndex, edbSensorClass.TCD);
						if (calTable != null) {

							var calComponents = new DTArray<LimitedComponent>(64, (IDeviceObject)calTables);

							// The wrapper list is filled and sorted between BeginAppUpdate and
							// CancelAppUpdate, and it reaches the grid only after CancelAppUpdate.
							iApp.BeginAppUpdate();

							for (int i = 0; i < calTable.Array.Count; i++) {
								// Only TCD items are wrapped. Items of other classes in the same
								// table are left out of the list.
								if (calTable.Array[i] is IMoleComponentCalItemTCD) {
									calComponents.AddItem(new LimitedComponent(calTable.Array[i] as IMoleComponentCalItemTCD));
								}
							}

							// Sorts by retention ticks, not by the RetentionTime string, so the
							// order stays numeric.
							calComponents.Sort(new tSort());

							iApp.CancelAppUpdate();

							// The grid receives the sorted wrappers, not the raw table items, so
							// it sees only what LimitedComponent passes through.
							sectionGrid1.OnContentLoad(calComponents);
						}


						//
						//	events
						//
						ITimedEventTables tables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
						// An out-of-range TimedEventTableIndex throws here and is caught, which
						// shows the placeholder.
						ITimedEventTable table = tables.Tables[analysis.TimedEventTableIndex];

						// The events grid is loaded whether or not a TCD table was found.
						sectionGrid2.OnContentLoad(table.Events);

						// Visibility is set only after both loads, so a throw in either load keeps
						// the grids in their placeholder state.
						sectionGrid1.Visible = (calTable != null);
						sectionGrid2.Visible = true;

						// Simulation controls appear only when the caller allows simulation.
						groupBoxDisplayMode.Visible = canSim;
						buttonForcedCal.Visible = canSim;

						// Must stay the last statement in the try, so that a failure anywhere
						// above still falls through to the placeholder branch.
						needToShowPlaceHolder = false;

					} catch { }
				}
			}

			// Besides hiding everything, the placeholder state also resets the radio buttons so
			// that Device is checked.
			if (needToShowPlaceHolder) {
				sectionGrid1.Visible = false;
				sectionGrid2.Visible = false;
				groupBoxDisplayMode.Visible = false;
				radioButtonDeviceMode.Checked = true;
				radioButtonSimMode.Checked = false;
				buttonForcedCal.Visible = false;
			}
		}

		private void radioButtonDeviceMode_MouseClick(object sender, MouseEventArgs e) {
		}

		private void radioButtonSimMode_MouseClick(object sender, MouseEventArgs e) {
		}

		private void buttonForcedCal_Click(object sender, EventArgs e) {
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The designer's components container is disposed only when disposing is true.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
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
			this.sectionGrid2 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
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

		/// <summary>
		/// Wraps a TCD calibration item with the parent, object ID, offset and ordinal of that
		/// item. Only pivot, sensor index and retention time pass through. The other members throw
		/// NotSupportedException and are hidden from browsing.
		/// </summary>
		class LimitedComponent : DeviceObject, IMoleComponentCalItem {
			//
			//	members
			//
			IMoleComponentCalItemTCD cmp;

			/// <summary>
			/// This constructor never sets cmp; PivotID, SensorIndex, RetentionTime and Rt read
			/// cmp, so they need an instance built with the other constructor.
			/// </summary>
			public LimitedComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
			: base(pIObj, objId, ofs, idx, fi) {
			}

			/// <summary>
			/// Parent, object ID, byte offset and ordinal are copied from the wrapped item, and the
			/// field info is passed as null.
			/// </summary>
			public LimitedComponent(IMoleComponentCalItemTCD pCmp)
			: base(pCmp.Parent, pCmp.ObjectID, pCmp.ByteOffset, pCmp.Ordinal, null) {
				cmp = pCmp;
			}

			#region IMoleComponentCalItem Members

			/// <summary>
			/// Getter and setter both go straight to the wrapped item, so edits made in the grid
			/// change the calibration item itself.
			/// </summary>
			[ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
			public byte PivotID {
				get { return cmp.PivotID; }
				set { cmp.PivotID = value; }
			}

			[ObjectID(536), DictionaryEntry(7)]
			public byte SensorIndex {
				get { return cmp.SensorIndex; }
				set { cmp.SensorIndex = value; }
			}

			/// <summary>
			/// Passes the string through unchanged; sorting uses Rt rather than this value.
			/// </summary>
			[ObjectID(125)]
			public string RetentionTime {
				get { return cmp.RetentionTime; }
				set { cmp.RetentionTime = value; }
			}

			/// <summary>
			/// Hidden from browsing and read-only; it exists so tSort can compare retention ticks.
			/// </summary>
			[Browsable(false)]
			public ushort Rt {
				get { return cmp.RetentionTicks; }
			}

			/// <summary>
			/// This member and each hidden member below it throw NotSupportedException on every get
			/// or set, so no caller may touch them.
			/// </summary>
			[Browsable(false)]
			public edbSensorClass SensorClass {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public edbCalGasEntryUnits CalGasUnits {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public float ReportRange {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public float Span {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public double Factor {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public float FactorDeviation {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public double B {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public float BDeviation {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public bool ResponseFactorFixed {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			[Browsable(false)]
			public byte CalibrationTableIndex {
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			#endregion
		}

		/// <summary>
		/// The comparer passed to DTArray.Sort in SetContent; it takes plain objects because it
		/// implements the non-generic IComparer.
		/// </summary>
		class tSort : IComparer {

			#region IComparer Members

			public int Compare(object x, object y) {
				LimitedComponent i = x as LimitedComponent;
				LimitedComponent j = y as LimitedComponent;

				// Nulls and objects that are not LimitedComponent sort after real components. Two
				// such objects compare equal.
				if (i == null && j == null) return 0;
				else if (i != null && j == null) return -1;
				else if (i == null && j != null) return 1;

				// Orders by ascending ticks. For example, Rt 120 against Rt 45 returns 1, so the
				// 45 item comes first. Equal ticks return 0, and their relative order is then left
				// to the sort.
				if (i.Rt < j.Rt) return -1;
				else if (i.Rt > j.Rt) return 1;
				else return 0;
			}

			#endregion
		}
	}
}
