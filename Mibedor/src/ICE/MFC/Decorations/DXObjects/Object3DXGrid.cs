/*
 * Builds a flat grid of line segments centred on the origin in the plane z = origin Z and draws it
 * as a line list. The static initialize runs once from the constructor and stores the segment end
 * points in an array: vertical lines step through X and horizontal lines step through Y by the
 * given spacing. Render copies that array into a dynamic default-pool vertex buffer on the first
 * draw after construction or Reset, then draws one line per vertex pair with the object's world
 * transform. Reset frees only the buffer, so the next draw rebuilds it from the stored array.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:  Object3DXGrid
	    // Parent Class: Object3DX
	//----------------------------------------------------------
	// DESCRIPTION: A 3D Grid object
	//----------------------------------------------------------
	internal class Object3DXGrid : Object3DX
	{
		//============================================================================
		// Construstor
		//============================================================================
		public Object3DXGrid(View3DX.I3DXContext ctx,
			string pName, float x, float y, float z, float w, float h, float spacing,
			Color color) : base(ctx, pName, x, y, z, w, h, 0.0f)
		{
			initialize(this, spacing, color);
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: Reset the resources so that when a render takes place we can
		//              either re-create or create them
		//============================================================================
		public override void Reset()
		{
			// Disposing and nulling the buffer makes the next Render recreate it from the vertices
			// kept in memory.
			if (vBuffer != null)
				vBuffer.Dispose();
			vBuffer = null;
		}

		//============================================================================
		// Name: Render
		// 
		// Description: RENDER FINALLY!
		//============================================================================
		public override void Render(Device dev, Sprite sprite)
		{
			// Nothing is drawn while the object is disabled or before vertices exist.
			if (enabled && verticies != null)
			{
				if (vBuffer == null)
				{
					// Each line uses two vertices, so this count of pairs is the primitive count
					// for the line list.
					vCount = verticies.Length / 2;
					vBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored), verticies.Length, dev, Usage.Dynamic, CustomVertex.PositionColored.Format,
						Pool.Default);
					vBuffer.SetData(verticies, 0, LockFlags.None);
				}
				// The vertex format and stream are set here on each draw because the device state
				// is shared with the other objects.
				dev.Transform.World = mTransform;
				dev.VertexFormat = CustomVertex.PositionColored.Format;
				dev.SetStreamSource(0, vBuffer, 0);
				dev.DrawPrimitives(PrimitiveType.LineList, 0, vCount);
			}
		}


		/// <summary>
		/// Spacing must be greater than zero for the loops to end.
		/// </summary>
		private static void initialize(Object3DXGrid grid, float spacing, Color color)
		{
			int argb = color.ToArgb();

			// calculate center
			float xmin = grid.vOrigin.X - (grid.width / 2);
			float xmax = xmin + grid.width;
			float ymin = grid.vOrigin.Y - (grid.height / 2);
			float ymax = ymin + grid.height;
			List<CustomVertex.PositionColored> lstVerticies =
				new List<CustomVertex.PositionColored>();
			// defines points
			float x = xmin;
			// Vertical lines run from ymin to ymax. With width 10 and spacing 5 the loop emits x =
			// -5 and x = 0, and the line after the loop adds x = 5, for three lines.
			for (; x < xmax; x += spacing)
			{
				lstVerticies.Add(new CustomVertex.PositionColored(x, ymin, grid.vOrigin.Z, argb));
				lstVerticies.Add(new CustomVertex.PositionColored(x, ymax, grid.vOrigin.Z, argb));
			}
			// The closing line is at the first step at or past xmax, so with width 10 and spacing
			// 4 it is at x = 7, beyond xmax.
			lstVerticies.Add(new CustomVertex.PositionColored(x, ymin, grid.vOrigin.Z, argb));
			lstVerticies.Add(new CustomVertex.PositionColored(x, ymax, grid.vOrigin.Z, argb));

			float y = ymin;
			// Horizontal lines from xmin to xmax, with the same stepping and closing line as the X
			// loop.
			for (; y < ymax; y += spacing)
			{
				lstVerticies.Add(new CustomVertex.PositionColored(xmin, y, grid.vOrigin.Z, argb));
				lstVerticies.Add(new CustomVertex.PositionColored(xmax, y, grid.vOrigin.Z, argb));
			}
			lstVerticies.Add(new CustomVertex.PositionColored(xmin, y, grid.vOrigin.Z, argb));
			lstVerticies.Add(new CustomVertex.PositionColored(xmax, y, grid.vOrigin.Z, argb));

			// hook it up
			grid.verticies = lstVerticies.ToArray();
		}

		/// <summary>
		/// Kept after upload so Reset can drop the buffer and Render can rebuild it.
		/// </summary>
		CustomVertex.PositionColored[] verticies;
		VertexBuffer vBuffer;
		int vCount;
	}
}
