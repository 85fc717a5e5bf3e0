/*
 * Declares what a basket device exposes to the desktop. This covers save and file-name state, the
 * owning IDeviceApplication and splitter positions, and tooltip, marquee and window control. It
 * also covers language, unit and shutdown notices, adding variable keys from a list or a TreeNode,
 * printing through a returned PrintDocument, and committing or loading contents.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop.Geometrics;


namespace Mibedor.ICE.Desktop {
    interface IBasketDevice {
        bool CanSave { get; }
        bool HasFileName { get; }
        string FileName { get; set; }
        IDeviceApplication App { get; }
        int SplitterMenu { get; }
        int SplitterVariables { get; }

        void SetToolTipState(bool state);
        void SetVariableDatabaseVisible(DeskContent form, bool state);
        void ShowWindow(DeskContent form);
        void OnLanguageChange();
        void OnUnitChange();
        void SetMarqueeText();
        void ResetOwner(IDeviceApplication pIApp, string fName);
        void SetMarqueeText(DeskContent form, string fName);
        void OnShutdown();
        void AddKeysToTopWindow(List<IVariableAttribute> keys);
        void AddKey(TreeNode node);
        PrintDocument Publish();
        void ContentsCommit();
        void ContentsLoad();
    }
}
