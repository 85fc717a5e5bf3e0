using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Mibedor.ICE.MFC.Decorations.DXObjects
{
	//============================================================================
	    // Class Name:  Object3DXString
	    // Interface: View3DX.I3DXArtifact
	//----------------------------------------------------------
	// DESCRIPTION: A text label in the 3D view, anchored either at a screen point
	//  . (pixels) or at a world point that is projected through the camera.
	//----------------------------------------------------------
	internal class Object3DXString : View3DX.I3DXArtifact
	{
		//============================================================================
		// Constructor Functions
		//============================================================================
		public Object3DXString(string pText, Color pColor, PointF pt)
		{
			text = pText;
			color = pColor;
			position = new Vector3(pt.X, pt.Y, 0.0f);
		}
		public Object3DXString(string pText, Color pColor, Vector3 pt, float pScale)
		{
			// A world anchor is projected on every render, so the label follows the camera.
			text = pText;
			color = pColor;
			position = pt;
			isWorld = true;
			scale = pScale;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool IsString
		{
			get { return true; }
		}

		public void SetColor(Color pColor)
		{
			color = pColor;
		}

		//============================================================================
		// Name: Reset
		// 
		// Description: The scaled font belongs to the device; it is rebuilt on the
		//              next render.
		//============================================================================
		public void Reset()
		{
			if (font != null)
				font.Dispose();
			font = null;
		}

		public void Dispose()
		{
			Reset();
		}

		//============================================================================
		// Name: Render
		// 
		// Description: Draw the text at its anchor, projected for a world anchor
		//============================================================================
		public void Render(View3DX.I3DXContext context)
		{
			Device dev = context.Device;
			if (enabled && dev != null && text != null)
			{
				Vector3 pt = position;
				if (isWorld)
					pt.Project(dev.Viewport, dev.Transform.Projection, dev.Transform.View, Matrix.Identity);
				if (scale == 1.0f)
					Render(dev, pt.X, pt.Y, text, color);
				else
				{
					if (font == null)
						font = new Microsoft.DirectX.Direct3D.Font(dev, new System.Drawing.Font(FontName, FontSize * scale));
					font.DrawText(null, text, (int)pt.X, (int)pt.Y, color);
				}
			}
		}

		//============================================================================
		// Name: Render
		// 
		// Description: Draw a text at a screen point with the shared font of the device
		//============================================================================
		public static void Render(Device dev, float x, float y, string text, Color color)
		{
			if (dev == null || text == null)
				return;
			// One font is kept per device; a new device replaces it.
			if (sharedFont == null || sharedFontDevice != dev)
			{
				if (sharedFont != null)
					sharedFont.Dispose();
				sharedFont = new Microsoft.DirectX.Direct3D.Font(dev, new System.Drawing.Font(FontName, FontSize));
				sharedFontDevice = dev;
			}
			sharedFont.DrawText(null, text, (int)x, (int)y, color);
		}

		private const string FontName = "Arial";
		private const float FontSize = 8.0f;

		private static Microsoft.DirectX.Direct3D.Font sharedFont;
		private static Device sharedFontDevice;

		private string text;
		private Color color;
		private Vector3 position;
		private bool isWorld = false;
		private float scale = 1.0f;
		private bool enabled = true;
		private Microsoft.DirectX.Direct3D.Font font;
	}
}
