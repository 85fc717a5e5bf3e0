using Mibedor.Devices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    public partial class UC_TrendArchData_Popup : BasePopup
    {
        private IVariableAttribute fieldIva = null;
        private ListView listView = null;
        private List<float> plots = null;
        private List<string> xAxisNames = null;
        private float currPlot = -1;
        private int iValue = 0;
        private string plotnameForTesting = string.Empty;
        private CustomLabel customLabelForTesting = null;
        private int labelPosition = -1;
        private double yIntervalForTesting= 0;
        private int offset = 0;
        private float chartYMax = 0;
        private float chartYMin = 0;
        private float plotMax = 0;
        private float plotMin = 0;
        private bool showXAxisLabel = false;
        //Constructor
        public UC_TrendArchData_Popup(object _form, Form mainForm, object _field, List<float> _plots, List<string> _yAxisNames)
        {
            InitializeComponent();
            // The cast throws if _field is not an IVariableAttribute.
            this.fieldIva = (IVariableAttribute)_field;
            this.label_TopBarTitle.Text = fieldIva.ObjectName + " Trend Data";
            this.plots = _plots;
            // The names passed in as _yAxisNames are used as the X axis label texts, one per entry
            // in plots at the same index.
            xAxisNames = _yAxisNames;
            offset = 0;

            this.chart_trend.GetToolTipText += new EventHandler<ToolTipEventArgs>(myChart_GetToolTipText);

            //Set tool tips
            toolTip1.SetToolTip(button_Reload, "This will redraw the chart with any changes made to its X and Y axis settings.");
            toolTip1.SetToolTip(button_Reset, "This will reset the chart to it's original settings.");

            // List.Reverse works in place, so the caller's two lists are reversed too. Both are
            // reversed together so index i still pairs a value with its name.
            plots.Reverse();
            xAxisNames.Reverse();

            chartYMax = plots[0];
            // This throws on an empty list, so plots must hold at least one value. It also means
            // calculateMedian never divides by a zero count.
            chartYMin = plots[0];
            plotMin = plots[0];
            plotMax = plots[0];

            float padding;

            for (int i = 0; i < plots.Count; i++)
            {
                float value = plots[i];

                if (value > chartYMax)
                {
                    chartYMax = value;
                    plotMax = value;
                }
                else if (value < chartYMin)
                {
                    chartYMin = value;
                    plotMin = value;
                }
            }

            //Set top and bottom padding for chart
            if (chartYMax == chartYMin)
            {
                if (chartYMin == 0)
                {
                    padding = 5;
                }
                else
                {
                    padding = (float)(Math.Abs(chartYMax) * .04);
                }
            }
            else
            {
                // Padding is 10% of the span, e.g. samples 10..30 give padding 2 and an axis of
                // 8..32. A flat line of 50 gives 50 * 0.04 = 2, so 48..52. A flat line of 0 gives
                // a fixed 5, so -5..5.
                padding = (float)((chartYMax - chartYMin) * .1);
            }

            // The padded bounds are kept in the fields because button_Reset_Click restores the Y
            // axis to them.
            this.chartYMax = chartYMax += padding;
            this.chartYMin = chartYMin -= padding;


            //Initialize Chart and ChartArea.
            chart_trend.Titles.Add(fieldIva.ObjectName + " Trend Data");
            
            ChartArea chartArea = chart_trend.ChartAreas[0];

            //Initialize X axis.
            chartArea.AxisX.IntervalType = DateTimeIntervalType.Number;
            chartArea.AxisX.Minimum = 0;
            // Points sit at x = 1..Count, so 0 and Count+1 leave one empty unit at each end.
            chartArea.AxisX.Maximum = plots.Count + 1;
            chartArea.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;

            //Set X axis heading interval.
            //Sets offset used for X axis labels. The offset (how many points to skip before adding an X axis label) gets larger as the number of samples get larger for better formatting.
            if(plots.Count >= 10 && plots.Count <= 20)
            {
                // Interval spaces the axis ticks, while offset is how many points lie between
                // custom labels. For example, 120 samples give offset 20, so labels go on points
                // 20, 40, ... 120.
                chart_trend.ChartAreas[0].AxisX.Interval = 2;
                offset = 2;
            }
            else if(plots.Count > 20 && plots.Count <= 40)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 5;
                offset = 5;
            }
            else if (plots.Count > 40 && plots.Count <= 80)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 10;
                offset = 10;
            }
            else if (plots.Count > 80 && plots.Count <= 200)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 20;
                offset = 20;
            }
            else if (plots.Count > 200 && plots.Count <= 400)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 25;
                offset = 25;
            }
            else if (plots.Count > 400 && plots.Count <= 800)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 50;
                offset = 50;
            }
            else if (plots.Count > 800 && plots.Count <= 900)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 80;
                offset = 80;
            }
            else if (plots.Count > 900 && plots.Count <= 1000)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 100;
                offset = 100;
            }
            else if (plots.Count > 1000 && plots.Count <= 1500)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 150;
                offset = 150;
            }
            else if (plots.Count > 1500 && plots.Count <= 3000)
            {
                // Above 1500 samples the interval stays at 150 while only the label offset keeps
                // growing.
                chart_trend.ChartAreas[0].AxisX.Interval = 150;
                offset = 300;
            }
            else if (plots.Count > 3000 && plots.Count <= 5000)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 150;
                offset = 500;
            }
            else if (plots.Count > 5000 && plots.Count <= 8000)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 150;
                offset = 800;
            }
            else if (plots.Count > 8000 && plots.Count <= 10000)
            {
                chart_trend.ChartAreas[0].AxisX.Interval = 150;
                offset = 1000;
            }
            else
            {
                // Fewer than 10 and more than 10000 samples both land here, so offset is never 0
                // and the modulo in PlotPoints cannot divide by zero.
                chart_trend.ChartAreas[0].AxisX.Interval = 10;
                offset = 10;
            }

            //Allows user to click and drag to zoom into various parts of the chart.
            chart_trend.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chart_trend.ChartAreas[0].CursorX.AutoScroll = true;
            chart_trend.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;


            //Initialize Y axis.
            chartArea.AxisY.IntervalType = DateTimeIntervalType.Number;
            chartArea.AxisY.Minimum = chartYMin;
            chartArea.AxisY.Maximum = chartYMax;
            // This format adds thousands separators and three decimals, e.g. 1234.5 shows as
            // "1,234.500".
            chart_trend.ChartAreas[0].AxisY.LabelStyle.Format = "{0:#,0.000}";

            chart_trend.Series.Clear();

            //Set the series
            string plotName = fieldIva.ObjectName;
            setSeries(plotName);

            //Set X and Y Axis values
            displayXAndYValues();

            //Plot points
            PlotPoints(plotName);
        }

        /// <summary>
        /// Add and style the series that holds the trend points.
        /// </summary>
        private void setSeries(string plotName)
        {
            this.chart_trend.Series.Add(plotName);//Series is a set of points that must be on the chart either all or partly in order to be seen.
            this.chart_trend.Series[plotName].Color = System.Drawing.Color.DarkBlue;
            this.chart_trend.Series[plotName].ChartType = SeriesChartType.Spline;//Can be changed to show various types of charts.
            this.chart_trend.Series[plotName].BorderWidth = 2;
            this.chart_trend.Series[plotName].MarkerStyle = MarkerStyle.None;//No dots to indicate plot points.
        }

        /// <summary>
        /// Add the plot points of the chart.
        /// </summary>
        private void PlotPoints(string plotName)
        {
            for (int i = 0; i < plots.Count; i++)
            {
                currPlot = plots[i];//Used for testing.
                iValue = i;//Used for testing.
                plotnameForTesting = xAxisNames[i];//Used for testing.
                // labelPosition, like the other *ForTesting fields, is only written for inspection
                // and does not affect the chart.
                labelPosition = i * ((plots.Count / 8) + 2);//Used for testing.

                //Add plot points to the chart.
                this.chart_trend.Series[plotName].Points.AddXY((i+1), plots[i]);


                //Add X axis labels
                //For more data, only display the axis labels specified by the offset. i.e. for lots of plots, show axis label on every 150th point depending on the offset.
                string xAxisName = xAxisNames[i];
                // The check uses i+1 because point i is drawn at x = i+1. With offset 5, labels go
                // on points 5, 10, 15.
                if ((i+1) % offset == 0) 
                {
                    //This is the text that will be on the chart as X axis labels.
                    CustomLabel label = new CustomLabel(i, (i+2), xAxisName, (int)0, LabelMarkStyle.None);//Label is used for displaying the time stamps on the chart.
                    // The range i..i+2 is centred on x = i+1, so the label sits under its point.
                    chart_trend.ChartAreas[0].AxisX.CustomLabels.Add(label);
                    customLabelForTesting = label;//Used for testing.
                }

                showXAxisLabel = !showXAxisLabel;

                //Set X axis labels to the angle they will be displayed at.
                chart_trend.ChartAreas[0].AxisX.LabelStyle.Angle = -62;
            }
        }

        /// <summary>
        /// Create a temporary tool tip for a mouse over on a plot point.
        /// </summary>
        private void myChart_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            switch (e.HitTestResult.ChartElementType)
            {
                case ChartElementType.Nothing:
                    break;
                case ChartElementType.DataPoint:
                    Chart chrt = sender as Chart;
                    // PointIndex matches the list index only because PlotPoints adds exactly one
                    // point per sample, in list order.
                    e.Text = chart_trend.Series[0].Points[e.HitTestResult.PointIndex].ToString();

                    //String to be displayed for tool tip.
                    e.Text = string.Format("{0} - {1}", xAxisNames[e.HitTestResult.PointIndex], plots[e.HitTestResult.PointIndex]);

                    break;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked == true)
            {
                // The series was added under fieldIva.ObjectName in the constructor, so this name
                // must stay the same as the one passed to setSeries.
                this.chart_trend.Series[fieldIva.ObjectName].MarkerStyle = MarkerStyle.Circle;
            }
            else
            {
                this.chart_trend.Series[fieldIva.ObjectName].MarkerStyle = MarkerStyle.None;
            }
        }

        /// <summary>
        /// Read and apply values user has entered for the X or Y axis.
        /// </summary>
        private void button_Reload_Click(object sender, EventArgs e)
        {
            ChartArea chartArea = chart_trend.ChartAreas[0];

            //Check for Y Min changes
            float yMin = -1;
            // Text that does not parse leaves the current axis value unchanged.
            if (float.TryParse(textBox_YMin.Text, out yMin))
            {
                chartArea.AxisY.Minimum = yMin;
            }

            //Check for Y Max changes
            float yMax = -1;
            if (float.TryParse(textBox_YMax.Text, out yMax))
            {
                chartArea.AxisY.Maximum = yMax;
            }

            //Check for Y axis Interval changes
            if(textBox_YInterval.Text  == "Auto" || textBox_YInterval.Text == "auto")
            {
                // An interval of 0 is what displayXAndYValues shows as "Auto".
                chartArea.AxisY.Interval = 0;
            }
            else
            {
                float yInterval = -1;
                if (float.TryParse(textBox_YInterval.Text, out yInterval))
                {
                    chartArea.AxisY.Interval = yInterval;
                }
            }

            //Check for X axis Interval changes
            float xInterval = -1;
            if (float.TryParse(textBox_XInterval.Text, out xInterval))
            {
                chartArea.AxisX.Interval = xInterval;
            }

            //Clear the chart x axis labels.
            chart_trend.ChartAreas[0].AxisX.CustomLabels.Clear();


            //Check for X axis Offset changes
            int value = -1;
            // The X interval box also sets the label offset. int.TryParse writes 0 when parsing
            // fails, so "Auto", a decimal or a typed 0 all keep the previous offset and rewrite
            // the box as "Auto".
            if (int.TryParse(textBox_XInterval.Text, out value) && value != 0)
            {
                offset = value;
            }

            //If outside of user parameters set X label offset to Auto.
            if (value == -1)
            { }
            else if (value == 0)
            {
                textBox_XInterval.Text = "Auto";
            }
            else
            {
                textBox_XInterval.Text = value.ToString();
            }

            //Add axis labels for X axis.
            for (int i = 0; i < plots.Count; i++)
            {
                string xAxisName = xAxisNames[i];
                if ((i + 1) % offset == 0)
                {
                    //This is the text that will be on the chart as X axis labels.
                    CustomLabel label = new CustomLabel(i, (i + 2), xAxisName, (int)0, LabelMarkStyle.None);//Label is used for displaying the time stamps on the chart.
                    chart_trend.ChartAreas[0].AxisX.CustomLabels.Add(label);
                }
            }

            this.chart_trend.Update();
        }

        /// <summary>
        /// Only the Y and X minimum and maximum are restored here. Intervals, custom labels and the
        /// offset keep their last Re-Load values.
        /// </summary>
        private void button_Reset_Click(object sender, EventArgs e)
        {

           //Gets X and Y values based on X and Y plot data.
            setXAndYValues();
        }

        /// <summary>
        /// Initialize X and Y axis values.
        /// </summary>
        private void setXAndYValues()
        {
            var chartArea = chart_trend.ChartAreas[0];

            //Initialize X axis.
            chartArea.AxisX.IntervalType = DateTimeIntervalType.Number;
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.Maximum = plots.Count+1;


            //Initialize Y axis.
            chartArea.AxisY.IntervalType = DateTimeIntervalType.Number;
            chartArea.AxisY.Minimum = chartYMin;
            chartArea.AxisY.Maximum = chartYMax;

            displayXAndYValues();


        }

        /// <summary>
        /// Display X and Y values of the chart in their appropriate labels and textbox.
        /// </summary>
        private void displayXAndYValues()
        {
            ChartArea chartArea = chart_trend.ChartAreas[0];

            //Display X high and low boundaries of the trend data chart.
            this.label_xHighDisplay.Text = plotMax.ToString();
            // These are the sample extremes before padding, not the axis bounds.
            this.label_xLowDisplay.Text = plotMin.ToString();

            //Display X interval of the chart.
            if (chartArea.AxisX.Interval == 0)
            {
                textBox_XInterval.Text = "Auto";
            }
            else
            {
                textBox_XInterval.Text = chartArea.AxisX.Interval.ToString();
            }


            //Display X interval of the chart.
            textBox_XInterval.Text = chartArea.AxisX.Interval.ToString();


            //Display Y min/max values of the chart.
            textBox_YMin.Text = chartArea.AxisY.Minimum.ToString();
            textBox_YMax.Text = chartArea.AxisY.Maximum.ToString();


            //Display Y interval of the chart.
            if (chartArea.AxisY.Interval == 0)
            {
                textBox_YInterval.Text = "Auto";
            }
            else
            {
                textBox_YInterval.Text = chartArea.AxisY.Interval.ToString();
            }


            //Display # of samples collected.
            label_NumOdSampDisplay.Text = plots.Count.ToString();


            //Display the average of the chart values.
            label_Median.Text = calculateMedian().ToString();
        }


        /// <summary>
        /// Returns the arithmetic mean of all samples, e.g. 2, 4 and 9 give 5. Only the
        /// constructor's check on plots[0] guarantees a non-zero count here.
        /// </summary>
        private float calculateMedian()
        {
            float median = 0;
            float total = 0;

            for (int i = 0; i < plots.Count; i++)
            {
                float current = plots[i];
                total += current;
            }

            median = (float)-1;
            median = total / plots.Count;


            return(median);
        }
    }

}
