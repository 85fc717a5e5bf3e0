/*
 * Declares the contract for on-screen model components. Each one builds a Bitmap, draws data at a
 * given point, updates from live ICoreResults, and handles the 1 Hz and 2 Hz blink calls and mouse
 * down, move and up points. UserSelectEvent reports the component and the UserClickItem that was
 * picked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

using Mibedor.ICE.Desktop;


namespace Mibedor.ICE.Desktop.Geometrics {
    enum UserClickItem { Title, UnitsZero, UnitsSpan, RawZero, RawSpan, VariableKey }

    enum PlotOrigin { TopLeft, TopRight, BottomLeft, BottomRight }

    delegate void UserSelectEvent(IModelComponent cmp, UserClickItem id);

    interface IModelComponent {
        IDeviceObject LocalObject { get; set; }
        int LocalObjectIndex { get; }
        bool Enable { get; set; }
        Point Location { get; set; }
        Size Size { get; set; }

        Bitmap BuildGDI();
        void DrawData(Graphics gr, Point location);
        void UpdateLive(ICoreResults dat);
        void BlinkService1Hz();
        void BlinkService2Hz();
        void DoMouseDown(Point pt);
        void DoMouseMove(Point pt);
        void DoMouseUp(Point pt);
    }
}

namespace Mibedor.ICE.Desktop.DbControls {
    /// <summary>
    /// Exposes an ObjectID, takes an enum Type with an index, and refreshes against an
    /// IDeviceApplication when the language changes.
    /// </summary>
    interface IObjectDatabaseCompliant {
        int ObjectID { get; set; }
        void SetEnumID(Type eType, int idx);
        void OnLanguageChange(IDeviceApplication iApp);
    }
}
