/*
 * A drawable component bound to a device object: it renders through GDI, takes live results,
 * blinks on 1 Hz and 2 Hz ticks and handles mouse input; UserSelectEvent passes a component with
 * the UserClickItem chosen.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Mibedor.Devices;


namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	interface IModelComponent 
	{
		IDeviceObject LocalObject  { get; set; }
		int LocalObjectIndex { get; }
		bool Enable {get;set;}
		Point Location { get; set; }
		System.Drawing.Size Size {get;set;}

		Bitmap BuildGDI();
		void DrawData(Graphics gr, Point location);
		void UpdateLive(ICoreResults dat);
		void BlinkService1Hz();
		void BlinkService2Hz();
		void DoMouseDown(Point pt);
		void DoMouseMove(Point pt);
		void DoMouseUp(Point pt);
	}

	delegate void UserSelectEvent(IModelComponent cmp, UserClickItem id);

	enum UserClickItem
	{
		Title,
		UnitsZero,
		UnitsSpan,
		RawZero,
		RawSpan,
		VariableKey
	}

	enum PlotOrigin
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
