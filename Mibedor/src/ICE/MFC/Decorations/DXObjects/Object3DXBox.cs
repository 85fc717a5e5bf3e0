/*
 * Builds an axis-aligned box centred on the object's origin and draws it as a Direct3D mesh. The
 * static initialize runs once from the constructor and fills the eight corner vertices and one
 * attribute range from vOrigin, width, height and depth. The four corners on the zmin face are
 * blue and the four on the zmax face are lawn green. Render builds the mesh from those arrays on
 * the first draw after construction or after Reset, then draws it with the object's world
 * transform. Reset only frees the mesh, so the next Render rebuilds it from the arrays kept in
 * memory.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:   Object3DXBox
	    // Parent Class: Object3DX
	//----------------------------------------------------------
	// DESCRIPTION: A 3D Box object
	//----------------------------------------------------------
	internal class Object3DXBox : Object3DX
	{
		/// <summary>
		/// Thirty-six indices give 12 triangles, two per face, each naming one of the eight corners
		/// numbered in initialize; the face count used elsewhere is indicies.Length / 3 = 12.
		/// </summary>
		static private ushort[] indicies = new ushort[]
		{
			// Front
			0,1,2,2,3,0,
			// Top
			0,1,5,5,4,0,
			// Left
			0,4,7,7,3,0,
			// Back
			6,5,4,4,7,6,
			// Right
			6,5,1,1,2,6,
			// Bottom
			6,7,3,3,2,6,
		};

		//============================================================================
		// Construstor
		//============================================================================
		public Object3DXBox(View3DX.I3DXContext ctx,
			string pName, float x, float y, float z, float w, float h, float d,
			Color color) : base(ctx, pName, x, y, z, w, h, d)
		{
			// Runs after the base constructor, because the corners are computed from the vOrigin,
			// width, height and depth that the base sets.
			initialize(this, color);
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: Reset the resources so that when a render takes place we can
		//              either re-create or create them
		//============================================================================
		public override void Reset()
		{
			// Disposing and then nulling the mesh is what makes Render rebuild it; the vertex and
			// attribute data stay, so a reset box can still be drawn.
			if (myMesh != null)
				myMesh.Dispose();
			myMesh = null;
		}

		//============================================================================
		// Name: Render
		// 
		// Description: RENDER FINALLY!
		//============================================================================
		public override void Render(Device dev, Sprite sprite)
		{
			if (myMesh == null)
			{
				// Created lazily because a device is only available at draw time: 36 / 3 = 12
				// faces and 8 vertices, in the managed pool.
				myMesh = new Mesh(indicies.Length / 3, verticies.Length, MeshFlags.Managed, CustomVertex.PositionColored.Format, dev);
				myMesh.SetIndexBufferData(indicies, LockFlags.None);
				myMesh.SetVertexBufferData(verticies, LockFlags.None);
				// A single range covering every face is attribute 0, so DrawSubset(0) draws the
				// whole box.
				myMesh.SetAttributeTable(new AttributeRange[] { attributes });
			}
			// Each object sets its own world matrix before drawing, because the device transform
			// is shared by everything drawn after it.
			dev.Transform.World = mTransform;

			myMesh.DrawSubset(0);

		}

		private static void initialize(Object3DXBox box, Color color)
		{
			int argb1 = Color.Blue.ToArgb();
			int argb2 = Color.LawnGreen.ToArgb();

			// Each extent is centred on the origin, e.g. origin X 0 and width 10 give xmin -5 and
			// xmax 5; Y and Z start from the max side but give the same span.
			float xmin = box.vOrigin.X - (box.width / 2);
			float xmax = xmin + box.width;
			float ymax = box.vOrigin.Y + (box.height / 2);
			float ymin = ymax - box.height;
			float zmax = box.vOrigin.Z + (box.depth / 2);
			float zmin = zmax - box.depth;
			

			// Indices 0–3 are the zmin face (top-left, top-right, bottom-right, bottom-left seen
			// from -Z) and 4–7 repeat that order at zmax, matching the index table.
			box.verticies = new CustomVertex.PositionColored[8];
			// defines points
			box.verticies[0] = new CustomVertex.PositionColored(xmin, ymax, zmin, argb1);
			box.verticies[1] = new CustomVertex.PositionColored(xmax, ymax, zmin, argb1);
			box.verticies[2] = new CustomVertex.PositionColored(xmax, ymin, zmin, argb1);
			box.verticies[3] = new CustomVertex.PositionColored(xmin, ymin, zmin, argb1);

			box.verticies[4] = new CustomVertex.PositionColored(xmin, ymax, zmax, argb2);
			box.verticies[5] = new CustomVertex.PositionColored(xmax, ymax, zmax, argb2);
			box.verticies[6] = new CustomVertex.PositionColored(xmax, ymin, zmax, argb2);
			box.verticies[7] = new CustomVertex.PositionColored(xmin, ymin, zmax, argb2);

			// Describes the one subset Render draws: all 12 faces and all 8 vertices from offset
			// 0.
			box.attributes = new AttributeRange();
			box.attributes.AttributeId = 0;
			box.attributes.FaceCount = indicies.Length / 3;
			box.attributes.FaceStart = 0;
			box.attributes.VertexCount = box.verticies.Length;
			box.attributes.VertexStart = 0;
		}

		/// <summary>
		/// Kept after the mesh is built so Reset can drop the mesh and Render can rebuild it.
		/// </summary>
		CustomVertex.PositionColored[] verticies;
		AttributeRange attributes;
		Mesh myMesh;

	}
}
