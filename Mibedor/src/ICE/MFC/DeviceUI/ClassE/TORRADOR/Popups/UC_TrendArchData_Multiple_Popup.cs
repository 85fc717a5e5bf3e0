/*
 * Draws several sample lists as spline series in one chart, and lets the user choose which are
 * shown, which use the secondary Y axis, the axis ranges and intervals, and which list the
 * statistics describe. The constructor reverses every list, builds one visibility box per plot,
 * and picks the X spacing from the first plot's sample count. Series exist only for checked plots,
 * in checkbox order, so getSeriesIndex and getPoIndex translate between plot and series positions.
 * A visibility change reruns createPlots, setAxisMinAndMax, setupComponentPicker,
 * displayXAndYValues and CreateCbsForSecAxis in that order.
 */
using Mibedor.Devices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;



namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// This popup charts each PlotObject as one spline series. Tabs let the user show or hide
    /// plots, move them to the secondary Y axis, set axis ranges and intervals, and read statistics
    /// for one plot.
    /// </summary>
    public class UC_TrendArchData_Multiple_Popup : BasePopup
    {

        /// <summary>
        /// Set by an "as" cast, so it holds null whenever the object passed in does not implement
        /// IUserArchive.
        /// </summary>
        private Devices.IUserArchive archive = null;
        private System.Windows.Forms.Form mainForm = null;

        /// <summary>
        /// The constructor replaces this with the caller's own list, not a copy. Positions in it
        /// are the plot indexes that checkBoxes, getColor and the index-mapping helpers all share.
        /// </summary>
        private List<PlotObject> plotObjects = new List<PlotObject>();
        /// <summary>
        /// Holds the first plot's sample count. The X axis runs from 0 to xMax + 1.
        /// </summary>
        int xMax = 0;
        /// <summary>
        /// These are the primary Y axis bounds after the buffer is applied. yPlotMax and yPlotMin
        /// below hold the raw extremes before it.
        /// </summary>
        float yChartMax = 0;
        float yChartMin = 0;
        float yPlotMax = 0;
        float yPlotMin = 0;

        /// <summary>
        /// Holds one visibility box per plot in plotObjects order, so checkBoxes[i] always belongs
        /// to plotObjects[i]. getSeriesIndex, getPoIndex, createPlots and setupComponentPicker all
        /// depend on that pairing.
        /// </summary>
        List<CheckBox> checkBoxes = new List<CheckBox>();
        /// <summary>
        /// Holds boxes only for checked plots, so a box's position here does not match a plot
        /// index. The plot index is kept in each box's Tag instead.
        /// </summary>
        List<CheckBox> secAxisCheckboxes = new List<CheckBox>();

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;

        /// <summary>
        /// Read once from the first plot in the constructor and not updated afterwards.
        /// createXAxisLabels loops this many times and indexes the first plot's names with it.
        /// </summary>
        int plotValueCount = 0;
        /// <summary>
        /// Sets the spacing in samples between custom X labels. A value of 0 produces no labels at
        /// all.
        /// </summary>
        int offset = 0;
        float CurrValueTest = -1;

        CustomLabel customLabelForTesting = null;
        ChartArea objChart_Test = null;

        #region constructor for Trend Data
        /// <summary>
        /// plotList must hold at least one PlotObject. The first one supplies the sample count, the
        /// X range and the X label names for every series.
        /// </summary>
        public UC_TrendArchData_Multiple_Popup(System.Windows.Forms.Form _mainForm, object _archive, List<PlotObject> plotList)
        {
            // This must run first, because every later step reads controls that the designer code
            // creates.
            InitializeComponent();
            // The handler is attached before setupComponentPicker runs, so its SelectedIndex
            // assignment already fills the statistics labels.
            comboBox_CompPicker.SelectedIndexChanged += new EventHandler(ComboBox_CompPicker_SelectedIndexChanged);
            this.label_TopBarTitle.Text = "Trend Data";
            this.mainForm = _mainForm;
            this.archive = _archive as Mibedor.Devices.IUserArchive;
            // Only the reference is stored, so the popup and the caller work on the same list and
            // the same PlotObject instances.
            this.plotObjects = plotList;
            // Y is increased before each box is placed, so the first box lands at Y = 30, below
            // the All On and All Off buttons, which end near Y = 27.
            Point startingLoc = new Point(10, 0);
            // Every series is assumed to have this many samples, since the custom labels and the X
            // range are built from the first plot alone.
            plotValueCount = this.plotObjects[0].plotValues.Count;

            // Tooltips are computed on demand when the pointer rests on a chart element, rather
            // than stored on each point.
            chart1.GetToolTipText += new EventHandler<ToolTipEventArgs>(Chart1_GetToolTipText);
			
			            // Null entries are skipped here, so their lists are not reversed.
			            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotObject po = plotObjects[i];
                if (po != null)
                {
                    // List.Reverse works in place, so the caller's PlotObject lists are reversed
                    // too, and a second popup built over the same objects would see them in their
                    // original order again. Values and names are reversed together so that each
                    // name stays paired with its value.
                    po.plotValues.Reverse();
                    po.xAxisNames.Reverse();
                }
            }

            //setup check boxes
            for (int i = 0; i < plotList.Count; i++)
            {
                PlotObject po = plotObjects[i];

                // Every box starts checked, so the first createPlots draws every plot.
                CheckBox cb = new CheckBox();
                cb.Text = po.Name ?? "";
                cb.Checked = true;
                tabPage2.Controls.Add(cb);
                startingLoc.Y = startingLoc.Y + 30;
                cb.Location = startingLoc;
                // The Tag holds the plot's Ordinal. Cb_CheckedChanged rebuilds everything from the
                // boxes' Checked states rather than from this value.
                cb.Tag = po.Ordinal;
                // All visibility boxes share one handler, and it does a full rebuild of the chart
                // and panels.
                cb.CheckedChanged += new EventHandler(Cb_CheckedChanged);
                checkBoxes.Add(cb);
            }


            // This runs before createPlots, so the chart still holds only the designer's
            // placeholder series, and every second-axis box starts unchecked.
            CreateCbsForSecAxis();

            // At this point only the designer's placeholder series exists, and it is on the
            // primary axis. No plot is omitted, so the Y range covers every plot.
            setAxisMinAndMax();

            //seting up chart min,max and x and y axis label.
            ChartArea chArea = chart1.ChartAreas[0];
            // Together these let the user drag across the X axis to zoom into a range of samples
            // and scroll the zoomed view.
            chArea.AxisX.ScaleView.Zoomable = true;
            chArea.CursorX.AutoScroll = true;
            chArea.CursorX.IsUserSelectionEnabled = true;
            chArea.AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chArea.AxisX.Minimum = 0;
            // The extra 1 leaves room past the last sample, which is drawn at x = count.
            chArea.AxisX.Maximum = xMax + 1;
            chArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chArea.AxisY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chArea.AxisY.Minimum = yChartMin;
            chArea.AxisY.Maximum = yChartMax;
            // Y values show four decimals, for example 12.5 is shown as 12.5000.
            chArea.AxisY.LabelStyle.Format = "{0:f4}";
            chArea.AxisX2.LabelStyle.Format = "{0:f4}";

            // This picks the X axis interval and the spacing (offset) of the custom labels from
            // the sample count. With 1200 samples, both are 150. Above 1500 samples the interval
            // stays at 150 while offset alone grows. Fewer than 10 samples falls to the else
            // branch with offset 10, so no custom label is produced.
            if (plotValueCount >= 10  && plotValueCount <= 20)
            {
                chart1.ChartAreas[0].AxisX.Interval = 2;
                offset = 2;
            }
            else if (plotValueCount > 20 && plotValueCount <= 40)
            {
                chart1.ChartAreas[0].AxisX.Interval = 5;
                offset = 5;
            }
            else if (plotValueCount > 40 && plotValueCount <= 80)
            {
                chart1.ChartAreas[0].AxisX.Interval = 10;
                offset = 10;
            }
            else if (plotValueCount > 80 && plotValueCount <= 200)
            {
                chart1.ChartAreas[0].AxisX.Interval = 20;
                offset = 20;
            }
            else if (plotValueCount > 200 && plotValueCount <= 400)
            {
                chart1.ChartAreas[0].AxisX.Interval = 25;
                offset = 25;
            }
            else if (plotValueCount > 400 && plotValueCount <= 800)
            {
                chart1.ChartAreas[0].AxisX.Interval = 50;
                offset = 50;
            }
            else if (plotValueCount > 800 && plotValueCount <= 900)
            {
                chart1.ChartAreas[0].AxisX.Interval = 80;
                offset = 80;
            }

            else if (plotValueCount > 900 && plotValueCount <= 1000)
            {
                chart1.ChartAreas[0].AxisX.Interval = 100;
                offset = 100;
            }
            else if (plotValueCount > 1000 && plotValueCount <= 1500)
            {
                chart1.ChartAreas[0].AxisX.Interval = 150;
                offset = 150;
            }

            else if (plotValueCount > 1500 && plotValueCount <= 3000)
            {
                chart1.ChartAreas[0].AxisX.Interval = 150;
                offset = 300;
            }


            else if (plotValueCount > 3000 && plotValueCount <= 5000)
            {
                chart1.ChartAreas[0].AxisX.Interval = 150;
                offset = 500;
            }

            else if (plotValueCount > 5000 && plotValueCount <= 8000)
            {
                chart1.ChartAreas[0].AxisX.Interval = 150;
                offset = 800;
            }


            else if (plotValueCount > 8000 && plotValueCount <= 10000)
            {
                chart1.ChartAreas[0].AxisX.Interval = 150;
                offset = 1000;
            }
            else
            {
                // Counts above 10000 land here as well, so a very long series also gets interval
                // 10 and a label every 10 samples.
                chart1.ChartAreas[0].AxisX.Interval = 10;
                offset = 10;
            }

            // This replaces the placeholder series and builds the custom labels with the offset
            // just chosen.
            createPlots();

            setupComponentPicker();

            // This runs even when the picker has already triggered it. It also fills the text
            // boxes when no plot is listed.
            displayXAndYValues();

        }

        #region secondary axis check boxes
        /// <summary>
        /// This rebuilds one second-axis box per checked plot. Each box's state is read from its
        /// series' current axis, so a rebuild keeps the existing choices.
        /// </summary>
        private void CreateCbsForSecAxis()
        {

            Point startingLoc = new Point(10, 0);

            // The old boxes are taken off the page before the list is cleared. Without this, stale
            // boxes would stay on tabPage3 under the new ones.
            if (secAxisCheckboxes.Count > 0)
            {
                for (int i = 0; i < secAxisCheckboxes.Count; i++)
                {
                    CheckBox cb = secAxisCheckboxes[i];
                    tabPage3.Controls.Remove(cb);

                }
            }

            secAxisCheckboxes.Clear();

            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotObject po = plotObjects[i];
                // A hidden plot gets no box, which is why list positions and plot indexes drift
                // apart.
                if (checkBoxes[i].Checked)
                {
                    CheckBox cb = new CheckBox();
                    cb.Text = po.Name ?? "";

                    int xind = getSeriesIndex(po.Ordinal);
                    // The count check avoids indexing past the series list. The series at that
                    // position may still be the designer placeholder, whose primary axis leaves
                    // the box unchecked.
                    if (chart1.Series.Count > xind)
                    {
                        if (chart1.Series[xind].YAxisType == AxisType.Secondary)
                            cb.Checked = true;
                        else
                            cb.Checked = false;
                    }
                    else
                    {
                        cb.Checked = false;
                    }

                    tabPage3.Controls.Add(cb);
                    startingLoc.Y = startingLoc.Y + 30;
                    cb.Location = startingLoc;
                    // The handler is attached after Checked has been set, so giving the box its
                    // initial state does not fire Cb_SecondAxis_CheckChanged.
                    cb.CheckedChanged += new EventHandler(Cb_SecondAxis_CheckChanged);
                    // The Tag holds the plotObjects index. createPlots matches it against
                    // po.Ordinal, so each PlotObject's Ordinal is expected to equal its position
                    // in the list.
                    cb.Tag = i;
                    secAxisCheckboxes.Add(cb);
                }

            }
        }
        #endregion


        #endregion

        #region drop-down menu for plots




        /// <summary>
        /// The selection is read again inside displayXAndYValues.
        /// </summary>
        private void ComboBox_CompPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            PlotObject po = comboBox_CompPicker.SelectedItem as PlotObject;
            displayXAndYValues();
        }

        /// <summary>
        /// Only checked plots are listed, so the statistics always describe a visible series.
        /// </summary>
        private void setupComponentPicker()
        {
            // The list is cleared and refilled so it always matches the visibility boxes. Each
            // entry's text comes from the PlotObject's ToString, since no DisplayMember is set.
            comboBox_CompPicker.Items.Clear();
            comboBox_CompPicker.SelectedIndex = -1;
            comboBox_CompPicker.Text = string.Empty;
            int plotInd = -1;
            int currCount = 0;
            for (int i = 0; i < plotObjects.Count; i++)
            {
                if (checkBoxes[i].Checked)
                {
                    // The PlotObject itself is stored, so displayXAndYValues can read its Ordinal
                    // and values straight from SelectedItem.
                    comboBox_CompPicker.Items.Add(plotObjects[i]);
                    currCount++;
                    plotInd = i;
                }
            }


            if (comboBox_CompPicker.Items.Count > 0)
            {
                // Setting SelectedIndex fires SelectedIndexChanged, which refreshes the
                // statistics. With no plot checked, the selection stays null and the statistics
                // show "NA".
                comboBox_CompPicker.SelectedIndex = 0;
            }
        }

        #endregion



        /// <summary>
        /// Series j is matched to the j-th checked plot, since series are created only for checked
        /// plots and in checkbox order. The text reads "name - value(plot name)".
        /// </summary>
        private void Chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Only DataPoint hits set text here. Every other element type leaves e.Text as the
            // chart supplied it.
            switch (e.HitTestResult.ChartElementType)
            {

                case ChartElementType.Nothing:
                    break;
                case ChartElementType.DataPoint:

                    Chart tiChart = sender as Chart;
                    // The hit series is found by name to get its position j, because a series name
                    // may carry a numeric suffix added in createPlots.
                    for (int j = 0; j < chart1.Series.Count; j++)
                    {
                        if (chart1.Series[j].Name == e.HitTestResult.Series.Name)
                        {
                            // The list of checked plots is rebuilt on every tooltip request, so it
                            // follows the current visibility boxes.
                            List<PlotObject> pos = new List<PlotObject>();
                            for (int i = 0; i < plotObjects.Count; i++)
                            {
                                PlotObject po = plotObjects[i];
                                CheckBox cb = checkBoxes[i];
                                if (cb.Checked)
                                {
                                    pos.Add(po);
                                }
                            }


                            e.Text = chart1.Series[0].Points[e.HitTestResult.PointIndex].ToString();
                            // PointIndex equals the list index, because createPlots adds values in
                            // list order. The name and value therefore come from the same sample
                            // of the reversed lists.
                            e.Text = string.Format("{0} - {1}({2})", pos[j].xAxisNames[e.HitTestResult.PointIndex], pos[j].plotValues[e.HitTestResult.PointIndex], pos[j].Name);
                            break;
                        }
                    }

                    break;
            }
        }


        #region plotting cchart
        /// <summary>
        /// This clears every series, including the designer's placeholder, and recreates one series
        /// per checked plot in checkbox order. That order is what getSeriesIndex and getPoIndex
        /// assume.
        /// </summary>
        private void createPlots()
        {
            chart1.Series.Clear();

            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotObject po = plotObjects[i];
                CheckBox cb = checkBoxes[i];
                if (cb.Checked)
                {
                    // A null name becomes empty, so a second unnamed plot is added as series "2".
                    string seriesName = po.Name ?? "";
                    // Series names must be unique within the chart, so a repeated name gets a
                    // numeric suffix starting at 2: "Temp", "Temp2", "Temp3". Names that are
                    // already taken are skipped.
                    if (chart1.Series.Any(s => s.Name == seriesName))
                    {
                        int count = 2;
                        string newSeriesName = null;
                        do
                        {
                            // The post-increment makes the first candidate use 2, then 3, and so
                            // on, until a name is free.
                            newSeriesName = string.Format("{0}{1}", seriesName, count++);
                        } while (chart1.Series.Any(s => s.Name == newSeriesName));
                        chart1.Series.Add(newSeriesName);
                        seriesName = newSeriesName;
                    }
                    else
                    {
                        chart1.Series.Add(seriesName);
                    }

                    // The color is chosen by plot index, not series index, so a plot keeps its
                    // color when other plots are hidden.
                    chart1.Series[seriesName].Color = getColor(i);


                    // Spline draws a smoothed curve through the points, with a line width of 2
                    // pixels.
                    chart1.Series[seriesName].ChartType = SeriesChartType.Spline;
                    chart1.Series[seriesName].BorderWidth = 2;

                    for (int j = 0; j < po.plotValues.Count; j++)
                    {
                        float val = po.plotValues[j];
                        // Samples sit at x = 1..count. This matches the axis range of 0..count+1
                        // and the positions of the custom labels.
                        chart1.Series[seriesName].Points.AddXY(j + 1, val);
                    }
                    // Series are recreated on every refresh, and checkBox1_CheckedChanged only
                    // touches series that already exist, so markers are reapplied here.
                    if (checkBox1.Checked)
                    {
                        chart1.Series[seriesName].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                    }
                }
            }

            // Series.Clear above drops each series' axis assignment, so the secondary axis is
            // reapplied here from the second-axis boxes.
            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotObject po = plotObjects[i];
                for (int j = 0; j < secAxisCheckboxes.Count; j++)
                {
                    CheckBox cb = secAxisCheckboxes[j];
                    if (cb.Tag != null)
                    {
                        // This unboxes the plot index that CreateCbsForSecAxis stored. A match
                        // ties the box to this plot even after hiding other plots has shifted the
                        // series indexes.
                        if ((int)cb.Tag == po.Ordinal)
                        {
                            if (cb.Checked)
                            {
                                // The result is -1 when the plot is hidden, and in that case no
                                // series is moved.
                                int seriesInd = getSeriesIndex(po.Ordinal);
                                if (seriesInd != -1)
                                    chart1.Series[seriesInd].YAxisType = AxisType.Secondary;
                            }


                        }
                    }
                }
            }

            // Labels are rebuilt on each call because offset may change in Reload.
            createXAxisLabels();

        } //end function
        #endregion


        /// <summary>
        /// This is a fixed palette by plot index. Index 20 and above all share Wheat.
        /// </summary>
        private Color getColor(int colorIndex)
        {

            // The locals only name the palette entries. The switch maps plot indexes 0 to 19 to
            // them in order, so the first plot is always black.
            Color black = Color.Black;
            Color brown = Color.Chocolate;
            Color red = Color.Red;
            Color darkBlue = Color.DarkBlue;
            Color purple = Color.Purple;
            Color lightGreen = Color.LightGreen;
            Color darkGreen = Color.DarkGreen;
            Color cyan = Color.Cyan;
            Color magenta = Color.Magenta;
            Color limeGreen = Color.LimeGreen;
            Color darkKhaki = Color.DarkKhaki;
            Color darkGray = Color.DarkGray;
            Color lightGray = Color.LightGray;
            Color seaGreen = Color.SeaGreen;
            Color seaShell = Color.SeaShell;

            Color brown2 = Color.Brown;
            Color lightCyan = Color.LightCyan;
            Color darkOrange = Color.DarkOrange;
            Color orangeRed = Color.OrangeRed;
            Color darkViolet = Color.DarkViolet;

            switch (colorIndex)
            {
                case 0:
                    return black;
                case 1:
                    return brown;
                case 2:
                    return red;
                case 3:
                    return darkBlue;
                case 4:
                    return purple;
                case 5:
                    return lightGreen;
                case 6:
                    return darkGreen;
                case 7:
                    return cyan;
                case 8:
                    return magenta;
                case 9:
                    return limeGreen;
                case 10:
                    return darkKhaki;
                case 11:
                    return darkGray;
                case 12:
                    return lightGray;
                case 13:
                    return seaGreen;
                case 14:
                    return seaShell;
                case 15:
                    return brown2;
                case 16:
                    return lightCyan;
                case 17:
                    return darkOrange;
                case 18:
                    return orangeRed;
                case 19:
                    return darkViolet;
                default:
                    return Color.Wheat;
            }
        }

        /// <summary>
        /// Both branches do the same full rebuild. createPlots must come first, because
        /// setAxisMinAndMax and CreateCbsForSecAxis read the axis type of the freshly created
        /// series.
        /// </summary>
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                if (!turningAllOnOff)
                {
                    if (checkBox.Checked)
                    {
                        // setupComponentPicker resets the selection to the first listed plot, so
                        // the statistics panel returns to that plot after every visibility change.
                        createPlots();
                        setAxisMinAndMax();
                        setupComponentPicker();
                        displayXAndYValues();
                        // A plot that is hidden and then shown again comes back on the primary
                        // axis, because its second-axis box was dropped while it was hidden.
                        CreateCbsForSecAxis();
                    }
                    else //else remove from chart
                    {
                        createPlots();
                        setAxisMinAndMax();
                        setupComponentPicker();
                        displayXAndYValues();
                        CreateCbsForSecAxis();
                    }
                }
            }
        }

        /// <summary>
        /// The Tag is the plot index. The secondary range covers every series now on the secondary
        /// axis, and the primary range is then recomputed without them.
        /// </summary>
        private void Cb_SecondAxis_CheckChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The Tag was set to the plot index in CreateCbsForSecAxis.
            int poInd = (int)cb.Tag;
            PlotObject po = plotObjects[poInd];
            // The box exists only for a checked plot, so the series index found here is not -1.
            int serInd = getSeriesIndex(poInd);
            if (cb.Checked)
            {
                chart1.Series[serInd].YAxisType = AxisType.Secondary;

                int count = 0;
                List<PlotObject> list = new List<PlotObject>();
                for (int i = 0; i < chart1.Series.Count; i++)
                {
                    if (chart1.Series[i].YAxisType == AxisType.Secondary)
                    {
                        // Each secondary series is mapped back to its plot, so the range is taken
                        // from the plot's raw values.
                        int x = getPoIndex(i);
                        list.Add(plotObjects[x]);
                        count++;
                    }
                }
                float min = 0;
                float max = 0;

                // The count is at least 1 here, because the series just moved is among those
                // counted.
                if (count > 0)
                {
                    max = getPlotHigh(list);
                    min = getPlotLow(list);
                }
                // For example, secondary series spanning 2..12 get a buffer of 1, so the axis runs
                // 1..13.
                float buffer = getBufferSpaceForChart(min, max);
                chart1.ChartAreas[0].AxisY2.Maximum = max + buffer;
                chart1.ChartAreas[0].AxisY2.Minimum = min - buffer;

                
                // Recomputing the primary range now leaves out the series that just moved, so the
                // left axis can tighten around the plots that remain.
                setAxisMinAndMax();
                displayXAndYValues();
            }
            else
            {
                // Returning the series to the primary axis and recomputing brings its values back
                // into the primary range.
                chart1.Series[serInd].YAxisType = AxisType.Primary;
                setAxisMinAndMax();
                displayXAndYValues();
            }
        }


        private bool turningAllOnOff = false;

        /// <summary>
        /// The flag makes each box's CheckedChanged skip its own rebuild, so the chart is rebuilt
        /// once after all boxes change instead of once per box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            turningAllOnOff = true;
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                CheckBox cb = checkBoxes[i];
                // Each assignment fires Cb_CheckedChanged, which does nothing while the flag is
                // set. A box that is already checked raises no event at all.
                cb.Checked = true;
            }

            // The single rebuild runs after all boxes have changed and before the flag is cleared.
            createPlots();
            setAxisMinAndMax();
            setupComponentPicker();
            displayXAndYValues();
            CreateCbsForSecAxis();
            turningAllOnOff = false;
        }

        /// <summary>
        /// This mirrors button1_Click for hiding. It leaves no series, an empty picker with "NA"
        /// statistics, an empty second-axis tab and a primary Y axis from -5 to 5.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            turningAllOnOff = true;

            for (int i = 0; i < checkBoxes.Count; i++)
            {
                CheckBox cb = checkBoxes[i];
                cb.Checked = false;
            }

            createPlots();
            setAxisMinAndMax();
            setupComponentPicker();
            displayXAndYValues();
            CreateCbsForSecAxis();
            turningAllOnOff = false;
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Series that createPlots makes later pick up markers from checkBox1 there.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                // Only series that currently exist are changed. Since there is at most one series
                // per plot, index i stays within plotObjects.
                for (int i = 0; i < chart1.Series.Count; i++)
                {
                    PlotObject po = plotObjects[i];
                    chart1.Series[i].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                }
            }
            else
            {
                for (int i = 0; i < chart1.Series.Count; i++)
                {
                    PlotObject po = plotObjects[i];
                    chart1.Series[i].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None;
                }
            }
        }

        /// <summary>
        /// The text boxes are parsed with the current culture. A min or max that fails to parse
        /// leaves that bound unchanged. An interval of 0 lets the chart choose the interval
        /// automatically.
        /// </summary>
        private void button_Reload_Click(object sender, EventArgs e)
        {
            ChartArea chArea = chart1.ChartAreas[0];
            float yMin = -1;


            // Parsing uses the current culture, the same culture displayXAndYValues uses to write
            // these boxes, so an unchanged value parses back.
            if (float.TryParse(textBox_YMin.Text, out yMin))
            {
                chArea.AxisY.Minimum = yMin;
            }
            float yMax = -1;
            if (float.TryParse(textBox_YMax.Text, out yMax))
            {
                chArea.AxisY.Maximum = yMax;
            }

            // Only "Auto", "auto" or an empty box counts as automatic, matching what
            // displayXAndYValues writes back.
            if (textBox_YInterval.Text == "Auto" || textBox_YInterval.Text == "auto" || textBox_YInterval.Text == string.Empty)
            {
                // An empty box is written back as "Auto" so the text shows the interval is
                // automatic.
                textBox_YInterval.Text = "Auto";
                chArea.AxisY.Interval = 0;
            }
            else
            {
                float yInt = -1;
                if (float.TryParse(textBox_YInterval.Text, out yInt))
                {
                    chArea.AxisY.Interval = yInt;
                }
            }

            if (textBox_XInterval.Text == "Auto" || textBox_XInterval.Text == "auto" || textBox_XInterval.Text == string.Empty)
            {
                textBox_XInterval.Text = "Auto";
                chArea.AxisX.Interval = 0;
            }
            else
            {
                int xInt = -1;
                // The value is parsed as an integer, so text such as "2.5" fails and the X
                // interval stays unchanged.
                if (int.TryParse(textBox_XInterval.Text, out xInt))
                {
                    chArea.AxisX.Interval = xInt;
                    // Offset follows the X interval so that the custom labels rebuilt by
                    // createPlots below use the new spacing. Choosing "Auto" leaves offset
                    // unchanged.
                    offset = xInt;
                }
            }

            // createPlots does not touch the axis bounds, so the Y minimum and maximum set above
            // survive the rebuild.
            createPlots();
            chart1.Update();
        }

        /// <summary>
        /// The second-axis boxes are rebuilt before the plot boxes are re-checked. Each re-check
        /// fires Cb_CheckedChanged, and the createPlots call it makes would otherwise restore the
        /// old secondary choices.
        /// </summary>
        private void button_Reset_Click(object sender, EventArgs e)
        {
            // Every series goes back to the primary axis before the boxes are rebuilt, so each new
            // box reads Primary and starts unchecked.
            for (int i = 0; i < chart1.Series.Count; i++)
            {
                if (chart1.Series[i].YAxisType == AxisType.Secondary)
                {
                    chart1.Series[i].YAxisType = AxisType.Primary;
                }
            }

            CreateCbsForSecAxis();


            // Each box that turns from off to on fires Cb_CheckedChanged with the flag cleared, so
            // each one triggers its own full rebuild.
            resetPlotCheckbboxes();
            setAxisMinAndMax();
            displayXAndYValues();
            ChartArea chArea = chart1.ChartAreas[0];

            // An interval of 0 lets the chart choose the spacing on both axes again.
            chArea.AxisX.Interval = 0;
            chArea.AxisY.Interval = 0;
        }


        #region supporting functions for check boxes items
        //the pi is the index in the planary plot objects
        private int getSeriesIndex(int poInd)
        {
            // Series are created only for checked plots, in checkbox order, so a plot's series
            // index is the number of checked plots before it, or -1 if the plot itself is
            // unchecked. For example, with boxes [on, off, on], plot 2 maps to series 1 and plot 1
            // maps to -1.
            int currSeriesInd = 0; //the cb is the index in the check boxes.
            // Series positions are counted from 0 in checkbox order, so they match the order in
            // which createPlots adds series.
            List<PlotSeriesPair> pairs = new List<PlotSeriesPair>();
            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotSeriesPair pair = new PlotSeriesPair();
                pair.PoIndex = i;

                if (checkBoxes[i].Checked)
                {
                    pair.SerieIndex = currSeriesInd;
                    currSeriesInd++;
                }
                else
                {
                    pair.SerieIndex = -1;
                }

                pairs.Add(pair);
            }
            // A plot index outside the list throws from the list indexer.
            return pairs[poInd].SerieIndex;
        }

        //the pi is the index in the planary plot objects
        private int getPoIndex(int seriesIndex)
        {
            // This is the inverse of getSeriesIndex. With boxes [on, off, on], series 1 maps back
            // to plot 2. It returns -1 when no checked plot has that rank.
            int serInd = -1;
            int currSeriesInd = 0; //the cb is the index in the check boxes.
            List<PlotSeriesPair> pairs = new List<PlotSeriesPair>();
            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotSeriesPair pair = new PlotSeriesPair();
                pair.PoIndex = i;

                if (checkBoxes[i].Checked)
                {
                    pair.SerieIndex = currSeriesInd;
                    currSeriesInd++;
                }
                else
                {
                    pair.SerieIndex = -1;
                }

                pairs.Add(pair);
            }

            // The loop does not stop at the first match. Each non-negative series index appears
            // only once, so at most one plot matches.
            for (int i = 0; i < pairs.Count; i++)
            {
                PlotSeriesPair pair = pairs[i];
                if (pair.SerieIndex == seriesIndex)
                {
                    serInd = pair.PoIndex;
                }
            }
            return serInd;
        }


        /// <summary>
        /// Pairs a plot index with its series index, which is -1 for a hidden plot. ToString shows
        /// plot 2 on series 1 as "2 , 1".
        /// </summary>
        private class PlotSeriesPair
        {
            public int PoIndex { get; set; }
            public int SerieIndex { get; set; }

            public override string ToString()
            {
                return string.Format("{0} , {1}", PoIndex, SerieIndex);
            }
        }

        #endregion


        /// <summary>
        /// Unlike button1_Click this does not set turningAllOnOff, so the boxes' own handler
        /// rebuilds the chart.
        /// </summary>
        private void resetPlotCheckbboxes()
        {
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                CheckBox cb = checkBoxes[i];
                cb.Checked = true;
            }
        }

        #region functions for min,max and get high low
        /// <summary>
        /// The margin is 10% of the span: 20..70 gives 5, so the axis runs 15..75. A flat series
        /// gets 4% of its value (flat 50 gives 48..52), or 5 when the value is 0, so the axis never
        /// collapses to a single value.
        /// </summary>
        private float getBufferSpaceForChart(float min, float max)
        {
            float yBuffer = 0;
            if (max == min)
            {
                if (min == 0)
                {
                    yBuffer = 5;
                }
                else
                {
                    // Math.Abs keeps the buffer positive for a negative flat series. A flat -50
                    // gives 2, so the axis runs from -52 to -48.
                    yBuffer = (float)(Math.Abs(max) * 0.04);
                }
            }
            else
            {
                // Here max is above min, so the buffer is positive. For example, 0..3 gives 0.3
                // and an axis from -0.3 to 3.3.
                yBuffer = (float)((max - min) * 0.1);
            }
            return yBuffer;
        }

        private void setAxisMinAndMax()
        {

            xMax = 0;
            yChartMax = 0;
            yChartMin = 0;
            yPlotMin = 0;
            yPlotMax = 0;

            // The X range is always taken from the first plot, whether or not it is checked.
            xMax = plotObjects[0].plotValues.Count;
            // The extremes start at the opposite ends of the float range, so the first value
            // scanned replaces both.
            yPlotMin = float.MaxValue;
            yPlotMax = float.MinValue;
            bool anyPrimary = false;


            // Plots moved to the secondary axis are left out of the primary range. Entries are
            // matched against po.Ordinal, so Ordinal must equal the plot's list index.
            List<int> omitIndexes = new List<int>();

            // This reads each series' current axis, so it has to run after createPlots has built
            // the series and applied the second-axis choices.
            for (int i = 0; i < chart1.Series.Count; i++)
            {
                if (chart1.Series[i].YAxisType == AxisType.Secondary)
                {
                    int ind = getPoIndex(i);
                    omitIndexes.Add(ind);
                }
            }

            //primary axis
            for (int i = 0; i < plotObjects.Count; i++)
            {
                PlotObject po = plotObjects[i];
                CheckBox cb = checkBoxes[i];
                if (cb.Checked)
                {
                    // A true result means the plot is not on the secondary axis, so its values
                    // count toward the primary range.
                    if (CheckOmitList(omitIndexes, po.Ordinal))
                    {
                        for (int j = 0; j < po.plotValues.Count; j++)
                        {


                            float val = po.plotValues[j];
                            CurrValueTest = val;
                            anyPrimary = true;

                            if (val > yPlotMax)
                            {
                                yPlotMax = val;
                            }
                            if (val < yPlotMin)
                            {
                                yPlotMin = val;
                            }
                        }
                    }

                }
            }

            // With no primary values, both extremes fall back to 0. The buffer of 5 then gives a
            // primary axis from -5 to 5.
            if (!anyPrimary)
            {
                yPlotMin = 0;
                yPlotMax = 0;
            }

            float yBuffer = getBufferSpaceForChart(yPlotMin, yPlotMax);


            yChartMax = yPlotMax;
            yChartMin = yPlotMin;

            yChartMax = yChartMax + yBuffer;
            yChartMin = yChartMin - yBuffer;



            //seting up chart min,max and x and y axis label.
            ChartArea chArea = chart1.ChartAreas[0];
            // The X bounds are reset on every call, so a zoom range that the user typed is not
            // kept here.
            chArea.AxisX.Minimum = 0;
            chArea.AxisX.Maximum = xMax + 1;
            chArea.AxisY.Minimum = yChartMin;
            chArea.AxisY.Maximum = yChartMax;
        }

        /// <summary>
        /// This returns true when the index is absent from the list, meaning the plot belongs on
        /// the primary axis.
        /// </summary>
        private bool CheckOmitList(List<int> omitIndexes, int currIndex)
        {
            // This is a linear search. Lists here hold at most one entry per series.
            for (int i = 0; i < omitIndexes.Count; i++)
            {
                if (omitIndexes[i] == currIndex)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region display values on left panel
        /// <summary>
        /// This mirrors the axis state into the text boxes, writing an interval of 0 as "Auto" so
        /// that Reload parses it back to 0. The sample count shown is taken from the first plot.
        /// </summary>
        private void displayXAndYValues()
        {
            ChartArea chArea = chart1.ChartAreas[0];

            int poInd = 0;

            // An interval of 0 means the chart chooses the spacing, which Reload also reads back
            // as 0.
            if (chArea.AxisX.Interval == 0)
            {
                textBox_XInterval.Text = "Auto";
            }
            else
            {
                textBox_XInterval.Text = chArea.AxisX.Interval.ToString();
            }
            // ToString uses the current culture, which keeps it consistent with float.TryParse in
            // button_Reload_Click.
            textBox_YMin.Text = chArea.AxisY.Minimum.ToString();
            textBox_YMax.Text = chArea.AxisY.Maximum.ToString();

            if (chArea.AxisY.Interval == 0)
            {
                textBox_YInterval.Text = "Auto";
            }
            else
            {
                textBox_YInterval.Text = chArea.AxisY.Interval.ToString();
            }
            // The sample count comes from the first plot even when another plot is selected or the
            // first is hidden.
            label_NumOdSampDisplay.Text = plotObjects[0].plotValues.Count.ToString();


            if (comboBox_CompPicker.SelectedItem != null)
            {
                PlotObject po = comboBox_CompPicker.SelectedItem as PlotObject;
                // Ordinal is used directly as an index into plotObjects.
                poInd = po.Ordinal;

                // Average, mode, median and deviation read plotObjects[Ordinal], while high and
                // low read the selected object directly. Both are the same list when Ordinal
                // equals the list index.
                label_AvgDisplay.Text = calculateAverage(plotObjects[poInd].plotValues).ToString();
                label_ModeDisplay.Text = calculateMode(plotObjects[poInd].plotValues).ToString();
                label_MedianDisplay.Text = calculateMedian(plotObjects[poInd].plotValues).ToString();
                label_StdDevDisplay.Text = calculateStandardDev(plotObjects[poInd].plotValues).ToString();
                label_xLowDisplay.Text = getPlotLow(po.plotValues).ToString();
                label_xHighDisplay.Text = getPlotHigh(po.plotValues).ToString();
            }
            else
            {
                // This branch runs when no plot is checked and the picker is empty.
                label_AvgDisplay.Text = "NA";
                label_ModeDisplay.Text = "NA";
                label_MedianDisplay.Text = "NA";
                label_StdDevDisplay.Text = "NA";
                label_xHighDisplay.Text = "NA";
                label_xLowDisplay.Text = "NA";
            }
        }
        #endregion





        #region create Custom X axis Labels
        private void createXAxisLabels()
        {
            // Old labels are cleared first, so labels do not pile up across rebuilds or keep an
            // old spacing.
            chart1.ChartAreas[0].AxisX.CustomLabels.Clear();

            // The labels follow the first plot's names, whether or not that plot is visible.
            for (int i = 0; i < plotValueCount; i++)
            {
                if (offset != 0 && (i + 1) % offset == 0)
                {
                    // The label spans i..i+2, which centres it on x = i+1, where sample i is
                    // drawn. With offset 5, labels land at x = 5, 10, 15 and use names [4], [9],
                    // [14]. An offset of 0 produces no labels.
                    CustomLabel cl = new CustomLabel(i, i + 2, plotObjects[0].xAxisNames[i], 0, LabelMarkStyle.None);

                    chart1.ChartAreas[0].AxisX.CustomLabels.Add(cl);
                    customLabelForTesting = cl;
                }
            }
            // The labels are tilted 62 degrees so that long names do not overlap.
            chart1.ChartAreas[0].AxisX.LabelStyle.Angle = -62;
        }

        #endregion


        #region statistic functions
        /// <summary>
        /// The list must not be empty, because list[0] seeds the result.
        /// </summary>
        private float getPlotHigh(List<float> list)
        {

            float high = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                float val = list[i];
                if (val > high)
                {
                    high = val;
                }
            }
            return high;
        }

        /// <summary>
        /// The first plot must hold at least one value, because its first value seeds the result.
        /// </summary>
        private float getPlotHigh(List<PlotObject> list)
        {

            float high = list[0].plotValues[0];
            for (int i = 0; i < list.Count; i++)
            {
                PlotObject po = list[i];

                for (int j = 0; j < po.plotValues.Count; j++)
                {
                    float val = po.plotValues[j];
                    if (val > high)
                    {
                        high = val;
                    }
                }
            }
            return high;
        }

        /// <summary>
        /// The list must not be empty, because list[0] seeds the result.
        /// </summary>
        private float getPlotLow(List<float> list)
        {
            float low = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                float val = list[i];
                if (val < low)
                {
                    low = val;
                }
            }
            return low;
        }

        /// <summary>
        /// The first plot must hold at least one value, because its first value seeds the result.
        /// </summary>
        private float getPlotLow(List<PlotObject> list)
        {
            float low = list[0].plotValues[0];

            for (int i = 0; i < list.Count; i++)
            {
                PlotObject po = list[i];
                for (int j = 0; j < po.plotValues.Count; j++)
                {
                    float val = po.plotValues[j];
                    if (val < low)
                    {
                        low = val;
                    }
                }
            }

            return low;
        }


        /// <summary>
        /// Returns true only when exactly one visibility box is checked. Zero or two or more give
        /// false.
        /// </summary>
        private bool isPlotsCountOne()
        {
            int count = 0;
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                if (checkBoxes[i].Checked) count++;
            }
            if (count == 1) return true;
            else
                return false;

        }

        /// <summary>
        /// This returns the index of the first checked plot, or -1 when none is checked.
        /// </summary>
        private int getPlotIndex()
        {
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                if (checkBoxes[i].Checked)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// An empty list gives NaN, since float division by zero does not throw.
        /// </summary>
        private float calculateAverage(List<float> plots)
        {
            // The sum builds up in float, so very long lists of large values lose precision in the
            // last digits.
            float total = 0;
            for (int i = 0; i < plots.Count; i++)
            {
                total += plots[i];
            }

            float average = -1;
            // For example, [2,4,9] sums to 15, and 15 / 3 = 5.
            average = total / plots.Count;

            return average;
        }

        /// <summary>
        /// An even count averages the two middle values: [1,3,4,8] gives (4+3)/2 = 3.5. An empty
        /// list throws from ElementAt.
        /// </summary>
        private float calculateMedian(List<float> plots)
        {
            int numberCount = plots.Count;
            // For an odd count such as 5, halfIndex is 2, which is the middle element of the
            // sorted sequence.
            int halfIndex = plots.Count / 2;

            // OrderBy returns a new sequence, so the plot's list, and with it the chart data,
            // keeps its order.
            var sortedNumbers = plots.OrderBy(x => x);

            float median;

            if ((numberCount % 2) == 0)
            {
                median = (sortedNumbers.ElementAt(halfIndex) + sortedNumbers.ElementAt((halfIndex - 1))) / 2;
            }
            else
            {
                median = sortedNumbers.ElementAt(halfIndex);
            }
            return median;
        }

        /// <summary>
        /// Exact float values are grouped. On a tie, the value that appears first wins, because
        /// GroupBy keeps first-appearance order and OrderByDescending is stable: [2,5,5,2,7] gives
        /// 2. An empty list gives 0.
        /// </summary>
        private float calculateMode(List<float> plots)
        {
            // When all values are distinct, every group has count 1, so the first value wins:
            // [3,1,2] gives 3.
            float mode = plots.GroupBy(x => x).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
            return mode;
        }

        /// <summary>
        /// This is the population deviation, dividing by count rather than count-1. Fewer than two
        /// values give 0. For [2,4,4,4,5,5,7,9], the average is 5, the squared deviations sum to
        /// 32, and 32/8 = 4, so the result is 2.
        /// </summary>
        private float calculateStandardDev(List<float> plots)
        {
            float stdDev = (float)0.0;
            float[] plotArray = plots.ToArray();
            // Count is 0 or 1 for an empty or single-value list, and the result then stays at 0.
            int count = plotArray.Count();
            if (count > 1)
            {
                //Compute the Average      
                float avg = plotArray.Average();
                //Perform the Sum of (value-avg)_2_2      
                float sum = plotArray.Sum(d => (d - avg) * (d - avg));
                //Put it all together      
                stdDev = (float)Math.Sqrt((sum) / (count));
            }
            return stdDev;
        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds components that the designer code may register for disposal together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        /// <summary>
        /// This is the Plots page. The constructor adds one visibility box per plot below the All
        /// On and All Off buttons.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label_Markers;
        /// <summary>
        /// This is the Markers toggle. Its state is also read by createPlots whenever the series
        /// are rebuilt.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label_XInterval;
        private System.Windows.Forms.TextBox textBox_XInterval;
        private System.Windows.Forms.Label label_NumOfSamp;
        private System.Windows.Forms.Label label_NumOdSampDisplay;
        private System.Windows.Forms.Label label_YMin;
        private System.Windows.Forms.TextBox textBox_YMin;
        private System.Windows.Forms.Label label_YMax;
        private System.Windows.Forms.TextBox textBox_YMax;
        private System.Windows.Forms.Label label_YInterval;
        private System.Windows.Forms.TextBox textBox_YInterval;
        private System.Windows.Forms.Label label_Average;
        private System.Windows.Forms.Label label_AvgDisplay;
        private System.Windows.Forms.Label label_xHigh;
        private System.Windows.Forms.Label label_xHighDisplay;
        private System.Windows.Forms.Label label_xLow;
        private System.Windows.Forms.Label label_xLowDisplay;
        private System.Windows.Forms.Button button_Reload;
        private System.Windows.Forms.Button button_Reset;
        private System.Windows.Forms.Label label_ModeDisplay;
        private System.Windows.Forms.Label label_Mode;
        private System.Windows.Forms.Label label_MedianDisplay;
        private System.Windows.Forms.Label label_Median;
        private System.Windows.Forms.Label label_StdDevDisplay;
        private System.Windows.Forms.Label label_StdDev;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Lists only checked plots. Its selection picks the list that the statistics labels
        /// describe.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_CompPicker;
        private System.Windows.Forms.Label label_PlotStats;
        /// <summary>
        /// This is the 2nd Axis page. It stays empty in the designer and is filled by
        /// CreateCbsForSecAxis at run time.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage3;

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, where disposing is true,
            // and not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer's "Series1" lasts only until the first createPlots clears the series
        /// collection.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label_PlotStats = new System.Windows.Forms.Label();
            this.comboBox_CompPicker = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Reload = new System.Windows.Forms.Button();
            this.button_Reset = new System.Windows.Forms.Button();
            this.label_StdDevDisplay = new System.Windows.Forms.Label();
            this.label_StdDev = new System.Windows.Forms.Label();
            this.label_ModeDisplay = new System.Windows.Forms.Label();
            this.label_Mode = new System.Windows.Forms.Label();
            this.label_MedianDisplay = new System.Windows.Forms.Label();
            this.label_Median = new System.Windows.Forms.Label();
            this.label_xLowDisplay = new System.Windows.Forms.Label();
            this.label_xLow = new System.Windows.Forms.Label();
            this.label_xHighDisplay = new System.Windows.Forms.Label();
            this.label_xHigh = new System.Windows.Forms.Label();
            this.label_AvgDisplay = new System.Windows.Forms.Label();
            this.label_Average = new System.Windows.Forms.Label();
            this.textBox_YInterval = new System.Windows.Forms.TextBox();
            this.label_YInterval = new System.Windows.Forms.Label();
            this.textBox_YMax = new System.Windows.Forms.TextBox();
            this.label_YMax = new System.Windows.Forms.Label();
            this.textBox_YMin = new System.Windows.Forms.TextBox();
            this.label_YMin = new System.Windows.Forms.Label();
            this.label_NumOdSampDisplay = new System.Windows.Forms.Label();
            this.label_NumOfSamp = new System.Windows.Forms.Label();
            this.textBox_XInterval = new System.Windows.Forms.TextBox();
            this.label_XInterval = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label_Markers = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.tabControl1);
            this.Panel_MainContent.Controls.Add(this.chart1);
            this.Panel_MainContent.Size = new System.Drawing.Size(688, 455);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // chart1
            // 
            this.chart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(171, -1);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(516, 454);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(162, 450);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label_PlotStats);
            this.tabPage1.Controls.Add(this.comboBox_CompPicker);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.label_StdDevDisplay);
            this.tabPage1.Controls.Add(this.label_StdDev);
            this.tabPage1.Controls.Add(this.label_ModeDisplay);
            this.tabPage1.Controls.Add(this.label_Mode);
            this.tabPage1.Controls.Add(this.label_MedianDisplay);
            this.tabPage1.Controls.Add(this.label_Median);
            this.tabPage1.Controls.Add(this.label_xLowDisplay);
            this.tabPage1.Controls.Add(this.label_xLow);
            this.tabPage1.Controls.Add(this.label_xHighDisplay);
            this.tabPage1.Controls.Add(this.label_xHigh);
            this.tabPage1.Controls.Add(this.label_AvgDisplay);
            this.tabPage1.Controls.Add(this.label_Average);
            this.tabPage1.Controls.Add(this.textBox_YInterval);
            this.tabPage1.Controls.Add(this.label_YInterval);
            this.tabPage1.Controls.Add(this.textBox_YMax);
            this.tabPage1.Controls.Add(this.label_YMax);
            this.tabPage1.Controls.Add(this.textBox_YMin);
            this.tabPage1.Controls.Add(this.label_YMin);
            this.tabPage1.Controls.Add(this.label_NumOdSampDisplay);
            this.tabPage1.Controls.Add(this.label_NumOfSamp);
            this.tabPage1.Controls.Add(this.textBox_XInterval);
            this.tabPage1.Controls.Add(this.label_XInterval);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.label_Markers);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(154, 424);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // label_PlotStats
            // 
            this.label_PlotStats.AutoSize = true;
            this.label_PlotStats.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PlotStats.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label_PlotStats.Location = new System.Drawing.Point(5, 202);
            this.label_PlotStats.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_PlotStats.Name = "label_PlotStats";
            this.label_PlotStats.Size = new System.Drawing.Size(63, 15);
            this.label_PlotStats.TabIndex = 42;
            this.label_PlotStats.Text = "Plot Stats:";
            // 
            // comboBox_CompPicker
            // 
            this.comboBox_CompPicker.FormattingEnabled = true;
            this.comboBox_CompPicker.Location = new System.Drawing.Point(5, 220);
            this.comboBox_CompPicker.Name = "comboBox_CompPicker";
            this.comboBox_CompPicker.Size = new System.Drawing.Size(121, 21);
            this.comboBox_CompPicker.TabIndex = 41;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.button_Reload);
            this.panel1.Controls.Add(this.button_Reset);
            this.panel1.Location = new System.Drawing.Point(0, 390);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(154, 31);
            this.panel1.TabIndex = 40;
            // 
            // button_Reload
            // 
            this.button_Reload.Location = new System.Drawing.Point(7, 3);
            this.button_Reload.Name = "button_Reload";
            this.button_Reload.Size = new System.Drawing.Size(61, 26);
            this.button_Reload.TabIndex = 32;
            this.button_Reload.Text = "Re-Load";
            this.button_Reload.UseVisualStyleBackColor = true;
            this.button_Reload.Click += new System.EventHandler(this.button_Reload_Click);
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(84, 3);
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.Size = new System.Drawing.Size(61, 26);
            this.button_Reset.TabIndex = 33;
            this.button_Reset.Text = "Reset";
            this.button_Reset.UseVisualStyleBackColor = true;
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // label_StdDevDisplay
            // 
            this.label_StdDevDisplay.AutoSize = true;
            this.label_StdDevDisplay.Location = new System.Drawing.Point(75, 244);
            this.label_StdDevDisplay.Name = "label_StdDevDisplay";
            this.label_StdDevDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_StdDevDisplay.TabIndex = 39;
            this.label_StdDevDisplay.Text = "label2";
            // 
            // label_StdDev
            // 
            this.label_StdDev.AutoSize = true;
            this.label_StdDev.Location = new System.Drawing.Point(3, 244);
            this.label_StdDev.Name = "label_StdDev";
            this.label_StdDev.Size = new System.Drawing.Size(49, 13);
            this.label_StdDev.TabIndex = 38;
            this.label_StdDev.Text = "Std Dev:";
            // 
            // label_ModeDisplay
            // 
            this.label_ModeDisplay.AutoSize = true;
            this.label_ModeDisplay.Location = new System.Drawing.Point(75, 318);
            this.label_ModeDisplay.Name = "label_ModeDisplay";
            this.label_ModeDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_ModeDisplay.TabIndex = 37;
            this.label_ModeDisplay.Text = "label2";
            // 
            // label_Mode
            // 
            this.label_Mode.AutoSize = true;
            this.label_Mode.Location = new System.Drawing.Point(4, 318);
            this.label_Mode.Name = "label_Mode";
            this.label_Mode.Size = new System.Drawing.Size(37, 13);
            this.label_Mode.TabIndex = 36;
            this.label_Mode.Text = "Mode:";
            // 
            // label_MedianDisplay
            // 
            this.label_MedianDisplay.AutoSize = true;
            this.label_MedianDisplay.Location = new System.Drawing.Point(75, 293);
            this.label_MedianDisplay.Name = "label_MedianDisplay";
            this.label_MedianDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_MedianDisplay.TabIndex = 35;
            this.label_MedianDisplay.Text = "label2";
            // 
            // label_Median
            // 
            this.label_Median.AutoSize = true;
            this.label_Median.Location = new System.Drawing.Point(3, 293);
            this.label_Median.Name = "label_Median";
            this.label_Median.Size = new System.Drawing.Size(45, 13);
            this.label_Median.TabIndex = 34;
            this.label_Median.Text = "Median:";
            // 
            // label_xLowDisplay
            // 
            this.label_xLowDisplay.AutoSize = true;
            this.label_xLowDisplay.Location = new System.Drawing.Point(75, 363);
            this.label_xLowDisplay.Name = "label_xLowDisplay";
            this.label_xLowDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_xLowDisplay.TabIndex = 31;
            this.label_xLowDisplay.Text = "label2";
            // 
            // label_xLow
            // 
            this.label_xLow.AutoSize = true;
            this.label_xLow.Location = new System.Drawing.Point(4, 363);
            this.label_xLow.Name = "label_xLow";
            this.label_xLow.Size = new System.Drawing.Size(30, 13);
            this.label_xLow.TabIndex = 30;
            this.label_xLow.Text = "Low:";
            // 
            // label_xHighDisplay
            // 
            this.label_xHighDisplay.AutoSize = true;
            this.label_xHighDisplay.Location = new System.Drawing.Point(75, 340);
            this.label_xHighDisplay.Name = "label_xHighDisplay";
            this.label_xHighDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_xHighDisplay.TabIndex = 29;
            this.label_xHighDisplay.Text = "label2";
            // 
            // label_xHigh
            // 
            this.label_xHigh.AutoSize = true;
            this.label_xHigh.Location = new System.Drawing.Point(4, 340);
            this.label_xHigh.Name = "label_xHigh";
            this.label_xHigh.Size = new System.Drawing.Size(32, 13);
            this.label_xHigh.TabIndex = 28;
            this.label_xHigh.Text = "High:";
            // 
            // label_AvgDisplay
            // 
            this.label_AvgDisplay.AutoSize = true;
            this.label_AvgDisplay.Location = new System.Drawing.Point(75, 268);
            this.label_AvgDisplay.Name = "label_AvgDisplay";
            this.label_AvgDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_AvgDisplay.TabIndex = 27;
            this.label_AvgDisplay.Text = "label2";
            // 
            // label_Average
            // 
            this.label_Average.AutoSize = true;
            this.label_Average.Location = new System.Drawing.Point(2, 268);
            this.label_Average.Name = "label_Average";
            this.label_Average.Size = new System.Drawing.Size(50, 13);
            this.label_Average.TabIndex = 26;
            this.label_Average.Text = "Average:";
            // 
            // textBox_YInterval
            // 
            this.textBox_YInterval.Location = new System.Drawing.Point(64, 175);
            this.textBox_YInterval.Name = "textBox_YInterval";
            this.textBox_YInterval.Size = new System.Drawing.Size(58, 20);
            this.textBox_YInterval.TabIndex = 25;
            // 
            // label_YInterval
            // 
            this.label_YInterval.AutoSize = true;
            this.label_YInterval.Location = new System.Drawing.Point(3, 178);
            this.label_YInterval.Name = "label_YInterval";
            this.label_YInterval.Size = new System.Drawing.Size(55, 13);
            this.label_YInterval.TabIndex = 24;
            this.label_YInterval.Text = "Y Interval:";
            // 
            // textBox_YMax
            // 
            this.textBox_YMax.Location = new System.Drawing.Point(64, 150);
            this.textBox_YMax.Name = "textBox_YMax";
            this.textBox_YMax.Size = new System.Drawing.Size(58, 20);
            this.textBox_YMax.TabIndex = 23;
            // 
            // label_YMax
            // 
            this.label_YMax.AutoSize = true;
            this.label_YMax.Location = new System.Drawing.Point(6, 153);
            this.label_YMax.Name = "label_YMax";
            this.label_YMax.Size = new System.Drawing.Size(40, 13);
            this.label_YMax.TabIndex = 22;
            this.label_YMax.Text = "Y Max:";
            // 
            // textBox_YMin
            // 
            this.textBox_YMin.Location = new System.Drawing.Point(64, 120);
            this.textBox_YMin.Name = "textBox_YMin";
            this.textBox_YMin.Size = new System.Drawing.Size(58, 20);
            this.textBox_YMin.TabIndex = 21;
            // 
            // label_YMin
            // 
            this.label_YMin.AutoSize = true;
            this.label_YMin.Location = new System.Drawing.Point(6, 123);
            this.label_YMin.Name = "label_YMin";
            this.label_YMin.Size = new System.Drawing.Size(37, 13);
            this.label_YMin.TabIndex = 20;
            this.label_YMin.Text = "Y Min:";
            // 
            // label_NumOdSampDisplay
            // 
            this.label_NumOdSampDisplay.AutoSize = true;
            this.label_NumOdSampDisplay.Location = new System.Drawing.Point(88, 90);
            this.label_NumOdSampDisplay.Name = "label_NumOdSampDisplay";
            this.label_NumOdSampDisplay.Size = new System.Drawing.Size(22, 13);
            this.label_NumOdSampDisplay.TabIndex = 19;
            this.label_NumOdSampDisplay.Text = "NA";
            // 
            // label_NumOfSamp
            // 
            this.label_NumOfSamp.AutoSize = true;
            this.label_NumOfSamp.Location = new System.Drawing.Point(6, 90);
            this.label_NumOfSamp.Name = "label_NumOfSamp";
            this.label_NumOfSamp.Size = new System.Drawing.Size(72, 13);
            this.label_NumOfSamp.TabIndex = 18;
            this.label_NumOfSamp.Text = "# of Samples:";
            // 
            // textBox_XInterval
            // 
            this.textBox_XInterval.Location = new System.Drawing.Point(84, 49);
            this.textBox_XInterval.Name = "textBox_XInterval";
            this.textBox_XInterval.Size = new System.Drawing.Size(38, 20);
            this.textBox_XInterval.TabIndex = 12;
            // 
            // label_XInterval
            // 
            this.label_XInterval.AutoSize = true;
            this.label_XInterval.Location = new System.Drawing.Point(6, 56);
            this.label_XInterval.Name = "label_XInterval";
            this.label_XInterval.Size = new System.Drawing.Size(55, 13);
            this.label_XInterval.TabIndex = 5;
            this.label_XInterval.Text = "X Interval:";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(91, 21);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label_Markers
            // 
            this.label_Markers.AutoSize = true;
            this.label_Markers.Location = new System.Drawing.Point(6, 22);
            this.label_Markers.Name = "label_Markers";
            this.label_Markers.Size = new System.Drawing.Size(48, 13);
            this.label_Markers.TabIndex = 1;
            this.label_Markers.Text = "Markers:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(154, 424);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Plots";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(62, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(50, 21);
            this.button2.TabIndex = 1;
            this.button2.Text = "All Off";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(50, 21);
            this.button1.TabIndex = 0;
            this.button1.Text = "All On";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(154, 424);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "2nd Axis";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // UC_TrendArchData_Multiple_Popup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 507);
            this.Name = "UC_TrendArchData_Multiple_Popup";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }


}
