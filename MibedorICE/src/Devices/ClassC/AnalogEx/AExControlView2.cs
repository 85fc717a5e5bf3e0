/*
 * Shows up to 100 Modbus register readings from the owner's master poll setup as a grid of name
 * and value cells, and can log them to a CSV file. On resize, a back buffer and a bitmap are sized
 * to the client area and the layout is rebuilt. Register names are drawn once onto the bitmap, and
 * a Layout is kept for each register, holding its value cell. ShowData reads each poll's stream
 * into those Layouts, optionally appends a CSV row, and repaints. Painting copies the bitmap into
 * the back buffer and draws the values over it. Double-clicking a value cell may open a dialog to
 * write that register.
 */
using System.Windows.Forms;
namespace Mibedor.ICE.Devices.ClassC.AnalogEx
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Mibedor.ICE.Devices;
    using Mibedor.ICE.Devices.ClassC;
    using Mibedor.ICE.Types;
    using Mibedor.ICE.Types.Classes;
    using Mibedor.ICE.Types.Interfaces;
    using Mibedor.ICE.UserForms.Decorations;
    using Mibedor.ICE.Utilities;

    internal class AExControlView2 : UserControl
    {
        #region Constant Variables
        /// <summary>
        /// Cap on register cells across all polls together; it equals the 25 rows times 4
        /// name/value column pairs of the grid built in _updateSurface.
        /// </summary>
        private readonly int maxRegister = 100;
        #endregion

        #region Class combining controls, IModbusRead and IDataScaling together for rendering
        /// <summary>
        /// Per-poll state: one Layout per displayed register plus the counters read from the stream
        /// header. Its index in polls matches the poll's index in the owner's poll list and the
        /// streamIndex passed to ShowData.
        /// </summary>
        private class ControlArray
        {
            /// <summary>
            /// Holds one register's last decoded value, its value cell, and whether that value came
            /// with a zero unit id.
            /// </summary>
            public class Layout
            {
                /// <summary>
                /// Nonzero flag for bit and byte registers; it is left unchanged for other types
                /// and is handed to the write dialog.
                /// </summary>
                public bool BValue;
                private bool bIsValid = false;
                public IRegisterAlias IReg;

                public RectangleF Location;
                public string Value;

                /// <summary>
                /// Value starts empty, so nothing shows in the cell until the first Parse.
                /// </summary>
                public Layout(IRegisterAlias reg, RectangleF rect)
                {
                    this.BValue = false;
                    this.IReg = reg;
                    this.Location = rect;
                    this.Value = string.Empty;
                    this.bIsValid = false;
                }

                public bool IsValid
                {
                    get
                    {
                        return this.bIsValid;
                    }
                    set
                    {
                        this.bIsValid = value;
                    }
                }

                /// <summary>
                /// Reads exactly one value from blob at its current position, so registers must be
                /// parsed in the same order the stream was written. Bit0 to Bit7 and Byte each take
                /// one byte and show as the localized one or zero word; the 16- and 32-bit integers
                /// and Float use the Serialization readers. A type not listed reads nothing and
                /// leaves Value as it was. The validity flag is set whatever the type.
                /// </summary>
                public void Parse(Stream blob, bool isValid)
                {
                    switch (this.IReg.DataType)
                    {
                        case edbDataTypeCode.Bit0:
                        case edbDataTypeCode.Bit1:
                        case edbDataTypeCode.Bit2:
                        case edbDataTypeCode.Bit3:
                        case edbDataTypeCode.Bit4:
                        case edbDataTypeCode.Bit5:
                        case edbDataTypeCode.Bit6:
                        case edbDataTypeCode.Bit7:
                        case edbDataTypeCode.Byte:
                            this.BValue = blob.ReadByte() != 0;
                            this.Value = Language.Name((int)(this.BValue ? Words.One : Words.Zero));
                            break;

                        case edbDataTypeCode.UInt16:
                            this.Value = Serialization.ReadUInt16( blob ).ToString();
                            break;

                        case edbDataTypeCode.UInt32:
                            this.Value = Serialization.ReadUInt32( blob ).ToString();
                            break;

                        case edbDataTypeCode.Int16:
                            this.Value = Serialization.ReadInt16( blob ).ToString();
                            break;

                        case edbDataTypeCode.Int32:
                            this.Value = Serialization.ReadInt32( blob ).ToString();
                            break;

                        case edbDataTypeCode.Float:
                            this.Value = DTSingle.Format( Serialization.ReadSingle( blob ) );
                            break;
                    }

                    this.bIsValid = isValid;
                }

                /// <summary>
                /// Valid values are drawn green and others gray, inside the value cell, whose
                /// rectangle also bounds the text layout.
                /// </summary>
                public void OnPaint(Graphics gr, Font f)
                {
                    if (this.bIsValid)
                        gr.DrawString(this.Value, f, Brushes.LawnGreen, this.Location);
                    else
                        gr.DrawString(this.Value, f, Brushes.Gray, this.Location);
                }
            }

            public List<ControlArray.Layout> Items;

            /// <summary>
            /// Copied from the stream header by ShowData; a change in TotalPolls is what marks new
            /// data.
            /// </summary>
            public uint TotalPolls = 0;
            public uint GoodPolls = 0;
            public uint DataErrorPolls = 0;
            public uint NoResponsePolls = 0;
            public ulong SumPolls { get { return this.GoodPolls + this.DataErrorPolls + this.NoResponsePolls; } }

            public ControlArray()
            {
                this.Items = new List<Layout>();
            }
        }
        #endregion

        #region Private Data
        /// <summary>
        /// Source of the poll configuration, looked up by section code in _updateSurface; only the
        /// constructor that takes an application sets it.
        /// </summary>
        private IDeviceApplication owner;
        private IContainer components = null;
        /// <summary>
        /// Back buffer sized to the client area in OnResize; while it is null, painting falls back
        /// to the base control.
        /// </summary>
        private BufferedGraphics grafx; //!< back buffer
        /// <summary>
        /// Bitmap holding the black background and the static register names; created in OnResize,
        /// and while it is null _updateSurface builds no layout.
        /// </summary>
        private Bitmap surface = null;
        private List<ControlArray> polls = new List<ControlArray>();

        /// <summary>
        /// Cell rectangles indexed [row, column], 25 by 8; even columns hold names and odd columns
        /// hold values.
        /// </summary>
        private RectangleF[,] ctrlLocations = null;

        private StreamWriter loggerFile = null;
        /// <summary>
        /// Reused for each header and CSV row, being emptied before every build.
        /// </summary>
        private StringBuilder strBuilder = new StringBuilder();

        private bool isPolling = false;
        /// <summary>
        /// Set in OnResize; while true, the buffers and layout keep their previous size.
        /// </summary>
        private bool minimized = true;
        #endregion

        #region Windows Form Designer generated code
        public AExControlView2()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }
        #endregion

        public AExControlView2(IDeviceApplication pIApp)
        {
            // Save so you can access...
            this.owner = pIApp;

            this.InitializeComponent();
            // No surface exists yet, so this only empties polls; the layout is first built by the
            // first OnResize with a usable size.
            this._updateSurface();
        }

        #region Public Properties
        public bool IsPolling
        {
            get
            {
                return this.isPolling;
            }
            set
            {
                this.isPolling = value;
            }
        }

        public bool IsLogging
        {
            get
            {
                return (this.loggerFile != null);
            }
        }
        #endregion

        #region Public Methods
        public void OnContentLoad()
        {
            // N/A
        }

        /// <summary>
        /// Rebuilds the layout from the current configuration; because polls is cleared, stored
        /// values and counters are lost and fields stay empty until the next ShowData for each
        /// stream.
        /// </summary>
        public void OnContentChanged()
        {
            this._updateSurface();
        }

        /// <summary>
        /// Expects five UInt32 values (total, good, data-error and no-response counts, then unit
        /// id) followed by that poll's register values in Items order. An index outside polls is
        /// ignored.
        /// </summary>
        public void ShowData(MemoryStream stream, int streamIndex)
        {
            if (streamIndex >= 0 && streamIndex < this.polls.Count)
            {
                // Make sure you start at the beginning...
                stream.Seek(0L, SeekOrigin.Begin);

                // Update sums...
                uint totalPolls = Serialization.ReadUInt32(stream);
                uint goodPolls = Serialization.ReadUInt32(stream);
                uint dataErrorPolls = Serialization.ReadUInt32(stream);
                uint noResponsePolls = Serialization.ReadUInt32(stream);
                uint unitId = Serialization.ReadUInt32(stream);

                // Only a changed total count counts as new data; a stream with the same total is
                // skipped without parsing, logging or repainting. Values are marked valid only
                // when the unit id read is zero.
                if (this.polls[streamIndex].TotalPolls != totalPolls)
                {
                    // Unit (slave at address) ID match?
                    bool isSameConfiguration = (unitId == 0);

                    // Save...
                    this.polls[streamIndex].TotalPolls = totalPolls;
                    this.polls[streamIndex].GoodPolls = goodPolls;
                    this.polls[streamIndex].DataErrorPolls = dataErrorPolls;
                    // After the counters, each register is parsed in Items order. Then, if
                    // logging, one CSV row is written with the timestamp and the current Value of
                    // every register in every poll, not just this stream's, so other polls
                    // contribute their last values. Columns line up with the header from
                    // StartLogger as long as polls has not been rebuilt since then.
                    this.polls[streamIndex].NoResponsePolls = noResponsePolls;

                    // Go through each register...
                    for (int i = 0; i < this.polls[streamIndex].Items.Count; i++)
                        this.polls[streamIndex].Items[i].Parse(stream, isSameConfiguration);

                    // Dynamically create a log?
                    if (this.loggerFile != null)
                    {
                        // Get current timestamp...
                        DateTime now = DateTime.Now;

                        // Start building the line...
                        this.strBuilder.Remove(0, this.strBuilder.Length);
                        // The timestamp is one quoted CSV field, so commas in the culture's
                        // long date and time formats do not split it.
                        this.strBuilder.AppendFormat("\"{0} {1}\",", now.ToLongDateString(), now.ToLongTimeString());

                        // Go through each poll...
                        for (int i = 0; i < this.polls.Count; i++)
                        {
                            // Go through each layout in that poll...
                            for (int j = 0; j < this.polls[i].Items.Count; j++)
                                this.strBuilder.AppendFormat("{0},", this.polls[i].Items[j].Value);
                        }

                        // Remove the last comma...
                        this.strBuilder.Remove(this.strBuilder.Length - 1, 1);

                        // Write...
                        this.loggerFile.WriteLine(this.strBuilder.ToString());
                    }

                    // Render...
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Marks every register of one poll stale so it paints gray. Values and counters are kept,
        /// and since nothing is invalidated here, the change shows at the next paint.
        /// </summary>
        public void InvalidateData(int streamIndex)
        {
            // Yes, ignore count... stream index should never reference something new...
            if (streamIndex >= 0 && streamIndex < this.polls.Count)
            {
                // Go through each register...
                for (int i = 0; i < this.polls[streamIndex].Items.Count; i++)
                    this.polls[streamIndex].Items[i].IsValid = false;
            }
        }

        /// <summary>
        /// Opens logName for appending and creates it if needed. A header of Date plus each
        /// register's ToString is written only when the file did not exist before; with no
        /// registers the header is just Date. On failure the exception is posted and the writer is
        /// dropped, so IsLogging reads false.
        /// </summary>
        public void StartLogger(string logName)
        {
            try
            {
                // Remember to start logging...
                bool appendFile = File.Exists(logName);
                this.loggerFile = new StreamWriter(logName, true);

                // Write headers, ONLY if this is a new file...
                if (!appendFile)
                {
                    // Start building the line...
                    this.strBuilder.Remove(0, this.strBuilder.Length);
                    this.strBuilder.Append("Date,");

                    // Go through each poll...
                    for (int i = 0; i < this.polls.Count; i++)
                    {
                        // Go through each layout in that poll...
                        for (int j = 0; j < this.polls[i].Items.Count; j++)
                            this.strBuilder.AppendFormat("{0},", this.polls[i].Items[j].IReg.ToString());
                    }

                    // Remove last comma...
                    this.strBuilder.Remove(this.strBuilder.Length - 1, 1);

                    // Write the header...
                    this.loggerFile.WriteLine(this.strBuilder.ToString());
                }
            }
            catch (Exception ex)
            {
                // Display...
                Program.PostException(ex, true);

                // Must've caught it before everything was set...
                this.loggerFile = null;
            }
        }

        /// <summary>
        /// Closing flushes buffered rows; clearing the field turns IsLogging false and stops
        /// ShowData from writing rows.
        /// </summary>
        public void StopLogger()
        {
            // Anything?
            if (this.loggerFile != null)
            {
                // Terminate...
                this.loggerFile.Close();
                this.loggerFile = null;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clears polls and, when a surface exists, recomputes the cell grid from the client size,
        /// paints the bitmap black and draws each register's name into its name cell. Cells are
        /// handed out in order across all polls; once 100 registers are placed, later registers get
        /// no cell, but every poll still gets a ControlArray, so indexes keep matching.
        /// </summary>
        private void _updateSurface()
        {
            // Clear list...
            polls.Clear();

            // Can draw?
            if (this.surface != null)
            {
                // Dimensions of t each control...
                float uWidth = this.ClientRectangle.Width / 8f;
                // Ten pixels are held back from the height, and rows start 8 pixels down. For the
                // 805 by 547 design size, cells are 805/8 = 100.625 wide and 537/25 = 21.48 tall.
                float uHeight = (this.ClientRectangle.Height - 10) / 25f;

                // Create and pre-calculate positions...
                this.ctrlLocations = new RectangleF[25, 8];

                // Each index fills a name cell and the cell to its right, so the 100 indexes cover
                // all 200 cells of the grid.
                for (int r = 0; r < this.maxRegister; r++)
                {
                    // Determine base location...
                    Point pt = this._getControlLocation(r);
                    // For index 37 the cell is column 2, row 12, so with the design size the base
                    // point is (201.25, 8 + 12 * 21.48 = 265.76).
                    PointF basePosn = new PointF(pt.X * uWidth, 8 + (pt.Y * uHeight));

                    // Store each...
                    this.ctrlLocations[pt.Y, pt.X] = new RectangleF(basePosn.X, basePosn.Y, uWidth, uHeight);
                    this.ctrlLocations[pt.Y, pt.X + 1] = new RectangleF(basePosn.X + uWidth, basePosn.Y, uWidth, uHeight);
                }

                // Draw...
                using ( Graphics gr = Graphics.FromImage(this.surface) )
                {
                    // Fill the surface...
                    gr.FillRectangle(Brushes.Black, 0, 0, this.surface.Width, this.surface.Height);

                    // Grab array collection...
                    IModbusMasterRead masterRead = this.owner[SectionCode.Setup_Master_Polls] as IModbusMasterRead;

                    // Can use?
                    if (masterRead != null && masterRead.Polls.Count > 0)
                    {
                        // Start at the top...
                        int ctrlNo = 0;

                        // Go throughout all arrays...
                        for (int i = 0; i < masterRead.Polls.Count; i++)
                        {
                            // Get reference to array...
                            IModbusRead statusRead = masterRead.Polls[i];

                            // Save calculated items...
                            ControlArray ctrlArray = new ControlArray();
                            // Added before its registers, so a poll with no cells left still holds
                            // its index.
                            this.polls.Add(ctrlArray);

                            // Go through each item in this array, as long as there are elements left in the control array...
                            for (int j = 0; j < statusRead.Array.Count && ctrlNo < this.maxRegister; j++)
                            {
                                // Grab a reference to the actual 'single' item...
                                IRegisterAlias reg = statusRead.Array[j];

                                // Get control's position...
                                Point ctrlPos = this._getControlLocation(ctrlNo);

                                // Static text is drawn.... in place...
                                gr.DrawString(reg.ObjectName, this.Font, Brushes.WhiteSmoke, this.ctrlLocations[ctrlPos.Y, ctrlPos.X]);

                                // Create a new layout item for our list...
                                ctrlArray.Items.Add(new ControlArray.Layout(reg, this.ctrlLocations[ctrlPos.Y, ctrlPos.X + 1]));

                                // Next control...
                                ctrlNo++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a register index to its name cell as (column, row), filling one column pair top to
        /// bottom per 25 indexes. Index 37 gives 37/25 = 1 and 37%25 = 12, so column 2, row 12,
        /// with its value in column 3; index 99 lands in column 6, row 24.
        /// </summary>
        private Point _getControlLocation(int index)
        {
            int y = index / 25;
            return new Point(y * 2, index % 25);
        }

        /// <summary>
        /// Opens the modal register dialog only when the register's protocol and alias allow
        /// control. The dialog gets a key built from the commander access code and the register
        /// ordinal, plus the register's current flag and text. Any exception here is posted rather
        /// than leaving the double-click handler.
        /// </summary>
        private void attemptControl(ControlArray.Layout ctrl)
        {
            try
            {
                if (ctrl != null)
                {
                    // Can actually write this type to register?
                    if (ProtocolCategories.CanControl(ctrl.IReg.Protocol, ctrl.IReg.Alias))
                    {
                        // Create key...
                        uint key = DeviceCore.CreateKey(OSAccessCode.Application_Commander, (uint)ctrl.IReg.Ordinal);

                        // Launch window...
                        FormDialogModbusRegister f = new FormDialogModbusRegister(key, ctrl.IReg, ctrl.BValue, ctrl.Value);
                        f.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Display...
                Program.PostException(ex, true);
            }
        }

        /// <summary>
        /// Hit-tests the cursor, converted to client coordinates, against each value cell; name
        /// cells do not react. Every placed register has its own cell, so at most one matches.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            // Get streams...
            Point pt = this.PointToClient(Cursor.Position);
            PointF fPt = new PointF(pt.X, pt.Y);

            // Go through each poll...
            for (int i = 0; i < this.polls.Count; i++)
            {
                // Go through each item...
                for (int j = 0; j < this.polls[i].Items.Count; j++)
                {
                    // Contained within?
                    if (this.polls[i].Items[j].Location.Contains(fPt))
                    {
                        // Attempt to control...
                        this.attemptControl(this.polls[i].Items[j]);
                        break;
                    }
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Get the new size...
            Rectangle area = this.ClientRectangle;
            // A client area under 10 pixels in either dimension counts as minimized and keeps the
            // current buffers and layout, so a zero size never reaches the Bitmap or buffer
            // allocation.
            this.minimized = (area.Width < 10 || area.Height < 10);

            // Minimized?
            if (!this.minimized)
            {
                // Delete buffers...
                if (this.grafx != null)
                    this.grafx.Dispose();
                this.grafx = null;

                // Delete surface...
                if (this.surface != null)
                    this.surface.Dispose();
                this.surface = null;

                // resize back buffer...
                BufferedGraphicsContext context = BufferedGraphicsManager.Current;
                context.MaximumBuffer = area.Size;
                // Old buffers are disposed before new ones of the new size are allocated, and the
                // layout is then rebuilt because cell sizes follow the client size.
                this.grafx = context.Allocate(this.CreateGraphics(), area);
                this.grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                // Create a surface to draw on...
                this.surface = new Bitmap(area.Width, area.Height);

                // Refresh...
                this._updateSurface();
            }
        }

        /// <summary>
        /// Once a back buffer exists, OnPaint covers the whole client area with the bitmap, so the
        /// usual background erase is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.grafx == null)
                base.OnPaintBackground(e);
        }

        /// <summary>
        /// Copies the static bitmap into the back buffer, draws every value over it, then renders
        /// the buffer to the control, so names and values reach the screen together. Without a
        /// buffer it leaves painting to the base control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Initialized?
            if (this.grafx != null)
            {
                // Get surface...
                Graphics gr = this.grafx.Graphics;

                // Reset the clip...
                gr.ResetClip();
                // Clip and transform are reset so no earlier state narrows or shifts the full-size
                // copy.
                gr.ResetTransform();

                // Copy image from original one...
                gr.DrawImageUnscaled(this.surface, 0, 0);

                // Go through each poll...
                for ( int i = 0 ; i < this.polls.Count ; ++i )
                {
                    // Go throught each item...
                    for ( int j = 0 ; j < this.polls[ i ].Items.Count ; ++j )
                    {
                        // Render layout...
                        this.polls[i].Items[j].OnPaint(gr, this.Font);
                    }
                }

                // Finally, complete the front buffer...
                this.grafx.Render();
            }
            else
                base.OnPaint(e);
        }

        /// <summary>
        /// Closes any open log and frees the bitmap along with the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Terminate logging...
                if (this.loggerFile != null)
                    this.loggerFile.Dispose();

                // Last draw surface...
                if (this.surface != null)
                    this.surface.Dispose();
            }
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AExControlView2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "AExControlView2";
            this.Size = new System.Drawing.Size(805, 547);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
