/*
 * Builds and draws a Direct3D view of one recorder channel. Each recorded cycle is wrapped in a
 * Cycle that lays its samples along the x-axis at 15 ticks per second, and the cycles are chained
 * so each one starts where the previous one ends. Each Cycle holds a Trace3DX per analog trace,
 * which owns the vertices, a vertex buffer and the event markers. A TraceUI per used pen supplies
 * the status strip, the colour gradient, the y offset and scale world matrix, and optional
 * simulation overlays. Navigation calls move the recorder's selection and then
 * onSelectedCycleChanged appends any new cycles and re-points the focus; Render then picks which
 * cycles to draw for the current layout mode.
 */
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.DXObjects;
using static Mibedor.ICE.MFC.View3DX;
using Mibedor.Devices;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Owns the cycle wrappers and the TraceUI array for one recorder channel. Every nested type
    /// reaches back to it for the layout mode, the TraceUI array and the device application.
    /// </summary>
    internal class ChartChannel3DX : Object3DX
    {
        /// <summary>
        /// Ticks (samples) per second along the x-axis. Seconds are turned into sample indices by
        /// multiplying by this value, so 2.4 s past a cycle's start is tick 36.
        /// </summary>
        private const float xTicks = 15f;
        private const float xFactor = 0.06666667f; // = 1 second / 15 ticks
        /// <summary>
        /// Z coordinate given to every vertex outside the 3D layout; in the 3D layout each cycle
        /// uses its ordinal instead. It is also the per-cycle depth step reported by GetDepth and
        /// ZInterval.
        /// </summary>
        private const float zDepth = 1f;

        // get the associated channel with the object
        private MultiChannelChartRecorder.Channel source;
        public MultiChannelChartRecorder.Channel Channel { get { return source; } }

        // simple property accesses to the currently held channel
        public MultiChannelChartRecorder Recorder { get { return source.Recorder; } }
        public string FileName { get { return source.Recorder.FileName; } }
        public IDeviceApplication IApp { get { return source.Recorder.IApp; } }

        // trace UI objects, list of traces, and order for rendering based on cycles
        private TraceUI[] traces;
        /// <summary>
        /// Holds one entry per recorder pen whose IsUsed flag was set when loadCycles ran. Render
        /// passes the position in this array to Cycle.Render as the trace index.
        /// </summary>
        public TraceUI[] TraceUIs { get { return traces; } }

        // sorted list of the stream ids found among the cycles
        private List<int> streamIds;

        // chained data models
        private List<Cycle> cycles = new List<Cycle>();

        // the array of strings used to describe the cycle being isolated.  the strings are relayed
        // to this object from the native counterpart
        public List<string> Briefs { get { return source.Briefs; } }

        // access to the currently selected / focused cycle.  in many ways, of significance should
        // the index of the cycle change regarding navigation using the Box3DX class.  the selected point
        // will _not_ track the movement of the point of interest as the user changes orientation on the x-axis
        private Cycle focusCycle = null;
        /// <summary>
        /// Null when the recorder reports no selected cycle. The unified and inline layouts draw
        /// nothing while it is null.
        /// </summary>
        public Cycle SelectedCycle { get { return focusCycle; } }
        public Cycle this[int index] { get { return cycles[index]; } } // not to be confused with TraceUI[]
        public int Count { get { return cycles.Count; } } // cycles, not traces....

        /// <summary>
        /// Length of the first trace of the recorder's selected cycle, so the recorder must have a
        /// selection when this is read.
        /// </summary>
        public int CurrentCycleDataLength { get { return source.SelectedCycle[0].Length; } }
        public bool CanGoBack { get { return source.CanGoBack; } }
        public bool CanGoForward { get { return source.CanGoForward; } }

        // renderable offset away from axis; i.e., these are coordinants on the 3d system usually in the range
        // of 0.0 to 1.0.  The X coordintant should ultimately strech from the origin to an arbitrary number of seconds.
        private Cycle mouseOverCycle = null;
        /// <summary>
        /// Mouse x position in chart seconds, as last passed to SetMousePoint. It is kept even when
        /// it falls outside every cycle.
        /// </summary>
        private float mouseOverWarpTimeX = 0f;
        /// <summary>
        /// Sample index under the mouse within mouseOverCycle. SetMousePoint sets it to -1 when it
        /// finds no cycle there.
        /// </summary>
        private int mouseOverCycleTick = 0;

        // when we arrive, the view is moved to the home position once on the first render of the focused
        // cycle; afterwards the flag is cleared and the view is left as the user has set it.
        private bool isInStartupState = true;

        // stream id filter for the 3d layout; negative shows all streams
        private int selectedStreamIndex = -1;

        // constructor; builds the data mode and attaches itself to the external drawing device
        public ChartChannel3DX(I3DXContext ctx, MultiChannelChartRecorder.Channel pChart) :
            base(ctx, pChart.ToString(), 0.0f, 0.0f, zDepth, 100.0f, 100.0f, 1.0f)
        {
            source = pChart;
            loadCycles();
            // Selecting cycle 0 gives onSelectedCycleChanged a selection to resolve focusCycle
            // from. loadCycles has already built the TraceUI array and the wrappers that it needs.
            source.SelectCycle(0);
            onSelectedCycleChanged();
            minCycleIndex = 0;
            // The upper index is exclusive in Render, so Count shows every cycle.
            maxCycleIndex = cycles.Count;
            // build a list of stream ids 
            streamIds = new List<int>();
            // Collects the distinct stream ids in ascending order by insertion. An id already
            // present is skipped; otherwise it is inserted before the first larger id, or appended
            // when none is larger. For ids 3, 1, 3, 2 the list goes [3], [1,3], [1,3], [1,2,3].
            // Cycles without a device report contribute -1.
            for (int i = 0; i < cycles.Count; i++ )
            {
                int sid = cycles[i].StreamID;
                bool f = false;
                for (int k = 0; k < streamIds.Count; k++)
                    if (streamIds[k] == sid)
                    {
                        f = true;
                        break;
                    }
                if (!f)
                {
                    for (int m = 0; m < streamIds.Count; m++)
                        if (streamIds[m] > sid)
                        {
                            streamIds.Insert(m, sid);
                            f = true;
                            break;
                        }
                }
                if (!f)
                    streamIds.Add(sid);
            }
        }
        /// <summary>
        /// Builds the same state as the two-argument constructor: it loads the cycles, selects the
        /// first one, sets the render bounds to the full list and collects the sorted stream ids.
        /// </summary>
        public ChartChannel3DX(Chart3DXViewer pParent, I3DXContext ctx, MultiChannelChartRecorder.Channel pChart) :
            base(ctx, pChart.ToString(), 0.0f, 0.0f, zDepth, 100.0f, 100.0f, 1.0f)
        {
            source = pChart;
            loadCycles();
            source.SelectCycle(0);
            onSelectedCycleChanged();
            minCycleIndex = 0;
            maxCycleIndex = cycles.Count;
            // build a list of stream ids 
            streamIds = new List<int>();
            for (int i = 0; i < cycles.Count; i++)
            {
                int sid = cycles[i].StreamID;
                bool f = false;
                for (int k = 0; k < streamIds.Count; k++)
                    if (streamIds[k] == sid)
                    {
                        f = true;
                        break;
                    }
                if (!f)
                {
                    for (int m = 0; m < streamIds.Count; m++)
                        if (streamIds[m] > sid)
                        {
                            streamIds.Insert(m, sid);
                            f = true;
                            break;
                        }
                }
                if (!f)
                    streamIds.Add(sid);
            }
        }

        // he owning chart object will call to register the status strips to the owning chart's
        // chart control via these two maintenance methods.  the strips should be registered otherwise
        // they wont show up in the user interface at all.
        public void RegisterStrips(Control ctrl)
        {
            // Strips are added in reverse, so trace 0 ends up last in the control collection.
            // WinForms docks the last control first, so with the strips docked to the top, trace 0
            // sits uppermost.
            for (int i = traces.Length - 1; i >= 0; i--)
                ctrl.Controls.Add(traces[i].StatusStrip);
        }
        public void DeregisterStrips(Control ctrl)
        {
            for (int i = traces.Length - 1; i >= 0; i--)
                ctrl.Controls.Remove(traces[i].StatusStrip);
        }
        public void NextCycle()
        {
            // Each navigation method moves the recorder's selection first and then calls
            // onSelectedCycleChanged. That call picks up any cycles the recorder gained and
            // re-points focusCycle; without it the view would stay on the old cycle.
            source.Next();
            onSelectedCycleChanged();
        }
        public void PrevCycle()
        {
            source.Previous();
            onSelectedCycleChanged();
        }
        public void GoToLiveCycle()
        {
            // The live cycle is taken to be the recorder's last cycle, the same rule
            // IsSelectedCycleLiveCycle uses.
            source.SelectCycle(source.CycleCount - 1);
            onSelectedCycleChanged();
        }
        public void SetCycle(int index)
        {
            source.SelectCycle(index);
            onSelectedCycleChanged();
        }
        public void SetCycle(string comment)
        {
            source.SelectCycle(comment);
            onSelectedCycleChanged();
        }
        public void DeleteCycle()
        {
            // Does nothing when no cycle is focused. Otherwise the recorder drops its current
            // cycle and the wrapper is removed. The exclusive render bound is pulled back to the
            // new count so the 3D layout does not index past the list. The focus is then
            // re-derived from whatever the recorder selects next.
            if (focusCycle != null)
            {
                source.DeleteCurrentCycle();
                cycles.Remove(focusCycle);
                if (maxCycleIndex > cycles.Count)
                    maxCycleIndex = cycles.Count;
                focusCycle = null;
                onSelectedCycleChanged();
            }
        }
        public int SelectedStreamIndex
        {
            get { return selectedStreamIndex; }
            set { selectedStreamIndex = value; }
        }
        public List<int> StreamIDs { get { return streamIds; } }
        public bool IsSelectedCycleLiveCycle
        {
            // True only when a cycle is selected and it is the last one. A selected index of -1
            // means there is no selection.
            get { return source.SelectedCycleIndex >= 0 && source.SelectedCycleIndex == source.CycleCount - 1; }
        }
        /// <summary>
        /// Null when no wrapper matches the recorder's live cycle.
        /// </summary>
        public Cycle LiveCycle { get { return _findCycle(source.LiveCycle); } }
        public void Save()
        {
            source.Save();
        }
        public void SaveAs(string fileName)
        {
            source.SaveAs(fileName);
        }
        // when we are being handled a re-transmitted samples
        public void OnRxSamples()
        {
            // the samples are exposed by the recorder and query able via the last cycle.
            // the last cycle being the current cycle in both cases... live view or otherwise.
            if (cycles.Count > 0)
                cycles[cycles.Count - 1].OnRxSamples();
        }
        // chart channels may have different simultaneous events on different traces, as an event is actually a
        // means of io control; gain, mode, filter, etc.  here we locate the appropriate cycle and notify it
        public void OnRxEvents(MultiChannelChartRecorder.Channel.Cycle cycle)
        {
            // Looks up the wrapper by its recorder cycle through Cycle.Equals. Events for a
            // recorder cycle that has no wrapper yet are dropped without notice.
            Cycle o = _findCycle(cycle);
            if (o != null)
                o.OnEventsChanged();
        }
        public void OnRxResults(MultiChannelChartRecorder.Channel.Cycle cycle)
        {
            Cycle o = _findCycle(cycle);
            if (o != null)
                o.OnRxResults();
        }

        // alter the current mode of chart display to 'home'
        public void Home()
        {
            // Resets the view scale and clears the startup flag. This means the automatic Home
            // call in Render happens only on the first render that has a focused cycle.
            ScaleTo(1.0f, 1.0f);
            isInStartupState = false;
        }

        // accessor gets the first active trace, or -1 if none are active
        public int FirstActiveTrace                    
        {
            get
            {
                // Returns the index of the first pen whose Enabled flag is set. With traces 0 and
                // 1 hidden and trace 2 shown, it returns 2.
                for (int i = 0; i < traces.Length; i++)
                    if (traces[i].Enabled) // this is the auto hide bit
                        return i;
                return -1;
            }
        }

        // drawing calls, the device has already been fully configured as to prepare for renders effective and unlocked
        public override void Reset()
        {
            // Each trace disposes its vertex buffer and resets its artifacts but keeps its
            // computed vertices. The next Render recreates the device resources from those
            // vertices without resampling the data.
            for (int i = 0; i < cycles.Count; i++)
                cycles[i].Reset();
        }
        public override void Render(Device dev, Sprite sprite)
        {
            int ibeg, iend;
            switch(Context.LayoutMode)
            {
                // 3D layout. Each enabled trace draws every cycle in [minCycleIndex,
                // maxCycleIndex) whose stream id passes the filter, with no x translation. The
                // cycles therefore overlap in x and are separated in depth, because their vertices
                // use the cycle ordinal as z. With bounds 2 and 5 and filter -1, cycles 2, 3 and 4
                // are drawn.
                case E3DLayoputMode._3DSpace:
                {
                    for(int i = 0; i < traces.Length; i++)
                    {
                        if(traces[i].Enabled)
                        {
                            Matrix world = traces[i].World;
                            for (int j = minCycleIndex; j < maxCycleIndex; j++)
                            {
                                if (selectedStreamIndex < 0 || cycles[j].StreamID == selectedStreamIndex)
                                {
                                    dev.Transform.World = world;
                                    cycles[j].Render(dev, sprite, i);
                                }
                            }
                        }
                    }
                    break;
                }
                // Unified layout. Only the focused cycle is drawn, under the trace's world matrix
                // alone, so it starts at x = 0 rather than at its chained offset. The cycle is
                // looked up by its Ordinal, which relies on ordinals matching positions in the
                // cycles list.
                case E3DLayoputMode.UnifiedSpace:
                {
                    if (focusCycle != null)
                    {
                        // on initial arrival, we go to the home position
                        if (isInStartupState)
                            Home();

                        // render the focus cycle of each enabled trace
                        int currentCycle = focusCycle.Ordinal;
                        for (int i = 0; i < traces.Length; i++)
                        {
                            if (traces[i].Enabled)
                            {
                                dev.Transform.World = traces[i].World;   // also, not the m=most efficient, but works... 
                                cycles[currentCycle].Render(dev, sprite, i);
                                // The simulation overlay is drawn only for traces with an active
                                // simulator, and is shifted along x by the cycle's FirstSecond.
                                if ((traces[i].IsSimActive) && (currentCycle == focusCycle.Ordinal))
                                    traces[i].ShowResults(dev, sprite, cycles[currentCycle].FirstSecond);
                            }
                        }
                    }
                    break;
                }
                case E3DLayoputMode.InlineSingle:
                {
                    if (focusCycle != null)
                    {
                        // on initial arrival, we go to the home position
                        if (isInStartupState)
                            Home();

                        // render the focus cycle at its offset along the x-axis
                        int currentCycle = focusCycle.Ordinal;
                        for (int i = 0; i < traces.Length; i++)
                        {
                            if (traces[i].Enabled)
                            {
                                Matrix world = traces[i].World;   // also, not the most efficient, but works... 
                                // XWorld translates the cycle to its FirstSecond on the continuous
                                // time line. With row-vector matrices, the trace's y offset and
                                // scale apply first and the x shift last.
                                dev.Transform.World = world * (cycles[currentCycle].XWorld);
                                cycles[currentCycle].Render(dev, sprite, i);
                                if ((traces[i].IsSimActive) && (currentCycle == focusCycle.Ordinal))
                                    traces[i].ShowResults(dev, sprite, cycles[currentCycle].FirstSecond);
                            }
                        }
                    }
                    break;
                }
                case E3DLayoputMode.InlineMulti:
                {
                    // we do exactly the same as we do in 'single' mode above, but render all cycles one after
                    // another along the x-axis, each at its own offset
                    if (focusCycle != null)
                    {
                        // on initial arrival, we go to the home position
                        if(isInStartupState)
                            Home();

                        // Unlike the 3D layout, this ignores minCycleIndex, maxCycleIndex and the
                        // stream filter, and draws the whole list.
                        ibeg = 0;
                        iend = cycles.Count;
                        for (int i = 0; i < traces.Length; i++)
                            if (traces[i].Enabled)
                            {
                                Matrix world = traces[i].World;
                                for (int j = ibeg; j < iend; j++)
                                {
                                    dev.Transform.World = world * (cycles[j].XWorld);
                                    cycles[j].Render(dev, sprite, i);
                                    // Only the cycle whose Ordinal equals the focused cycle's
                                    // Ordinal gets the simulation overlay.
                                    if ((traces[i].IsSimActive) && (j == focusCycle.Ordinal))
                                        traces[i].ShowResults(dev, sprite, cycles[j].FirstSecond);
                                }
                            }
                    }
                    break;
                }
            }
        }
        
        // message callback regarding a data model of some kind having changed
        public void OnContentChanged(IDeviceObject pIObj)
        {
            // Rebuilds only for a new file, and only when the change is unspecified (null) or
            // comes from the analog input setup section. Changes from any other section are
            // ignored.
            if (source.Recorder.IsNewFile && 
                ((pIObj == null) ||
                 (pIObj.Section.SectionID == SectionCode.Setup_Analog_Input)))
            {
                // the cycle objects rebuild their traces
                for (int i = 0; i < cycles.Count; i++)
                    cycles[i].OnContentChanged();

                // on the other hand, the ui status bar (with labels) is informed, so that the user know about the change as well
                for (int i = 0; i < traces.Length; i++)
                    traces[i].OnContentChanged();
            }
        }
        // calback for when 3D mode has changed value
        public void OnDisplayModeChanged(bool is3D)
        {
            // The layout mode decides both vertex z (ordinal or zDepth) and colour (gradient or
            // flat colour). So every cycle drops its vertices here and rebuilds them on the next
            // Render, and the view is first returned to unit scale.
            ScaleTo(1.0f, 1.0f);
            for (int i = 0; i < cycles.Count; i++)
                cycles[i].OnDataModeChanged();
        }
        public void OnTraceColorChanged(int traceIndex)
        {
            // The trace index is passed straight to each Cycle, which indexes its own Trace3DX
            // array with it. That array holds only the non-null recorder traces, so the index must
            // be in range for every cycle.
            for (int i = 0; i < cycles.Count; i++)
                cycles[i].OnTraceColorChanged(traceIndex);
        }

        // records the mouse position on the x-axis and locates the cycle and tick under it, updating
        // the value of each trace at that tick
        public void SetMousePoint(float warpTimeX)
        {
            mouseOverWarpTimeX = warpTimeX;
            mouseOverCycle = null;
            // With no cycles, only the position and the hovered cycle are reset; the previous tick
            // and per-trace values are left as they were.
            if (cycles.Count > 0)
            {
                // The upper limit is the last cycle's LastSecond, the end of the chained time
                // line. A position at or past it, or a negative one, leaves mouseOverCycle null.
                float maxWarpTimeX = cycles[cycles.Count - 1].LastSecond;
                if ((warpTimeX >= 0) && (warpTimeX < maxWarpTimeX))
                {
                    // In the inline multi layout any cycle may be under the mouse. In the other
                    // layouts only the focused cycle is considered, and only when its range holds
                    // the position.
                    if (context.LayoutMode == E3DLayoputMode.InlineMulti)
                        mouseOverCycle = _findCycle(warpTimeX);
                    else if (focusCycle != null)
                        mouseOverCycle = focusCycle.Contains(warpTimeX) ? focusCycle : null;
                }
                if (mouseOverCycle != null)
                {
                    // Tick within the hovered cycle. For FirstSecond 10.0 and a mouse at 12.5,
                    // (2.5 * 15) = 37.5 truncates to 37.
                    mouseOverCycleTick = (int)((warpTimeX - mouseOverCycle.FirstSecond) * xTicks);
                    for (int i = 0; i < traces.Length; i++)
                        traces[i].YAtTicks = i < mouseOverCycle.Traces.Length ? mouseOverCycle.Traces[i].GetYAtTick(mouseOverCycleTick) : float.MinValue;
                }
                else
                {
                    mouseOverCycleTick = -1;
                    for (int i = 0; i < traces.Length; i++)
                        traces[i].YAtTicks = float.MinValue;
                }
            }
        }
        public float MouseOverTicks
        {
            get
            {
                if ((mouseOverCycle != null) && (mouseOverCycle.Traces.Length > 0))
                {
                    // Takes the x of trace 0's vertex under the mouse, which is local to the cycle
                    // (tick / 15), and converts it back to ticks. float.MinValue means nothing is
                    // hovered or the cycle has no traces.
                    return mouseOverCycle.Traces[0].GetVector3(mouseOverWarpTimeX).X * xTicks;
                }
                return float.MinValue;
            }
        }
        public float GetMouseOverValue(int traceIndex)
        {
            // Reuses the tick computed by the last SetMousePoint call, so it reflects only the
            // last mouse move. Any invalid trace index yields float.MinValue.
            if((mouseOverCycle != null) && (mouseOverCycleTick >= 0) && (traceIndex >= 0) && (traceIndex < mouseOverCycle.Traces.Length))
                return mouseOverCycle.Traces[traceIndex].GetYAtTick(mouseOverCycleTick);
            return float.MinValue;
        }

    		//===============================================================================
		//
		//===============================================================================
		public int ShowAll()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].StatusStrip.Visible = true;
			// Every strip is made visible, and the total number of traces is returned.
			return traces.Length;
		}
		//===============================================================================
		//
		//===============================================================================
		public int ShowSelected()
		{
			int count = 0;
			for (int i = 0; i < traces.Length; i++)
			{
				// Each strip's visibility follows its pen's Enabled flag. The return value counts
				// the enabled pens.
				traces[i].StatusStrip.Visible = traces[i].Enabled;
				if (traces[i].Enabled)
					count++;
			}
			return count;
		}
		//===============================================================================
		//
		//===============================================================================
		public RectangleF GetExtents()
		{
			// With no cycles an empty rectangle is returned. Otherwise X is 0 and the width is the
			// largest sample count of any cycle, a tick count rather than seconds. Y and Height
			// span the lowest cycle minimum to the highest maximum; minima -2 and 1 with maxima 5
			// and 8 give Y -2 and Height 10.
			RectangleF rc = new RectangleF();
			if (cycles.Count > 0)
			{
				float min = float.MaxValue;
				float max = float.MinValue;
				float y = float.MinValue;
				for (int i = 0; i < cycles.Count; i++)
				{
					min = Math.Min(min, cycles[i].Minimum);
					max = Math.Max(max, cycles[i].Maximum);
					y = Math.Max(y, cycles[i].SampleCount);
				}
				rc.X = 0.0f;
				rc.Width = y;
				rc.Y = min;
				rc.Height = max - min;
			}
			return rc;
		}

    // the mosue is currently hovering over the point or area of interest
    public string[] GetHoverText()
    {
        List<string> list = null;
        if (mouseOverCycle != null)                             // determine tick offset...
        {
            // Ticks from the hovered cycle's start, truncated. The offset, the constant 30 and the
            // trace's simulation flag are passed through to the recorder's Information query.
            float f = ((mouseOverWarpTimeX - mouseOverCycle.FirstSecond) * xTicks);
            int tickOffset = (int)f;
            for (int i = 0; i < traces.Length; i++)
                if (traces[i].Enabled)
                {
                    string[] vals = source.Information(tickOffset, 30, traces[i].IsSimActive);
                    if (vals != null)
                    {
                        // The first non-null answer is taken whole. A later answer is appended
                        // only if its first string is not already in the list, so traces returning
                        // the same information do not repeat it.
                        if (list == null)
                            list = new List<string>(vals);
                        else
                        {
                            bool exists = false;
                            for (int q = 0; q < list.Count; q++)
                            {
                                if (list[q] == vals[0])
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                                list.AddRange(vals);
                        }
                    }
                }
        }
        if (list != null)
            return list.ToArray();
        // Returns null, not an empty array, when nothing is hovered or no enabled trace returned
        // information.
        return null;
    }

    //===============================================================================
    //
    //===============================================================================
    public float GetDepth()
    {
        // Total depth of the 3D stack, one zDepth per cycle; 12 cycles give 12.
        return cycles.Count * zDepth;
    }
    public float ZInterval
    {
        get { return zDepth; }
    }

		private int minCycleIndex = 0;
		public int MinCycleIndex
		{
			set
			{ 
				// Clamped to a valid cycle index, so values past the last index become Count - 1.
				// With no cycles, any non-negative value therefore stores -1.
				if (value < 0) 
					minCycleIndex = 0; 
				else if (value >= cycles.Count)
					minCycleIndex = cycles.Count - 1;
				else
					minCycleIndex = value; 
			}
			get
			{ return minCycleIndex; }
		}
		private int maxCycleIndex = 0;
		public int MaxCycleIndex
		{
			set 
			{ 
				// This is the exclusive upper bound of the 3D layout's loop, so it may equal
				// Count; it is clamped to 0..Count. When it is not greater than MinCycleIndex, the
				// 3D layout draws no cycle.
				if (value < 0) 
					maxCycleIndex = 0; 
				else if (value > cycles.Count)
					maxCycleIndex = cycles.Count;
				else
					maxCycleIndex = value; 
			}
			get { return maxCycleIndex; }
		}
		//===============================================================================
		//
		//===============================================================================
		public float GetMaxY(int traceIndex, float startSeconds, float endSeconds)
		{
			float f = float.MinValue;
			// Maps the time window to an inclusive range of cycle indices. A start outside every
			// cycle becomes the first cycle, and an end outside every cycle becomes the last. A
			// window from 5 s to beyond the end therefore scans from the cycle holding 5 s through
			// the last cycle. Each cycle then clamps the window to its own samples.
			int ibegin = _findCycleIndex(startSeconds);
			int iend = _findCycleIndex(endSeconds);
			if(ibegin < 0)
				ibegin = 0;
			if(iend < 0)
				iend = cycles.Count - 1;
			while(ibegin <= iend)
			{
				float f1 = cycles[ibegin].GetMaximumTraceValue(traceIndex, startSeconds, endSeconds);
				if(f1 > f)
					f = f1;
				ibegin++;
			}
			// float.MinValue comes back when no cycle was scanned, as with an empty list.
			return f;
		}
		//===============================================================================
		//
		//===============================================================================
		public float GetMinY(int traceIndex, float startSeconds, float endSeconds)
		{
			// Mirrors GetMaxY, with float.MaxValue as the no-data result.
			float f = float.MaxValue;
			int ibegin = _findCycleIndex(startSeconds);
			int iend = _findCycleIndex(endSeconds);
			if (ibegin < 0)
				ibegin = 0;
			if (iend < 0)
				iend = cycles.Count - 1;
			while (ibegin <= iend)
			{
				float f1 = cycles[ibegin].GetMinimumTraceValue(traceIndex, startSeconds, endSeconds);
				if (f1 < f)
					f = f1;
				ibegin++;
			}
			return f;
		}
		//===============================================================================
		//
		//===============================================================================
		public float GetMinX()
		{
			// Returns the hovered cycle's start on the chained time line, or 0 when nothing is
			// hovered.
			if (mouseOverCycle != null)
				return(mouseOverCycle.FirstSecond);
			return(0.0f);
		}


    // internally, we locate the cycle that wraps the given recorder cycle
    private Cycle _findCycle(MultiChannelChartRecorder.Channel.Cycle cycle)
    {
        // Searches from the newest cycle backwards. Equals matches either the wrapped recorder
        // cycle itself or another wrapper of the same recorder cycle.
        for (int i = cycles.Count - 1; i >= 0; i--)
            if (cycles[i].Equals(cycle))
                return cycles[i];
        return null;
    }
    //===============================================================================
    //
    //===============================================================================
    private Cycle _findCycle(float x)
    {
        // Linear scan for the first cycle whose half-open [FirstSecond, LastSecond) range holds x.
        // Negative x is rejected before the scan.
        if (x >= 0.0f)
        {
            for (int i = 0; i < cycles.Count; i++)
                if (cycles[i].Contains(x))
                    return cycles[i];
        }
        return null;
    }
    //===============================================================================
    //
    //===============================================================================
    private float _getCurrentSampleCount()
    {
        // For the live cycle, once it is initialised, the length comes from the report's cycle
        // seconds at 15 ticks per second, so 40 s gives 600. Otherwise the recorded sample count
        // is used, and 0 when nothing is focused.
        if (focusCycle != null)
        {
            if (focusCycle.Equals(source.LiveCycle))
                if (focusCycle.IsInitialized)
                    return (int)(focusCycle.GetReport(false).Results.CycleSeconds * 15);
            return focusCycle.SampleCount;
        }
        return 0;
    }
    //===============================================================================
    //
    //===============================================================================
    private int _findCycleIndex(float x)
    {
        // Same search as _findCycle(float), but it returns the position in the list, or -1 when no
        // cycle holds x.
        if (x >= 0.0f)
        {
            for (int i = 0; i < cycles.Count; i++)
                if (cycles[i].Contains(x))
                    return i;
        }
        return -1;
    }
    // loads cycles which have already been captured
    private void loadCycles()
    {
        // instantiate all traces that are used and store them
        List<TraceUI> list = new List<TraceUI>();
        // The trace UIs must exist before any Cycle is built, because the Cycle constructor caps
        // its trace count at this array's length.
        for (int i = 0; i < source.Recorder.PenCount; i++)
            if (source.Recorder.GetPen(i).IsUsed)
                list.Add(new TraceUI(this, source.Recorder.GetPen(i)));
        traces = list.ToArray();

        // model each cycle as it needs to be rendered, each connected and continuous
        float index = 0;
        // Chaining: each cycle starts at the previous one's LastSecond. With two cycles of 151
        // samples each, the first spans 0 to 10 s and the second 10 to 20 s.
        for (int i = 0; i < source.CycleCount; i++)
        {
            MultiChannelChartRecorder.Channel.Cycle o = source[i];
            Cycle c = new Cycle(this, o, index);
            cycles.Add(c);
            index = c.LastSecond;
        }
    }
    // called when the selected cycle changes; this service also is called to normalize varying cycle caches
    private void onSelectedCycleChanged()
    {
        // Wraps any recorder cycles added since the last call, continuing the chain from the
        // current last cycle's end. This is how new live cycles appear in the view without a
        // reload.
        if (cycles.Count < source.CycleCount)
        {
            float x = cycles.Count > 0 ? cycles[cycles.Count - 1].LastSecond : 0f;
            while (cycles.Count < source.CycleCount)
            {
                Cycle c = new Cycle(this, source[cycles.Count], x);
                cycles.Add(c);
                x = c.LastSecond;
            }
        }
        // The focused wrapper is found by the recorder's selected index, which relies on the
        // wrapper list matching the recorder's cycle order one to one.
        focusCycle = source.SelectedCycle != null ? cycles[source.SelectedCycleIndex] : null; 
        if (focusCycle != null)
            for (int i = 0; i < traces.Length; i++)
                if (traces[i].IsSimActive)
                {
                    // For each trace with an active simulator, the simulation is rerun against the
                    // newly focused cycle and that cycle's event markers are rebuilt, so the
                    // results follow navigation.
                    if (focusCycle.Z == float.MinValue)
                        focusCycle.OnRxSamples();
                    traces[i].ExecuteSimulation();
                    focusCycle.OnEventsChanged();
                }
    }
    public override string ToString() { return source.ToString(); }

  // gradient colour object
  public class GradientARGB
  {
    /// <summary>
    /// Value range mapped onto the gradient: vMax shows as cMax. Until SetScale or SetColor calls
    /// _init, the scale factors stay 0, so every value maps to cMax.
    /// </summary>
    private float vMax = 100.0f, vMin = 0.0f;
    /// <summary>
    /// cRaw is cMax with the top alpha bit cleared (see _createRawColor). GetColor2D and GetARGB2D
    /// return it for raw data.
    /// </summary>
    private Color cMin, cMax, cRaw;
    private float rScale = 0.0f, gScale = 0.0f, bScale = 0.0f;
    public Color GetColor2D(bool isRaw) { return isRaw ? cRaw : cMax; }
    public int GetARGB2D(bool isRaw) { return isRaw ? cRaw.ToArgb() : cMax.ToArgb(); }
    /// <summary>
    /// Packs an ARGB value from the value's distance below vMax: each channel drops by that
    /// distance times its scale. Alpha is 127 for raw data and 255 otherwise. With cMax red 200,
    /// cMin black and a range of 0..100, rScale is 1.5, so a value of 40 gives red 200 - 60 * 1.5 =
    /// 110.
    /// </summary>
    public int this[float value, bool isRaw]
    {
      get
      {
        float vt = vMax - value;
        byte a = (byte)(isRaw ? 127 : 255);
        byte r = (byte)(cMax.R - (vt * rScale));
        byte g = (byte)(cMax.G - (vt * gScale));
        byte b = (byte)(cMax.B - (vt * bScale));
        return (a << 24) | (r << 16) | (g << 8) | b;
      }
    }

    //===============================================================================
    //
    //===============================================================================
    public GradientARGB(Color colorMax)
    {
      cMin = Color.Black;
      cMax = colorMax;
      cRaw = _createRawColor(colorMax);
    }
    //===============================================================================
    //
    //===============================================================================
    public GradientARGB(Color colorMin, Color colorMax)
    {
      cMin = colorMin;
      cMax = colorMax;
      cRaw = _createRawColor(colorMax);
    }
    //===============================================================================
    //
    //===============================================================================
    public void SetScale(float valueMin, float valueMax)
    {
      vMax = valueMax;
      vMin = valueMin;
      _init();
    }
    //===============================================================================
    //
    //===============================================================================
    public void SetColor(Color colorMax)
    {
      cMax = colorMax;
      cRaw = _createRawColor(colorMax);
      _init();
    }
    //===============================================================================
    //
    //===============================================================================
    public Color GetColor(float value, bool isRawData)
    {
      // Uses the same channel arithmetic as the indexer, returned as a Color instead of a packed
      // int.
      float vt = vMax - value;
      byte r = (byte)(cMax.R - (vt * rScale));
      byte g = (byte)(cMax.G - (vt * gScale));
      byte b = (byte)(cMax.B - (vt * bScale));
      return Color.FromArgb(isRawData ? 127 : 255, r, g, b);
    }

    //===============================================================================
    // private support
    //===============================================================================
    private void _init()
    {
      // Scales are per unit of value and cover 75% of the colour distance. At vMin a channel is
      // cMax - 0.75 * (cMax - cMin), a quarter of the way from cMin to cMax. A zero or inverted
      // range gives all-zero scales, so every value maps to cMax.
      float d = vMax - vMin;
      if (d > 0.0f)
      {
        float s = 0.75f;
        rScale = ((float)(cMax.R - cMin.R) / d) * s;
        gScale = ((float)(cMax.G - cMin.G) / d) * s;
        bScale = ((float)(cMax.B - cMin.B) / d) * s;
      }
      else
      {
        rScale = 0.0f;
        gScale = 0.0f;
        bScale = 0.0f;
      }
    }
    //===============================================================================
    //
    //===============================================================================
    private static Color _createRawColor(Color c)
    {
      // Masking with Int32.MaxValue clears bit 31, the high bit of alpha. An opaque colour (alpha
      // 255) thus becomes alpha 127 with the same RGB.
      int argb = c.ToArgb();
      argb &= Int32.MaxValue;
      return Color.FromArgb(argb);
    }
  }
  // user interface object going along side the trace visual upon the screen: a status strip with the relevant
  // commands.  there is a pin to auto hide the trace, the channel name, the USER colour for the trace, up and down
  // arrows to offset the trace, a reset button, and the filter, simulation and forced calibration commands.
  public class TraceUI
  {
    /// <summary>
    /// The icons are static: the first TraceUI constructed loads them, and every strip shares them.
    /// </summary>
    private static Bitmap autohide_no = null;
    private static Bitmap autohide_yes = null;
    private static Bitmap btn_up = null;
    private static Bitmap btn_dn = null;
    private MultiChannelChartRecorder.TracePen pen;
    private Bitmap bmpColor;
    private ChartChannel3DX owningChart;
    private GradientARGB gradient;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel toolStripStatusLabelAutoHide;
    private ToolStripStatusLabel toolStripStatusLabelChannelName;
    private ToolStripStatusLabel toolStripStatusLabelBtnUp;
    private ToolStripStatusLabel toolStripStatusLabelBtnDn;
    private ToolStripStatusLabel toolStripStatusLabelBtnReset;
    private ToolStripStatusLabel toolStripStatusLabelColor;
    private ToolStripButton toolStripButtonSim;
    private ToolStripButton toolStripButtonExec;
    private ToolStripButton toolStripButtonFilter;
    private ToolStripButton toolStripButtonResToCal;
    //===============================================================================
    //
    //===============================================================================
    public ToolStrip StatusStrip
    {
      get { return statusStrip1; }
    }
    //===============================================================================
    //
    //===============================================================================
    public Color GetColor2D(bool isRaw)
    {
      return gradient.GetColor2D(isRaw);
    }
    //	===============================================================================
    //	
    //	===============================================================================
    public int GetARGB(float value, bool isRaw)
    {
      return gradient[value, isRaw];
    }
    //===============================================================================
    //
    //===============================================================================
    public bool Enabled
    {
      get { return pen.Enabled; }
    }
    //===============================================================================
    //
    //===============================================================================
    public float ScaleMin
    {
      get { return pen.SourceAI.OutputZero; }
    }
    //===============================================================================
    //
    //===============================================================================
    public float ScaleMax
    {
      get { return pen.SourceAI.OutputSpan; }
    }
    //===============================================================================
    //
    //===============================================================================
    public void SetYScaling(float scale, float offset)
    {
      yScale = scale;
      yScaleOffset = offset;
      _updateWorld();
    }
    //===============================================================================
    //
    //===============================================================================
    public float YOffset
    {
      set { _changeYOffset(value); }
      get { return yOffset; }
    }
    //===============================================================================
    //
    //===============================================================================
    public bool IsSimActive
    {
      get { return simulator != null; }
    }
    //===============================================================================
    //
    //===============================================================================
    public bool IsFiltered
    {
      get { return isFiltered; }
    }
    /// <summary>
    /// Simulation result overlays. ExecuteSimulation creates each one lazily and clears it when the
    /// simulator has no result for that slot.
    /// </summary>
    private ResultTrace result1, result2, result3;
    /// <summary>
    /// Non-null exactly while simulation is switched on for this trace; IsSimActive reads it.
    /// </summary>
    private ATraceSimulator simulator = null;
    private bool isFiltered = true;
    /// <summary>
    /// Trace value at the mouse tick, written by ChartChannel3DX.SetMousePoint. float.MinValue
    /// means there is no value.
    /// </summary>
    private float yValue = float.MinValue;
    private float yOffset = 0.0f; // offsets the entire trace
    private float yScale = 1.0f;  // scales the data range of the trace
    private float yScaleOffset = 0.0f;
    public TraceUI(ChartChannel3DX pOwner, MultiChannelChartRecorder.TracePen pPen)
    {
      pen = pPen;
      owningChart = pOwner;
      gradient = new GradientARGB(pen.UserColor);
      // Both calls rebuild mWorld, so the world matrix is valid before Render first reads it.
      _changeYOffset(0.0f);
      _changeYScale(1.0f);
      if (autohide_no == null)
      {
        // MakeTransparent keys each icon on the colour of its top-left pixel.
        autohide_no = new Bitmap(Properties.Resources.autohide_no);
        autohide_no.MakeTransparent(autohide_no.GetPixel(0, 0));
        autohide_yes = new Bitmap(Properties.Resources.autohide_yes);
        autohide_yes.MakeTransparent(autohide_yes.GetPixel(0, 0));
        btn_up = new Bitmap(Properties.Resources.buttonUp_On);
        btn_up.MakeTransparent(btn_up.GetPixel(0, 0));
        btn_dn = new Bitmap(Properties.Resources.buttonDown_On);
        btn_dn.MakeTransparent(btn_dn.GetPixel(0, 0));
      }
      bmpColor = new Bitmap(24, 24);
      statusStrip1 = new StatusStrip();
      toolStripStatusLabelAutoHide = new ToolStripStatusLabel();
      toolStripStatusLabelChannelName = new ToolStripStatusLabel();
      toolStripStatusLabelBtnUp = new ToolStripStatusLabel();
      toolStripStatusLabelBtnDn = new ToolStripStatusLabel();
      toolStripStatusLabelBtnReset = new ToolStripStatusLabel();
      toolStripStatusLabelColor = new ToolStripStatusLabel();
      toolStripButtonSim = new ToolStripButton();
      toolStripButtonExec = new ToolStripButton();
      toolStripButtonFilter = new ToolStripButton();
      toolStripButtonResToCal = new ToolStripButton();
      // Layout is suspended while the items are configured and resumed once, after all of them are
      // set.
      statusStrip1.SuspendLayout();
      statusStrip1.BackgroundImage = Properties.Resources.background;
      statusStrip1.Dock = DockStyle.Top;
      statusStrip1.ImageScalingSize = new Size(18, 18);
      // Item order here is the left-to-right order on the strip: pin, name, colour swatch, up,
      // down, reset, then the filter, sim, execute and forced-calibration buttons.
      statusStrip1.Items.AddRange(new ToolStripItem[]{
        toolStripStatusLabelAutoHide,       // system style pin
        toolStripStatusLabelChannelName,    // channel name
        toolStripStatusLabelColor,          // icon of the user colour
        toolStripStatusLabelBtnUp,          // up button
        toolStripStatusLabelBtnDn,          // down button
        toolStripStatusLabelBtnReset,       // reset button
        toolStripButtonFilter,
        toolStripButtonSim,
        toolStripButtonExec, 
        toolStripButtonResToCal
        });
      statusStrip1.Location = new Point(0, 0);
      statusStrip1.Name = "statusStrip1";
      statusStrip1.ShowItemToolTips = true;
      statusStrip1.Size = new Size(829, 24);
      statusStrip1.SizingGrip = false;
      statusStrip1.TabIndex = 2;

      Bitmap bmp_pin = pen.Enabled ? autohide_no : autohide_yes;
      toolStripStatusLabelAutoHide.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripStatusLabelAutoHide.Image = bmp_pin;
      toolStripStatusLabelAutoHide.ImageTransparentColor = bmp_pin.GetPixel(0, 0);
      toolStripStatusLabelAutoHide.Name = "toolStripStatusLabelAutoHide";
      toolStripStatusLabelAutoHide.Size = new Size(18, 19);
      toolStripStatusLabelAutoHide.DoubleClickEnabled = true;
      toolStripStatusLabelAutoHide.DoubleClick += new EventHandler(toolStripStatusLabelAutoHide_DoubleClick);

      toolStripStatusLabelChannelName.AutoSize = false;
      toolStripStatusLabelChannelName.BackColor = Color.Transparent;
      toolStripStatusLabelChannelName.ForeColor = gradient.GetColor2D(false);
      toolStripStatusLabelChannelName.Name = "toolStripStatusLabelChannelName";
      toolStripStatusLabelChannelName.Size = new Size(120, 19);
      toolStripStatusLabelChannelName.Text = pen.SourceAI.ObjectName;
      toolStripStatusLabelChannelName.TextAlign = ContentAlignment.MiddleLeft;

      toolStripStatusLabelBtnUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripStatusLabelBtnUp.Image = btn_up;
      toolStripStatusLabelBtnUp.ImageTransparentColor = btn_up.GetPixel(0, 0);
      toolStripStatusLabelBtnUp.Name = "toolStripStatusLabelBtnUp";
      toolStripStatusLabelBtnUp.Size = new Size(18, 19);
      toolStripStatusLabelBtnUp.Click += new EventHandler(toolStripStatusLabelBtnUp_Click);
      toolStripStatusLabelBtnUp.Padding = new Padding(20, 0, 0, 0);

      toolStripStatusLabelBtnDn.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripStatusLabelBtnDn.Image = btn_dn;
      toolStripStatusLabelBtnDn.ImageTransparentColor = btn_dn.GetPixel(0, 0);
      toolStripStatusLabelBtnDn.Name = "toolStripStatusLabelBtnDn";
      toolStripStatusLabelBtnDn.Size = new Size(18, 19);
      toolStripStatusLabelBtnDn.Click += new EventHandler(toolStripStatusLabelBtnDn_Click);
      toolStripStatusLabelBtnDn.Padding = new Padding(20, 0, 0, 0);

      toolStripStatusLabelBtnReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripStatusLabelBtnReset.Image = Properties.Resources.reset;
      toolStripStatusLabelBtnReset.ImageTransparentColor = Color.White;
      toolStripStatusLabelBtnReset.Name = "toolStripStatusLabelBtnReset";
      toolStripStatusLabelBtnReset.Size = new Size(18, 19);
      toolStripStatusLabelBtnReset.Click += new EventHandler(toolStripStatusLabelBtnReset_Click);
      toolStripStatusLabelBtnReset.Padding = new Padding(20, 0, 0, 0);

      toolStripStatusLabelColor.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripStatusLabelColor.Image = bmpColor;
      toolStripStatusLabelColor.Name = "toolStripStatusLabelColor";
      toolStripStatusLabelColor.Size = new Size(20, 20);
      toolStripStatusLabelColor.DoubleClickEnabled = true;
      toolStripStatusLabelColor.DoubleClick += new EventHandler(toolStripStatusLabelColor_DoubleClick);
      toolStripStatusLabelColor.Padding = new Padding(20, 0, 0, 0);

      toolStripButtonSim.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripButtonSim.TextImageRelation = TextImageRelation.TextBeforeImage;
      toolStripButtonSim.Text = "Sim";
      toolStripButtonSim.Image = Properties.Resources.button_ok;
      toolStripButtonSim.ImageTransparentColor = Color.White;
      toolStripButtonSim.Name = "toolStripButtonSim";
      toolStripButtonSim.Size = new Size(18, 19);
      toolStripButtonSim.Click += new EventHandler(toolStripButtonSim_Click);
      toolStripButtonSim.Padding = new Padding(20, 0, 0, 0);
      toolStripButtonSim.ToolTipText = "Enable or disable modeling software";

      toolStripButtonExec.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripButtonExec.Text = "Execute Sim";
      toolStripButtonExec.Image = Properties.Resources.launch;
      toolStripButtonExec.ImageTransparentColor = Color.White;
      toolStripButtonExec.Name = "toolStripButtonExec";
      toolStripButtonExec.Size = new Size(18, 19);
      toolStripButtonExec.Click += new EventHandler(toolStripButtonExec_Click);
      toolStripButtonExec.Padding = new Padding(10, 0, 0, 0);
      toolStripButtonExec.ToolTipText = "Run modeling software against trace from the selected analysis";

      toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripButtonFilter.TextImageRelation = TextImageRelation.TextBeforeImage;
      toolStripButtonFilter.Text = "Filter";
      toolStripButtonFilter.Image = Properties.Resources.button_ok;
      toolStripButtonFilter.ImageTransparentColor = Color.White;
      toolStripButtonFilter.Name = "toolStripButtonFilter";
      toolStripButtonFilter.Size = new Size(18, 19);
      toolStripButtonFilter.Click += new EventHandler(toolStripButtonFilter_Click);
      toolStripButtonFilter.Padding = new Padding(10, 0, 0, 0);
      toolStripButtonFilter.ToolTipText = "Enable or disable discovery of components against the calibration table";

      toolStripButtonResToCal.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripButtonResToCal.TextImageRelation = TextImageRelation.TextBeforeImage;
      toolStripButtonResToCal.Text = "Forced Cal.";
      toolStripButtonResToCal.Image = Properties.Resources.edit;
      toolStripButtonResToCal.ImageTransparentColor = Color.White;
      toolStripButtonResToCal.Name = "toolStripButtonResToCal";
      toolStripButtonResToCal.Size = new Size(18, 19);
      toolStripButtonResToCal.Click += new EventHandler(toolStripButtonResToCal_Click);
      toolStripButtonResToCal.Padding = new Padding(5, 0, 0, 0);
      toolStripButtonResToCal.ToolTipText = _getCalUpdateOption(false);

      statusStrip1.ResumeLayout();

      _setBmpColor(gradient.GetColor2D(false));
      // Pens the recorder cannot simulate lose the Sim and Execute buttons. The Filter button is
      // kept only for sensors of class TCD.
      if (!owningChart.source.CanSimulate(pen.Ordinal))
      {
        simulator = null;
        toolStripButtonSim.Visible = false;
        toolStripButtonExec.Visible = false;
      }
      if (pen.SourceAI.SensorClass != edbSensorClass.TCD)
        toolStripButtonFilter.Visible = false;
    }
    //===============================================================================
    //
    //===============================================================================
    public void OnContentChanged()
    {
      toolStripStatusLabelChannelName.Text = pen.SourceAI.ObjectName;
    }
    //===============================================================================
    //
    //===============================================================================
    public void SetGradientScale(float min, float max)
    {
      gradient.SetScale(min, max);
    }
    //===============================================================================
    //
    //===============================================================================
    public Matrix World
    {
      get { return mWorld; }
    }
    //===============================================================================
    //
    //===============================================================================
    public float YAtTicks
    {
      get { return yValue; }
      set { yValue = value; }
    }
    //===============================================================================
    //
    //===============================================================================
    public bool ExecuteSimulation()
    {
      // Returns true once the simulator has processed the selected cycle's trace, even if building
      // the overlays fails afterwards. It returns false when simulation is off, nothing is
      // selected or the trace is missing.
      bool r = false;
      if (simulator != null)
        if (owningChart.SelectedCycle != null)
        {
          MultiChannelChartRecorder.Channel.Cycle.Trace t = owningChart.SelectedCycle.ChartCycle[pen.Ordinal];
          if (t != null)
          {
            // the simulator runs over a recorder cycle: the trace's samples are carried into one
            ChartRecorder.AnalysisCycle ac = new ChartRecorder.AnalysisCycle(null, t.Cycle.DeviceReport, 0);
            // The trace's samples are fed one by one into a new AnalysisCycle built on the cycle's
            // device report. The simulator then processes this pen's entry in it.
            for (int n = 0; n < t.Length; n++) ac.AddSample(t[n], pen.Ordinal);
            simulator.Process(ac[pen.Ordinal], owningChart.IApp);
            // Event markers are rebuilt because, with simulation active, Trace3DX reads its events
            // from the simulation report.
            owningChart.SelectedCycle[pen.Ordinal].OnEventsChanged();
            r = true;
            // the default, zero, zero, is the bottom of the dx context area (needs to be offset left user side)
            try
            {
              // Each result slot is refitted to the view height with offset 0 and depth 1. A slot
              // whose result is null drops its overlay, so ShowResults skips it.
              float cw = owningChart.Context.ViewRegion.Height;
              float cp = owningChart.Context.CameraPositionY;
              float ty = 0.0f;  // chart 'trace' offset
              float sy = 1.0f;  // depth of the results

              float f = t.Maximum - t.Minimum;
              if (simulator.Results1 != null)
              {
                if (result1 == null)
                  result1 = new ResultTrace(this, Color.LawnGreen.ToArgb());
                result1.Set(ty, cw, sy, simulator.Results1, simulator.AutoScale(0));
              }
              else
                result1 = null;
              if (simulator.Results2 != null)
              {
                if (result2 == null)
                  result2 = new ResultTrace(this, Color.Red.ToArgb());
                result2.Set(ty, cw, sy, simulator.Results2, simulator.AutoScale(1));
              }
              else
                result2 = null;
              if (simulator.Results3 != null)
              {
                if (result3 == null)
                  result3 = new ResultTrace(this, Color.Purple.ToArgb());
                result3.Set(ty, cw, sy, simulator.Results3, simulator.AutoScale(2));
              }
              else
                result3 = null;
            }
            catch (Exception e)
            {
              // Errors while building the overlays are passed to Program.PostException and not
              // rethrown, and r stays true.
              Program.PostException(e, true);
            }
          }
        }
      return r;
    }
    //===============================================================================
    //
    //===============================================================================
    public void ShowResults(Device dev, Sprite sprite, float xOffset)
    {
      // xOffset is the cycle's FirstSecond. Each overlay that exists is drawn.
      if (result1 != null)
        result1.Render(dev, sprite, xOffset);
      if (result2 != null)
        result2.Render(dev, sprite, xOffset);
      if (result3 != null)
        result3.Render(dev, sprite, xOffset);
    }
    public string Name { get { return pen.SourceAI.Name; } }

    private void toolStripButtonFilter_Click(object sender, EventArgs e)
    {
      // Only the flag and its icon change here. The icon shows the cancel image while filtering is
      // on and the ok image while it is off.
      isFiltered = !isFiltered;
      toolStripButtonFilter.Image = _getOnOffImage(isFiltered);
    }
    private void toolStripButtonExec_Click(object sender, EventArgs e)
    {
      ExecuteSimulation();
      owningChart.Context.Render();
    }
    private void toolStripButtonSim_Click(object sender, EventArgs e)
    {
      // Switching off drops the simulator and rebuilds the selected cycle's events from the device
      // report. Switching on takes a simulator from the recorder and runs it at once. In both
      // cases the view is redrawn, the icon updated and the tooltip switched between device and
      // simulation wording.
      if (simulator != null)
      {
        simulator = null;
        owningChart.SelectedCycle[pen.Ordinal].OnEventsChanged();
      }
      else
      {
        simulator = owningChart.source.Simulator(pen.Ordinal);
        ExecuteSimulation();
      }
      owningChart.Context.Render();
      toolStripButtonSim.Image = _getOnOffImage(simulator != null);
      toolStripButtonResToCal.ToolTipText = _getCalUpdateOption(simulator != null);
    }
    //===============================================================================
    // forceful override of the calibration table
    //===============================================================================
    private void toolStripButtonResToCal_Click(object sender, EventArgs e)
    {
      IDeviceApplication app = null;
      // Walks the parent chain up from the 3D view area to the nearest BasketDevice to find the
      // application. When none is found, nothing is written.
      for (Control c = owningChart.context.ViewArea; c != null; c = c.Parent)
        if (c is BasketDevice)
        {
          app = (c as BasketDevice).App;
          break;
        }
      if (app != null)
      {
        // Without active simulation, a fresh simulator writes factors from the device report. With
        // simulation on, the simulation is rerun first, and its report is used only if that run
        // succeeded.
        if (simulator == null)
        {
          ATraceSimulator s = owningChart.source.Simulator(pen.Ordinal);
          if (s != null)
          {
            AnalysisReportGroup rep = owningChart.SelectedCycle.ChartCycle.DeviceReport;
            s.UpdateCalibrationTable(rep, app);
          }
        }
        else if (ExecuteSimulation())
        {
          AnalysisReportGroup rep = owningChart.SelectedCycle.ChartCycle.SimReport;
          simulator.UpdateCalibrationTable(rep, app);
        }
      }
    }
    private void toolStripStatusLabelBtnReset_Click(object sender, EventArgs e)
    {
      _changeYOffset(0);
      owningChart.Context.Render();
    }
    private void toolStripStatusLabelBtnDn_Click(object sender, EventArgs e)
    {
      // Each click moves the trace one unit in world y. The translation is applied before the y
      // scale, so on screen the step is multiplied by the scale.
      _changeYOffset(yOffset - 1.0f);
      owningChart.Context.Render();
    }
    private void toolStripStatusLabelBtnUp_Click(object sender, EventArgs e)
    {
      _changeYOffset(yOffset + 1.0f);
      owningChart.Context.Render();
    }
    private void toolStripStatusLabelAutoHide_DoubleClick(object sender, EventArgs e)
    {
      // Toggles the pen's Enabled flag, which Render and FirstActiveTrace read. The strip itself
      // stays visible until ShowSelected runs.
      pen.Enabled = !pen.Enabled;
      toolStripStatusLabelAutoHide.Image = _getPinType(pen.Enabled);
    }
    private void toolStripStatusLabelColor_DoubleClick(object sender, EventArgs e)
    {
      // On OK the gradient, swatch, strip text colour and pen colour are all updated. Every cycle
      // then drops this trace's vertices so they are recoloured on the next Render.
      ColorDialog d = new ColorDialog();
      d.Color = gradient.GetColor2D(false);
      if (d.ShowDialog(owningChart.Context.ViewArea) == DialogResult.OK)
      {
        gradient.SetColor(d.Color);
        _setBmpColor(d.Color);
        pen.UserColor = d.Color;
        owningChart.OnTraceColorChanged(pen.Ordinal);
        owningChart.Context.Render();
      }
    }
    //===============================================================================
    //
    //===============================================================================
    private static string _getCalUpdateOption(bool isSim)
    {
      string t1 = isSim ? "Force Simulation " : "Force Device ";
      string t2 = "will write new RF and RT to calibration/component table in ICE. User must then 'write' configuration to device before new factors take effect";
      return t1 + t2;
    }
    private static Image _getOnOffImage(bool state)
    {
      return state ? Properties.Resources.button_cancel : Properties.Resources.button_ok;
    }
    private static Image _getPinType(bool state)
    {
      return state ? autohide_no : autohide_yes;
    }
    private void _setBmpColor(Color c)
    {
      // Fills the 24x24 swatch with the colour and gives every strip item that text colour.
      using (Graphics g = Graphics.FromImage(bmpColor))
      {
        g.FillRectangle(new SolidBrush(c), 0, 0, bmpColor.Width, bmpColor.Height);
        g.Dispose();
      }
      statusStrip1.SuspendLayout();
      foreach (ToolStripItem w in statusStrip1.Items)
        w.ForeColor = c;
      statusStrip1.ResumeLayout();
    }
    //===============================================================================
    //
    //===============================================================================
    private void _changeYOffset(float y)
    {
      yOffset = y;
      _updateWorld();
    }
    //===============================================================================
    //
    //===============================================================================
    private void _changeYScale(float y)
    {
      yScale = y;
      _updateWorld();
    }
    //===============================================================================
    //
    //===============================================================================
    private void _updateWorld()
    {
      // Managed DirectX uses row vectors, so a point is translated first and then scaled: y' = (y
      // + yOffset + yScaleOffset) * yScale. An offset of 2 and a scale of 3 map y = 1 to 9.
      mWorld = Matrix.Translation(0.0f, yOffset + yScaleOffset, 0.0f) * Matrix.Scaling(1.0f, yScale, 1.0f);
    }
    private Matrix mWorld;
    //===============================================================================
    //
    //===============================================================================
    public class ResultTrace
    {
      private TraceUI owner;
      private int color;
      /// <summary>
      /// Number of primitives Render passes to DrawPrimitives, set by Set.
      /// </summary>
      private int count;
      /// <summary>
      /// Device buffer created lazily on the first Render after Set. Set disposes the previous
      /// buffer.
      /// </summary>
      private VertexBuffer res;
      private float scaleY;
      private float z;
      private bool autoScale;
      private CustomVertex.PositionColored[] verticies = null;
      //===============================================================================
      //
      //===============================================================================
      public ResultTrace(TraceUI pOwner, int pColor)
      {
        owner = pOwner;
        color = pColor;
      }
      //===============================================================================
      //
      //===============================================================================
      public void Set(float x, float yRange, float pZ, float[] values, bool pAutoScale)
      {
        autoScale = pAutoScale;
        z = pZ;
        if (res != null)
          res.Dispose();
        res = null;
        verticies = null;
        if (values != null)
        {
          // Finds the first run of values that are not float.MinValue, from index i to the first
          // float.MinValue after it, and then steps j back one. For ten values with no gaps, i is
          // 0, j ends at 10 and becomes 9, and count is 9 - 0 - 1 = 8.
          int i;
          for (i = 0; i < values.Length; i++)
            if (values[i] != float.MinValue)
              break;
          int j;
          for (j = i; j < values.Length; j++)
            if (values[j] == float.MinValue)
              break;
          if (j > i)
            j--;
          count = (j - i - 1);
          // When count is not positive, or the run has no spread, verticies stays null and Render
          // draws nothing.
          if (count > 0)
          {
            Mibedor.Devices.Utilities.Miscellaneous.Statistics s = Mibedor.Devices.Utilities.Miscellaneous.CreateStatistics(values, i, j);
            float a = 0.0f;
            float min = s.Minimum;
            float max = s.Maximum;
            float d = max - min;
            if (d > 0.0f)
            {
              // With auto scale, the band is centred on the mean and spans half a standard
              // deviation in all. Vertex y is then stored relative to the mean. Without auto
              // scale, a stays 0 and the full min..max range is used.
              if (autoScale)
              {
                a = s.Average;
                min = a - (s.StandardDeviation * 0.25f);
                max = a + (s.StandardDeviation * 0.25f);
                d = max - min;
              }
              // The run starts i / 15 s after x, so each overlay point sits at its sample's
              // position. scaleY maps half the band onto yRange; a band of 4 and a yRange of 300
              // give 150.
              x += (i * xFactor);
              scaleY = (yRange / (d * 0.5f));
              verticies = new CustomVertex.PositionColored[count];
              for (int w = 0; w < verticies.Length; w++)
              {
                // Values are clamped into the band before they are stored, so outliers are drawn
                // at its edge.
                float y = values[i++] - a;
                if (y < min - a)
                  y = min - a;
                if (y > max - a)
                  y = max - a;
                verticies[w].X = x;
                verticies[w].Y = y;
                verticies[w].Z = z;
                verticies[w].Color = color;
                x += xFactor;
              }
              // Render draws this many primitives from vertex 0. It is two less than the vertex
              // count, so 8 vertices give 6 line segments.
              count -= 2;
            }
          }
        }
      }
      //===============================================================================
      //
      //===============================================================================
      public void Render(Device dev, Sprite sprite, float xOffset)
      {
        if (verticies != null)
        {
          if (res == null)
          {
            res = new VertexBuffer(typeof(CustomVertex.PositionColored), verticies.Length, dev, Usage.Dynamic, (VertexFormats.Diffuse | VertexFormats.Position), Pool.Default);
            res.SetData(verticies, 0, 0);
          }
          // With auto scale the overlay sets its own world matrix: it lifts by the camera's y and
          // the trace offset divided by scaleY, and the later scaling cancels that division.
          // Without auto scale it draws under whatever world the caller left, which in Render is
          // the trace's matrix.
          if (autoScale)
          {
            float nsy = owner.owningChart.Context.CameraPositionY + owner.yOffset;
            nsy /= scaleY;
            Matrix mat_translation = Matrix.Translation(xOffset, nsy, 0.0f);
            Matrix mat_scale = Matrix.Scaling(1.0f, scaleY, 1.0f);
            dev.Transform.World = mat_translation * mat_scale;
          }
          dev.VertexFormat = VertexFormats.Diffuse | VertexFormats.Position;
          dev.SetStreamSource(0, res, 0);
          dev.DrawPrimitives(PrimitiveType.LineStrip, 0, count);
        }
      }
    }
  }
  /// <summary>
  /// Cycle objects are containers for the graphics of one recorded cycle.  The cycles are placed one after another along
  /// the x-axis so that all of the data in a chart forms a long and continuous diagram.  Each cycle object coordinates the
  /// visualization of each of the traces within it, no more than there are traces in the native object.
  /// </summary>
  public class Cycle
  {
    /// <summary>
    /// Owning channel view; the cycle reads the TraceUI array and the layout mode through it.
    /// </summary>
    private ChartChannel3DX chart3D;
    private MultiChannelChartRecorder.Channel.Cycle cycle;
    /// <summary>
    /// Translation to FirstSecond along x, applied by the inline layouts.
    /// </summary>
    private Matrix mXWorld;
    private Trace3DX[] traces;

    private float firstSecond;
    private float lastSecond;
    private float min;
    private float max;

    // accessors
    public ChartChannel3DX Chart { get { return chart3D; } }
    public IDeviceApplication IApp { get { return cycle.Chart.Recorder.IApp; } }
    public string[] Comment
    {
      get { return cycle.Comment; }
      set { cycle.Comment = value; }
    }
    public MultiChannelChartRecorder.Channel.Cycle ChartCycle { get { return cycle; } }
    public Trace3DX[] Traces { get { return traces; } }
    public Trace3DX this[int index] { get { return traces[index]; } }
    public float FirstSecond { get { return firstSecond; } }
    public float LastSecond { get { return lastSecond; } }
    public float Minimum { get { return min; } }
    public float Maximum { get { return max; } }
    public float Z { get { return ChartChannel3DX.zDepth; } }
    /// <summary>
    /// Returns -1 when the cycle has no device report, and -1 then forms its own entry in the
    /// channel's stream id list.
    /// </summary>
    public int StreamID
    {
      get
      {
        int r;
        if (cycle.DeviceReport == null)
          r = -1;
        else
          r = cycle.DeviceReport.Results.StreamID;
        return r;
      }
    }

    public int SampleCount { get { return cycle.SampleCount; } }
    public bool IsInitialized { get { return cycle.FlagInitialized; } }
    public bool IsCompete { get { return cycle.FlagCompleted; } }
    public AnalysisReportGroup GetReport(bool simulated) 
    {
      return simulated ? cycle.SimReport : cycle.DeviceReport;
    }
    /// <summary>
    /// Refreshes the chosen report's event list before returning it; a missing report comes back as
    /// null.
    /// </summary>
    public AnalysisReportGroup GetReport(bool simulated, bool filtered)
    {
      AnalysisReportGroup r = simulated ? cycle.SimReport : cycle.DeviceReport;
      if (r != null)
        r.RefreshEventList();
      return r;
    }

    private Matrix rotation = Matrix.Zero;
		public Cycle(ChartChannel3DX pChart, MultiChannelChartRecorder.Channel.Cycle pCycle, float offsetIndex)
		{
      chart3D = pChart;
			// Trace count is capped at both the channel's TraceUI count and the recorder cycle's
			// trace count. Null recorder traces are skipped, so this cycle's Trace3DX array can be
			// shorter and later traces shift down a position.
			int traceCount = Math.Min(chart3D.traces.Length, pCycle.TraceCount);
			cycle = pCycle;
			firstSecond = offsetIndex;
			// LastSecond is the time of the last sample: 151 samples at offset 10 give 10 + 150 /
			// 15 = 20. It uses trace 0's length, so the recorder cycle must have a trace 0.
			lastSecond = offsetIndex + ((cycle[0].Length - 1) * xFactor);
			mXWorld = Matrix.Translation(firstSecond, 0.0f, 0.0f);

      // model individually the associated traces that are a contained a part of this cycle...
      List<Trace3DX> list = new List<Trace3DX>();
			for (int i = 0; i < traceCount; i++)
				if(cycle[i] != null)
					list.Add(new Trace3DX(this, i));
			traces = list.ToArray();

			// track some statistics as this is often of use for display purposes elsewhere
			min = float.MaxValue;
			// min and max stay at float.MaxValue and float.MinValue when the cycle has no traces,
			// and GetExtents then sees them unchanged.
			max = float.MinValue;
			for (int i = 0; i < traces.Length; i++)
			{
				if (traces[i].Minimum < min)
					min = traces[i].Minimum;
				if (traces[i].Maximum > max)
					max = traces[i].Maximum;
			}
		}
		//===============================================================================
		//
		//===============================================================================
		public float GetMinimumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
		{
			// Both ends are clamped into the cycle's samples, so a window wider than the cycle
			// covers all of it. The Trace3DX scan treats x2 as exclusive.
			int x1 = convertSecondsToSampleIndex(minSeconds);
			int x2 = convertSecondsToSampleIndex(maxSeconds);
			return traces[traceIndex].GetMinimumY(x1, x2);
		}
		//===============================================================================
		//
		//===============================================================================
		public float GetMaximumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
		{
			int x1 = convertSecondsToSampleIndex(minSeconds);
			int x2 = convertSecondsToSampleIndex(maxSeconds);
			return traces[traceIndex].GetMaximumY(x1, x2);
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnRxSamples()
		{
			// Only the end moves as samples arrive. FirstSecond stays fixed, so later cycles keep
			// their offsets.
			lastSecond = firstSecond + ((cycle[0].Length - 1) * xFactor);
			for (int i = 0; i < traces.Length; i++)
				traces[i].OnRxSamples();
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnEventsChanged()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].OnEventsChanged();
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnRxResults()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].OnRxResults();
		}
		//===============================================================================
		//
		//===============================================================================
		public void Reset()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].Reset();
		}
		//===============================================================================
		//
		//===============================================================================
		public void Render(Device dev, Sprite sprite, int traceIndex)
		{
			// Indices beyond this cycle's traces are ignored, so callers can loop over every
			// TraceUI.
			if (traceIndex < traces.Length)
				traces[traceIndex].Render(dev, sprite);
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnContentChanged()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].OnContentChanged();
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnDataModeChanged()
		{
			for (int i = 0; i < traces.Length; i++)
				traces[i].OnDataModeChanged();
		}
		//===============================================================================
		//
		//===============================================================================
		public void OnTraceColorChanged(int traceIndex)
		{
			traces[traceIndex].OnColorChanged();
		}
		//===============================================================================
		//
		//===============================================================================
		public bool Contains(float traceSeconds)
		{
			// The range is half-open, so a time equal to LastSecond belongs to the next cycle,
			// whose FirstSecond is that same value.
			return (traceSeconds >= firstSecond) && (traceSeconds < lastSecond);
		}
		//===============================================================================
		//
		//===============================================================================
		public bool Contains(DateTime dt)
		{
			// Inclusive at both StartTime and EndTime.
			return 0 <= DateTime.Compare(dt, cycle.StartTime) && 0 >= DateTime.Compare(dt, cycle.EndTime);
		}
		//===============================================================================
		//
		//===============================================================================
		public bool Contains(string caption)
		{
			// Case-sensitive substring match against each comment line. A null or empty caption
			// never matches.
			if (!string.IsNullOrEmpty(caption))
				if (cycle.Comment != null && cycle.Comment.Length > 0)
				{
					for (int i = 0; i < cycle.Comment.Length; i++)
						if (cycle.Comment[i].Contains(caption))
							return true;
				}
			return false;
		}
		//===============================================================================
		//
		//===============================================================================
		public int Ordinal { get { return cycle.Ordinal; } }
		public Matrix XWorld { get { return mXWorld; } }

		//===============================================================================
		// private support
		//===============================================================================
		private int convertSecondsToSampleIndex(float seconds)
		{
			// With FirstSecond 10, 12 seconds gives (2 * 15) = 30. The result is clamped to
			// 0..SampleCount-1.
			int x = (int)((seconds - firstSecond) * xTicks);
			if (x >= cycle.SampleCount) 
				x = cycle.SampleCount - 1;
			if (x < 0) 
				x = 0;
			return x;
		}
		//===============================================================================
		//
		//===============================================================================
		public override string ToString()
		{
			return cycle.ToString();
		}
		//===============================================================================
		//
		//===============================================================================
		public override bool Equals(object obj)
		{
			// A Cycle is equal to the recorder cycle it wraps and to any wrapper of the same
			// recorder cycle; _findCycle relies on this.
			if (obj == cycle)
				return true;
			else if (obj is Cycle)
				return (((Cycle)obj).cycle == cycle);
			return base.Equals(obj);
		}
		//===============================================================================
		//
		//===============================================================================
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

    // definately the most fun and irreplaceable part of the cycle model - the rendered channel trace in context...
    public class Trace3DX
    {
      /// <summary>
      /// Owning cycle. Its firstSecond turns chart seconds into ticks, and its chart gives access
      /// to the TraceUI array and the layout mode.
      /// </summary>
      private Cycle cycle3D;
      private MultiChannelChartRecorder.Channel.Cycle.Trace data;
      /// <summary>
      /// Number of leading vertices that are valid and drawn. OnRxSamples extends it incrementally
      /// and Reset sets it to 0.
      /// </summary>
      private int visualSampleCount;
      private float minRaw, maxRaw;
      /// <summary>
      /// After OnRxSamples grows it with headroom, it can be longer than the data; entries past
      /// visualSampleCount are not drawn.
      /// </summary>
      private CustomVertex.PositionColored[] verticies;
      private VertexBuffer vertexBuffer;
      private List<I3DXArtifact> artifacts;
      private List<ScreenGain> screenGains;

      //===============================================================================
      //
      //===============================================================================
      public float Minimum { get { return minRaw; } }
      public float Maximum { get { return maxRaw; } }
      public int SampleCount { get { return data.Length; } }
      //===============================================================================
      //
      //===============================================================================
      public Vector3 GetVector3(int ticks)
      {
        // Returns the stored vertex for a tick, or Vector3.Empty when the tick is past the data or
        // the vertices have not been built.
        if ((ticks < data.Length) && (verticies != null))
          return verticies[ticks].Position;
        return Vector3.Empty;
      }
      //===============================================================================
      //
      //===============================================================================
      public Vector3 GetVector3(float seconds)
      {
        // Converts chart seconds to a tick counted from this cycle's start.
        return GetVector3((int)((seconds - cycle3D.firstSecond) * xTicks));
      }
      //===============================================================================
      //
      //===============================================================================
      public float GetYAtTick(int ticks)
      {
        // Reads the recorder's scaled value, which does not include the gain multiplier that
        // vertex y may carry.
        if (ticks < data.Length)
          return data.GetScaledValue(ticks);
        return float.MinValue;
      }
      //===============================================================================
      //
      //===============================================================================
      public int this[int index] { get { return data[index]; } }
      // constructor
      public Trace3DX(Cycle pOwner, int pOrdinal)
      {
        cycle3D = pOwner;
        data = cycle3D.cycle[pOrdinal];
        _setMinMax(this);
      }
      public void Reset()
      {
        // Vertices are kept, so Render can rebuild the buffer without resampling the data.
        visualSampleCount = 0;
        if (vertexBuffer != null)
          vertexBuffer.Dispose();
        vertexBuffer = null;
        if (artifacts != null)
        {
          for (int i = 0; i < artifacts.Count; i++)
            artifacts[i].Reset();
        }
      }
      public void Render(Device dev, Sprite sprite)
      {
        try
        {
          // Vertices are built lazily here on the first draw after creation, a content change, a
          // mode change or a colour change.
          if (verticies == null)        // If our trace vertices are empty build them
            _buildVertexInfo(this);

          if (verticies != null)        // get current trace vertiticies
          {
            if (artifacts != null)        // render the artifacts of the trace
            {
              for (int i = 0; i < artifacts.Count; i++)
                artifacts[i].Render(cycle3D.chart3D.Context);
            }

            // The buffer is sized to the whole vertex array, headroom included, so later
            // incremental updates fit until the array grows again.
            if (vertexBuffer == null || vertexBuffer.Disposed)   // put data into vertex Buffer
            {
              vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored), verticies.Length, dev, Usage.Dynamic, (VertexFormats.Diffuse | VertexFormats.Position), Pool.Default);
              vertexBuffer.SetData(verticies, 0, 0);
              visualSampleCount = Math.Min(data.Length, verticies.Length);
            }
            // points or lines
            PrimitiveType pt = data.Cycle.Chart.Recorder.IsPointsOnly ? PrimitiveType.PointList : PrimitiveType.LineStrip;

            // set format and stream data        
            dev.VertexFormat = VertexFormats.Diffuse | VertexFormats.Position;         // set vertex format
            // N valid vertices make N - 1 segments in a line strip, and the same count is passed
            // for point lists.
            int count = visualSampleCount - 1;   // number of primitives to draw
            dev.SetStreamSource(0, vertexBuffer, 0);               // set vertex buffer as the source
            // draw the line
            dev.DrawPrimitives(pt, 0, count);
          }
        }
        catch (Exception e)
        {
          Program.PostException(e, true);
        }
      }
      public void OnContentChanged()
      {
        OnDataModeChanged();
      }
      public void OnDataModeChanged()
      {
        Reset();
        verticies = null;
        _setMinMax(this);
      }
      public void OnColorChanged()
      {
        Reset();
        verticies = null;
      }
      //===============================================================================
      //
      //===============================================================================
      public void OnRxSamples()
      {
        // Incremental path for a growing cycle. If vertices exist, only the samples from
        // visualSampleCount onward are converted and the buffer is refilled; otherwise everything
        // is built. Growth adds at least 2048 slots, so 300 slots and 310 samples become 2348.
        if (data.Length > visualSampleCount)
        {
          IAnalogIn ai = ((IAnalogIns)data.Cycle.Chart.Recorder.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[data.Ordinal];

          if (verticies == null)
            _buildVertexInfo(this);
          else
          {
            // optimize allocation for worst case scenario: over-allocated once to aleviate second pass
            int nAllocCount = data.Length - visualSampleCount;
            if (data.Length > verticies.Length)
            {
              int nextra = data.Length - verticies.Length;
              if (nextra < 2048)
                nextra = 2048;
              Array.Resize<CustomVertex.PositionColored>(ref verticies, verticies.Length + nextra);
            }

            TraceUI ui = cycle3D.chart3D.traces[data.Ordinal];
            bool is3D = (cycle3D.chart3D.Context.LayoutMode == E3DLayoputMode._3DSpace);
            // New vertices use the same z rule as _buildVertexInfo: the cycle ordinal in 3D,
            // zDepth otherwise.
            float z = is3D ? cycle3D.Ordinal : zDepth;
            for (; visualSampleCount < data.Length; visualSampleCount++)
            {
              float x = (visualSampleCount * xFactor);
              float y = data.GetScaledValue(visualSampleCount);
              verticies[visualSampleCount].X = x;
              verticies[visualSampleCount].Y = y;
              verticies[visualSampleCount].Z = z;
              verticies[visualSampleCount].Color = is3D ? ui.GetARGB(y, true) : ui.GetColor2D(true).ToArgb();
            }
            // _updateVertexBuffer returns null when the existing buffer is too small. Render then
            // creates a new buffer sized to the grown array.
            vertexBuffer = _updateVertexBuffer(vertexBuffer, verticies, visualSampleCount);
          }
          minRaw = ai.ConvertRaw(data.Minimum);
          maxRaw = ai.ConvertRaw(data.Maximum);
        }
      }
      //===============================================================================
      //
      //===============================================================================
      public void OnEventsChanged()
      {
        _buildArtifacts(this);
      }
      //===============================================================================
      //
      //===============================================================================
      public void OnRxResults()
      {
        _buildArtifacts(this);
      }
      //===============================================================================
      //
      //===============================================================================
      public float GetMinimumY(int x1, int x2)
      {
        // Scans [x1, x2) over vertex y, which includes any gain multiplier. With no vertices,
        // float.MaxValue comes back.
        CustomVertex.PositionColored[] verts = verticies;
        float min = float.MaxValue;
        if (verts != null)
        {
          for (int i = x1; i < x2; i++)
            if (verts[i].Y < min)
              min = verts[i].Y;
        }
        return min;
      }
      //===============================================================================
      //
      //===============================================================================
      public float GetMaximumY(int x1, int x2)
      {
        CustomVertex.PositionColored[] verts = verticies;
        float max = float.MinValue;
        if (verts != null)
        {
          for (int i = x1; i < x2; i++)
            if (verts[i].Y > max)
              max = verts[i].Y;
        }
        return max;
      }
      //===============================================================================
      // private support
      //===============================================================================
      private static VertexBuffer _updateVertexBuffer(VertexBuffer buffer, CustomVertex.PositionColored[] verts, int count)
      {
        try
        {
          if (buffer != null && !buffer.Disposed && verts != null)
          {
            // Discard locks the whole buffer for rewriting. If it cannot hold count vertices, it
            // is released and null is returned instead of a partial copy.
            CustomVertex.PositionColored[] update = buffer.Lock(0, LockFlags.Discard) as CustomVertex.PositionColored[];
            if (update != null)
            {
              if (update.Length < count)
              {
                buffer.Unlock();
                buffer.Dispose();
                buffer = null;
              }
              else
              {
                for (int i = 0; i < count; i++)
                  update[i] = verts[i];
                buffer.Unlock();
              }
            }
          }
        }
        catch (Direct3DXException) { }
        catch (DirectXException) { }
        catch (Exception ex)
        {
          Program.PostException(ex, true);
        }
        return buffer;
      }
      //===============================================================================
      //
      //===============================================================================
      private static void _buildVertexInfo(Cycle.Trace3DX obj)
      {
        if (obj.data.Length > 0)
        {
          // Empty traces are skipped. Event markers and gain changes come from the simulation
          // report when simulation is on, and from the device report otherwise.
          bool simActive = obj.cycle3D.chart3D.traces[obj.data.Ordinal].IsSimActive;
          IAnalogIn ai = obj.data.Pen.SourceAI;
          bool is3D = obj.cycle3D.chart3D.Context.LayoutMode == E3DLayoputMode._3DSpace;
          float z = is3D ? obj.cycle3D.Ordinal : zDepth;
          TraceUI ui = obj.cycle3D.chart3D.traces[obj.data.Ordinal];

          List<ITimedEvent> eventList = null;
          if (simActive)
            eventList = obj.cycle3D.cycle.SimReport != null ? obj.cycle3D.cycle.SimReport.Events : null;
          else
            eventList = obj.cycle3D.cycle.DeviceReport != null ? obj.cycle3D.cycle.DeviceReport.Events : null;

          obj.verticies = _createVerts(ui, z, obj.data, eventList, ai, is3D, true);
          obj.minRaw = ai.ConvertRaw(obj.data.Minimum);
          obj.maxRaw = ai.ConvertRaw(obj.data.Maximum);
          obj.visualSampleCount = obj.data.Length;
          _buildArtifacts(obj);
        }
      }
      //===============================================================================
      //
      //===============================================================================
      private static void _buildArtifacts(Cycle.Trace3DX obj)
      {
        bool simActive = obj.cycle3D.chart3D.traces[obj.data.Ordinal].IsSimActive;
        TraceUI ui = obj.cycle3D.chart3D.traces[obj.data.Ordinal];
        AnalysisReportGroup list = simActive ? obj.cycle3D.cycle.SimReport : obj.cycle3D.cycle.DeviceReport;
        // An empty event list is refreshed from the report before the markers are built.
        if (list != null && list.Events.Count < 1)
          list.RefreshEventList();

        // release the artifacts of the previous build
        if (obj.artifacts != null)
        {
          for (int i = 0; i < obj.artifacts.Count; i++)
            obj.artifacts[i].Dispose();
        }
        obj.artifacts = null;

        // Marker heights scale with the view area: a height of 600 gives 40 for full markers, 22
        // for cycle markers and 9.9 for trace markers.
        float iHeight = (obj.cycle3D.chart3D.context.ViewArea.Height / 15f);
        float cycH = (iHeight * 0.55f);
        float trcH = (cycH * 0.45f);

        Object3DXLines objLines = new Object3DXLines(ui.GetColor2D(false));
        obj.artifacts = new List<I3DXArtifact>();
        obj.screenGains = new List<ScreenGain>();
        Vector3 vLast = Vector3.Empty;
        bool vLastValid = false;
        for (int i = 0; list != null && i < list.Events.Count; i++)
        {
          // Marker positions come from this trace's vertex at the event tick. Only events whose
          // SensorIndex matches this trace's ordinal draw anything.
          Vector3 v = obj.GetVector3(list.Events[i].Ticks);
          if (list.Events[i].SensorIndex == obj.data.Ordinal)
          {
            switch (list.Events[i].Code)
            {
              case 0xF0: // trigger cursor start
                objLines.AddLineUp(v, iHeight);
                vLast = v;
                vLastValid = true;
                break;
              case 0xF1: // trigger cursor text
                {
                  string s = list.Events[i].TicksText;
                  // The text is placed half a unit, 7.5 ticks, to the left of the event.
                  v.X -= 0.5f;
                  obj.artifacts.Add(new Object3DXString(s, ui.GetColor2D(false), v, 1.5f));
                }
                break;
              case 0xF2: // trigger cursor stop
                objLines.AddLineUp(v, cycH);
                // A connecting line is drawn only when the stop lies to the right of its start,
                // and each start pairs with at most one stop.
                if (vLastValid)
                {
                  if (v.X > vLast.X)
                    objLines.AddLine(vLast, v);
                  vLastValid = false;
                }
                break;
              case 0xE0: // in range 1x
                _addScreenGain(1.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE1: // in range 2x
                _addScreenGain(2.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE2: // in range 5x
                _addScreenGain(5.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE3: // in range 10x
                _addScreenGain(10.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE4: // in range 20x
                _addScreenGain(20.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE5: // in range 30x
                _addScreenGain(30.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE6: // in range 40x
                _addScreenGain(40.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              case 0xE7: // in range 50x
                _addScreenGain(50.0f, v, obj.screenGains);
                objLines.AddLineDown(v, trcH);
                break;
              // events 0x06 to 0x1D, full height marker
              case 0x06: case 0x07: case 0x08: case 0x09: case 0x0A: case 0x0B:
              case 0x0C: case 0x0D: case 0x0E: case 0x0F: case 0x10: case 0x11:
              case 0x12: case 0x13: case 0x14: case 0x15: case 0x16: case 0x17:
              case 0x18: case 0x19: case 0x1A: case 0x1B: case 0x1C: case 0x1D:
                {
                  objLines.AddLineDown(v, iHeight);
                  break;
                }
              // channel control events: 0x04, 0x05, 0x1E to 0x42 and 0x61 to 0x65
              case 0x04: case 0x05:
              case 0x1E: case 0x1F: case 0x20: case 0x21: case 0x22: case 0x23:
              case 0x24: case 0x25: case 0x26: case 0x27: case 0x28: case 0x29:
              case 0x2A: case 0x2B: case 0x2C: case 0x2D: case 0x2E: case 0x2F:
              case 0x30: case 0x31: case 0x32: case 0x33: case 0x34: case 0x35:
              case 0x36: case 0x37: case 0x38: case 0x39: case 0x3A: case 0x3B:
              case 0x3C: case 0x3D: case 0x3E: case 0x3F: case 0x40: case 0x41:
              case 0x42:
              case 0x61: case 0x62: case 0x63: case 0x64: case 0x65:
                {
                  objLines.AddLineDown(v, cycH);
                  break;
                }
            }
          }
        }
        // The last gain segment is closed at the vertex array's final entry.
        if (obj.screenGains.Count > 0 && obj.verticies != null)
          obj.screenGains[obj.screenGains.Count - 1].Terminate(obj.verticies[obj.verticies.Length - 1].Position);

        if (objLines.Count > 0)
          obj.artifacts.Add(objLines);
      }
      //===============================================================================
      //
      //===============================================================================
      private static void _addScreenGain(float gain, Vector3 v, List<ScreenGain> list)
      {
        // Each new gain closes the previous segment at the new event's position.
        if (list.Count > 0)
          list[list.Count - 1].Terminate(v);
        list.Add(new ScreenGain(gain, v));
      }
      //===============================================================================
      //
      //===============================================================================
      private static void _setMinMax(Cycle.Trace3DX obj)
      {
        obj.minRaw = obj.data.Pen.SourceAI.ConvertRaw(obj.data.Minimum);
        obj.maxRaw = obj.data.Pen.SourceAI.ConvertRaw(obj.data.Maximum);
      }
      //===============================================================================
      //
      //===============================================================================
      private class ScreenGain
      {
        float x1, y1, x2, y2, gain, slope;
        public ScreenGain(float pGain, Vector3 v)
        {
          gain = pGain;
          x1 = v.X;
          y1 = v.Y;
        }
        public void Terminate(Vector3 v)
        {
          x2 = v.X;
          y2 = v.Y;
          // The slope is measured from the end point back to the start: for (0,1) to (2,3) it is
          // (1 - 3) / 2 = -1.
          slope = (y1 - y2) / (x2 - x1);
        }
        public float CalculateY(float x, float y)
        {
          // Subtracts the segment's line at x from y and multiplies by the gain. With that slope
          // and gain 2, CalculateY(1, 5) gives (5 - 0) * 2 = 10.
          float v0 = x - x1;
          float v1 = (slope * v0) + y1;
          float v2 = y - v1;
          return v2 * gain;
        }
      }
      // better translated as the continuity of samples stepping the division by per second, across horizontal seconds
      //===============================================================================
      //
      //===============================================================================
      private static CustomVertex.PositionColored[] _createVerts(TraceUI trace, float z, MultiChannelChartRecorder.Channel.Cycle.Trace values, List<ITimedEvent> events, IAnalogIn scaler, bool is3D, bool isRaw)
      {
        // At least two samples are needed. Events are consumed in list order, at most one per
        // sample, so they must be in ascending tick order for each to take effect at its own tick.
        if (values != null && values.Length > 1)
        {
          float s = 1.0f;      // gain scaling symbol

          int ntick = 0;
          int nticks = values.Length;
          CustomVertex.PositionColored[] verts = new CustomVertex.PositionColored[nticks];
          float vmin = float.MaxValue, vmax = float.MinValue;
          for (int i = 0; i < nticks; i++)
          {
            if (events != null && ntick < events.Count)
            {
              if (i >= events[ntick].Ticks)
              {
                // Gain codes set the multiplier s for this sample and those after it. Any other
                // code is consumed without changing s.
                switch (events[ntick].Code)
                {
                  case 0xE0: s = 1.0f; break;
                  case 0xE1: s = 2.0f; break;
                  case 0xE2: s = 5.0f; break;
                  case 0xE3: s = 10.0f; break;
                  case 0xE4: s = 20.0f; break;
                  case 0xE5: s = 30.0f; break;
                  case 0xE6: s = 40.0f; break;
                  case 0xE7: s = 50.0f; break;
                }
                ntick++;
              }
            }
            float y = values.GetScaledValue(i);
            verts[i].X = i * xFactor;
            verts[i].Y = y * s; // multiply by the scaling symbol
            verts[i].Z = z;
            if (y < vmin)
              vmin = y;
            if (y > vmax)
              vmax = y;
            if (!is3D)
              verts[i].Color = trace.GetColor2D(isRaw).ToArgb();
          }

          // In 3D the colours follow a gradient fitted to the unscaled sample range; in the other
          // layouts every vertex gets the flat trace colour.
          if (is3D)
          {
            trace.SetGradientScale(vmin, vmax);
            for (int i = 0; i < nticks; i++)
              verts[i].Color = trace.GetARGB(verts[i].Y, isRaw);
          }
          return verts;
        }
        return null;
      }
      //===============================================================================
      //
      //===============================================================================
      private static CustomVertex.PositionColored[] _createVerts(TraceUI trace, float z, MultiChannelChartRecorder.Channel.Cycle.Trace values, IAnalogIn scaler, bool is3D, bool isRaw, List<ScreenGain> gains)
      {
        // This variant converts the raw samples through the analog input's ConvertRaw instead of
        // reading the trace's scaled values.
        if (values != null && values.Length > 1)
        {
          ScreenGain gain = null;
          if (gains != null && gains.Count > 0)
            gain = gains[0];

          int nticks = values.Length;
          CustomVertex.PositionColored[] verts = new CustomVertex.PositionColored[nticks];
          float vmin = float.MaxValue, vmax = float.MinValue;
          for (int i = 0; i < nticks; i++)
          {
            float v = scaler.ConvertRaw(values[i]);
            verts[i].X = i * xFactor;
            verts[i].Y = v;
            verts[i].Z = z;
            if (v < vmin)
              vmin = v;
            if (v > vmax)
              vmax = v;
            if (!is3D)
              verts[i].Color = trace.GetColor2D(isRaw).ToArgb();
          }

          if (is3D)
          {
            trace.SetGradientScale(vmin, vmax);
            for (int i = 0; i < nticks; i++)
              verts[i].Color = trace.GetARGB(verts[i].Y, isRaw);
          }

          return verts;
        }
        return null;
      }
      //===============================================================================
      //
      //===============================================================================
      private static VertexBuffer _createVBuf(Device dev, CustomVertex.PositionColored[] verts)
      {
        // Returns null for fewer than two vertices.
        if (verts != null && verts.Length > 1)
        {
          VertexBuffer vbuf = new VertexBuffer(typeof(CustomVertex.PositionColored), verts.Length, dev, Usage.Dynamic, (VertexFormats.Diffuse | VertexFormats.Position), Pool.Default);
          vbuf.SetData(verts, 0, 0);
          return vbuf;
        }
        return null;
      }
      //===============================================================================
      //
      //===============================================================================
      private static ushort _findMidSumationTick(List<ITimedEvent> events, int eventIndex, ushort startTicks)
      {
        // Scans from eventIndex for the first event with code 0x1E and returns the tick midway
        // between startTicks and that event, so 10 and 30 give 20. When none is found, startTicks
        // comes back. eventIndex must be a valid index, since it is read before the loop test.
        do
        {
          if (events[eventIndex].Code == 0x1E)
            return (ushort)(startTicks + ((events[eventIndex].Ticks - startTicks) / 2));
        } while (++eventIndex < events.Count);
        return startTicks;
      }
    }
  }
}
}
