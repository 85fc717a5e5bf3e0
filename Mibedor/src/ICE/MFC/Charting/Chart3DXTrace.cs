/*
 * Turns one chart-recorder sample trace into Direct3D geometry and overlay artifacts for a chart
 * view, and answers value and event queries for positions under the mouse. Samples become two
 * colored vertex arrays. The raw array marks missing samples with color zero. The averaged array
 * is shaped by filter codes and screen gain taken from a timed-event table. Each array is mirrored
 * into a dynamic vertex buffer; Reset discards the buffers and Render recreates them on demand.
 * Event markers and component curves are built as artifact lists placed on those vertices. The
 * trace source calls OnSamplesAdded as data grows, extending the arrays from visualSampleCount
 * onward, while OnContentChanged, OnRxAnalysisInfo and the simulation methods rebuild all or part
 * of the state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Mibedor.ICE.MFC.Decorations.DXObjects;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using TrxChart = Mibedor.Devices.ChartRecorder.AnalysisCycle;
using static Mibedor.Devices.ChartRecorder;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Charting {
    /// <summary>
    /// Dispose only goes through Reset, so the vertex arrays outlive it and a later Render can
    /// recreate the buffers from them.
    /// </summary>
    class Chart3DXTrace:IDisposable {
        /// <summary>
        /// Every vertex written by the update methods gets this Z, so a trace lies flat in a single
        /// plane.
        /// </summary>
        public const float ZDepth = 0;
        Chart3DXAnalysis owner;
        TrxChart.ISampleTrace traceSource;
        /// <summary>
        /// Count of samples already converted into vertices. Events at or beyond this tick are
        /// ignored by the builders, and OnSamplesAdded converts only from here to the current
        /// length.
        /// </summary>
        int visualSampleCount;
        /// <summary>
        /// Trace minimum and maximum after ConvertRaw, refreshed by _setMinMax whenever samples
        /// change.
        /// </summary>
        float minRaw;
        float maxRaw;
        /// <summary>
        /// A vertex with color 0 marks a missing sample. The recolor setter and both artifact
        /// builders test Color != 0 to skip these gaps.
        /// </summary>
        CustomVertex.PositionColored[] verticiesRaw;
        /// <summary>
        /// Averaged vertices are always given the trace color, so this array has no gaps.
        /// </summary>
        CustomVertex.PositionColored[] verticiesAve;
        /// <summary>
        /// Created in Pool.Default by Render when null or disposed, and refreshed in place by
        /// _updateVertexBuffer while they exist.
        /// </summary>
        VertexBuffer vertexBufferRaw;
        VertexBuffer vertexBufferAve;
        /// <summary>
        /// Component curves built from the cycle's analysis results.
        /// </summary>
        List<View3DX.I3DXArtifact> artifactsComponents = new List<View3DX.I3DXArtifact>();
        /// <summary>
        /// Timed-event markers.
        /// </summary>
        List<View3DX.I3DXArtifact> artifactsEvents = new List<View3DX.I3DXArtifact>();
        /// <summary>
        /// Component curves built from the simulation report, drawn only in 2D calibration
        /// rendering.
        /// </summary>
        List<View3DX.I3DXArtifact> artifactsCalComponents = new List<View3DX.I3DXArtifact>();
        /// <summary>
        /// Sample index under the mouse, set by SetMouseTicks and used as the center for the
        /// GetMouseOverInformation search.
        /// </summary>
        int mouseOverTicks;
        View3DX.I3DXContext context;
        string mouseOverSecondsText = null;
        /// <summary>
        /// Report produced by the simulation methods. It stays null until one of them runs, so
        /// GetReport(true) can return null.
        /// </summary>
        AnalysisReportGroup calReport;

        /// <summary>
        /// The callback is registered before the first build so that samples arriving later extend
        /// the vertices. _rebuild does nothing for an empty trace; Render or OnSamplesAdded builds
        /// the vertices once samples exist.
        /// </summary>
        public Chart3DXTrace(View3DX.I3DXContext pContext, TrxChart.ISampleTrace pTrace, Chart3DXAnalysis pOwner) {
            this.context = pContext;
            this.traceSource = pTrace;
            this.owner = pOwner;
            this.traceSource.SetCallback(new TrxChart.OnSamplesAdded(OnSamplesAdded));
            _setMinMax(this);
            _rebuild(this);
        }

        /// <summary>
        /// Looks up the recorder's pen-enable flag by this trace's channel index.
        /// </summary>
        public bool Enabled {
            get { return owner.Source.Recorder.PenEnables[traceSource.ChannelIndex]; }
        }

        public Color AssignedColor {
            get { return owner.AssignedColor; }

            // The setter does not store the value: the getter and every later vertex build read
            // the owner's color. Existing vertices and artifacts are recolored in place, and Reset
            // then drops the GPU buffers so Render re-uploads the recolored arrays.
            set {
                int color = value.ToArgb();
                if (this.verticiesRaw != null) {
                    for (int i = 0; i < this.verticiesRaw.Length; i += 1) {
                        // Raw gap vertices keep color 0 so missing samples stay invisible.
                        if (verticiesRaw[i].Color != 0)
                            verticiesRaw[i].Color = color;
                    }
                }
                if (this.verticiesAve != null) {
                    for (int i = 0; i < this.verticiesAve.Length; i += 1) {
                        verticiesAve[i].Color = color;
                    }
                }
                if (this.artifactsComponents != null) {
                    for (int i = 0; i < artifactsComponents.Count; i += 1) {
                        artifactsComponents[i].SetColor(value);
                    }
                }
                if (this.artifactsEvents != null) {
                    for (int i = 0; i < artifactsEvents.Count; i += 1) {
                        artifactsEvents[i].SetColor(value);
                    }
                }
                if (this.artifactsCalComponents != null) {
                    for (int i = 0; i < artifactsCalComponents.Count; i += 1) {
                        artifactsCalComponents[i].SetColor(value);
                    }
                }
                Reset();
            }
        }
        public IDeviceApplication IApp {
            get { return traceSource.Cycle.IApp; }
        }
        public TrxChart AnalysisCycle {
            get { return this.traceSource.Cycle; }
        }
        public TrxChart.ISampleTrace Source {
            get { return this.traceSource; }
        }
        /// <summary>
        /// Returns -1 when the cycle has no report yet.
        /// </summary>
        public int StreamID {
            get { return this.traceSource.Cycle.Report == null ? -1 : this.traceSource.Cycle.Report.Results.StreamID; }
        }
        public string Name {
            get { return this.traceSource.Name; }
        }

        #region IADetectorTrace Members
        public bool CanSimulate {
            get {
                return traceSource.GetSimulator() != null;
            }
        }
        public float Minimum {
            get {
                return this.minRaw;
            }
        }
        public float Maximum {
            get {
                return this.maxRaw;
            }
        }
        public int SampleCount {
            get { return this.traceSource.Length; }
        }
        public int this[int index] {
            get { return this.traceSource[index]; }
        }
        /// <summary>
        /// Trace duration in seconds; for example, 1000 samples at 0.01 seconds per sample give 10.
        /// </summary>
        public float LastSecond {
            get { return this.traceSource.Length * this.traceSource.SecondsPerSample; }
        }
        #endregion
        #region ITrace
        public string Brief {
            get { return this.traceSource.Brief; }
        }
        public string[] Comment {
            get { return this.traceSource.Comment; }
            set { this.traceSource.Comment = value; }
        }
        #endregion
        public int MouseOverTicks {
            get { return this.mouseOverTicks; }
        }
        public string MouseOverSecondsText {
            get { return this.mouseOverSecondsText; }
        }

        /// <summary>
        /// The calibration report exists only after ExecuteSimulation or ExecuteSimulationBrief.
        /// </summary>
        public AnalysisReportGroup GetReport(bool isCalibration) {
            return isCalibration ? calReport : this.traceSource.Cycle.Report;
        }

        /// <summary>
        /// Converts the time to a sample index and returns the converted sample. When the time maps
        /// at or past the end of the trace it returns Single.MinValue instead.
        /// </summary>
        public float GetYAtTime(float seconds) {
            int index = traceSource.AnalysisTimeToSampleIndex(seconds);
            if (index < this.traceSource.Length) {
                int value = this.traceSource[index];
                return this.traceSource.ConvertRaw(value);
            }
            return Single.MinValue;
        }

        /// <summary>
        /// Frees only GPU-side state. The vertex arrays are kept, so the next Render recreates the
        /// buffers from them without reconverting samples.
        /// </summary>
        public void Reset() {
            if (this.vertexBufferRaw != null) {
                this.vertexBufferRaw.Dispose();
            }
            this.vertexBufferRaw = null;

            if (this.vertexBufferAve != null) {
                this.vertexBufferAve.Dispose();
            }
            this.vertexBufferAve = null;

            for (int i = 0; i < this.artifactsComponents.Count; i += 1) {
                this.artifactsComponents[i].Reset();
            }
            for (int i = 0; i < this.artifactsEvents.Count; i += 1) {
                this.artifactsEvents[i].Reset();
            }
            for (int i = 0; i < this.artifactsCalComponents.Count; i += 1) {
                this.artifactsCalComponents[i].Reset();
            }
        }

        /// <summary>
        /// Builds vertices on demand, draws the artifacts for the current mode, then the raw points
        /// (calibration only) and the averaged curve. In calibration mode only the calibration
        /// components are drawn, and only in 2D. Outside calibration, 3D skips string artifacts
        /// while 2D draws every artifact. Any exception is posted rather than thrown.
        /// </summary>
        public void Render(bool isCalibration, bool is3D) {
            try {
                Device device = context.Device;
                if (this.verticiesRaw == null) {
                    Chart3DXTrace._rebuild(this);
                }
                if (this.verticiesRaw != null) {
                    if (isCalibration) {
                        if (!is3D) {
                            for (int i = 0; i < this.artifactsCalComponents.Count; i += 1) {
                                this.artifactsCalComponents[i].Render(context);
                            }
                        }
                    } else {
                        if (is3D) {
                            for (int i = 0; i < this.artifactsEvents.Count; i += 1) {
                                if (!this.artifactsEvents[i].IsString) {
                                    this.artifactsEvents[i].Render(context);
                                }
                            }
                            for (int i = 0; i < this.artifactsComponents.Count; i += 1) {
                                if (!this.artifactsComponents[i].IsString) {
                                    this.artifactsComponents[i].Render(context);
                                }
                            }
                        } else {
                            for (int i = 0; i < this.artifactsEvents.Count; i += 1) {
                                this.artifactsEvents[i].Render(context);
                            }
                            for (int i = 0; i < this.artifactsComponents.Count; i += 1) {
                                this.artifactsComponents[i].Render(context);
                            }
                        }
                    }
                    // Primitive count, not vertex count. For a line strip of 100 samples this
                    // gives 99 segments joining vertices 0 to 99; for a point list it draws the
                    // first 99 points.
                    int numVerticies = this.traceSource.Length - 1;
                    if (isCalibration) {

                        // A buffer dropped by Reset or by _updateVertexBuffer is recreated here at
                        // the array's full capacity and filled from it.
                        if (this.vertexBufferRaw == null || this.vertexBufferRaw.Disposed) {
                            this.vertexBufferRaw = new VertexBuffer(typeof(CustomVertex.PositionColored), this.verticiesRaw.Length, device, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                            this.vertexBufferRaw.SetData(this.verticiesRaw, 0, LockFlags.None);
                        }

                        device.VertexFormat = CustomVertex.PositionColored.Format;
                        device.SetStreamSource(0, this.vertexBufferRaw, 0);
                        device.DrawPrimitives(PrimitiveType.PointList, 0, numVerticies);

                    }
                    if (this.verticiesAve != null) {
                        if (this.vertexBufferAve == null || this.vertexBufferAve.Disposed) {
                            this.vertexBufferAve = new VertexBuffer(typeof(CustomVertex.PositionColored), this.verticiesRaw.Length, device, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                            this.vertexBufferAve.SetData(this.verticiesAve, 0, LockFlags.None);
                        }
                        // The recorder's points-only setting chooses between a point list and a
                        // connected line strip for the averaged curve.
                        PrimitiveType pType = this.traceSource.Cycle.Recorder.IsPointsOnly ? PrimitiveType.PointList : PrimitiveType.LineStrip;
                        device.VertexFormat = CustomVertex.PositionColored.Format;
                        device.SetStreamSource(0, this.vertexBufferAve, 0);
                        device.DrawPrimitives(pType, 0, numVerticies);
                    }
                }
            } catch (Exception exc) {
                Program.PostException(exc, true);
            }
        }
        /// <summary>
        /// Returns null and changes nothing when the trace has no simulator. Otherwise it builds a
        /// fresh result compatible with the app's analysis results and wraps it in a new
        /// calibration report. The simulator then processes the trace into that report. Finally the
        /// averaged vertices are recomputed from sample 0 with the supplied event table, and the
        /// calibration components are rebuilt from the report's events.
        /// </summary>
        public ATraceSimulator ExecuteSimulation(IMoleComponentCalTable cal, ITimedEventTable evt) {
            ATraceSimulator simulator = traceSource.GetSimulator();
            if (simulator != null) {
                IAnalysisResults res = cal.App[SectionCode.Result_Analysis] as IAnalysisResults;
                IAnalysisResult results = res.GenerateCompatible(res);
                calReport = new AnalysisReportGroup(cal.App, results, cal, evt);
                simulator.Process(traceSource, calReport);
                _updateAveVertices(this, 0, evt);
                _buildComponents(this, verticiesAve, calReport.Events, artifactsCalComponents);
            }
            return simulator;
        }

        /// <summary>
        /// Unlike ExecuteSimulation, the given report is stored as the calibration report even when
        /// no simulator exists.
        /// </summary>
        public ATraceSimulator ExecuteSimulationBrief(AnalysisReportGroup rpt) {
            calReport = rpt;
            ATraceSimulator simulator = traceSource.GetSimulator();
            if(simulator != null) {
                simulator.ProcessBrief(traceSource, rpt);
                _updateAveVertices(this, 0, rpt.TimedEventTable);
                _buildComponents(this, verticiesAve, rpt.Events, artifactsCalComponents);
            }
            return simulator;
        }

        /// <summary>
        /// Recomputes the averaged vertices with the cycle's own event table, replacing the
        /// simulated shaping. The calibration component artifacts are left as they are.
        /// </summary>
        public void EndSimulation() {
            _updateAveVertices(this, 0, traceSource.Cycle.Report.TimedEventTable);
        }
        /// <summary>
        /// Full refresh: drop the buffers, recompute the range, then rebuild vertices and
        /// artifacts.
        /// </summary>
        public void OnContentChanged() {
            Reset();
            _setMinMax(this);
            _rebuild(this);
        }

        /// <summary>
        /// Acts only when the trace has grown past the visible count. For example, with 500 samples
        /// visible and a length of 620, only vertices 500 to 619 are converted, and the visible
        /// count becomes 620. Artifacts are not rebuilt on this path.
        /// </summary>
        public void OnSamplesAdded(TrxChart.ISampleTrace trace) {
            if (this.traceSource.Length > this.visualSampleCount) {
                // No vertices yet, so a full rebuild runs; it sets visualSampleCount itself.
                if (this.verticiesRaw == null) {
                    Chart3DXTrace._rebuild(this);
                } else {
                    Chart3DXTrace._updateRawVertices(this, this.visualSampleCount);
                    Chart3DXTrace._updateAveVertices(this, this.visualSampleCount, this.traceSource.Cycle.Report.TimedEventTable);
                    this.visualSampleCount = this.traceSource.Length;
                }
                Chart3DXTrace._setMinMax(this);
            }
        }

        public void OnRxAnalysisInfo(Mibedor.Devices.ChartRecorder.ChangeType ct) {
            switch(ct) {
                case ChangeType.CalibraionTable:
                     break;
                // Refreshes the report's event list, then rebuilds only the event markers, placed
                // on raw vertex positions.
                case Mibedor.Devices.ChartRecorder.ChangeType.TimedEvents:
                    this.traceSource.Cycle.Report.RefreshEventList();
                    Chart3DXTrace._buildEvents(this, this.verticiesRaw, this.traceSource.Cycle.Report.Events, this.artifactsEvents);
                    break;
                case Mibedor.Devices.ChartRecorder.ChangeType.Results:
                    // New results change the component curves, so everything is rebuilt.
                    Chart3DXTrace._rebuild(this);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Scans averaged Y values between the sample indices for t1 and t2, with the end excluded.
        /// The end is clamped to both the visible count and the array length; for example, indices
        /// 10 and 5000 with 1200 visible samples scan 10 to 1199. Returns float.MaxValue when there
        /// are no vertices or the range is empty.
        /// </summary>
        public float GetMinimumY(float t1, float t2) {
            int r1 = traceSource.AnalysisTimeToSampleIndex(t1);
            int r2 = traceSource.AnalysisTimeToSampleIndex(t2);
            CustomVertex.PositionColored[] pts = this.verticiesAve;
            float min = float.MaxValue;
            if (pts != null) {
                r2 = Math.Min(r2, Math.Min(this.visualSampleCount, pts.Length));
                for (int i = r1; i < r2; i += 1) {
                    if (pts[i].Y < min)
                        min = pts[i].Y;
                }
            }
            return min;
        }

        /// <summary>
        /// Mirror of GetMinimumY; returns float.MinValue when nothing is scanned.
        /// </summary>
        public float GetMaximumY(float t1, float t2) {
            int r1 = traceSource.AnalysisTimeToSampleIndex(t1);
            int r2 = traceSource.AnalysisTimeToSampleIndex(t2);
            CustomVertex.PositionColored[] pts = this.verticiesAve;
            float max = float.MinValue;
            if (pts != null) {
                r2 = Math.Min(r2, Math.Min(this.visualSampleCount, pts.Length));
                for (int i = r1; i < r2; i += 1) {
                    if (pts[i].Y > max)
                        max = pts[i].Y;
                }
            }
            return max;
        }

        /// <summary>
        /// The index is always updated. A negative time gives empty text instead of a formatted
        /// value.
        /// </summary>
        public void SetMouseTicks(float seconds) {
            mouseOverTicks = traceSource.AnalysisTimeToSampleIndex(seconds);

            // Four decimals, so 1.5 seconds shows as "1.5000".
            mouseOverSecondsText = seconds >= 0 ? seconds.ToString("F4") : string.Empty;
        }

        /// <summary>
        /// Returns null when the chosen report is missing. Otherwise it looks for the event closest
        /// to the mouse tick within width ticks. Outside calibration, only filtered events count.
        /// With no such event, the results are asked for information over the window of mouse tick
        /// plus or minus width. Component events report results at their own tick; any other event
        /// yields one line of its text and formatted tick.
        /// </summary>
        public string[] GetMouseOverInformation(int width, bool isCalibration) {
            string[] res = null;
            bool onlyFiltered = !isCalibration;

            var rpt = GetReport(isCalibration);
            var events = rpt == null ? new List<ITimedEvent>() : rpt.Events;
            if(rpt != null) {
                int diff = int.MaxValue;
                int indexOfClosest = -1;
                for(int i = 0; i < events.Count; i += 1) {
                    if(!onlyFiltered || (onlyFiltered && events[i].IsFiltered)) {
                        int diffTest = Math.Abs(events[i].Ticks - mouseOverTicks);
                        // The strict comparison keeps the earlier event on ties. For example, with
                        // the mouse at 100 and width 5, events at 97 and 103 both differ by 3, and
                        // the one earlier in the list wins.
                        if(diffTest <= width && diffTest < diff) {
                            diff = diffTest;
                            indexOfClosest = i;
                        }
                    }
                }
                if(indexOfClosest < 0) {
                    res = rpt.Results.GetInfo(mouseOverTicks - width, mouseOverTicks + width);
                } else {
                    switch((edbAnalysisEventCode)events[indexOfClosest].Code) {
                        case edbAnalysisEventCode.ComponentHigh:
                        case edbAnalysisEventCode.ComponentLow:
                        case edbAnalysisEventCode.ComponentStreak__ToDelete:
                            res = rpt.Results.GetInfo(events[indexOfClosest].Ticks, events[indexOfClosest].Ticks);
                            break;
                        default:
                            res = new string[]{string.Format("{0} @ {1}", events[indexOfClosest].Text, DTAnalysisTicks15.Format(events[indexOfClosest].Ticks))};
                            break;
                    }
                }
            }
            return res;
        }

        public Chart3DXTrace Previous = null;
        public Chart3DXTrace Next = null;

        /// <summary>
        /// Stores the source's extremes in converted units.
        /// </summary>
        private static void _setMinMax(Chart3DXTrace obj) {
            obj.minRaw = obj.traceSource.ConvertRaw(obj.traceSource.Minimum);
            obj.maxRaw = obj.traceSource.ConvertRaw(obj.traceSource.Maximum);
        }

        /// <summary>
        /// The order matters. visualSampleCount is set before the builders run because they skip
        /// events at or past it. The averaged vertices are built before the artifacts because the
        /// artifacts are placed on averaged positions. An empty trace leaves everything untouched.
        /// </summary>
        private static void _rebuild(Chart3DXTrace tObj) {
            if (tObj.traceSource.Length > 0) {
                _updateRawVertices(tObj, 0);
                _setMinMax(tObj);
                tObj.visualSampleCount = tObj.traceSource.Length;
                _updateAveVertices(tObj, 0, tObj.traceSource.Cycle.Report.TimedEventTable);
                _buildCalibratedComponents(tObj, tObj.verticiesAve, tObj.traceSource.Cycle.Report.Results, tObj.artifactsComponents);
                tObj.traceSource.Cycle.Report.RefreshEventList();
                _buildEvents(tObj, tObj.verticiesAve, tObj.traceSource.Cycle.Report.Events, tObj.artifactsEvents);
            }
        }

        /// <summary>
        /// Collects the events published by the result items for this trace's channel and builds
        /// component curves from them. The build runs between BeginAppUpdate and CancelAppUpdate on
        /// the app.
        /// </summary>
        private static void _buildCalibratedComponents(Chart3DXTrace obj, CustomVertex.PositionColored[] verts, IAnalysisResult res, List<View3DX.I3DXArtifact> list) {
            res.App.BeginAppUpdate();
            int chIndex = obj.traceSource.ChannelIndex;
            List<ITimedEvent> events = new List<ITimedEvent>();
            for(int i = 0; i < res.Array.Count; i += 1) {
                IAnalysisResultItem rItem = res.Array[i];
                if(rItem != null && rItem.SensorID == chIndex) {
                    rItem.PublishEvents(events);
                }
            }
            _buildComponents(obj, verts, events, list);
            res.App.CancelAppUpdate();
        }

        private static void _buildComponents(Chart3DXTrace obj, CustomVertex.PositionColored[] verts, List<ITimedEvent> src, List<View3DX.I3DXArtifact> list) {
            int chIndex = obj.traceSource.ChannelIndex;
            float hgt = obj.context.ViewArea.Height / 15f;
            float hgt2 = hgt * 0.55f;
            float hgt3 = hgt2 * 0.45f;
            Object3DXLines curve = new Object3DXLines(obj.owner.AssignedColor);
            Vector3 topH = Vector3.Empty;
            bool highSeen = false;
            Chart3DXTrace._disposeList(list);
            for(int i = 0; i < src.Count; i += 1) {
                if(src[i].SensorIndex == chIndex && src[i].Ticks < obj.visualSampleCount) {
                    // The vertex array may still be null before the first build, and gap vertices
                    // have no meaningful position.
                    if(verts != null && verts[src[i].Ticks].Color != 0) {
                        Vector3 pt = verts[src[i].Ticks].Position;
                        switch(src[i].Code) {
                            case (int)edbAnalysisEventCode.ComponentHigh:
                                curve.AddLineUp(pt, hgt);
                                topH = pt; highSeen = true;
                                break;
                            case (int)edbAnalysisEventCode.ComponentStreak__ToDelete:
                                if(pt.Y != 0) {
                                    String s = src[i].TicksText;
                                    pt.X -= 0.5f;
                                    list.Add(new Object3DXString(s, obj.owner.AssignedColor, pt, 1.5f));
                                }
                                break;
                            case (int)edbAnalysisEventCode.ComponentLow:
                                curve.AddLineUp(pt, hgt2);
                                // Clearing the flag means only the first low after each high is
                                // joined to it.
                                if(highSeen) {
                                    if(pt.X > topH.X)
                                        curve.AddLine(topH, pt);
                                    highSeen = false;
                                }
                                break;
                        }
                    }
                }
            }
            // All lines share one artifact, which is added only if it holds at least one line.
            if(curve.Count > 0)
                list.Add(curve);
        }

        /// <summary>
        /// Disposes and rebuilds the marker list from this channel's visible events that fall on
        /// non-gap vertices. Each marker is a downward line whose length depends on the event code.
        /// Prelim_ codes use 0.55 × 0.45 of one fifteenth of the view height. Codes 6 to 29 use the
        /// full fifteenth. The other listed codes use 55% of it, and unlisted codes draw nothing. A
        /// view height of 300 gives lengths of 4.95, 20 and 11.
        /// </summary>
        private static void _buildEvents(Chart3DXTrace obj, CustomVertex.PositionColored[] verts, List<ITimedEvent> src, List<View3DX.I3DXArtifact> list) {
            // With no vertices yet, the existing markers are left untouched.
            if(verts == null)
                return;
            int chIndex = obj.traceSource.ChannelIndex;
            float hgt = obj.context.ViewArea.Height / 15f;
            float hgt2 = hgt * 0.55f;
            float hgt3 = hgt2 * 0.45f;
            Object3DXLines evLines = new Object3DXLines(obj.owner.AssignedColor);
            Vector3 topH = Vector3.Empty;
            Chart3DXTrace._disposeList(list);
            for(int i = 0; i < src.Count; i += 1) {
                ITimedEvent ev = src[i];
                if(ev.SensorIndex == chIndex && ev.Ticks < obj.visualSampleCount) {
                    if(verts[ev.Ticks].Color != 0) {
                        Vector3 pt = verts[ev.Ticks].Position;
                        switch(ev.Code) {
                            case (int)edbAnalysisEventCode.Prelim_CO2:
                            case (int)edbAnalysisEventCode.Prelim_H2O:
                            case (int)edbAnalysisEventCode.Prelim_N2:
                            case (int)edbAnalysisEventCode.Prelim_NH3:
                            case (int)edbAnalysisEventCode.Prelim_NO:
                            case (int)edbAnalysisEventCode.Prelim_O2:
                            case (int)edbAnalysisEventCode.Prelim_SO2:
                            case (int)edbAnalysisEventCode.Prelim_UNKNOWN:
                                evLines.AddLineDown(pt, hgt3);
                                break;

                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                            case 23:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                            case 28:
                            case 29:
                                evLines.AddLineDown(pt, hgt);
                                break;

                            case 4:
                            case 5:
                            case 30:
                            case 31:
                            case 32:
                            case 33:
                            case 34:
                            case 35:
                            case 36:
                            case 37:
                            case 38:
                            case 39:
                            case 40:
                            case 41:
                            case 42:
                            case 43:
                            case 44:
                            case 45:
                            case 46:
                            case 47:
                            case 48:
                            case 49:
                            case 50:
                            case 51:
                            case 52:
                            case 53:
                            case 54:
                            case 55:
                            case 56:
                            case 57:
                            case 58:
                            case 59:
                            case 60:
                            case 61:
                            case 62:
                            case 63:
                            case 64:
                            case 65:
                            case 66:
                            case 97:
                            case 98:
                            case 99:
                            case 100:
                            case 101:
                                evLines.AddLineDown(pt, hgt2);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            if(evLines.Count > 0)
                list.Add(evLines);
        }

        /// <summary>
        /// Needs at least two samples. The array grows to fit the trace, then samples are converted
        /// from startAt so earlier vertices are reused. X is the sample index times
        /// SecondsPerSample. The existing GPU buffer, if any, is refreshed afterwards.
        /// </summary>
        private static void _updateRawVertices(Chart3DXTrace trace, int startAt) {
            TrxChart.ISampleTrace sampleTrace = trace.traceSource;
            if(sampleTrace != null && sampleTrace.Length > 1) {
                CustomVertex.PositionColored[] verts = trace.verticiesRaw = _getVertexArray(sampleTrace.Length, trace.verticiesRaw);

                float val = sampleTrace.ConvertRaw(sampleTrace[startAt]);
                int len = sampleTrace.Length;
                int color = trace.owner.AssignedColor.ToArgb();
                for(int i = startAt; i < len; i += 1) {
                    verts[i].X = i * trace.traceSource.SecondsPerSample;
                    verts[i].Z = Chart3DXTrace.ZDepth;
                    int v = sampleTrace[i];
                    // int.MinValue marks a missing sample, stored as Y 0 and color 0 so renderers
                    // and builders skip it.
                    if(v == int.MinValue) {
                        verts[i].Y = 0;
                        verts[i].Color = 0;
                    } else {
                        float y = sampleTrace.ConvertRaw(v);
                        verts[i].Y = y;
                        verts[i].Color = color;
                    }
                }
                // A null result means the buffer was too small; Render then creates one sized to
                // the current array.
                trace.vertexBufferRaw = _updateVertexBuffer(trace.vertexBufferRaw, verts, len);
            }
        }

        /// <summary>
        /// An EventTracker walks this channel's events from startAt. Each sample is read through
        /// the filter code active at that index. While ScreenGain is above 1, Y is scaled around
        /// val, the last value seen while gain was at most 1, or the starting value. For example,
        /// with val 2.0, a sample of 2.3 and gain 4, the result is 2.0 + 0.3 × 4 = 3.2.
        /// </summary>
        private static void _updateAveVertices(Chart3DXTrace trace, int startAt, ITimedEventTable events) {
            TrxChart.ISampleTrace sampleTrace = trace.traceSource;
            if(sampleTrace != null && sampleTrace.Length > 1) {
                CustomVertex.PositionColored[] verts = trace.verticiesAve = _getVertexArray(sampleTrace.Length, trace.verticiesAve);
                AnalysisTools.EventTracker scaleTracker = new AnalysisTools.EventTracker(events, sampleTrace.ChannelIndex, startAt);
                float val = sampleTrace.ConvertRaw(Mibedor.Devices.Utilities.AnalysisTools.GetSampleValue((int)scaleTracker.FilterCode, startAt, sampleTrace));
                int len = sampleTrace.Length;
                int color = trace.owner.AssignedColor.ToArgb();
                for(int i = startAt; i < len; i += 1) {
                    // Advancing the tracker first makes FilterCode and ScreenGain reflect the
                    // events up to sample i.
                    scaleTracker.Next(i);
                    verts[i].X = i * trace.traceSource.SecondsPerSample;
                    verts[i].Z = Chart3DXTrace.ZDepth;
                    float y = sampleTrace.ConvertRaw(AnalysisTools.GetSampleValue((int)scaleTracker.FilterCode, i, sampleTrace));
                    if(scaleTracker.ScreenGain > 1)
                        y = (y - val) * scaleTracker.ScreenGain + val;
                    else
                        val = y;
                    verts[i].Y = y;
                    verts[i].Color = color;
                }
                trace.vertexBufferAve = _updateVertexBuffer(trace.vertexBufferAve, verts, len);
            }
        }

        /// <summary>
        /// Capacity comes in multiples of 8192: the quotient plus one, plus one more if there is a
        /// remainder. A length of 10000 first allocates 3 × 8192 = 24576. An existing array is kept
        /// while it is long enough. Otherwise it grows with one extra block, so a length of 30000
        /// gives 6 × 8192. The resize keeps existing contents, which the incremental updates from
        /// startAt depend on.
        /// </summary>
        private static CustomVertex.PositionColored[] _getVertexArray(int traceLength, CustomVertex.PositionColored[] verts) {
            int siz = (traceLength / 8192) + 1;
            if(traceLength % 8192 != 0)
                siz += 1;
            if(verts == null)
                verts = new CustomVertex.PositionColored[siz * 8192];
            else if(verts.Length < traceLength)
                System.Array.Resize<CustomVertex.PositionColored>(ref verts, (siz += 1) * 8192);
            return verts;
        }

        /// <summary>
        /// Copies the first count vertices into the buffer under a discard lock. When the buffer is
        /// smaller than count, it is disposed and null is returned so Render recreates it. A null
        /// or disposed buffer is returned unchanged. DirectX exceptions are ignored and other
        /// exceptions are posted; in both cases the buffer reference is returned.
        /// </summary>
        private static VertexBuffer _updateVertexBuffer(VertexBuffer vertexBuffer, CustomVertex.PositionColored[] verticies, int count) {
            try {
                if(vertexBuffer != null && !vertexBuffer.Disposed && verticies != null) {
                    CustomVertex.PositionColored[] ptsDefault = vertexBuffer.Lock(0, LockFlags.Discard) as CustomVertex.PositionColored[];
                    if(ptsDefault != null) {
                        if(ptsDefault.Length < count) {
                            vertexBuffer.Unlock();
                            vertexBuffer.Dispose();
                            return null;
                        }
                        for(int i = 0; i < count; i += 1) {
                            ptsDefault[i] = verticies[i];
                        }
                        vertexBuffer.Unlock();
                    }
                }
            } catch(Direct3DXException) {
            } catch(DirectXException) {
            } catch(Exception exc) {
                Program.PostException(exc, true);
            }
            return vertexBuffer;
        }

        /// <summary>
        /// Compares only red, green and blue, ignoring alpha.
        /// </summary>
        private static bool _equals(Color c1, Color c2) {
            if(c1.R == c2.R)
                if(c1.G == c2.G)
                    if(c1.B == c2.B)
                        return true;
            return false;
        }

        /// <summary>
        /// Disposes each artifact, then empties the list so it can be refilled.
        /// </summary>
        public static void _disposeList(List<View3DX.I3DXArtifact> list) {
            if(list != null) {
                for(int i = 0; i < list.Count; i += 1) {
                    list[i].Dispose();
                }
            }
            list.Clear();
        }

        /// <summary>
        /// Releases the GPU buffers and resets the artifacts through Reset.
        /// </summary>
        public void Dispose() {
            this.Reset();
        }

        /// <summary>
        /// The text is the trace name and cycle, followed by the first comment line when it is
        /// non-empty.
        /// </summary>
        public override string ToString() {
            string desc = String.Format("({0}) {1}", this.traceSource.Name, this.traceSource.Cycle);
            if(this.Comment != null && this.Comment.Length > 0 && !string.IsNullOrEmpty(this.Comment[0]))
                return desc + " " + this.Comment[0];
            return desc;
        }
    }
}
