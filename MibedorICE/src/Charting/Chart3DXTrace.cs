using System;
using System.Drawing;
using System.Collections.Generic;

using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.DXObjects;
using Mibedor.ICE.Desktop.View3DX;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.ChartRecorder;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace Mibedor.ICE.Charting
{
    /// <summary>
    /// A concrete Trace class provides the object that stores
    /// the next channel of data to be drawn on a chart.
    /// </summary>
    internal class Chart3DXTrace : IDisposable
    {
        /// <summary>
        /// Samples are assumed to arrive at a constant 15 per second. X positions and
        /// second-to-index conversions both depend on this rate.
        /// </summary>
        public const float TicksPerSecond = 15.0f;
        public const float ZDepth = 0.0f;
        /// <summary>
        /// One sample step on the X axis; sample 30 lands at X = 2.0.
        /// </summary>
        public const float XFactor = 1f / TicksPerSecond;

        /// <summary>
        /// Neighbours in a linked chain of traces. This class only declares the links and never
        /// follows them.
        /// </summary>
        public Chart3DXTrace            Previous = null;
        public Chart3DXTrace            Next     = null;

        private Color                                           myColor;
        private AnalysisCycle.SampleTrace                       traceSource;
        private int                                             visualSampleCount;
        private float                                           minRaw;
        private float                                           maxRaw;
        /// <summary>
        /// One vertex per sample. Y is the scaled value, and a Color of 0 marks a missing sample
        /// (int.MinValue in the source).
        /// </summary>
        private CustomVertex.PositionColored[]                  verticiesRaw;
        /// <summary>
        /// Built only by ExecuteSimulation. It stays null until a simulator has run.
        /// </summary>
        private CustomVertex.PositionColored[]                  verticiesSim;        
        private VertexBuffer                                    vertexBufferRaw;
        private VertexBuffer                                    vertexBufferSim;
        private List<I3DXArtifact>                              artifactsDev;
        private List<I3DXArtifact>                              artifactsSim;
        private int[]                                           simSamples;
        /// <summary>
        /// Sample index last passed to SetMouseTicks. It is not range-checked.
        /// </summary>
        private int                                             mouseOverTicks;
        private string                                          mouseOverTicksText = null;        
        private bool                                            enabled = true;
        private I3DXContext                                     context;
        private SolidBrush                                      brush;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public Color AssignedColor
        {
            get { return myColor; }
            set
            {
                // Only RGB is compared, and the stored color is forced opaque, so setting the same
                // RGB with a different alpha does nothing.
                if (!_equals(myColor, value))
                {
                    // Reset and compute new stuff.
                    myColor = Color.FromArgb(255, value);
                    // Vertex arrays are recolored in place. Reset afterwards drops the GPU buffers
                    // so the next Render uploads the new colors.
                    int argb = myColor.ToArgb();
                    // Vertices already marked as missing (Color 0) are overwritten with the new
                    // color too, which stops _buildArtifacts from skipping events at those
                    // samples.
                    if (verticiesRaw != null)
                    {
                        for (int Index = 0; Index < verticiesRaw.Length; Index++)
                            verticiesRaw[Index].Color = argb;
                    }
                    if (artifactsDev != null)
                    {
                        for (int Index = 0; Index < artifactsDev.Count; Index++)
                            artifactsDev[Index].SetColor(value);
                    }
                    if (verticiesSim != null)
                    {
                        for (int Index = 0; Index < verticiesSim.Length; Index++)
                            verticiesSim[Index].Color = argb;
                    }
                    if (artifactsSim != null)
                    {
                        for (int Index = 0; Index < artifactsSim.Count; Index++)
                            artifactsSim[Index].SetColor(value);
                    }
                    // The old brush is disposed before it is replaced. Callers holding the
                    // previous Brush reference must not keep using it.
                    if (brush != null)
                        brush.Dispose();
                    // The brush is built from argb, which is always opaque here.
                    brush = new SolidBrush(Color.FromArgb(argb));
                    Reset();
                }
            }
        }
        /// <summary>
        /// Accesses the drawing brush.
        /// </summary>
        public SolidBrush Brush
        {
            get { return brush; }
        }
        /// <summary>
        /// Accesses reference to source-of-data.
        /// </summary>
        public IDeviceApplication IApp
        {
            get { return traceSource.Cycle.IApp; }
        }
        /// <summary>
        /// Accesses reference to source-of-data.
        /// </summary>
        public AnalysisCycle AnalysisCycle
        {
            get { return traceSource.Cycle; }
        }
        /// <summary>
        /// Accesses reference to source-of-data.
        /// </summary>
        public AnalysisCycle.SampleTrace Trace
        {
            get { return traceSource; }
        }
        /// <summary>
        /// Access the stream id if device report does exist.
        /// </summary>
        public int StreamID
        {
            // -1 means there is no device report yet.
            get { return (traceSource.Cycle.DeviceReport == null) ? -1 : traceSource.Cycle.DeviceReport.Results.StreamID; }
        }
        /// <summary>
        /// Accesses the trace sample name.
        /// </summary>
        public string Name
        {
            get { return traceSource.Name; }
        }
        public bool CanSimulate
        {
            get { return traceSource.GetSimulator() != null; }
        }
        /// <summary>
        /// Accesses the minimum raw value of the trace.
        /// </summary>
        public float Minimum
        {
            get { return minRaw; }
        }
        /// <summary>
        /// Accesses the maximum raw value of the trace.
        /// </summary>
        public float Maximum
        {
            get { return maxRaw; }
        }
        /// <summary>
        /// Accesses the number of samples on the trace.
        /// </summary>
        public int SampleCount
        {
            get { return traceSource.Length; }
        }
        /// <summary>
        /// Accesses the sample index data.
        /// </summary>
        public int this[int index]
        {
            get { return traceSource[index]; }
        }
        /// <summary>
        /// Accesses the number of seconds to-draw, which is the number
        /// of samples of source-data assuming (constant) 15Hz.
        /// </summary>
        public float LastSecond
        {
            // Seconds spanned by the source; 45 samples give 3.0 s.
            get { return traceSource.Length * XFactor; }
        }
        /// <summary>
        /// Access the sample brief.
        /// </summary>
        public string Brief
        {
            get { return traceSource.Brief; }
        }
        /// <summary>
        /// Gets/Sets the comment (usually based on bookmark).
        /// </summary>
        public string[] Comment
        {
            get { return traceSource.Comment;  }
            set { traceSource.Comment = value; }
        }
        /// <summary>
        /// If you hover a mouse over a chart, we will need a method
        /// for updating this ticks only and the method will retrieve
        /// the Y value at that respective point as a formatted string.
        /// If the location of the mouse is not in the trace, then the
        /// text points to Empty string.
        /// </summary>
        public int MouseOverTicks
        {
            get { return mouseOverTicks; }
        }
        /// <summary>
        /// Accesses the mouse over text only while the MouseOverTicks is updated.
        /// </summary>
        public string MouseOverTicksText
        {
            get { return mouseOverTicksText; }
        }
        /// <summary>
        /// Accesses the simulated data, but it may be null.
        /// </summary>
        public int[] SimData
        {
            get { return simSamples; }
        }
        /// <summary>
        /// Classes are intended to be public in development, but are internally used only
        /// so no one can have access except that specific instance.  The Super-Trace keeps
        /// a private variable of its current color selection.  The Individual-Trace keeps a
        /// duplicate calculated instances of color with the requested transparency adjustment.
        /// This balances and preserves processor throughput only to recalculate colors when a
        /// color-changes occurrence happens.  Otherwise, we use in-place values of color.
        /// </summary>
        public Chart3DXTrace(I3DXContext pContext, int pOrdinal, AnalysisCycle.SampleTrace pTrace, int pColor)
        {            
            context = pContext;
            traceSource = pTrace;
            // Only the low 24 bits are used as RGB, and alpha is forced to 255. 0x00FF8040 gives
            // R=255, G=128, B=64.
            myColor = Color.FromArgb(255, (pColor >> 16) & 0xFF, (pColor >> 8) & 0xFF, (pColor & 0xFF));
            brush = new SolidBrush(myColor);
            // Min/max are taken before the vertices are built. _buildRawVertex does nothing for an
            // empty source, so these may be the only values set.
            _setMinMax(this);
            _buildRawVertex(this);
            // Registered last so that appended samples are only processed once the vertex state
            // above exists.
            traceSource.SetCallback(new AnalysisCycle.SampleTrace.OnSamplesAdded(OnSamplesAdded));
        }
        /// <summary>
        /// A convenience method for simply returning the report of this trace.
        /// </summary>
        public AnalysisReportGroup GetReport(bool simulated)
        {
            return traceSource.Cycle.GetReport(simulated);
        }
        /// <summary>
        /// Returns either raw or simulated Y value at the given tick
        /// else if it i out fo range, it returns float.MinValue.
        /// </summary>
        public float GetYAtTick(int ticks, bool isSim)
        {
            // Returns float.MinValue when there is no vertex at that tick. SetMouseTicks treats
            // that value as "nothing under the mouse".
            CustomVertex.PositionColored[] verts = (isSim) ? verticiesSim : verticiesRaw;
            int total = (verts == null) ? -1 : verts.Length;
            return (ticks >= 0) && (ticks < total) ? verts[ticks].Y : float.MinValue;
        }
        /// <summary>
        /// If you detect that content has been changed for any of the
        /// tables involved like console spot stuff, the search the source
        /// and get a new instance of this object.  It is possible for the user
        /// to click the smoothing option and so he thinks he is enhancing display.
        /// All sorts of opportunities for changes, adds, etc.
        /// </summary>
        public void Reset()
        {
            // Zero makes the next OnSamplesAdded rewrite vertices from sample 0. Render resets it
            // when it recreates the buffer.
            visualSampleCount = 0;
            // GPU buffers are released here; the vertex arrays are kept, and Render rebuilds the
            // buffers from them on demand.
            if (vertexBufferRaw != null) vertexBufferRaw.Dispose();
            vertexBufferRaw = null;
            if (vertexBufferSim != null) vertexBufferSim.Dispose();
            vertexBufferSim = null;
            if (artifactsDev != null)
            {
                for (int Index = 0; Index < artifactsDev.Count; Index++)
                    artifactsDev[Index].Reset();
            }
            if (artifactsSim != null)
            {
                for (int Index = 0; Index < artifactsSim.Count; Index++)
                    artifactsSim[Index].Reset();
            }
        }
        /// <summary>
        /// Draws the artifacts first, then the raw trace, then the simulated trace if isSim is set.
        /// Any failure is reported rather than thrown, so one bad trace does not stop the frame.
        /// </summary>
        public void Render(Device dev, Sprite sprite, bool isSim, bool is3D)
        {
            try
            {
                // The source may have had fewer than two samples at construction, so a build is
                // retried here. It stays null until there is enough data.
                if (verticiesRaw == null)
                    _buildRawVertex(this);
                if (verticiesRaw != null)
                {
                    PrimitiveType pt = PrimitiveType.LineStrip;
                    // A points-only recorder draws each sample as a point instead of joining them.
                    if (traceSource.Cycle.Recorder.IsPointsOnly)
                        pt = PrimitiveType.PointList;
                    List<I3DXArtifact> artifacts = (isSim) ? artifactsSim : artifactsDev;
                    if (artifacts != null)
                    {
                        // In 3D mode, text artifacts (IsString) are skipped and only the line
                        // markers are drawn.
                        if (is3D)
                        {
                            for (int Index = 0; Index < artifacts.Count; Index++)
                            {
                                if (!artifacts[Index].IsString)
                                    artifacts[Index].Render(dev, sprite, context);
                            }
                        }
                        else
                        {
                            for (int Index = 0; Index < artifacts.Count; Index++)
                            {
                                artifacts[Index].Render(dev, sprite, context);
                            }
                        }
                    }
                    // Create-if-not-there or dirty check is only needed.
                    if ((vertexBufferRaw == null) || (vertexBufferRaw.Disposed))
                    {
                        // Pool.Default buffers are lost when the device resets, so the Disposed
                        // check makes Render recreate them.
                        vertexBufferRaw = new VertexBuffer(typeof(CustomVertex.PositionColored), verticiesRaw.Length, dev,
                            Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                        vertexBufferRaw.SetData(verticiesRaw, 0, LockFlags.None);
                        // verticiesRaw can be larger than the source after the 2048-sample growth
                        // in OnSamplesAdded. Only samples actually present are drawn.
                        visualSampleCount = Math.Min(traceSource.Length, verticiesRaw.Length);
                    }
                    // A line strip of n vertices has n-1 segments. A point list drawn with the
                    // same count leaves out the last point.
                    int primCount = visualSampleCount - 1;
                    dev.VertexFormat = CustomVertex.PositionColored.Format;
                    dev.SetStreamSource(0, vertexBufferRaw, 0);
                    dev.DrawPrimitives(pt, 0, primCount);
                    if (isSim && (verticiesSim != null))
                    {
                        if ((vertexBufferSim == null) || (vertexBufferSim.Disposed))
                        {
                            // The buffer is sized from the raw vertex count, and the simulated
                            // trace is drawn with the raw primCount, so both traces are assumed to
                            // have the same length.
                            vertexBufferSim = new VertexBuffer(typeof(CustomVertex.PositionColored), verticiesRaw.Length, dev,
                                Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                            vertexBufferSim.SetData(verticiesSim, 0, LockFlags.None);
                        }
                        dev.VertexFormat = CustomVertex.PositionColored.Format;
                        dev.SetStreamSource(0, vertexBufferSim, 0);
                        dev.DrawPrimitives(pt, 0, primCount);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.PostException(ex, true);
            }
        }
        public ATraceSimulator ExecuteSimulation()
        {
            // The same color space must be preserved.  We are doing logic processing. 
            ATraceSimulator simulator = traceSource.GetSimulator();
            if (simulator != null)
            {
                // The simulator produces its own samples and events. The simulated vertices and
                // artifacts are rebuilt from those outputs, not from the device report.
                simulator.Process(traceSource, traceSource.Cycle.Recorder.IAppEnv);
                simSamples = simulator.SampleData;
                verticiesSim = _createVerts(this, traceSource, simSamples, simulator.Report.Events, true);
                artifactsSim = _buildArtifacts(this, verticiesSim, simulator.Report.Events);
                // The simulated buffer is dropped so the next Render uploads the new simulated
                // vertices.
                if (vertexBufferSim != null) vertexBufferSim.Dispose();
                vertexBufferSim = null;
            }
            return simulator;
        }
        /// <summary>
        /// If changes were made (like ticksOnly is being set or
        /// gain/filter is being modified, etc), this is the algorithm
        /// to figure out what to do next.
        /// </summary>
        public void OnContentChanged()
        {
            // Order matters here: the buffers go first, then min/max, then the vertices are
            // rebuilt with the new scaling.
            Reset();
            _setMinMax(this);
            _buildRawVertex(this);
        }
        /// <summary>
        /// Upon appending a packet to a trace, this method is
        /// invoked and the buffering occurs.
        /// </summary>
        public void OnSamplesAdded(AnalysisCycle.SampleTrace trace)
        {
            // Only samples past visualSampleCount are new; returning early avoids redrawing work
            // that is already done.
            if (traceSource.Length > visualSampleCount)
            {
                if (verticiesRaw == null)
                    _buildRawVertex(this);
                else
                {
                    if (traceSource.Length > verticiesRaw.Length)
                    {
                        // The array grows by at least 2048 vertices at a time, so frequent small
                        // packets do not each cause a reallocation.
                        int amt = Math.Max(traceSource.Length - verticiesRaw.Length, 2048);
                        Array.Resize(ref verticiesRaw, verticiesRaw.Length + amt);
                    }
                    // This is computed on every call but is not used below.
                    bool is3D = (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode._3DSpace);
                    int argb = myColor.ToArgb();
                    for (; visualSampleCount < traceSource.Length; visualSampleCount++)
                    {
                        float x = visualSampleCount * XFactor;
                        // Appended samples use GetScaledValue directly, without the gain-event
                        // scaling that _createVerts applies to the full build.
                        float minMax = traceSource.GetScaledValue(visualSampleCount);
                        verticiesRaw[visualSampleCount].X = x;
                        verticiesRaw[visualSampleCount].Y = minMax;
                        verticiesRaw[visualSampleCount].Z = ZDepth;
                        verticiesRaw[visualSampleCount].Color = argb;
                    }
                    // The result may be null if the existing buffer is too small. Render then
                    // recreates the buffer at full size.
                    vertexBufferRaw = _updateVertexBuffer(vertexBufferRaw, verticiesRaw, visualSampleCount);
                }
                minRaw = traceSource.ConvertRaw(traceSource.Minimum);
                maxRaw = traceSource.ConvertRaw(traceSource.Maximum);
            }
        }
        /// <summary>
        /// If the device report changes, then this is a callback in order
        /// to adjust to changes in data.
        /// </summary>
        public void OnRxAnalysisInfo(ChangeType ct)
        {
            switch (ct)
            {
                case ChangeType.Report:
                case ChangeType.Events:
                    // Artifacts are rebuilt from the current raw vertices, so events past
                    // visualSampleCount are dropped.
                    artifactsDev = _buildArtifacts(this, verticiesRaw, traceSource.Cycle.DeviceReport.Events);
                    break;
                case ChangeType.Results:
                    // New results change the samples, so the GPU buffers are dropped and the
                    // vertices rebuilt.
                    Reset(); _buildRawVertex(this);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// For any given timeline intent, get the minimum data item on the
        /// channel of data.
        /// </summary>
        public float GetMinimumY(float t1, float t2)
        {
            // Both ends are clamped to the cycle's sample range. i2 is exclusive, so the last
            // sample is never included.
            int i1 = convertSecondsToSampleIndex(t1);
            int i2 = convertSecondsToSampleIndex(t2);
            CustomVertex.PositionColored[] verts = verticiesRaw;
            float min = float.MaxValue;
            if (verts != null)
            {
                // The range comes from the cycle's SampleCount rather than from verts.Length, so
                // it relies on the two lengths matching.
                for (int Index = i1; Index < i2; Index++)
                    if (verts[Index].Y < min)
                        min = verts[Index].Y;
            }
            // Returns float.MaxValue when there are no vertices or the range is empty. GetMaximumY
            // returns float.MinValue in the same case.
            return min;
        }
        /// <summary>
        /// For any given timeline intent, get the maximum data item on the
        /// channel of data.
        /// </summary>
        public float GetMaximumY(float t1, float t2)
        {
            int i1 = convertSecondsToSampleIndex(t1);
            int i2 = convertSecondsToSampleIndex(t2);
            CustomVertex.PositionColored[] verts = verticiesRaw;
            float max = float.MinValue;
            if (verts != null)
            {
                for (int Index = i1; Index < i2; Index++)
                    if (verts[Index].Y > max)
                        max = verts[Index].Y;
            }
            return max;
        }
        /// <summary>
        /// If you hover a mouse over a chart, we will need a method
        /// for updating this ticks only and the method will retrieve
        /// the Y value at that respective point as a formatted string.
        /// If the location of the mouse is not in the trace, then the
        /// text points to Empty string.
        /// </summary>
        public void SetMouseTicks(int ticks, bool isSim)
        {
            mouseOverTicks = ticks;
            float yValue = GetYAtTick(mouseOverTicks, isSim);
            // F4 gives four decimals, so 1.23456 shows as "1.2346". An empty string means no value
            // at that tick.
            mouseOverTicksText = (yValue != float.MinValue) ? yValue.ToString("F4") : string.Empty;
        }
        private static VertexBuffer _updateVertexBuffer(VertexBuffer buffer, CustomVertex.PositionColored[] verts, int count)
        {
            try
            {
                if ((buffer != null) && (!buffer.Disposed) && (verts != null))
                {
                    // Discard throws away the previous contents, so every vertex up to count is
                    // copied again.
                    CustomVertex.PositionColored[] output = buffer.Lock(0, LockFlags.Discard) as CustomVertex.PositionColored[];
                    if (output != null)
                    {
                        // A buffer too small for the grown array is disposed and null is returned,
                        // so the caller must recreate it.
                        if (output.Length < count)
                        {
                            buffer.Unlock();
                            buffer.Dispose();
                            return null;
                        }
                        for (int Index = 0; Index < count; Index++)
                            output[Index] = verts[Index];
                        buffer.Unlock();
                    }
                }
            }
            catch (Microsoft.DirectX.Direct3D.Direct3DXException)
            {
                // This one is called when the user is clicking zoom-resize-zoom-resize,
                // and the object is suddenly disposed. It doesn't kill the app, and if
                // you search, stack-overflow knows of this and nobody has mention of
                // failing to recover.  Using Try/Catch and searching for the pauses should work.
            }
            catch (Microsoft.DirectX.DirectXException)
            {
                // Same stuff as above.
            }
            catch (Exception ex)
            {
                Program.PostException(ex, true);
            }
            return buffer;
        }
        /// <summary>
        /// Needs a non-empty source and a DeviceReport. _createVerts returns null for a single
        /// sample, so verticiesRaw may still be null after this call.
        /// </summary>
        private static void _buildRawVertex(Chart3DXTrace obj)
        {
            if ((obj.traceSource.Length > 0) && (obj.traceSource.Cycle.DeviceReport != null))
            {
                obj.verticiesRaw = _createVerts(obj,
                    obj.traceSource,
                    obj.traceSource.Cycle.DeviceReport.Events, true);
                _setMinMax(obj);
                // Every sample is now represented, so OnSamplesAdded only processes samples added
                // from here on.
                obj.visualSampleCount = obj.traceSource.Length;
                obj.artifactsDev = _buildArtifacts(obj, obj.verticiesRaw, obj.traceSource.Cycle.DeviceReport.Events);
            }
        }
        private static List<I3DXArtifact> _buildArtifacts(Chart3DXTrace obj, CustomVertex.PositionColored[] verts, List<ITimedEvent> src)
        {
            List<I3DXArtifact> artifacts = new List<I3DXArtifact>();
            // The existing simulated artifacts are disposed whichever list is being built, so
            // rebuilding the device artifacts also invalidates the simulated ones.
            if (obj.artifactsSim != null)
            {
                for (int Index = 0; Index < obj.artifactsSim.Count; Index++)
                    obj.artifactsSim[Index].Dispose();
            }
            int ordinal = obj.traceSource.Ordinal;
            // Marker heights are proportional to the view height: major is 0.55 of a full marker,
            // and minor is 0.45 of a major (about 0.25 of a full one).
            float heightOfTicks = (float)obj.context.ViewArea.Height / (float)Chart3DXTrace.TicksPerSecond;
            float heightMajorTicks = heightOfTicks * 0.55f;
            float heightMinorTicks = heightMajorTicks * 0.45f;
            // All line markers for this trace go into a single object, giving one line artifact
            // per trace.
            Object3DXLines manyLines = new Object3DXLines(obj.myColor);
            Vector3 startVector = Vector3.Empty;
            bool startVectorIsSet = false;
            for (int Index = 0; Index < src.Count; Index++)
            {
                // Only events for this trace's sensor ordinal are drawn.
                if (src[Index].SensorIndex == ordinal)
                {
                    // Events past the visible samples, or at missing samples (Color 0), are
                    // skipped.
                    if ((verts != null) && (src[Index].Ticks < verts.Length) &&
                        (src[Index].Ticks < obj.visualSampleCount) && (verts[src[Index].Ticks].Color != 0))
                    {
                        Vector3 vertex = verts[src[Index].Ticks].Position;
                        switch (src[Index].Code)
                        {
                            case 240: // ACQ_RST
                                manyLines.AddLineUp(vertex, heightOfTicks);
                                // The start point is remembered so the next 242 event can draw a
                                // connecting span from it.
                                startVector = vertex;
                                startVectorIsSet = true;
                                break;
                            case 241: // Sqitx
                                // No label is drawn at Y 0.
                                if (vertex.Y != 0)
                                {
                                    string intMS = src[Index].TicksText;
                                    // The label is shifted half a unit left so it sits roughly
                                    // centered on the event.
                                    vertex.X -= 0.5f;
                                    artifacts.Add(new Object3DXString(intMS, obj.myColor, vertex, 1.5f));
                                }
                                break;
                            case 242: // Sqirx
                                manyLines.AddLineUp(vertex, heightMajorTicks);
                                // A span is drawn only when a 240 came first and lies to the left.
                                // The start point is cleared either way, so the pairs never chain.
                                if ((startVectorIsSet) && (vertex.X > startVector.X))
                                {
                                    manyLines.AddLine(startVector, vertex);
                                }
                                startVectorIsSet = false;
                                break;
                            case 224: // NOF
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 225: // TICK_RX
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 226: // TICK_TX
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 227: // Sum
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 228: // NotUsed
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 229: // NotUsed
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 230: // Bounds
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 231: // APP_PREP
                                manyLines.AddLineDown(vertex, heightMinorTicks);
                                break;
                            case 6: // NONE             
                            case 7: // NONE
                            case 8: // COMMAND_RCVD
                            case 9: // SYNC_POSITIVE
                            case 10: //SYNC_NEGATIVE
                            case 11: //CH_INIT
                            case 12: //SETUP_SNTEST
                            case 13: //FAIL_TO_SUSPECT
                            case 14: //STAGE_TIMEOUT
                            case 15: //STAGE_PREMATURE
                            case 16: //STAGE_PREMATURE_ACQ
                            case 17: //BAD_SEQ
                            case 18: //DATA_RATE_MISMATCH
                            case 19: //RESP_SEMANTIC_ERROR
                            case 20: //RESP_WRONG_SENSOR
                            case 21: //RESP_WRONG_COMMAND
                            case 22: //RESP_INCORRECT_PARM
                            case 23: //BAD_DATA_RCVD
                            case 24: //BAD_MOTION_RCVD
                            case 25: //SENSOR_TIMEOUT
                            case 26: //SENSOR_NOT_FOUND
                            case 27: //SENSOR_NOT_SUPPORTED
                            case 28: //SENSOR_WAS_SUSPECT
                            case 29: //SENSOR_NOT_PERMITTED
                                manyLines.AddLineDown(vertex, heightOfTicks);
                                break;
                            case 4:  //ACQ_RETRY
                            case 5:  //ACQ_FAIL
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
                                // Event
                                manyLines.AddLineDown(vertex, heightMajorTicks);
                                break;
                            case 67: //RESP_ACQ_SENSOR
                                break;
                            case 68: //RESP_ACK
                                break;
                            case 69: //RESP_NACK_UNSPECIFIED
                                break;
                            case 70: //RESP_NACK_ECHO_ERROR
                                break;
                            case 71: //RESP_NACK_SEQUENCE_ERROR
                                break;
                            case 72: //RESP_NACK_COMMAND_NOT_VALID
                                break;
                            case 73: //RESP_NACK_PARAMETER_NOT_VALID
                                break;
                            case 74: //RESP_NACK_NO_RESPONSE
                                break;
                            case 75: //RESP_CONTINUOUS_MODE_ENABLED
                                break;
                            case 76: //RESP_CONTINUOUS_MODE_DISABLED
                                break;
                            case 77: //RESP_SENSOR_INFO
                                break;
                            case 78: //RESP_READ_BACKEMF_CABLE
                                break;
                            case 79: //RESP_WRITE_BACKEMF_CABLE_ACK
                                break;
                            case 80: //RESP_WRITE_BACKEMF_CABLE_NACK
                                break;
                            case 81: //RESP_READ_CNVT
                                break;
                            case 82: //RESP_WRITE_CNVT_ACK
                                break;
                            case 83: //RESP_WRITE_CNVT_NACK
                                break;
                            case 84: //MODE_UNDEF
                                break;
                            case 85: //MODE_XMIT
                                break;
                            case 86: //MODE_SEQ_RT
                                break;
                            case 87: //MODE_IGN_RT
                                break;
                            case 88: //MODE_EMG
                                break;
                            case 89: //MODE_LOCK
                                break;
                            case 90: //MODE_CONFIG
                                break;
                            case 91: //MODE_MTS_EXIT
                                break;
                            case 92: //MODE_REJECT
                                break;
                            case 93: //NO_STATE
                                break;
                            case 94: //STATE_XMIT
                                break;
                            case 95: //STATE_ENTER
                                break;
                            case 96: //STATE_LEAVE
                                break;
                            case 232: //CONNECTED
                                break;
                            case 233: //Header
                                break;
                            case 234: //OPENED
                                break;
                            case 235: //CLOSED
                                break;
                            case 236: //SUMSNC
                                break;
                            case 237: //Freq_i
                                break;
                            case 238: //Freq_f
                                break;
                            case 239: //Clocks                                
                                break;
                        }
                    }
                }
            }
            // An empty line set is not added, so an empty list means there is nothing to draw.
            if (manyLines.Count > 0)
                artifacts.Add(manyLines);
            return artifacts;
        }
        private static void _setMinMax(Chart3DXTrace obj)
        {
            // The source extremes are put through the same ConvertRaw as the vertices, so
            // Minimum/Maximum match the units of Y.
            obj.minRaw = obj.traceSource.ConvertRaw(obj.traceSource.Minimum);
            obj.maxRaw = obj.traceSource.ConvertRaw(obj.traceSource.Maximum);
        }
        private static CustomVertex.PositionColored[] _createVerts(Chart3DXTrace trace, AnalysisCycle.SampleTrace sampleTrace,
            List<ITimedEvent> events, bool isRaw)
        {
            // Fewer than two samples returns null. Callers treat null as "not built yet".
            if ((sampleTrace != null) && (sampleTrace.Length > 1))
            {
                // This is the baseline that gain scaling stretches values away from; it begins at
                // the first sample.
                float minRaw = sampleTrace.ConvertRaw(sampleTrace[0]);
                float gainFactor = 1.0f;
                int eventIndex = 0;
                int count = sampleTrace.Length;
                CustomVertex.PositionColored[] output = new CustomVertex.PositionColored[count];
                int argb = trace.myColor.ToArgb();
                for (int Index = 0; Index < count; Index++)
                {
                    // While events to process and we are hitting an
                    // events listed in the event table, then...
                    if (eventIndex < events.Count)
                    {
                        // Events are consumed in order, at most one per sample. The list must be
                        // sorted by Ticks, and events sharing a tick are applied on successive
                        // samples.
                        if (Index >= events[eventIndex].Ticks)
                        {
                            float oldGain = gainFactor;
                            switch (events[eventIndex].Code)
                            {
                                case 0xE0: // NOD_CNVT_CHANGE_GF1X
                                    gainFactor = 1.0f;
                                    break;
                                case 0xE1: // NOD_CNVT_CHANGE_GF2X
                                    gainFactor = 2.0f;
                                    break;
                                case 0xE2: // NOD_CNVT_CHANGE_GF5X
                                    gainFactor = 5.0f;
                                    break;
                                case 0xE3: // NOD_CNVT_CHANGE_GF10X
                                    gainFactor = 10f;
                                    break;

                                case 0xE4: // NOD_CNVT_CHANGE_GF20X
                                    gainFactor = 20f;
                                    break;

                                case 0xE5: // NOD_CNVT_CHANGE_GF30X
                                    gainFactor = 30f;
                                    break;

                                case 0xE6: // NOD_CNVT_CHANGE_GF40X
                                    gainFactor = 40f;
                                    break;

                                case 0xE7: // NOD_CNVT_CHANGE_GF50X
                                    gainFactor = 50f;
                                    break;
                                default:
                                    break;
                            }
                            eventIndex++;
                            // The baseline is taken again only when leaving 1x gain. With a
                            // baseline of 2.0, a value of 2.5 at 10x becomes (2.5-2.0)*10+2.0 =
                            // 7.0.
                            if ((oldGain != gainFactor) && (oldGain == 1f))
                                minRaw = sampleTrace.ConvertRaw(sampleTrace[Index]);
                        }
                    }
                    output[Index].X = ((float)Index) * XFactor;
                    output[Index].Z = 0f;
                    int preValue = sampleTrace[Index];
                    // int.MinValue marks a missing sample. It is drawn at Y 0 with color 0, which
                    // _buildArtifacts uses to skip it.
                    if (preValue == int.MinValue)
                    {
                        output[Index].Y = 0f;
                        output[Index].Color = 0;
                    }
                    else
                    {
                        float minMax = sampleTrace.ConvertRaw(preValue);
                        // This timeline action produces pounding raw data, which
                        // is acceptable so that we see upticks on request otherwise
                        // no ticks shown.
                        // Software cannot make the assertion to use ACQ_RST timing
                        // event because it is never sent.
                        if (gainFactor > 1f)
                            minMax = (minMax - minRaw) * gainFactor + minRaw;
                        output[Index].Y = minMax;
                        output[Index].Color = argb;
                    }
                }
                return output;
            }
            else
                return null;
        }
        /// <summary>
        /// Simulated variant: reads from values instead of the source samples, but converts each
        /// value with the source's ConvertRaw.
        /// </summary>
        private static CustomVertex.PositionColored[] _createVerts(Chart3DXTrace trace, AnalysisCycle.SampleTrace sampleTrace, 
            int[] values, List<ITimedEvent> events, bool isRaw)
        {
            if ((values != null) && (values.Length > 1))
            {
                float minRaw = sampleTrace.ConvertRaw(values[0]);
                float gainFactor = 1.0f;
                int eventIndex = 0;
                int count = values.Length;
                int argb = trace.myColor.ToArgb();
                CustomVertex.PositionColored[] output = new CustomVertex.PositionColored[count];
                for (int Index = 0; Index < count; Index++)
                {
                    // While events to process and we are hitting an
                    // events listed in the event table, then...
                    if (eventIndex < events.Count)
                    {
                        if (Index >= events[eventIndex].Ticks)
                        {
                            float oldGain = gainFactor;
                            switch (events[eventIndex].Code)
                            {
                                case 0xE0: // NOD_CNVT_CHANGE_GF1X
                                    gainFactor = 1.0f;
                                    break;
                                case 0xE1: // NOD_CNVT_CHANGE_GF2X
                                    gainFactor = 2.0f;
                                    break;
                                case 0xE2: // NOD_CNVT_CHANGE_GF5X
                                    gainFactor = 5.0f;
                                    break;
                                case 0xE3: // NOD_CNVT_CHANGE_GF10X
                                    gainFactor = 10f;
                                    break;

                                case 0xE4: // NOD_CNVT_CHANGE_GF20X
                                    gainFactor = 20f;
                                    break;

                                case 0xE5: // NOD_CNVT_CHANGE_GF30X
                                    gainFactor = 30f;
                                    break;

                                case 0xE6: // NOD_CNVT_CHANGE_GF40X
                                    gainFactor = 40f;
                                    break;

                                case 0xE7: // NOD_CNVT_CHANGE_GF50X
                                    gainFactor = 50f;
                                    break;
                                default:
                                    break;
                            }
                            eventIndex++;
                            // The baseline is taken from the previous value here, unlike the raw
                            // variant. At Index 0 the first value is used.
                            if ((oldGain != gainFactor) && (oldGain == 1f))
                                minRaw = sampleTrace.ConvertRaw(values[Math.Max(Index - 1, 0)]);
                        }
                    }
                    output[Index].X = ((float)Index) * XFactor;
                    output[Index].Z = 0f;
                    int preValue = values[Index];
                    if (preValue == int.MinValue)
                    {
                        output[Index].Y = 0f;
                        output[Index].Color = 0;
                    }
                    else
                    {
                        float minMax = sampleTrace.ConvertRaw(preValue);
                        // This timeline action produces pounding raw data, which
                        // is acceptable so that we see upticks on request otherwise
                        // no ticks shown.
                        // Software cannot make the assertion to use ACQ_RST timing
                        // event because it is never sent.
                        if (gainFactor > 1f)
                        {
                            // Under gain the baseline follows any lower value down, so scaled
                            // points never drop below it.
                            if (minMax < minRaw)
                                minRaw = minMax;
                            minMax = (minMax - minRaw) * gainFactor + minRaw;
                        }
                        output[Index].Y = minMax;
                        output[Index].Color = argb;
                    }
                }
                return output;
            }
            else
                return null;
        }
        private static VertexBuffer _createVBuf(Device dev, CustomVertex.PositionColored[] verts) 
        {
            if ((verts != null) && (verts.Length > 1))
            {
                VertexBuffer vBuf = new VertexBuffer(typeof(CustomVertex.PositionColored), verts.Length, dev,
                    Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                vBuf.SetData(verts, 0, LockFlags.None);
                return vBuf;
            }
            return null;
        }
        private static ushort _findMidSumationTick(List<ITimedEvent> events, int eventIndex, ushort startTicks)
        {
            do
            {
                // Looks from eventIndex for the first event with code 30. The tick returned is
                // halfway between startTicks and that event, e.g. 100 and 140 give 120. If none is
                // found, startTicks is returned.
                if (events[eventIndex].Code == 30)
                    return (ushort)(startTicks + (events[eventIndex].Ticks - startTicks) / 2);
            }
            while (++eventIndex < events.Count);
            return startTicks;
        }
        private static bool _equals(Color c1, Color c2)
        {
            // Use this instead, because A is not 100%
            if (c1.R == c2.R)
                if (c1.G == c2.G)
                    if (c1.B == c2.B)
                        return true;
            return false;
        }
        /// <summary>
        /// When one wants to find out a particular item in seconds
        /// is the bounce off pt, this method will achieve this.
        /// It is very simple, because it assumes that the user really
        /// cannot zoom that finely.  He is likely done when there are
        /// about 1/2 of the ticks spread across the screen.
        /// </summary>
        /// <returns>computed index</returns>
        private int convertSecondsToSampleIndex(float seconds)
        {
            // Truncates, so 2.99 s at 15/s gives sample 44. The result is clamped to 0 through
            // SampleCount-1.
            int ticks = (int)(seconds * TicksPerSecond);
            if (ticks >= traceSource.Cycle.SampleCount) ticks = traceSource.Cycle.SampleCount - 1;
            if (ticks < 0) ticks = 0;
            return ticks;
        }
        public void Dispose()
        {
            // Only the GPU buffers and artifact state are released here. The brush and the sample
            // callback stay in place.
            Reset();
        }
        public override string ToString()
        {
            string intro = string.Format("({0}) {1}", traceSource.Name, traceSource.Cycle.ToString());
            string[] comments = this.Comment;
            if ((comments != null) && (comments.Length > 0) && (!string.IsNullOrEmpty(comments[0])))
                return intro + " " + comments[0];
            else
                return intro;
        }
    }
}
