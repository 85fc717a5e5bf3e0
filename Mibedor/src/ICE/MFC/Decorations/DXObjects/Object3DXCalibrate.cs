using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Charting;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:  Object3DXCalibrate
	//----------------------------------------------------------
	// DESCRIPTION: The calibration overlay of the chart. Every timed event of the
	//  . simulated calibration report is a marker at its time; component markers
	//  . (component start, end and peak) and the other events can be shown or
	//  . hidden, and a marker dragged along the time axis moves its event. The
	//  . owner is told when a drag changed the component or the event list.
	//----------------------------------------------------------
	internal class Object3DXCalibrate
	{
		public delegate void OnComponentListChanged(Chart3DXAnalysis analysis);
		public delegate void OnEventListChanged(Chart3DXAnalysis analysis);

		//============================================================================
		// Constructor Functions
		//============================================================================
		public Object3DXCalibrate(IDeviceApplication pIApp, OnComponentListChanged pComponentsChanged, OnEventListChanged pEventsChanged)
		{
			iApp = pIApp;
			componentsChanged = pComponentsChanged;
			eventsChanged = pEventsChanged;

			menuComponents = new ToolStripMenuItem("Show Components");
			menuComponents.CheckOnClick = true;
			menuComponents.Checked = true;
			menuComponents.CheckedChanged += new EventHandler(menuOptions_CheckedChanged);
			menuEvents = new ToolStripMenuItem("Show Events");
			menuEvents.CheckOnClick = true;
			menuEvents.Checked = true;
			menuEvents.CheckedChanged += new EventHandler(menuOptions_CheckedChanged);
		}

		public Chart3DXAnalysis TheAnalysis
		{
			get { return analysis; }
		}

		public ToolStripItem ToolStripComponentOptions
		{
			get { return menuComponents; }
		}

		public ToolStripItem ToolStripEventOptions
		{
			get { return menuEvents; }
		}

		public bool IsDragging
		{
			get { return dragIndex >= 0; }
		}

		public bool CanDrag
		{
			get { return hoverIndex >= 0; }
		}

		//============================================================================
		// Name: Initialize
		// 
		// Description: Bind to an analysis whose simulation has been initialized
		//============================================================================
		public void Initialize(Chart3DXAnalysis pAnalysis, int pViewHeight, Object3DXContext pContext, IDeviceApplication pIApp)
		{
			analysis = pAnalysis;
			viewHeight = pViewHeight;
			context = pContext;
			iApp = pIApp;
			hoverIndex = dragIndex = -1;
			AlignComponents();
		}

		//============================================================================
		// Name: AlignComponents
		// 
		// Description: Take the markers again from the calibration report's events
		//============================================================================
		public void AlignComponents()
		{
			items.Clear();
			AnalysisReportGroup report = analysis != null ? analysis.GetReport(true) : null;
			if (report != null)
			{
				report.RefreshEventList();
				items.AddRange(report.Events);
			}
			if (hoverIndex >= items.Count) hoverIndex = -1;
			if (dragIndex >= items.Count) dragIndex = -1;
		}

		public void Clear()
		{
			analysis = null;
			items.Clear();
			hoverIndex = dragIndex = -1;
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: Release the device resources; they are rebuilt on render
		//============================================================================
		public void Reset()
		{
			if (line != null)
				line.Dispose();
			line = null;
		}

		//============================================================================
		// Name: MouseMove
		// 
		// Description: Find the marker nearest to the pointer's time, within the
		//              pick distance. Returns true when the marker under the pointer
		//              changed.
		//============================================================================
		public bool MouseMove(float seconds, float worldY)
		{
			if (analysis == null || IsDragging)
				return false;
			int found = -1;
			float best = pickDistance;
			for (int i = 0; i < items.Count; i++)
			{
				if (!_isShown(items[i]))
					continue;
				float d = Math.Abs(items[i].Ticks * Chart3DXAnalysis.XFactor - seconds);
				if (d <= best)
				{
					best = d;
					found = i;
				}
			}
			bool changed = found != hoverIndex;
			hoverIndex = found;
			return changed;
		}

		public void BeginDrag()
		{
			if (hoverIndex >= 0)
				dragIndex = hoverIndex;
		}

		//============================================================================
		// Name: DoDrag
		// 
		// Description: Move the dragged marker's event to the pointer's time
		//============================================================================
		public void DoDrag(float seconds, Point location)
		{
			if (dragIndex >= 0)
			{
				int ticks = (int)Math.Round(seconds / Chart3DXAnalysis.XFactor);
				items[dragIndex].Ticks = ticks < 0 ? 0 : ticks;
			}
		}

		//============================================================================
		// Name: EndDrag
		// 
		// Description: Finish a drag and tell the owner which list changed
		//============================================================================
		public void EndDrag()
		{
			if (dragIndex >= 0)
			{
				bool isComponent = _isComponent(items[dragIndex]);
				dragIndex = -1;
				if (isComponent)
				{
					if (componentsChanged != null) componentsChanged(analysis);
				}
				else if (eventsChanged != null) eventsChanged(analysis);
			}
		}

		//============================================================================
		// Name: SetObjectOptions
		// 
		// Description: Fill the menu of the marker under the pointer
		//============================================================================
		public void SetObjectOptions(ContextMenuStrip menu)
		{
			menu.Items.Clear();
			int index = dragIndex >= 0 ? dragIndex : hoverIndex;
			if (index >= 0)
			{
				ITimedEvent ev = items[index];
				ToolStripMenuItem title = new ToolStripMenuItem(_getText(ev));
				title.Enabled = false;
				menu.Items.Add(title);
				menu.Items.Add(new ToolStripMenuItem(string.Format("Time {0:F1} s", ev.Ticks * Chart3DXAnalysis.XFactor)) { Enabled = false });
			}
		}

		//============================================================================
		// Name: Render
		// 
		// Description: Draw each shown marker as a line over the view height, with
		//              its name at the top; the marker under the pointer is white.
		//============================================================================
		public void Render(Device dev, Sprite sprite, Object3DXContext ctx)
		{
			if (analysis == null || dev == null)
				return;
			if (line == null)
			{
				line = new Line(dev);
				line.GlLines = false;
				line.Width = 1.0f;
			}
			View3DX.RegionF region = ctx.ViewRegion;
			Vector2[] pts = new Vector2[2];
			for (int i = 0; i < items.Count; i++)
			{
				ITimedEvent ev = items[i];
				if (!_isShown(ev))
					continue;
				Vector3 top = new Vector3(ev.Ticks * Chart3DXAnalysis.XFactor, region.Top, Chart3DXAnalysis.ZDepth);
				Vector3 bottom = new Vector3(top.X, region.Bottom, Chart3DXAnalysis.ZDepth);
				top.Project(dev.Viewport, dev.Transform.Projection, dev.Transform.View, Matrix.Identity);
				bottom.Project(dev.Viewport, dev.Transform.Projection, dev.Transform.View, Matrix.Identity);
				Color color = (i == hoverIndex || i == dragIndex) ? Color.White : (_isComponent(ev) ? analysis.AssignedColor : Color.Gray);
				pts[0] = new Vector2(top.X, top.Y);
				pts[1] = new Vector2(bottom.X, bottom.Y);
				line.Draw(pts, color.ToArgb());
				Object3DXString.Render(dev, top.X + 2, top.Y + 2, _getText(ev), color);
			}
		}

		private void menuOptions_CheckedChanged(object sender, EventArgs e)
		{
			hoverIndex = -1;
			if (context != null)
				context.Render();
		}

		private bool _isShown(ITimedEvent ev)
		{
			return _isComponent(ev) ? menuComponents.Checked : menuEvents.Checked;
		}

		private static bool _isComponent(ITimedEvent ev)
		{
			return ev.Code >= (byte)edbAnalysisEventCode.ComponentStart && ev.Code <= (byte)edbAnalysisEventCode.PeakRT;
		}

		private static string _getText(ITimedEvent ev)
		{
			return ((edbAnalysisEventCode)ev.Code).ToString();
		}

		/// <summary>
		/// Seconds either side of a marker that still pick it.
		/// </summary>
		private const float pickDistance = 1.0f;

		private IDeviceApplication iApp;
		private OnComponentListChanged componentsChanged;
		private OnEventListChanged eventsChanged;
		private Chart3DXAnalysis analysis;
		private Object3DXContext context;
		private int viewHeight;
		private List<ITimedEvent> items = new List<ITimedEvent>();
		private int hoverIndex = -1;
		private int dragIndex = -1;
		private ToolStripMenuItem menuComponents;
		private ToolStripMenuItem menuEvents;
		private Line line;
	}
}
