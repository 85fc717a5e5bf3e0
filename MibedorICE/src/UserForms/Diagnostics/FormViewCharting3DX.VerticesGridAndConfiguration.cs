/*
 * Turns a trace's raw samples into colored DirectX vertices, draws a background grid, and stores
 * the chart's display settings. TraceSegment builds its vertex array in full on first sync, then
 * appends only newly arrived samples and copies the array into its vertex buffer. It also rebuilds
 * event markers from the cycle's device or simulation report. Grid3DX builds its grid on first
 * render after a Reset, sized to the active chart's bounds, and Configuration loads a versioned
 * binary file when constructed and rewrites it whenever a setting changes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Mibedor.Hardware.Measurements;
using Mibedor.Hardware.Diagnostics;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.View3DX;
using Mibedor.ICE.Desktop.DXObjects;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.MultiChannelChartRecorder;
using Mibedor.ICE.UserForms.Calibration;
using Mibedor.ICE.Util;
using Mibedor.ICE.Util.Reporting.CDPaks;
using Mibedor.ICE.UserForms.Util;
using Mibedor.ICE.UserForms.Calibration.MeasurementSensors;
using Mibedor.ICE.Types.Geometric;
using Mibedor.ICE.Environment;

using MinMax = Mibedor.Hardware.Measurements.MinMax;
using AppCtx = Mibedor.ICE.Environment.App.ApplicationContext;
using SettingIO = Mibedor.ICE.Desktop.SettingsIO;

namespace Mibedor.ICE.UserForms.Diagnostics
{
    internal partial class FormViewCharting3DX : DeskContent
    {
        /// <summary>
        /// Four presentation states numbered 0 to 3.
        /// </summary>
        private enum PresentationState
        {
            Empty   = 0,
            Live    = 1,
            Review  = 2,
            Simulated = 3
        }

        /// <summary>
        /// Pairs a short text with a longer description.
        /// </summary>
        private struct contextInfo
        {
            public string Brief;
            public string Desc;

            public contextInfo(string brief, string desc)
            {
                Brief = brief;
                Desc  = desc;
            }
        }

        private partial class StripChart3DX : Mibedor.ICE.Desktop.DXObjects.Object3DX, IDisposable
        {
            public partial class Cycle3DX
            {
                public partial class TraceSegment
                {
                    /// <summary>
                    /// Brings the vertex array up to date with the source trace. With no array yet,
                    /// it does a full build through _buildVertexInfo. Otherwise it converts only
                    /// samples from sampleCount onward, so repeated calls cost only the new
                    /// samples. When src.Length is not above sampleCount, nothing happens.
                    /// </summary>
                    public void SyncToTrace()
                    {
                        if (src.Length > sampleCount)
                        {
                            if (verticies == null) _buildVertexInfo(this, cell.chart3D.Win.isSimulation);
                            else
                            {
                                int increment = src.Length - sampleCount;
                                IAnalogIn scaler = _getScaler(this);
                                FormViewCharting3DX.StripChart3DX.TraceUI trace = cell.chart3D.traces[ordinal];
                                bool is3D = cell.chart3D.Win.config.Render3D;
                                // The 3D depth is taken from the cell ordinal. The first
                                // full build in _buildVertexInfo uses the cell ordinal with no
                                // offset, so both must stay in agreement or the appended samples
                                // end up at a different depth.
                                float z = is3D ? cell.ordinal : 1f;

                                // The array grows by at least 5000 slots so steady small arrivals
                                // do not resize on every call. Example: 10000 slots and 12000
                                // samples give an adjust of 2000, raised to 5000, so the array
                                // becomes 15000 long.
                                if (src.Length > verticies.Length)
                                {
                                    int adjust = src.Length - verticies.Length;
                                    if (adjust < 5000) adjust = 5000;
                                    Array.Resize<CustomVertex.PositionColored>(ref verticies, verticies.Length + adjust);
                                }

                                // Filled slots run from 0 to sampleCount - 1. When the loop ends,
                                // sampleCount equals src.Length, so the next call starts where
                                // this one stopped. Slots added by growth beyond that keep default
                                // values.
                                while (sampleCount < src.Length)
                                {
                                    float X = (float)(sampleCount * xFactor);
                                    float Y = scaler.ConvertRaw(src[sampleCount]);
                                    verticies[sampleCount].X = X;
                                    verticies[sampleCount].Y = Y;
                                    verticies[sampleCount].Z = z;
                                    // In 3D each vertex gets a gradient color for its Y from the
                                    // trace's current gradient scale. In 2D every vertex gets the
                                    // same flat color.
                                    verticies[sampleCount].Color = is3D ? trace.GetARGB(Y, true) : trace.GetColor2D(true).ToArgb();
                                    sampleCount++;
                                }

                                // The whole array is copied, including unfilled slots, so the
                                // buffer must hold verticies.Length entries. When it is smaller,
                                // as after any growth above, _updateVertexBuffer disposes it and
                                // vertexBuffer becomes null.
                                vertexBuffer = _updateVertexBuffer(vertexBuffer, verticies);
                            }
                        }
                    }
                    /// <summary>
                    /// Recomputes the converted min and max from the source, then rebuilds markers.
                    /// The events always come from the device report, because isSim is passed as
                    /// false.
                    /// </summary>
                    public void SyncToEvents()
                    {
                        IAnalogIn scaler = _getScaler(this);
                        minRaw = scaler.ConvertRaw(src.Minimum);
                        maxRaw = scaler.ConvertRaw(src.Maximum);
                        _buildArtifacts(this, false);
                    }
                    public void BuildArtifacts(bool isSim)
                    {
                        _buildArtifacts(this, isSim);
                    }
                    /// <summary>
                    /// Scans the half-open range [x1, x2) of filled vertices. Returns
                    /// float.MaxValue when the array is null or x1 &gt;= x2. x2 must not exceed
                    /// verticies.Length, and should stay at or below sampleCount to read only
                    /// filled samples.
                    /// </summary>
                    public float GetMinimum(int x1, int x2)
                    {
                        float min = float.MaxValue;
                        if (verticies != null)
                        {
                            for (int x = x1; x < x2; x++)
                                if (verticies[x].Y < min) min = verticies[x].Y;
                        }
                        return min;
                    }
                    /// <summary>
                    /// Mirror of GetMinimum. Returns float.MinValue when the array is null or the
                    /// range is empty, with the same index rules.
                    /// </summary>
                    public float GetMaximum(int x1, int x2)
                    {
                        float max = float.MinValue;
                        if (verticies != null)
                        {
                            for (int x = x1; x < x2; x++)
                                if (verticies[x].Y > max) max = verticies[x].Y;
                        }
                        return max;
                    }

                    /// <summary>
                    /// Copies verts into an existing buffer and returns that buffer. The buffer
                    /// comes back unchanged when it is null, disposed, or verts is null, and also
                    /// after an exception, which is posted. Null is returned only when the buffer
                    /// is smaller than verts, after it is unlocked and disposed, so callers must be
                    /// ready to recreate it.
                    /// </summary>
                    private static VertexBuffer _updateVertexBuffer(VertexBuffer buffer, CustomVertex.PositionColored[] verts)
                    {
                        try
                        {
                            if (buffer != null && !buffer.Disposed && verts != null)
                            {
                                // With LockFlags.Discard, Direct3D may hand back fresh memory, so
                                // every element must be rewritten. The loop below copies the full
                                // array rather than only the new samples.
                                object o = buffer.Lock(0, LockFlags.Discard);
                                if (o is CustomVertex.PositionColored[])
                                {
                                    CustomVertex.PositionColored[] destVerts = (CustomVertex.PositionColored[])o;
                                    if (destVerts.Length < verts.Length)
                                    {
                                        buffer.Unlock();
                                        buffer.Dispose();
                                        return null;
                                    }
                                    for (int i = 0; i < verts.Length; i++) destVerts[i] = verts[i];
                                    buffer.Unlock();
                                }
                            }
                        }
                        catch (Direct3DXException xcp)
                        {
                            Program.PostException(xcp, true);
                        }
                        catch (DirectXException xcp)
                        {
                            Program.PostException(xcp, true);
                        }
                        catch (Exception xcp)
                        {
                            Program.PostException(xcp, true);
                        }
                        return buffer;
                    }
                    /// <summary>
                    /// Full build of one segment. An empty source leaves everything untouched. A
                    /// source with a single sample still sets sampleCount to 1, but _createVerts
                    /// returns null, so verticies stays null and the next SyncToTrace does a full
                    /// build again. No vertex buffer is created here.
                    /// </summary>
                    private static void _buildVertexInfo(FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment tSegment, bool isSim)
                    {
                        if (tSegment.src.Length > 0)
                        {
                            bool is3D = tSegment.cell.chart3D.Win.config.Render3D;
                            float z = is3D ? tSegment.cell.ordinal : 1f;
                            IAnalogIn scaler = FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment._getScaler(tSegment);
                            FormViewCharting3DX.StripChart3DX.TraceUI trace = tSegment.cell.chart3D.traces[tSegment.ordinal];
                            List<ITimedEvent> events = null;
                            // A missing report yields null events, which means no scale factors in
                            // _createVerts and no markers in _buildArtifacts.
                            if (isSim) events = tSegment.cell.cycle.SimReport != null ? tSegment.cell.cycle.SimReport.AllEvents : null;
                            else       events = tSegment.cell.cycle.DeviceReport != null ? tSegment.cell.cycle.DeviceReport.AllEvents : null;

                            tSegment.verticies = _createVerts(trace, z, tSegment.src, events, scaler, is3D, true);
                            tSegment.minRaw    = scaler.ConvertRaw(tSegment.src.Minimum);
                            tSegment.maxRaw    = scaler.ConvertRaw(tSegment.src.Maximum);
                            // Setting sampleCount to the full length makes later SyncToTrace calls
                            // append only samples that arrive after this build.
                            tSegment.sampleCount = tSegment.src.Length;
                            _buildArtifacts(tSegment, isSim);
                        }
                    }
                    /// <summary>
                    /// Replaces the segment's markers with ones built from the report's events for
                    /// this segment's sensor index. When events is null, artifacts is left null
                    /// rather than empty, so readers must check for null.
                    /// </summary>
                    private static void _buildArtifacts(FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment tSegment, bool isSim)
                    {
                        FormViewCharting3DX.StripChart3DX.TraceUI trace = tSegment.cell.chart3D.traces[tSegment.ordinal];
                        List<ITimedEvent> events = null;
                        if (isSim) events = tSegment.cell.cycle.SimReport != null ? tSegment.cell.cycle.SimReport.AllEvents : null;
                        else       events = tSegment.cell.cycle.DeviceReport != null ? tSegment.cell.cycle.DeviceReport.AllEvents : null;

                        // Old markers are disposed before the list is dropped so their DirectX
                        // resources are released.
                        if (tSegment.artifacts != null) for (int i = 0; i < tSegment.artifacts.Count; i++) tSegment.artifacts[i].Dispose();
                        tSegment.artifacts = null;
                        if (events != null)
                        {
                            // Marker heights follow the current view. Example: a view region 200
                            // high gives Height 20 and Median 13.2.
                            RegionF region = tSegment.cell.chart3D.context.ViewRegion;
                            float Height = region.Height / 10f;
                            float Median = Height * 0.66f;
                            float Minimum = Height * 0.33f;

                            // All down-lines go into one shared lines object, which is added to
                            // the list only if at least one line was drawn.
                            Mibedor.ICE.Desktop.DXObjects.Object3DXLines lines = new Mibedor.ICE.Desktop.DXObjects.Object3DXLines(trace.GetColor2D(false));
                            tSegment.artifacts = new List<I3DXArtifact>();
                            for (int x = 0; x < events.Count; x++)
                            {
                                // The position comes from the event's tick, cast to int. Events
                                // for other sensor indices are then skipped.
                                Vector3 vec = tSegment.GetVector3((int)events[x].Ticks);
                                if (events[x].SensorIndex != tSegment.ordinal) continue;
                                // Code 240 draws a full-height down-line, 241 places a "|" text
                                // marker at scale 0.5, and 242 draws a down-line of Median height.
                                // Every other code, listed below or not, adds nothing here.
                                switch (events[x].Code)
                                {
                                    case 240:
                                        lines.AddLineDown(vec, Height);
                                        break;

                                    case 241:
                                        tSegment.artifacts.Add(new Object3DXString("|", trace.GetColor2D(false), vec, 0.5f));
                                        break;

                                    case 242:
                                        lines.AddLineDown(vec, Median);
                                        break;

                                    // These are the codes _createVerts reads as Y multipliers.
                                    // They draw no marker.
                                    case 224:
                                    case 225:
                                    case 226:
                                    case 227:
                                    case 228:
                                    case 229:
                                    case 230:
                                    case 231:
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
                                        break;

                                    case 67:
                                        break;
                                    case 68:
                                        break;
                                    case 69:
                                        break;
                                    case 70:
                                        break;
                                    case 71:
                                        break;
                                    case 72:
                                        break;
                                    case 73:
                                        break;
                                    case 74:
                                        break;
                                    case 75:
                                        break;
                                    case 76:
                                        break;
                                    case 77:
                                        break;
                                    case 78:
                                        break;
                                    case 79:
                                        break;
                                    case 80:
                                        break;
                                    case 81:
                                        break;
                                    case 82:
                                        break;
                                    case 83:
                                        break;
                                    case 84:
                                        break;
                                    case 85:
                                        break;
                                    case 86:
                                        break;
                                    case 87:
                                        break;
                                    case 88:
                                        break;
                                    case 89:
                                        break;
                                    case 90:
                                        break;
                                    case 91:
                                        break;
                                    case 92:
                                        break;
                                    case 93:
                                        break;
                                    case 94:
                                        break;
                                    case 95:
                                        break;
                                    case 96:
                                        break;
                                    case 232:
                                        break;
                                    case 233:
                                        break;
                                    case 234:
                                        break;
                                    case 235:
                                        break;
                                    case 236:
                                        break;
                                    case 237:
                                        break;
                                    case 238:
                                        break;
                                    case 239:
                                        break;
                                }
                            }
                            // Because the lines object is appended last, it follows all text
                            // markers in the artifacts list.
                            if (lines.Count > 0) tSegment.artifacts.Add(lines);
                        }
                    }
                    /// <summary>
                    /// Sets minRaw and maxRaw to the scaler's conversion of the source's raw
                    /// minimum and maximum, the same two steps SyncToEvents performs.
                    /// </summary>
                    private static void _setMinMax(FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment tSegment)
                    {
                        IAnalogIn scaler = FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment._getScaler(tSegment);
                        tSegment.minRaw = scaler.ConvertRaw(tSegment.src.Minimum);
                        tSegment.maxRaw = scaler.ConvertRaw(tSegment.src.Maximum);
                    }
                    /// <summary>
                    /// Each segment's scaler is looked up on the chart by the segment's ordinal.
                    /// </summary>
                    private static IAnalogIn _getScaler(FormViewCharting3DX.StripChart3DX.Cycle3DX.TraceSegment tSegment)
                    {
                        return tSegment.cell.chart3D._getScaler(tSegment.ordinal);
                    }

                    /// <summary>
                    /// Builds vertices with X = i * xFactor, Z = z and Y = the scaled value times
                    /// the current factor. Events must be ordered by Ticks. At most one event is
                    /// consumed per sample, so two events on the same tick apply one sample apart.
                    /// A factor lasts until the next scale code. Example: code 227 at tick 100
                    /// makes sample 100 onward use factor 10, so 0.3 becomes Y 3.0. Returns null
                    /// for a null trace or fewer than two samples.
                    /// </summary>
                    private static CustomVertex.PositionColored[] _createVerts(FormViewCharting3DX.StripChart3DX.TraceUI trace, float z, Mibedor.ICE.Types.MultiChannelChartRecorder.Channel.Cycle.Trace values, List<ITimedEvent> events, IAnalogIn scaler, bool is3D, bool isRaw)
                    {
                        if (values != null && values.Length > 1)
                        {
                            float factor = 1f;
                            int eIdx = 0;
                            int length = values.Length;
                            CustomVertex.PositionColored[] posColor = new CustomVertex.PositionColored[length];

                            float min = float.MaxValue;
                            float max = float.MinValue;
                            for (int i = 0; i < length; i++)
                            {
                                // Any event code advances eIdx, but only codes 224 to 231 change
                                // the factor.
                                if (events != null && eIdx < events.Count)
                                {
                                    if (i >= events[eIdx].Ticks)
                                    {
                                        switch (events[eIdx].Code)
                                        {
                                            case 224:  factor =  1f; break;
                                            case 225:  factor =  2f; break;
                                            case 226:  factor =  5f; break;
                                            case 227:  factor = 10f; break;
                                            case 228:  factor = 20f; break;
                                            case 229:  factor = 30f; break;
                                            case 230:  factor = 40f; break;
                                            case 231:  factor = 50f; break;
                                        }
                                        eIdx++;
                                    }
                                }
                                float y = values.GetScaledValue(i);
                                posColor[i].X = (float)(i * xFactor);
                                posColor[i].Y = y*factor;
                                posColor[i].Z = z;
                                // Min and max track y before the factor is applied. The 3D
                                // gradient below is scaled to these values but looked up with the
                                // multiplied Y.
                                if (y < min) min = y;
                                if (y > max) max = y;
                                if (!is3D) posColor[i].Color = trace.GetColor2D(isRaw).ToArgb();
                            }
                            if (is3D)
                            {
                                trace.SetGradientScale(min, max);
                                for (int i = 0; i < length; i++) posColor[i].Color = trace.GetARGB(posColor[i].Y, isRaw);
                            }
                            return posColor;
                        }
                        return null;
                    }
                    /// <summary>
                    /// Same layout as the overload above, but without events or factors: each Y is
                    /// the scaler's conversion of the raw sample. Returns null for a null trace or
                    /// fewer than two samples.
                    /// </summary>
                    private static CustomVertex.PositionColored[] _createVerts(FormViewCharting3DX.StripChart3DX.TraceUI trace, float z, Mibedor.ICE.Types.MultiChannelChartRecorder.Channel.Cycle.Trace values, IAnalogIn scaler, bool is3D, bool isRaw)
                    {
                        if (values != null && values.Length > 1)
                        {
                            int length = values.Length;
                            CustomVertex.PositionColored[] posColor = new CustomVertex.PositionColored[length];

                            float min = float.MaxValue;
                            float max = float.MinValue;
                            for (int i = 0; i < length; i++)
                            {
                                float y = scaler.ConvertRaw(values[i]);
                                posColor[i].X = (float)(i * xFactor);
                                posColor[i].Y = y;
                                posColor[i].Z = z;
                                if (y < min) min = y;
                                if (y > max) max = y;
                                if (!is3D) posColor[i].Color = trace.GetColor2D(isRaw).ToArgb();
                            }
                            if (is3D)
                            {
                                trace.SetGradientScale(min, max);
                                for (int i = 0; i < length; i++) posColor[i].Color = trace.GetARGB(posColor[i].Y, isRaw);
                            }
                            return posColor;
                        }
                        return null;
                    }
                    /// <summary>
                    /// Creates a dynamic buffer sized exactly to verts and fills it. Returns null
                    /// for fewer than two vertices. Buffers in Pool.Default are lost when the
                    /// Direct3D device is reset and must be recreated.
                    /// </summary>
                    private static VertexBuffer _createVBuf(Device dev, CustomVertex.PositionColored[] verts)
                    {
                        if (verts != null && verts.Length > 1)
                        {
                            VertexBuffer buffer = new VertexBuffer(typeof(CustomVertex.PositionColored), verts.Length, 
                                                                   dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                            buffer.SetData(verts, 0, LockFlags.None);
                            return buffer;
                        }
                        return null;
                    }
                    /// <summary>
                    /// Starting at eventIndex, finds the first event with code 30 and returns the
                    /// tick halfway between startTicks and that event. Example: startTicks 100 and
                    /// event tick 300 give 200. Returns startTicks if no such event follows. The
                    /// first element is read before the bound check, so eventIndex must be below
                    /// events.Count.
                    /// </summary>
                    private static ushort _findMidSumationTick(List<ITimedEvent> events, int eventIndex, ushort startTicks)
                    {
                        do
                        {
                            if (events[eventIndex].Code == 30)
                                return (ushort)(startTicks + (events[eventIndex].Ticks - startTicks) / 2);
                            ++eventIndex;
                        }
                        while (eventIndex < events.Count);
                        return startTicks;
                    }
                }
            }
        }
        /// <summary>
        /// Background grid drawn as a line list. vb holds the vertices and vCount the number of
        /// line segments. The buffer is built on demand in Render and dropped by Reset.
        /// </summary>
        private class Grid3DX : Mibedor.ICE.Desktop.DXObjects.Object3DX
        {
            private FormViewCharting3DX owner;
            private VertexBuffer       vb = null;
            private int                vCount = 0;

            public Grid3DX(Mibedor.ICE.Desktop.View3DX.I3DXContext ctx, FormViewCharting3DX pOwner) : base(ctx, "Grid", 0f, 0f, 0f, 10f, 10f, 10f)
            {
                owner = pOwner;
            }
            /// <summary>
            /// Grid settings live in the owner's Configuration, so each setter also writes the
            /// settings file when the value changes, then forces a rebuild and redraw.
            /// </summary>
            public Color Color
            {
                get { return owner.config.GridColor; }
                set { owner.config.GridColor = value; _showReset(); }
            }
            public float HorizontalLines
            {
                get { return owner.config.XGradMarks; }
                set { owner.config.XGradMarks = value; _showReset(); }
            }
            public float VerticleLines
            {
                get { return owner.config.YGradMarks; }
                set { owner.config.YGradMarks = value; _showReset(); }
            }

            /// <summary>
            /// Dropping the buffer is enough to force a rebuild, because Render recreates it when
            /// vb is null.
            /// </summary>
            public override void Reset()
            {
                if (vb != null) vb.Dispose();
                vb = null;
            }
            /// <summary>
            /// When the grid is enabled, it draws with the World1 transform. If the build is
            /// skipped, vb stays null, nothing is drawn, and the build is retried on every render.
            /// </summary>
            public override void Render(Device dev, Sprite sprite)
            {
                if (Enabled)
                {
                    if (vb == null) buildVertexInfo(dev);
                    if (vb != null)
                    {
                        dev.Transform.World = dev.Transform.World1;
                        dev.VertexFormat    = CustomVertex.PositionColored.Format;
                        dev.SetStreamSource(0, vb, 0);
                        dev.DrawPrimitives(PrimitiveType.LineList, 0, vCount);
                    }
                }
            }
            /// <summary>
            /// The grid is always invalidated, but the form is redrawn only when a chart is active.
            /// </summary>
            private void _showReset()
            {
                Reset();
                if (owner.activeChart != null)
                {
                    owner.Refresh();
                }
            }
            /// <summary>
            /// Builds nothing without an active chart, positive mark counts on both axes, and
            /// non-empty chart bounds. Spacing splits the bounds into marks + 1 intervals. Example:
            /// width 1000 with 25 marks gives an xSpace of 1000 / 26, about 38.46.
            /// </summary>
            private void buildVertexInfo(Device dev)
            {
                if (owner.activeChart != null && owner.config.XGradMarks > 0 && owner.config.YGradMarks > 0)
                {
                    System.Drawing.RectangleF maxBounds = owner.activeChart.GetMaximums();
                    if (maxBounds.Width > 0 && maxBounds.Height > 0)
                    {
                        float xSpace = maxBounds.Width / (owner.config.XGradMarks + 1);
                        float ySpace = maxBounds.Height / (owner.config.YGradMarks + 1);
                        int argb = owner.config.GridColor.ToArgb();
                        List<CustomVertex.PositionColored> verts = new List<CustomVertex.PositionColored>();

                        // The 2D grid reaches 25 times the total width, bounds width times cycle
                        // count, past each side, and 25 heights above and below. Example: width
                        // 1000 and 2 cycles give 2000, so x runs from Left - 50000 to Right +
                        // 50000, about 2626 vertical lines at 38.46 spacing.
                        if (!owner.Is3DActive)
                        {
                            float width  = maxBounds.Width * owner.activeChart.Chart.CycleCount; 
                            float xs = maxBounds.Left - (width * 25);
                            float xe = maxBounds.Right + (width * 25);
                            float ys = maxBounds.Top - (maxBounds.Height * 25);
                            float ye = maxBounds.Bottom + (maxBounds.Height * 25);
                            float pos = xs; 
                            while (pos < xe)
                            {
                                verts.Add(new CustomVertex.PositionColored(pos, ys, 0, argb));
                                verts.Add(new CustomVertex.PositionColored(pos, ye, 0, argb));
                                pos += xSpace;
                            }
                            pos = ys;
                            while (pos < ye)
                            {
                                verts.Add(new CustomVertex.PositionColored(xs, pos, 0, argb));
                                verts.Add(new CustomVertex.PositionColored(xe, pos, 0, argb));
                                pos += ySpace;
                            }
                        }
                        else
                        {
                            // The 3D grid pads the bounds by two spacings and draws three planes.
                            // The back plane is at z = 0, the side plane at x = xs, and the floor
                            // at y = ys. The z loops step by ZInterval, which must be positive for
                            // them to end. Using <= includes the far edge when the steps land on
                            // it exactly.
                            float zSpace = owner.activeChart.ZInterval;
                            float xs = maxBounds.Left - (xSpace * 2);
                            float xe = maxBounds.Right + (xSpace * 2);
                            float ys = maxBounds.Top - (ySpace * 2);
                            float ye = maxBounds.Bottom + (ySpace * 2);
                            float ze = owner.activeChart.GetDepth();

                            float xp = xs;
                            while (xp <= xe)
                            {
                                verts.Add(new CustomVertex.PositionColored(xp, ys, 0, argb));
                                verts.Add(new CustomVertex.PositionColored(xp, ye, 0, argb));
                                xp += xSpace;
                            }
                            float yp = ys;
                            while (yp <= ye)
                            {
                                verts.Add(new CustomVertex.PositionColored(xs, yp, 0, argb));
                                verts.Add(new CustomVertex.PositionColored(xe, yp, 0, argb));
                                yp += ySpace;
                            }
                            yp = ys;
                            while (yp <= ye)
                            {
                                verts.Add(new CustomVertex.PositionColored(xs, yp, ze, argb));
                                verts.Add(new CustomVertex.PositionColored(xs, yp, 0, argb));
                                yp += ySpace;
                            }
                            float zp = 0;
                            while (zp <= ze)
                            {
                                verts.Add(new CustomVertex.PositionColored(xs, ys, zp, argb));
                                verts.Add(new CustomVertex.PositionColored(xs, ye, zp, argb));
                                zp += zSpace;
                            }
                            xp = xs;
                            while (xp <= xe)
                            {
                                verts.Add(new CustomVertex.PositionColored(xp, ys, ze, argb));
                                verts.Add(new CustomVertex.PositionColored(xp, ys, 0, argb));
                                xp += xSpace;
                            }
                            zp = 0;
                            while (zp <= ze)
                            {
                                verts.Add(new CustomVertex.PositionColored(xs, ys, zp, argb));
                                verts.Add(new CustomVertex.PositionColored(xe, ys, zp, argb));
                                zp += zSpace;
                            }
                        }
                        // Each line-list primitive uses two vertices, so the primitive count
                        // passed to DrawPrimitives is half the vertex count.
                        vCount = verts.Count / 2;
                        vb = new VertexBuffer(typeof(CustomVertex.PositionColored), verts.Count,
                                              dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                        vb.SetData(verts.ToArray(), 0, LockFlags.None);
                    }
                }
            }
        }
        /// <summary>
        /// Chart display settings, persisted as a binary file. The constructor sets four default
        /// trace colors, then lets _load overwrite any values the file holds. Each setter that
        /// changes a value rewrites the whole file at once.
        /// </summary>
        private class Configuration
        {
            /// <summary>
            /// Every save writes this version with the full current layout. _load also accepts
            /// older layouts.
            /// </summary>
            const int versionCode = 6;

            private Color backGroundColor = Color.Black;
            private Color gridColor       = Color.Gray;
            private bool  gridEnable      = false;
            private float xInterval       = 25;
            private float yInterval       = 25;
            private bool  multiAnalysis   = false;
            private bool  render3D        = false;
            /// <summary>
            /// Kept only so the field is read and written at its place in the file layout.
            /// </summary>
            private bool  depricatedRender3DAsLines = false;
            /// <summary>
            /// Cursor into traceColors used by GetNextColor and GetCurrentColor.
            /// </summary>
            private int           traceColorIndex = 0;
            private List<Color>   traceColors     = new List<Color>();
            private bool  zoomOnMouseWheel  = true;


            public Configuration()
            {
                traceColors.AddRange(new Color[] { Color.LightBlue, Color.Yellow, Color.LightGreen, Color.Red });
                _load();
            }

            public Color BackGroundColor
            {
                get { return backGroundColor; }
                set { if (backGroundColor != value) { backGroundColor = value; _save(); } }
            }
            public Color GridColor
            {
                get { return gridColor; }
                set { if (gridColor != value) { gridColor = value; _save(); } }
            }
            public bool GridEnable
            {
                get { return gridEnable; }
                set { if (gridEnable != value) { gridEnable = value; _save(); } }
            }
            public float XGradMarks
            {
                get { return xInterval; }
                set { if (xInterval != value) { xInterval = value; _save(); } }
            }
            public float YGradMarks
            {
                get { return yInterval; }
                set { if (yInterval != value) { yInterval = value; _save(); } }
            }
            public bool MultiAnalysis
            {
                get { return multiAnalysis; }
                set { if (multiAnalysis != value) { multiAnalysis = value; _save(); } }
            }
            public bool Render3D
            {
                get { return render3D; }
                set { if (render3D != value) { render3D = value; _save(); } }
            }
            public bool ZoomOnMouseWheel
            {
                get { return zoomOnMouseWheel; }
                set { if (zoomOnMouseWheel != value) { zoomOnMouseWheel = value; _save(); } }
            }

            /// <summary>
            /// Moves the cursor back to the first color. This does not save, because the cursor is
            /// not persisted.
            /// </summary>
            public void ResetTraceColorIndex()
            {
                traceColorIndex = 0;
            }
            /// <summary>
            /// Out-of-range values are ignored, and the cursor keeps its old value.
            /// </summary>
            public int CurrentColorIndex
            {
                get { return traceColorIndex; }
                set 
                {
                    if (value >= 0 && value < traceColors.Count)
                        traceColorIndex = value;
                }
            }
            /// <summary>
            /// Color.Equals also compares the known-color identity, so a named color and the same
            /// ARGB built with FromArgb do not match. Colors loaded from the file are built with
            /// FromArgb. Returns -1 when no color matches.
            /// </summary>
            public int GetColorIndex(Color c)
            {
                for (int i = 0; i < traceColors.Count; i++)
                    if (traceColors[i].Equals(c)) return i;
                return -1;
            }
            /// <summary>
            /// Returns the color at the cursor and advances it. Once the list is used up, it
            /// returns White without advancing. Example: with the four defaults, the fifth call
            /// gives White.
            /// </summary>
            public Color GetNextColor()
            {
                return traceColorIndex < traceColors.Count ? traceColors[traceColorIndex++] : Color.White;
            }
            public Color GetCurrentColor()
            {
                return traceColorIndex < traceColors.Count ? traceColors[traceColorIndex] : Color.White;
            }
            public Color GetColor(int index)
            {
                return (index >= 0 && index < traceColors.Count) ? traceColors[index] : Color.White;
            }
            /// <summary>
            /// An in-range index replaces that color. Any other index, negative ones included,
            /// appends the color and returns its new index. Both paths save.
            /// </summary>
            public int SetColor(int index, Color c)
            {
                if (index >= 0 && index < traceColors.Count)
                {
                    traceColors[index] = c;
                    _save();
                    return index;
                }
                else
                {
                    traceColors.Add(c);
                    _save();
                    return traceColors.Count-1;
                }
            }

            /// <summary>
            /// Reads the settings if the file exists. Version 1 stores the intervals as Int32 and
            /// may end before multiAnalysis. Every other version number uses the float layout, with
            /// later fields read only when version is above 2, 3, 4 or 5. Missing fields keep their
            /// defaults. A file shorter than its version's layout makes BinaryReader throw, and
            /// nothing here catches it.
            /// </summary>
            private void _load()
            {
                if (File.Exists(FormViewCharting3DX.configFileName))
                {
                    using (BinaryReader BR = new BinaryReader(new FileStream(FormViewCharting3DX.configFileName, System.IO.FileMode.Open)))
                    {
                        int version = BR.ReadInt32();
                        if (version == 1)
                        {
                            backGroundColor = colorFromStream(BR);
                            gridColor       = colorFromStream(BR);
                            gridEnable      = BR.ReadBoolean();
                            xInterval       = (float)BR.ReadInt32();
                            yInterval       = (float)BR.ReadInt32();
                            if (BR.BaseStream.Position < BR.BaseStream.Length) multiAnalysis = BR.ReadBoolean();
                        }
                        else
                        {
                            backGroundColor = colorFromStream(BR);
                            gridColor       = colorFromStream(BR);
                            gridEnable      = BR.ReadBoolean();
                            xInterval       = BR.ReadSingle();
                            yInterval       = BR.ReadSingle();
                            multiAnalysis   = BR.ReadBoolean();
                            if (version > 2)
                            {
                                render3D        = BR.ReadBoolean();
                                if (version > 3)
                                {
                                    int count = BR.ReadInt32();
                                    // A stored color list replaces the defaults entirely, even
                                    // when its count is 0.
                                    traceColors.Clear();
                                    for (int i = 0; i < count; i++) traceColors.Add(Color.FromArgb(BR.ReadInt32()));
                                    if (version > 4)
                                    {
                                        depricatedRender3DAsLines = BR.ReadBoolean();
                                        if (version > 5)
                                        {
                                            zoomOnMouseWheel = BR.ReadBoolean();
                                        }
                                    }
                                }
                            }
                        }
                        BR.Close();
                    }
                }
            }
            /// <summary>
            /// Writes the version 6 layout in the same order that _load reads for versions above 5.
            /// OpenOrCreate does not truncate, so if the new content is shorter, bytes from the
            /// earlier file remain after it. _load stops reading before them.
            /// </summary>
            private void _save()
            {
                using (BinaryWriter BW = new BinaryWriter(new FileStream(FormViewCharting3DX.configFileName, FileMode.OpenOrCreate)))
                {
                    BW.Write(versionCode);
                    colorToStream(BW, backGroundColor);
                    colorToStream(BW, gridColor);
                    BW.Write(gridEnable);
                    BW.Write(xInterval);
                    BW.Write(yInterval);
                    BW.Write(multiAnalysis);
                    BW.Write(render3D);
                    BW.Write(traceColors.Count);
                    for (int i = 0; i < traceColors.Count; i++) BW.Write(traceColors[i].ToArgb());
                    BW.Write(depricatedRender3DAsLines);
                    BW.Write(zoomOnMouseWheel);
                    BW.Close();
                }
            }
            /// <summary>
            /// Reads a count followed by that many strings. Returns null rather than an empty array
            /// when the count is 0 or negative.
            /// </summary>
            private string[] filesFromStream(BinaryReader stream)
            {
                int count  = stream.ReadInt32();
                string[] s = count > 0 ? new string[count] : null;
                for (int i = 0; i < count; i++)
                    s[i] = stream.ReadString();
                return s;
            }
            /// <summary>
            /// A null list is written as a count of 0, which filesFromStream reads back as null.
            /// </summary>
            private void filesToStream(BinaryWriter stream, string[] list)
            {
                int count = list != null ? list.Length : 0;
                stream.Write(count);
                for (int i = 0; i < count; i++) stream.Write(list[i]);
            }
            /// <summary>
            /// Reads one byte each for A, R, G and B, the same order colorToStream writes.
            /// </summary>
            private Color colorFromStream(BinaryReader stream)
            {
                int a = stream.ReadByte();
                int r = stream.ReadByte();
                int g = stream.ReadByte();
                int b = stream.ReadByte();
                return Color.FromArgb(a, r, g, b);
            }
            /// <summary>
            /// Color's A, R, G and B are bytes, so each Write call stores exactly one byte, four
            /// per color.
            /// </summary>
            private void colorToStream(BinaryWriter stream, Color value)
            {
                stream.Write(value.A);
                stream.Write(value.R);
                stream.Write(value.G);
                stream.Write(value.B);
            }
        }
    }
}
