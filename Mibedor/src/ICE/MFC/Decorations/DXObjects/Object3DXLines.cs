using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:  Object3DXLines
	    // Interface: View3DX.I3DXArtifact
	//----------------------------------------------------------
	// DESCRIPTION: A set of mark lines in one colour. Each line starts at a world
	//  . point; it ends at another world point, or a number of pixels above or
	//  . below its start, so marks keep their screen height at any zoom.
	//----------------------------------------------------------
	internal class Object3DXLines : View3DX.I3DXArtifact
	{
		//============================================================================
		// Constructor Functions
		//============================================================================
		public Object3DXLines(Color pColor)
		{
			color = pColor;
		}

		public void AddLine(Vector3 from, Vector3 to)
		{
			lines.Add(new LineInfo(from, to, 0.0f, true));
		}
		public void AddLineUp(Vector3 from, float pixels)
		{
			lines.Add(new LineInfo(from, from, -pixels, false));
		}
		public void AddLineDown(Vector3 from, float pixels)
		{
			lines.Add(new LineInfo(from, from, pixels, false));
		}

		public int Count
		{
			get { return lines.Count; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool IsString
		{
			get { return false; }
		}

		public void SetColor(Color pColor)
		{
			color = pColor;
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: The line drawer belongs to the device; it is rebuilt on the
		//              next render.
		//============================================================================
		public void Reset()
		{
			if (line != null)
				line.Dispose();
			line = null;
		}

		public void Dispose()
		{
			Reset();
		}

		//============================================================================
		// Name: Render
		// 
		// Description: Project every line through the camera and draw it in pixels
		//============================================================================
		public void Render(View3DX.I3DXContext context)
		{
			Device dev = context.Device;
			if (enabled && dev != null && lines.Count > 0)
			{
				if (line == null)
				{
					line = new Line(dev);
					line.GlLines = false;
					line.Width = 1.0f;
				}
				int argb = color.ToArgb();
				Vector2[] pts = new Vector2[2];
				for (int i = 0; i < lines.Count; i++)
				{
					Vector3 a = lines[i].From;
					a.Project(dev.Viewport, dev.Transform.Projection, dev.Transform.View, Matrix.Identity);
					Vector3 b = lines[i].To;
					if (lines[i].ToIsWorld)
						b.Project(dev.Viewport, dev.Transform.Projection, dev.Transform.View, Matrix.Identity);
					else
					{
						// Screen Y grows downward, so a line up has a negative pixel offset.
						b = a;
						b.Y += lines[i].Pixels;
					}
					pts[0] = new Vector2(a.X, a.Y);
					pts[1] = new Vector2(b.X, b.Y);
					line.Draw(pts, argb);
				}
			}
		}

		private struct LineInfo
		{
			public Vector3 From;
			public Vector3 To;
			public float Pixels;
			public bool ToIsWorld;
			public LineInfo(Vector3 from, Vector3 to, float pixels, bool toIsWorld)
			{
				From = from;
				To = to;
				Pixels = pixels;
				ToIsWorld = toIsWorld;
			}
		}

		private List<LineInfo> lines = new List<LineInfo>();
		private Color color;
		private bool enabled = true;
		private Line line;
	}
}
