/*
 * Shows a stretched picture of the analog expander board and maps mouse positions on it to a fixed
 * table of terminals, each belonging to a named block. Mouse move, mouse down and double-click
 * each find the terminal under the cursor with _find_terminal and store its index in
 * lastTerminalIndex, which the BlockName and TerminalName properties read. When the mouse moves
 * onto a different terminal, the info label shows "block - terminal" unless a hover subscriber
 * returns true to handle the display itself. Callers can also set the label text and the info
 * picture box's background image directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// User control to display the terminal information for the analog expander card.
	/// </summary>
	internal class UserControlBoardLayoutAnaX : UserControl
	{
		/// <summary>
		/// One block of related terminals. Its position in bData is the number that
		/// terminalData.BlockIndex refers to.
		/// </summary>
		private struct blockData
		{
			public string Name;

			public blockData(string name)
			{
				Name = name;
			}
		}

		private struct terminalData
		{
			public int BlockIndex;
			public string BoardName;
			public System.Drawing.Rectangle Rect;
			public bool IsVertical;
			public bool IsUpper;

			/// <summary>
			/// Scales the layout coordinates by 0.7 horizontally and 0.69 vertically and truncates
			/// them to whole pixels. For example, (115, 84, 14, 23) becomes the rectangle (80, 57,
			/// 9, 15). IsVertical and IsUpper are computed from the unscaled width, height and y
			/// values.
			/// </summary>
			public terminalData(int block, string desc, int x, int y, int w, int h)
			{
				BlockIndex = block;
				BoardName = desc;
				float x1 = x * 0.7F;
				float y1 = y * 0.69F;
				float w1 = w * 0.7F;
				float h1 = h * 0.69F;
				Rect = new System.Drawing.Rectangle((int)x1, (int)y1, (int)w1, (int)h1);
				IsVertical = w > h;
				IsUpper = y < 500;
			}
			public bool IsHorizontal { get { return !IsVertical; } }
			public bool IsLower { get { return !IsUpper; } }
		}

		/// <summary>
		/// Order matters, because each terminal's BlockIndex is a position in this array.
		/// </summary>
		private static blockData[] bData = new blockData[] 
		{
			new blockData("SERIAL PORTS"),
			new blockData("Analog Outputs"),
			new blockData("Relay Outputs"),
			new blockData("Power Input"),
		};

		/// <summary>
		/// A terminal's position in this array is the index returned by _find_terminal and accepted
		/// by GetBlockName and GetTerminalName.
		/// </summary>
		private static terminalData[] iData = new terminalData[] 
		{
			new terminalData(0, "RS-485-2 B", 115,  84, 14, 23),
			new terminalData(0, "RS-485-2 A", 130,  84, 14, 23),
			new terminalData(0, "RS-485 COM", 145,  84, 14, 23),
			new terminalData(0, "RS-485-1 B", 161,  84, 14, 23),
			new terminalData(0, "RS-485-1 A", 176,  84, 14, 23),
			new terminalData(0, "RS-232 COM", 191,  84, 14, 23),
			new terminalData(0, "RS-232-0 TX", 206,  84, 14, 23),
			new terminalData(0, "RS-232-0 RX", 221,  84, 14, 23),
			new terminalData(1, "AO-8-", 104, 375, 14, 23),
			new terminalData(1, "AO-8+", 119, 375, 14, 23),
			new terminalData(1, "AO-7-", 134, 375, 14, 23),
			new terminalData(1, "AO-7+", 149, 375, 14, 23),
			new terminalData(1, "AO-6-", 164, 375, 14, 23),
			new terminalData(1, "AO-6+", 180, 375, 14, 23),
			new terminalData(1, "AO-5-", 195, 375, 14, 23),
			new terminalData(1, "AO-5+", 210, 375, 14, 23),
			new terminalData(1, "AO-4-", 275, 375, 14, 23),
			new terminalData(1, "AO-4+", 290, 375, 14, 23),
			new terminalData(1, "AO-3-", 305, 375, 14, 23),
			new terminalData(1, "AO-3+", 320, 375, 14, 23),
			new terminalData(1, "AO-2-", 335, 375, 14, 23),
			new terminalData(1, "AO-2+", 350, 375, 14, 23),
			new terminalData(1, "AO-1-", 365, 375, 14, 23),
			new terminalData(1, "AO-1+", 380, 375, 14, 23),
			new terminalData(2, "RLY-1 NO ", 484, 375, 14, 23),
			new terminalData(2, "RLY-1 COM", 499, 375, 14, 23),
			new terminalData(2, "RLY-1 NC ", 514, 375, 14, 23),
			new terminalData(2, "RLY-2 NO ", 529, 375, 14, 23),
			new terminalData(2, "RLY-2 COM", 544, 375, 14, 23),
			new terminalData(2, "RLY-2 NC ", 559, 375, 14, 23),
			new terminalData(2, "RLY-3 NO ", 574, 375, 14, 23),
			new terminalData(2, "RLY-3 COM", 590, 375, 14, 23),
			new terminalData(2, "RLY-3 NC ", 605, 375, 14, 23),
			new terminalData(2, "RLY-4 NO ", 620, 375, 14, 23),
			new terminalData(2, "RLY-4 COM", 635, 375, 14, 23),
			new terminalData(2, "RLY-4 NC ", 650, 375, 14, 23),
			new terminalData(3, "GND", 707, 366, 33, 34),
			new terminalData(3, "COM", 747, 366, 33, 34),
			new terminalData(3, "VIN", 806, 366, 33, 34)
		};

		/// <summary>
		/// Holds -1 while no terminal is under the last handled mouse position.
		/// </summary>
		private int lastTerminalIndex = -1;

		/// <summary>
		/// Subscribers return true when they have shown their own help for the terminal, which
		/// stops the default label text from being written.
		/// </summary>
		public event UserControlBoardLayoutAnaX.TerminalDataEventHandler TerminalHoverEventHandler;
		public event UserControlBoardLayoutAnaX.TerminalEventHandler TerminalMouseDownEventHandler;
		public event UserControlBoardLayoutAnaX.TerminalEventHandler TerminalDoubleClickEventHandler;
		public delegate bool TerminalDataEventHandler(string boardName);
		public delegate void TerminalEventHandler(string boardName);

		public UserControlBoardLayoutAnaX()
		{
			InitializeComponent();
			pictureBox1.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
			pictureBox1.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
			pictureBox1.MouseDoubleClick += new MouseEventHandler(pictureBox1_MouseDoubleClick);
			// Clears the designer's placeholder text, so the label starts empty.
			labelTerminalInfo.Text = null;
		}

		public void SetHelpText(string text)
		{
			labelTerminalInfo.Text = text;
		}

		public void SetHelpImage(System.Drawing.Image img)
		{
			pictureBoxTerminalInfo.BackgroundImage = img;
		}

		public string BlockName { get { return GetBlockName(lastTerminalIndex); } }
		/// <summary>
		/// Returns null for -1 or any other index outside the terminal table.
		/// </summary>
		public string GetBlockName(int terminalIndex)
		{
			if ((terminalIndex >= 0) && (terminalIndex < iData.Length))
				if (iData[terminalIndex].BlockIndex >= 0)
					return bData[iData[terminalIndex].BlockIndex].Name;
			return null;
		}

		public string TerminalName { get { return GetTerminalName(lastTerminalIndex); } }
		public string GetTerminalName(int terminalIndex)
		{
			if ((terminalIndex >= 0) && (terminalIndex < iData.Length))
				return iData[terminalIndex].BoardName;
			return null;
		}
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			// Subscribers get null when the click is not on any terminal. The index is stored
			// after the event is raised.
			int index = _find_terminal(e.Location);
			if (TerminalMouseDownEventHandler != null)
				TerminalMouseDownEventHandler(index < 0 ? null : iData[index].BoardName);
			lastTerminalIndex = index;
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			int index = _find_terminal(e.Location);
			// Only reacts when the terminal under the cursor changes, so the hover event fires
			// once each time the cursor enters a terminal, not on every move.
			if (index != lastTerminalIndex)
			{
				lastTerminalIndex = index;
				if (index < 0)
				{
					labelTerminalInfo.Text = null;
					pictureBoxTerminalInfo.Image = null;
				}
				else
				{
					bool custom = false;
					if (TerminalHoverEventHandler != null)
						custom = TerminalHoverEventHandler(iData[index].BoardName);
					// Default text, e.g. "Analog Outputs - AO-8-" for the first analog terminal.
					if (custom == false)
					{
						string block = bData[iData[index].BlockIndex].Name;
						string term = iData[index].BoardName;
						labelTerminalInfo.Text = string.Format("{0} - {1}", block, term);
					}
				}
			}
		}

		private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			int index = _find_terminal(e.Location);
			// Unlike mouse down, a double-click off every terminal raises no event, but it still
			// resets lastTerminalIndex to -1.
			if ((index >= 0) && (TerminalDoubleClickEventHandler != null))
				TerminalDoubleClickEventHandler(iData[index].BoardName);
			lastTerminalIndex = index;
		}

		private static int _find_terminal(System.Drawing.Point pt)
		{
			// Uses the point relative to pictureBox1 and tests the rectangles in table order, so
			// if rectangles overlap the earliest entry wins.
			for (int i = 0; i < iData.Length; ++i)
			{
				if (iData[i].Rect.Contains(pt))
					return i;
			}
			return -1;
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer's component container, if one was created, before the base control
		/// cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelTerminalInfo = new System.Windows.Forms.Label();
			this.pictureBoxTerminalInfo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTerminalInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = Properties.Resources.Analog_Expander_PCB;
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox1.Location = new System.Drawing.Point(0, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(635, 345);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// labelTerminalInfo
			// 
			this.labelTerminalInfo.Location = new System.Drawing.Point(0, 351);
			this.labelTerminalInfo.Name = "labelTerminalInfo";
			this.labelTerminalInfo.Size = new System.Drawing.Size(635, 23);
			this.labelTerminalInfo.TabIndex = 1;
			this.labelTerminalInfo.Text = "label1";
			this.labelTerminalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBoxTerminalInfo
			// 
			this.pictureBoxTerminalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBoxTerminalInfo.Location = new System.Drawing.Point(3, 377);
			this.pictureBoxTerminalInfo.Name = "pictureBoxTerminalInfo";
			this.pictureBoxTerminalInfo.Size = new System.Drawing.Size(632, 82);
			this.pictureBoxTerminalInfo.TabIndex = 2;
			this.pictureBoxTerminalInfo.TabStop = false;
			// 
			// UserControlBoardLayoutAnaX
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.labelTerminalInfo);
			this.Controls.Add(this.pictureBoxTerminalInfo);
			this.Name = "UserControlBoardLayoutAnaX";
			this.Size = new System.Drawing.Size(638, 462);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTerminalInfo)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelTerminalInfo;
		private System.Windows.Forms.PictureBox pictureBoxTerminalInfo;
	}
}
