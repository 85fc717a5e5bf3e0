/*
 * Runs a tabbed I/O settings panel whose first tab draws the board's terminals. Hovering a
 * terminal shows help text for it unless edit mode is set. Double-clicking a terminal toggles its
 * channel type in the Setup_IOChannels section and redraws the text. When content changes, each
 * terminal image is reset from its channel type. Selecting the third tab, or preparing to show
 * while it is selected, sets the variable database display style to 1; any other tab sets it to 0.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using BoardIORevE = Mibedor.Devices.Hardware.ClassD.BoardIORevE;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{

	[Section(SectionCode.Setup_IOChannels)]
	partial class FormIOSettings : DeskContent
	{
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private UserControlSystemInputs userControlSystemInputs1;
		private TabPage tabPage3;
		private UserControlSystemOutputs userControlSystemOutputs1;
		private UserControlBoardLayoutRevE userControlRevEBoardLayout1;

        /// <summary>
        /// While true, hovering a terminal leaves the help text as it is.
        /// </summary>
        bool                                  isEditMode = false;

        public FormIOSettings()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because the layout control exists only once
            // that call has run.
            userControlRevEBoardLayout1.TerminalHoverEventHandler += userControlRevEBoardLayout1_TerminalHoverEventHandler;
            userControlRevEBoardLayout1.TerminalDoubleClickEventHandler += userControlRevEBoardLayout1_TerminalDoubleClickEventHandler;
        }

        /// <summary>
        /// Shows the terminal first. If its label maps to an I/O index, toggles that channel's
        /// type, then shows it again so the text holds the new type. A null terminal clears the
        /// board info.
        /// </summary>
        private void userControlRevEBoardLayout1_TerminalDoubleClickEventHandler(IOTerminalData td)
        {
             int pIndex = _show_terminal(td);
             if (td != null)
             {
                 int indexIO = DeviceApp.GetIOIndexViaTerminalName(td.BoardLabel);

                 if (indexIO >= 0)
                 {
                     var iob = DeviceApp[SectionCode.Setup_IOChannels] as IApplicationIO;
                     var cc = iob[indexIO];
                     if (cc.IODirection == edbDataDirection.Input)
                     {
                         // Input channels that are unassigned or analog get a warning first, but
                         // the toggle below runs whatever the user does with the dialog.
                         if (cc.IOType == edbChannelType.NoneAssigned || cc.IOType == edbChannelType.Analog)
                             System.Windows.Forms.MessageBox.Show("If changing, please be sure the resistive configuration is correct for this discrete/analog input", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     }
                     iob.ToggleIOType(indexIO);
                     _show_terminal(td);
                 }
             }
             else
                clearBoardInfo();
        }

        void userControlRevEBoardLayout1_TerminalHoverEventHandler(IOTerminalData td)
        {
            if (!isEditMode)
                _show_terminal(td);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            _reveal_IO_types();
            base.OnContentChanged(pIObj);
        }

        public override void OnPrepareShow()
        {
            // Index 2 is the Outputs tab; the style is cast from 1 there and from 0 on the other
            // tabs.
            SetVariableDatabaseVisible((DatabaseDisplayStyle)(tabControl1.SelectedIndex == 2 ? 1 : 0));
        }
        
        /// <summary>
        /// Walks every listing index of the board and skips entries with no I/O index or no
        /// channel. Analog channels get the Analog image, Discrete gets SquareWave and Frequency
        /// gets SawTooth. Other types keep their current image.
        /// </summary>
        void _reveal_IO_types()
        {
                var io = DeviceApp[SectionCode.Setup_IOChannels] as IApplicationIO;
                for (int i = 0; i < BoardIORevE.Length; i++)
                {
                        int IOx = BoardIORevE.GetIOIndexViaListingIndex(i);
                        if (IOx < 0)
                            continue;

                        var cc = io[IOx];
                        if (cc == null)
                            continue;

                        var label = BoardIORevE.GetNameViaListingIndex(i);
                        switch (cc.IOType)
                        {
                            case edbChannelType.Analog:
                                userControlRevEBoardLayout1.SetTerminalImage(label, UserControlBoardLayoutRevE.ImageType.Analog);
                                break;
                            case edbChannelType.Discrete:
                                userControlRevEBoardLayout1.SetTerminalImage(label, UserControlBoardLayoutRevE.ImageType.SquareWave);
                                break;
                            case edbChannelType.Frequency:
                                userControlRevEBoardLayout1.SetTerminalImage(label, UserControlBoardLayoutRevE.ImageType.SawTooth);
                                break;
                        }
                    }
        }
        
        /// <summary>
        /// For a mapped terminal, returns its I/O index. A serial terminal whose port resolves
        /// returns BoardIORevE.Length + 100, and any other unmapped terminal returns Length + 101.
        /// If td is null, or a serial port cannot be resolved, the result is negative and the board
        /// info is cleared.
        /// </summary>
        int _show_terminal(IOTerminalData td)
        {
            int k = -1;
            if (td != null)
            {
                k = DeviceApp.GetIOIndexViaTerminalName(td.BoardLabel);
                if (k >= 0)
		        {
			        var iob = DeviceApp[SectionCode.Setup_IOChannels] as IApplicationIO;
                    var cc  = iob[k];
			        userControlRevEBoardLayout1.SetHelpText (
				        string.Format("{0}:{1} - {2} [{3}]", 
					        td.Block.Name, 
					        td.BoardLabel,
					        cc.Handler.ToString(), cc.IOType));
		        }
                else if ( td.Block.Name.Contains ("SERIAL PORTS"))
                {
                    var pp = this.DeviceApp[SectionCode.Setup_Serial_Port] as ISerialPorts;
                    if ( pp != null)
                    {
                        ISerialPort ssp = null ;
                        // Labels pick absolute port items: RS-485-1 gives 0, RS-232-0 gives 1,
                        // RS-485-2 gives 2.
                        if (td.BoardLabel.Contains ("RS-485-2"))    ssp = pp.Array.GetAbsItem (2);
                        else if (td.BoardLabel.Contains ("RS-485-1"))    ssp = pp.Array.GetAbsItem (0);
                        else if (td.BoardLabel.Contains ("RS-232-0"))    ssp = pp.Array.GetAbsItem (1);
                        if (ssp != null)
                        {
                            // Shows the baud rate, then "E71" for ASCII ports and "N81" for the
                            // rest.
                            string sz = string.Format ("{0} {1}", ssp.BaudRate, ssp.IsAscii ? "E71" : "N81");
                            userControlRevEBoardLayout1.SetHelpText(
                                string.Format("{0}:{1} - {2} @ {3}", td.Block.Name, td.BoardLabel, ssp.Name, sz));

					        // A non-negative value, so the k < 0 check below does not clear the
					        // text just written.
					        k = BoardIORevE.Length + 100;
                        }
                    }

                }
                else
                {
					userControlRevEBoardLayout1.SetHelpText (
						string.Format("{0}:{1}", td.Block.Name, td.BoardLabel));

                    k = BoardIORevE.Length + 101;
                }

            }
            if (k < 0)
                clearBoardInfo();

            return k;
        }
        
        public override string ToString()
        {
            return Language.Name(492, DeviceApp);
        }

        /// <summary>
        /// Resets both the help text and the help image.
        /// </summary>
        private void clearBoardInfo()
        {
            userControlRevEBoardLayout1.SetHelpText(null);
            userControlRevEBoardLayout1.SetHelpImage(null);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same rule as OnPrepareShow, so the database display follows the tab the
            // user picks.
            SetVariableDatabaseVisible((DatabaseDisplayStyle)(tabControl1.SelectedIndex == 2 ? 1: 0));
        }
    }
}
