/*
 * Maps a stream's 64-bit ISO calculation flags to 44 named checkboxes through the base class's
 * count, name, get and set hooks, and shows the selected stream's conditions in a grid docked on
 * the right. A stream that is not an ISO stream reads as all flags off and ignores writes.
 */
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Calculations page of the ISO applications (major version 7 and up, option code "ISO"):
    /// 22 primary and 22 secondary calculations per stream (bits 0-21 and 22-43 of its 64-bit
    /// flags), and the stream's combustion and metering conditions in a property grid.
    /// </summary>
    class UserControl_CalcSelect_ISO : UserControlCalcSelect
    {
        private const int CalcsPerSet = 22;
        private PropertyGrid propertyGridConditions;

        public UserControl_CalcSelect_ISO(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            propertyGridConditions = new PropertyGrid();
            propertyGridConditions.Dock = DockStyle.Right;
            propertyGridConditions.Width = 320;
            propertyGridConditions.ToolbarVisible = false;
            Controls.Add(propertyGridConditions);
            showStream();
        }

        protected override int CalcCount
        {
            // Two sets of 22 cover bits 0 to 43, all inside the 64-bit flags word.
            get { return 2 * CalcsPerSet; }
        }

        protected override string CalcName(int bit)
        {
            // Bit 23 gives "Secondary 2", since 23 % 22 + 1 = 2, while bit 0 gives "Primary 1".
            return (bit < CalcsPerSet ? "Primary " : "Secondary ") + (bit % CalcsPerSet + 1);
        }

        protected override bool GetFlag(IHybridProductStream stream, int bit)
        {
            IHybridISOProductStream iso = stream as IHybridISOProductStream;
            // The 1ul operand keeps the shift 64-bit, so bits above 31 are tested correctly.
            return iso != null && (iso.CalculationFlagsX & (1ul << bit)) != 0;
        }

        protected override void SetFlag(IHybridProductStream stream, int bit, bool on)
        {
            IHybridISOProductStream iso = stream as IHybridISOProductStream;
            if (iso == null) return;
            if (on) iso.CalculationFlagsX |= 1ul << bit;
            else iso.CalculationFlagsX &= ~(1ul << bit);
        }

        protected override void showStream()
        {
            base.showStream();
            // A call made before the constructor assigns the grid only does the base work, and a
            // non-ISO stream sets the grid to null.
            if (propertyGridConditions != null)
                propertyGridConditions.SelectedObject = SelectedStream as IHybridISOProductStream;
        }
    }
}
