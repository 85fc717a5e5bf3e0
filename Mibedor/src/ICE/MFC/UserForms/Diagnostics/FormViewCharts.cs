/*
 * Shows recorded chart files in a Cycle3DXViewer, with a bottom tool strip, a status strip and a
 * left panel of two section grids for event and calibration tables. The constructor subscribes to
 * the viewer's primary-chart and cycle-changed callbacks. Those handlers rebuild the Setup
 * drop-down menus, refresh the status labels, reload the grids and then call
 * updateToolStripPresentation to enable or hide toolbar items. Charts come in through the
 * compare-file button or the public LoadChart method, and both add to overlayCharts and to the
 * viewer. The shared state that decides what the toolbar and status strip show is activeChart,
 * overlayCharts, isPolling and currentPresentationState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Charting;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.Desktop;
using static Mibedor.ICE.MFC.View3DX;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.UserForms.Diagnostics
{
	internal partial class FormViewCharts : UserControl
	{
		/// <summary>
		/// Review shows the selected cycle's stored report on the status strip. Live shows figures
		/// from an ICoreResults passed to updateChartStatusStrip, read against activeChart's
		/// LiveCycle.
		/// </summary>
		private enum PresentationState
		{
			Review,
			Live
		}
		/// <summary>
		/// Changed only through setPresentationState, which drops back to Review when Live cannot
		/// be met.
		/// </summary>
		private PresentationState currentPresentationState = PresentationState.Review;
		/// <summary>
		/// Live mode needs this chart, and setPresentationState adds it to the viewer ahead of any
		/// overlay when nothing is selected.
		/// </summary>
		private ChartChannel3DX activeChart = null;
		/// <summary>
		/// Holds charts added for comparison or by LoadChart. Entries leave through
		/// removeChannelChart, which also takes them out of the viewer.
		/// </summary>
		private List<ChartChannel3DX> overlayCharts = new List<ChartChannel3DX>();
		/// <summary>
		/// Together with a non-null activeChart, this is what lets setPresentationState enter Live.
		/// </summary>
		private bool isPolling = false;
		/// <summary>
		/// Starts true to match the bottom tool-strip panel that the designer leaves visible.
		/// </summary>
		private bool isBorderMode = true;
		/// <summary>
		/// When true, the Show Tables menu item does nothing, so the table panel stays hidden.
		/// </summary>
		private bool inhibitTableView = false;
		/// <summary>
		/// Returns true as soon as any trace of the selected chart has simulation active, and false
		/// when no chart is selected. The result decides whether the grids read the application's
		/// setup tables or the cycle's report, and it is the flag passed to GetReport.
		/// </summary>
		private bool getSimulationMode()
		{
			if (cycle3DXViewer1.SelectedChart != null)
			{
				for (int n = 0; n < cycle3DXViewer1.SelectedChart.TraceUIs.Length; ++n)
					if (cycle3DXViewer1.SelectedChart.TraceUIs[n].IsSimActive)
						return true;
			}
			return false;
		}
		/// <summary>
		/// Applies a requested state against the charts that are loaded, then refreshes the toolbar
		/// so it always matches the result.
		/// </summary>
		private void setPresentationState(PresentationState attemptedState)
		{
			// With nothing loaded, the viewer is emptied and only Review makes sense.
			if (activeChart == null && overlayCharts.Count == 0)
			{
				currentPresentationState = PresentationState.Review;
				cycle3DXViewer1.Clear();
			}
			else
			{
				// Makes sure the viewer has a selection, preferring activeChart over the first
				// overlay.
				if (cycle3DXViewer1.SelectedChart == null)
				{
					if (activeChart != null)
						cycle3DXViewer1.Add(activeChart);
					else
						cycle3DXViewer1.Add(overlayCharts[0]);
				}

				switch (attemptedState)
				{
					case PresentationState.Review: currentPresentationState = PresentationState.Review; break;
					// A Live request with isPolling false, or with no activeChart, is quietly
					// turned into Review.
					case PresentationState.Live: if (isPolling && (activeChart != null)) currentPresentationState = PresentationState.Live;
												 else currentPresentationState = PresentationState.Review; break;
				}
			}

			updateToolStripPresentation();
		}
		private void onPrimaryChartChanged(ChartChannel3DX chart)
		{
			if (chart != null)
			{
				// cycleCount is the last cycle index; MaxCycleIndex is an exclusive bound and takes
				// the count. An empty chart gives the spinners 0..0. With Count 5 the range is 0..4;
				// the first spinner starts at 4 and the second at 0.
				int cycleCount = chart.Count - 1;
				chart.MinCycleIndex = 0;
				chart.MaxCycleIndex = chart.Count;
				if (cycleCount < 0) cycleCount = 0;
				toolStripNumericUpDown1.SetLimits(0, cycleCount, cycleCount);
				toolStripNumericUpDown2.SetLimits(0,cycleCount, 0);
			}

			// Lists every chart except the one the viewer already shows, so picking an item always
			// switches charts. The list is built only when overlays exist.
			toolStripMenuItemChartSelect.DropDown.Items.Clear();
			if (overlayCharts.Count > 0)
			{
				
				if ((activeChart != null) && (activeChart != cycle3DXViewer1.SelectedChart))
					addMenuItem(activeChart);
				for (int n = 0; n < overlayCharts.Count; ++n)
					if (overlayCharts[n] != cycle3DXViewer1.SelectedChart)
						addMenuItem(overlayCharts[n]);
			}
			toolStripMenuItemChartSelect.Enabled = (toolStripMenuItemChartSelect.DropDown.Items.Count > 0);

			// The filter is offered only for charts with more than one stream. If StreamIDs holds
			// {1,2,3} and GetStream(3) returns null, there are two stream items plus All, so the
			// menu is enabled. If only one stream resolves, no All is added and the single item
			// leaves the menu disabled.
			toolStripMenuItemStreamSelect.DropDown.Items.Clear();
			if (chart != null)
			{
				if (chart.StreamIDs.Count > 1)
				{
					foreach (int key in chart.StreamIDs)
					{
						IProductStream iStrm = chart.IApp.GetStream(key);
						if (iStrm != null)
						{
							ToolStripMenuItem menuItem = new ToolStripMenuItem(iStrm.ToString(), null, new EventHandler(toolStripMenuItemStreamSelect_Click));
							menuItem.Tag = iStrm;
							toolStripMenuItemStreamSelect.DropDown.Items.Add(menuItem);
						}
					}
					if (toolStripMenuItemStreamSelect.DropDown.Items.Count > 1)
						toolStripMenuItemStreamSelect.DropDown.Items.Add("All", null, new EventHandler(toolStripMenuItemStreamSelect_Click));
				}
				toolStripMenuItemStreamSelect.Enabled = (toolStripMenuItemStreamSelect.DropDown.Items.Count > 1);
			}
			else toolStripMenuItemStreamSelect.Enabled = false;
		
			// One item per cycle brief. Clicking an item jumps to the cycle whose text matches.
			toolStripMenuItemCommentSelect.DropDown.Items.Clear();
			if (chart != null)
			{
				List<string> cycleCommentList = chart.Briefs;
				if ((cycleCommentList != null) && (cycleCommentList.Count > 0))
				{
				
					for (int n = 0; n < cycleCommentList.Count; n++)
					{
						System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(cycleCommentList[n]);
						menuItem.Click += new EventHandler(cycle_by_comment_Click);
						this.toolStripMenuItemCommentSelect.DropDownItems.Add(menuItem);
					}
				}
			}
			toolStripMenuItemCommentSelect.Enabled = (toolStripMenuItemCommentSelect.DropDown.Items.Count > 0);
			// With a null result and no activeChart, the status condition fails, so the labels are
			// cleared even when overlays are loaded.
			updateChartStatusStrip(null);
			
			// Listeners are told only after this control's own menus and labels are rebuilt.
			if (OnPrimaryChartChangedCallback != null) OnPrimaryChartChangedCallback(chart);
		}
		private void onCycleChanged(ChartChannel3DX.Cycle cycle)
		{
			// In Live the labels are driven by result updates, so a cycle change must not
			// overwrite them.
			if (currentPresentationState != PresentationState.Live)
				updateChartStatusStrip(null);

			// The name label is blanked in 3D space layout or when nothing is selected.
			if ((cycle3DXViewer1.LayoutMode == E3DLayoputMode._3DSpace) || (cycle3DXViewer1.SelectedChart == null))
				toolStripLabelFileName.Text = null;

			if (cycle3DXViewer1.SelectedChart != null)
			{
				string bestFittedName = cycle3DXViewer1.SelectedChart.ToString();

				// Long names are wrapped onto several lines at spaces, with a break once a line
				// would pass 14 characters; spaces are not counted. For "Daily Reference Gas
				// Check": "Daily" (5), then "Reference" makes 14 and stays on the line, then "Gas"
				// would make 17 and starts a new line. The result is "Daily Reference\rGas Check".
				if (bestFittedName.Length > 16)
				{
					string[] sa = bestFittedName.Split(' ');
					if (sa.Length > 1)
					{
						StringBuilder builder = new StringBuilder(sa[0]);
						int lineLen = sa[0].Length;
						for (int n = 1; n < sa.Length; ++n)
						{
							if ((lineLen > 0) && (lineLen + sa[n].Length > 14))
							{
								builder.AppendFormat("\r{0}", sa[n]);
								lineLen = sa[n].Length;
							}
							else
							{
								builder.AppendFormat(" {0}", sa[n]);
								lineLen += sa[n].Length;
							}
						}
						toolStripLabelFileName.Text = builder.ToString();
					}
					else
					{
						// A single word with no spaces is cut after 16 characters. A 20-character
						// name becomes 16 characters, then a line break, then the last 4.
						string namePart1 = bestFittedName.Substring(0, 16);
						string namePart2 = bestFittedName.Substring(16, bestFittedName.Length - 16);
						toolStripLabelFileName.Text = string.Format("{0}\r{1}", namePart1, namePart2);
					}
				}

				// While simulating, the grids show the application's live setup events and archive
				// calibration tables, so edits there feed the simulation.
				if (getSimulationMode())
				{
					ITimedEventTable aTable = cycle.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTable;

					sectionGrid1.OnContentLoad(aTable.Events);
					
					IMoleComponentCalTable cTable = cycle.IApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTable;
					// ClassE devices hold hybrid calibration tables. Only the TCD table is
					// shown.
					if (cycle.IApp.Link.Class == DeviceClass.ClassE)
						cTable = ((IHybridMoleComponentCalTable)cTable)[edbSensorClass.TCD];
					sectionGrid2.OnContentLoad(cTable.Array);
				}
				else
				{
					// Otherwise the grids show the tables stored with the selected cycle's report.
					// When there is no report, the grids keep their previous content.
					AnalysisReportGroup rptGrp = cycle3DXViewer1.SelectedCycle.GetReport(false);

					if (rptGrp != null)
					{
						sectionGrid1.OnContentLoad(rptGrp.TimedEventTable.Events);
						// As in the simulation branch, ClassE calibration tables are hybrid and
						// only the TCD part is loaded into the grid.
						if (rptGrp.IApp.Link.Class == DeviceClass.ClassE)
						{
							IMoleComponentCalTable cTable = ((IHybridMoleComponentCalTable)rptGrp.CalibrationTable)[edbSensorClass.TCD];
							sectionGrid2.OnContentLoad(cTable.Array);
						}
						else
							sectionGrid2.OnContentLoad(rptGrp.CalibrationTable.Array);
					}
				}
			}
			updateToolStripPresentation();
		}
		/// <summary>
		/// Showing the border brings back only the bottom tool-strip panel, while hiding it hides
		/// both top and bottom. Setting the same value again does nothing.
		/// </summary>
		public bool BorderMode
		{
			get { return isBorderMode; }
			set
			{
				if (isBorderMode != value)
				{
					isBorderMode = value;

					if (isBorderMode)
					{
						toolStripContainer1.BottomToolStripPanelVisible = true;
					}
					else 
					{
						toolStripContainer1.TopToolStripPanelVisible = false;
						toolStripContainer1.BottomToolStripPanelVisible = false;
					}
				}
			}
		}
		/// <summary>
		/// Setting true hides the table panel and the top tool-strip panel. Setting false only
		/// clears the flag and does not show the panel again; Show Tables must be used for that.
		/// </summary>
		public bool InhibitTableView
		{
			get { return inhibitTableView; }
			set
			{
				inhibitTableView = value;
				if (value)
				{
					panel1.Visible = false;
					toolStripContainer1.TopToolStripPanelVisible = false;
				}
			}
		}
		/// <summary>
		/// Sets the enabled and visible state of every toolbar item from the viewer selection,
		/// layout mode and presentation state. Layout is suspended so the many changes cause one
		/// relayout.
		/// </summary>
		private void updateToolStripPresentation()
		{
			toolStrip1.SuspendLayout();
			// With no chart selected, every chart action is disabled and only the compare-file
			// button stays visible to load one.
			if (cycle3DXViewer1.SelectedChart == null)
			{
				toolStripMenuItemChartSelect.Enabled    = false;
				toolStripButtonPopups.Enabled = false;
				toolStripButtonBestFit.Enabled = false;
				toolStripButtonInfo.Enabled = false;

				toolStripLabelMode.Text = null;
				toolStripLabelMode.Enabled = false;
				
				toolStripButtonChartResetArea.Enabled = false;
				toolStripButtonChartFirst.Enabled = false;
				toolStripButtonChartPrev.Enabled = false;
				toolStripButtonChartNext.Enabled = false;
				toolStripButtonChartLast.Enabled = false;
				 
					toolStripSplitButtonCompareFile.Visible = true;
					toolStripNumericUpDown1.Visible = false;
					toolStripNumericUpDown2.Visible = false;
			}
			else
			{
				bool isLive = (currentPresentationState == PresentationState.Live);
				// Cycle navigation is allowed only in Review outside 3D space layout. For example,
				// Review in a flat layout enables the navigation buttons, while Live or 3D space
				// disables all four.
				bool isFreeRange = (!isLive && (cycle3DXViewer1.LayoutMode != E3DLayoputMode._3DSpace));

				toolStripMenuItemChartSelect.Enabled = ((overlayCharts.Count > 0) && !isLive);
				
				toolStripButtonPopups.Enabled = true;
				toolStripButtonBestFit.Enabled = true;
				toolStripButtonInfo.Enabled = true;

				toolStripLabelMode.Text = isLive ? "Live" : "Play Back";
				toolStripLabelMode.ForeColor = isLive ? System.Drawing.Color.LawnGreen :  System.Drawing.Color.Red;
				toolStripLabelMode.Enabled = (activeChart != null);
				
				toolStripButtonChartResetArea.Enabled = true;
				// The first and previous buttons follow CanGoBack, and the next and last buttons
				// follow CanGoForward, so the ends of the chart disable the matching pair.
				toolStripButtonChartFirst.Enabled = isFreeRange && (cycle3DXViewer1.SelectedChart.CanGoBack);
				toolStripButtonChartPrev.Enabled = isFreeRange && (cycle3DXViewer1.SelectedChart.CanGoBack);
				toolStripButtonChartNext.Enabled = isFreeRange && (cycle3DXViewer1.SelectedChart.CanGoForward);
				toolStripButtonChartLast.Enabled = isFreeRange && (cycle3DXViewer1.SelectedChart.CanGoForward);
				 
				toolStripSplitButtonCompareFile.Visible = true;

				// The two spinners, whose limits are set in onPrimaryChartChanged, appear only in
				// 3D space layout.
				toolStripNumericUpDown1.Visible = (cycle3DXViewer1.LayoutMode == E3DLayoputMode._3DSpace);
				toolStripNumericUpDown2.Visible = (cycle3DXViewer1.LayoutMode == E3DLayoputMode._3DSpace);
 			}
			toolStrip1.ResumeLayout();
		}
		
		/// <summary>
		/// The chart is stored in Tag so chartSelectToolStripMenuItem_Click can select it without
		/// looking it up by name.
		/// </summary>
		private void addMenuItem(ChartChannel3DX chart)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(chart.ToString());
			item.Click += new EventHandler(chartSelectToolStripMenuItem_Click);
			item.Tag = chart;
			toolStripMenuItemChartSelect.DropDown.Items.Add(item);
		}
#region Menu Event Handlers
		private void toolStripMenuItemStreamSelect_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Toggles the panel only once sectionGrid1 has an array loaded. Without one the panel is
		/// forced hidden so it never shows empty grids.
		/// </summary>
		private void toolStripMenuItemShowTables_Click(object sender, EventArgs e)
		{
			if (!inhibitTableView)
			{
				if (sectionGrid1.CurrentArray != null)
					panel1.Visible = !panel1.Visible;
				else
					panel1.Visible = false;
			}
		}

		private void cycle_by_comment_Click(object sender, EventArgs e)
		{
			// The item text is the brief itself, so GoToCycle receives the exact comment string
			// that was listed.
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			cycle3DXViewer1.GoToCycle(menuItem.Text);
		}
		/// <summary>
		/// When a tick value in the setup analysis events changes, the code walks up the parent
		/// chain to the timed event table and re-sorts it by time. It then re-runs every active
		/// simulation trace and renders, so the chart reflects the edit.
		/// </summary>
		private void onFieldChanged(IDeviceObject iObj)
		{
			if ((iObj is DTAnalysisTicks15) && (iObj.Section.SectionID == SectionCode.Setup_Events_Analysis))
			{
				IDeviceObject parent = iObj.Parent;
				while ((parent != null) && !(parent is ITimedEventTable))
					parent = parent.Parent;

				if (parent != null)
					(parent as ITimedEventTable).SortByTime();
			}
			else if ((iObj != null) && (iObj.Section.SectionID == SectionCode.Archive_Calibration_Tables))
			{
			}
			if (cycle3DXViewer1.SelectedChart != null)
				for (int n = 0; n < cycle3DXViewer1.SelectedChart.TraceUIs.Length; ++n)
					if (cycle3DXViewer1.SelectedChart.TraceUIs[n].IsSimActive)
						cycle3DXViewer1.SelectedChart.TraceUIs[n].ExecuteSimulation();

			cycle3DXViewer1.Render();
		}
		private void chartSelectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			// Items whose Tag is not a chart are ignored.
			if (item.Tag is ChartChannel3DX)
				cycle3DXViewer1.SelectChart(item.Tag as ChartChannel3DX);
		}
		/// <summary>
		/// The dialog requires an existing file. A cancelled dialog gives null, which loadChart
		/// turns into null, so nothing is added.
		/// </summary>
		private void toolStripSplitButtonCompareFile_ButtonClick(object sender, EventArgs e)
		{
			ChartChannel3DX chart = loadChart(openChartingFileDialog(true), null);
			if (chart != null)
			{
				overlayCharts.Add(chart);
				cycle3DXViewer1.Add(chart);
				// Each loaded file gets its own Close item, tagged with its chart, in the split
				// button's drop-down.
				ToolStripMenuItem closeItem = new ToolStripMenuItem(string.Format("Close {0}", chart.FileName));
				closeItem.Tag = chart;
				closeItem.Click += new EventHandler(toolStripMenuItemChartUnload);
				toolStripSplitButtonCompareFile.DropDownItems.Add(closeItem);
			}
		}
		private void toolStripMenuItemChartUnload(object sender, EventArgs e)
		{
			// Removes the chart, then the Close item that triggered the removal.
			removeChannelChart(((ToolStripMenuItem)sender).Tag as ChartChannel3DX);
			toolStripSplitButtonCompareFile.DropDownItems.Remove(sender as ToolStripMenuItem);
		}
		private void toolStripButtonChartResetArea_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.ResetView();
		}
		private void toolStripButtonChartFirst_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.GoToFirst();
		}
		private void toolStripButtonChartNext_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.GoToNext();
		}
		private void toolStripButtonChartPrev_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.GoToPrevious();
		}
		private void toolStripButtonChartLast_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.GoToLast();
		}
		private void toolStripButtonPopups_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.TogglePopups();
		}
		private void toolStripButtonBestFit_Click(object sender, EventArgs e)
		{
			cycle3DXViewer1.BestFit();
		}
#endregion
#region Status Strip
		/// <summary>
		/// Fills the status labels for the current presentation state. The labels are blanked at
		/// the end whenever no cycle could be resolved.
		/// </summary>
		private void updateChartStatusStrip(ICoreResults res)
		{
			bool isHalted = false;
			ChartChannel3DX.Cycle cycle = null;
			if ((activeChart != null) || ((overlayCharts.Count > 0) && (res != null)))
			{
				switch (currentPresentationState)
				{
					case PresentationState.Live:
						// A null result counts as halted, so the timing and stream labels keep
						// their old text.
						isHalted = (res != null) ? res.Halted : true;
						cycle = activeChart.LiveCycle;
						if (!isHalted)
						{
							// Tick counts are divided by 15. Elapsed 450 with TotalTicks 900 shows
							// "30 of 60", and elapsed is capped so it never shows above the total.
							int elapsed = res.Elapsed.Value / 15;
							int total = res.TotalTicks.Value / 15;
							if (elapsed > total) elapsed = total;
							toolStripStatusLabelAnalysisTime.Text = string.Format("{0} of {1}", elapsed, total);
							toolStripStatusLabelStream.Text = res.App.GetStreamTextOnAnalysis(res);
							toolStripStatusLabelPurgingStream.Text = res.App.GetStreamTextOnPurge(res);
						}
						toolStripStatusLabelPrg.Text = "Purging";
						toolStripStatusLabelMode.ForeColor = _streamColor(cycle.IApp.GetStreamType(cycle.StreamID));
						if (res != null) toolStripStatusLabelMode.Text = res.App.AnalysisStateDesc(res);
						break;
					case PresentationState.Review:
						// Review reads the selected cycle's report, using the simulation flag so a
						// simulated cycle shows its simulated results.
						cycle = cycle3DXViewer1.SelectedCycle;
						if (cycle != null)
						{
							AnalysisReportGroup rptGrp = cycle.GetReport(getSimulationMode());
							if (rptGrp != null)
							{
								// CycleSeconds is turned back into ticks at 15 per second for
								// formatting. For example, 42.5 s becomes 637 after the cast
								// truncates 637.5.
								toolStripStatusLabelAnalysisTime.Text = DTAnalysisTicks15.Format((int)(rptGrp.Results.CycleSeconds * 15));
								toolStripStatusLabelStream.Text = rptGrp.IApp.GetStreamTextOnAnalysis(rptGrp.Results);
								toolStripStatusLabelPrg.Text = string.Empty;
								toolStripStatusLabelPurgingStream.Text = string.Empty;
								toolStripStatusLabelMode.ForeColor = _streamColor(rptGrp.IApp.GetStreamType(rptGrp.Results.StreamID));
								toolStripStatusLabelMode.Text = rptGrp.IApp.AnalysisStateDesc(rptGrp.Results.StreamID, rptGrp.Results.RunEvent, rptGrp.Results.RunIndex, rptGrp.Results.TotalRuns);
							}
							else cycle = null;
						}
						break;
				}
			}
			if (cycle == null)
			{
				toolStripStatusLabelAnalysisTime.Text = string.Empty;
				toolStripStatusLabelStream.Text = string.Empty;
				toolStripStatusLabelPurgingStream.Text = string.Empty;
				toolStripStatusLabelMode.Text = string.Empty;
				toolStripStatusLabelPrg.Text = string.Empty;
			}
		}
		/// <summary>
		/// Reference streams show yellow, process streams green, and all other types
		/// cyan.
		/// </summary>
		private static System.Drawing.Color _streamColor(edbProductStreamType sType)
		{
			switch (sType)
			{
				case edbProductStreamType.Reference:
					return System.Drawing.Color.Yellow;
				case edbProductStreamType.Process:
					return System.Drawing.Color.LawnGreen;
				default:
					return System.Drawing.Color.Cyan;
			}
		}
#endregion
#region Chart Files
		/// <summary>
		/// Opens in the charting-files directory and remembers the folder of a chosen file for next
		/// time. A cancel returns null.
		/// </summary>
		private string openChartingFileDialog(bool checkExists)
		{
			OpenFileDialog dialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
			dialog.CheckFileExists = checkExists;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				FileSystem.SetDirectory(dialog.FileName, FileSystem.DirectoryOfType.ChartingFiles);
				return dialog.FileName;
			}
			else return null;
		}
		private ChartChannel3DX loadChart(string fileName, IDeviceApplication iApp)
		{
			// A null or empty name returns null without touching the status strip.
			if (!string.IsNullOrEmpty(fileName))
			{
				// The purge labels are borrowed to show load progress while the recorder reads the
				// file.
				initLoaderCallback();
				MultiChannelChartRecorder recorder = new MultiChannelChartRecorder(fileName, iApp, null, new ChartRecorder.OnLoaderUpdate(onLoaderCallback));
				if (recorder.ChannelCount > 0)
					return new ChartChannel3DX(cycle3DXViewer1.ViewContext, recorder[0]);
				// Restores the purge labels when the file held no channels.
				terminateLoaderCallback();
			}
			return null;
		}
		/// <summary>
		/// Null is ignored. The chart leaves both the overlay list and the viewer, but any Close
		/// menu item for it stays.
		/// </summary>
		private void removeChannelChart(ChartChannel3DX _3DChannel)
		{
			if (_3DChannel != null)
			{
				overlayCharts.Remove(_3DChannel);
				cycle3DXViewer1.Remove(_3DChannel);
			}
		}
		private void initLoaderCallback()
		{
			toolStripStatusLabelPrg.ForeColor = System.Drawing.Color.LawnGreen;
			toolStripStatusLabelPrg.Text = "Loading";
			toolStripStatusLabelPurgingStream.ForeColor = System.Drawing.Color.LawnGreen;
			toolStripStatusLabelPurgingStream.Text = "0 of 0";
			// The load runs on the UI thread, so DoEvents lets the changed labels repaint before
			// the work starts.
			Application.DoEvents();
		}
		private void terminateLoaderCallback()
		{
			toolStripStatusLabelPrg.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelPrg.Text = "Purging";
			toolStripStatusLabelPurgingStream.ForeColor = System.Drawing.Color.Cyan;
			toolStripStatusLabelPurgingStream.Text = null;
			Application.DoEvents();
		}
		/// <summary>
		/// Called by the recorder during loading. Each update is written to the label and pumped
		/// through DoEvents so progress is visible.
		/// </summary>
		private void onLoaderCallback(string updateText, int cycleIndex)
		{
			toolStripStatusLabelPurgingStream.Text = updateText;
			Application.DoEvents();
		}
#endregion
#region Public Methods
		/// <summary>
		/// Wraps the recorder's first channel as a chart and offsets its first trace vertically by
		/// Offset. It then adds the chart as an overlay and resets the view so it fits. A null
		/// recorder returns null and changes nothing.
		/// </summary>
		public ChartChannel3DX LoadChart(MultiChannelChartRecorder recorder, float Offset)
		{
			if (recorder != null)
			{
				ChartChannel3DX chart = new ChartChannel3DX(cycle3DXViewer1.ViewContext, recorder[0]);
				if (chart != null)
				{
					chart.TraceUIs[0].YOffset = Offset;
					overlayCharts.Add(chart);
					cycle3DXViewer1.Add(chart);
					cycle3DXViewer1.ResetView();
				}
				return chart;
			}
			else return null;
		}
		/// <summary>
		/// Removes only the first overlay built on the given channel.
		/// </summary>
		public void RemoveChart(MultiChannelChartRecorder.Channel channel)
		{
			for (int n = 0; n < overlayCharts.Count; ++n)
				if (overlayCharts[n].Channel == channel)
				{
					removeChannelChart(overlayCharts[n]);
					break;
				}
		}

		public void RemoveChart(ChartChannel3DX _3DChannel)
		{
			removeChannelChart(_3DChannel);
		}

		public Cycle3DXViewer Viewer
		{
			get { return cycle3DXViewer1; }
		}
#endregion

		public delegate void OnPrimaryChartChanged(ChartChannel3DX newChart);
		/// <summary>
		/// Invoked at the end of onPrimaryChartChanged with the new chart, which may be null.
		/// </summary>
		public OnPrimaryChartChanged OnPrimaryChartChangedCallback = null;


		/// <summary>
		/// Hides the tables and runs both change handlers with null, so the menus, toolbar and
		/// status strip start in their empty state before the viewer is activated.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			panel1.Visible = false;
			onPrimaryChartChanged(null);
			onCycleChanged(null);
			cycle3DXViewer1.Activate();
		}

		/// <summary>
		/// Each time the control becomes visible the viewer is activated again.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible) cycle3DXViewer1.Activate();
		}

		public FormViewCharts()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Subscribed after InitializeComponent because the viewer field is created there.
			cycle3DXViewer1.OnPrimaryChartChangedCallback += new Mibedor.ICE.MFC.Charting.Cycle3DXViewer.OnPrimaryChartChanged(onPrimaryChartChanged);
			cycle3DXViewer1.OnCycleChangedCallback += new Mibedor.ICE.MFC.Charting.Cycle3DXViewer.OnCycleChanged(onCycleChanged);
		}

		/// <summary>
		/// Presents an ITimedEventTables as an IDeviceArray by forwarding every member to its
		/// Tables.
		/// </summary>
		private class EventTable : DeviceObject, IDeviceArray
		{
			/// <summary>
			/// The wrapped object, also passed to the base constructor as the parent.
			/// </summary>
			private ITimedEventTables iTbl;

			/// <summary>
			/// The base object takes the wrapped table's identity: object ID, byte offset and
			/// ordinal.
			/// </summary>
			public EventTable(ITimedEventTables pITbl)
				: base(pITbl, pITbl.ObjectID, pITbl.ByteOffset, pITbl.Ordinal, null)
            { 
				iTbl = pITbl; 
			}

			public bool CanAddItem { get { return iTbl.Tables.CanAddItem; } }
			public bool CanChangeCount { get { return iTbl.Tables.CanChangeCount; } }
			public bool CanMoveItems { get { return iTbl.Tables.CanMoveItems; }}
			public bool CanRemoveItem { get { return iTbl.Tables.CanRemoveItem;} }
			public int Count { get { return iTbl.Tables.Count; } set { iTbl.Tables.Count = value; } }
			public CountSerializationType CountSaveType { get { return iTbl.Tables.CountSaveType; } }
			public int ElementBitSize { get { return iTbl.Tables.ElementBitSize; } }
			public Type ElementType { get { return iTbl.Tables.ElementType; } }
			public int Length { get { return iTbl.Tables.Length; } }
			public object Add() { return iTbl.Tables.Add(); }
			public void Clear() { iTbl.Tables.Clear(); }
			public object CreateFloater() { return iTbl.Tables.CreateFloater(); }
			public object GetAbsObject(int index) { return iTbl.Tables.GetAbsObject(index); }
			public object GetMappedObject(int index) { return iTbl.Tables.GetMappedObject(index); }
			public void Insert(int index, object obj) { iTbl.Tables.Insert(index, obj); }
			public bool IsUsed(int index) { return iTbl.Tables.IsUsed(index); }
			public void RemoveAt(int index) { iTbl.Tables.RemoveAt(index); }
			public string RowName(int index) { return iTbl.Tables.RowName(index); }
			public void SetFlexMap(List<int> fMap) { iTbl.Tables.SetFlexMap(fMap); }
			public void Sort(System.Collections.IComparer comparer) { iTbl.Tables.Sort(comparer); }
			public void Swap(int index1, int index2) { iTbl.Tables.Swap(index1, index2); }
			public void Translate(int index, IDeviceObject value) { iTbl.Tables.Translate(index, value); }
			public System.Reflection.PropertyInfo[] Visibility { get { return iTbl.Tables.Visibility; } set { iTbl.Tables.Visibility = value; } }
			
			/// <summary>
			/// Wraps one ITimedEvent so that every property reads and writes straight through to
			/// it. The base is registered with the wrapped event's identity under the Configuration
			/// section class.
			/// </summary>
			private class EventTableItem : DeviceObject, ITimedEvent
			{
				private ITimedEvent iEvt;
				public EventTableItem(ITimedEvent pIEvt)
					: base(pIEvt.ObjectID, pIEvt.ByteOffset, pIEvt.Ordinal, SectionClass.Configuration)
					{ iEvt = pIEvt; }
					public byte Code { get { return iEvt.Code; } set { iEvt.Code = value; } }
					public bool IsValid { get { return iEvt.IsValid; } }
					public int SensorIndex { get { return iEvt.SensorIndex; } set { iEvt.SensorIndex = value; } }
					public int Ticks { get { return iEvt.Ticks; } set { iEvt.Ticks = value; } }
					public string TicksText { get { return iEvt.TicksText; } set { iEvt.TicksText = value; } }
					public bool IsFiltered { get { return iEvt.IsFiltered; } }
				
			}
		}
		
	}
}
