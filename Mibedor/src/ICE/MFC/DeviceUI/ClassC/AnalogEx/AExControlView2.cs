/*
 * Shows a grid of up to 100 Modbus registers for a device's master polls and keeps their displayed
 * values current. A resize rebuilds a bitmap with the register names and one ControlArray per
 * poll, holding a value cell for each register. ShowData then parses each poll's result stream
 * into those cells, and can append a CSV line to a log file. OnPaint draws the bitmap first and
 * then every value cell. Double-clicking a value cell opens a register editor when the register's
 * protocol allows control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassC;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.AnalogEx
{
  class AExControlView2 : UserControl
  {
    /// <summary>
    /// Four column pairs of 25 rows each; registers after this count are not laid out.
    /// </summary>
    const int maxRegister                  = 100;
    IDeviceApplication owner               = null;
    BufferedGraphics grafx                 = null;
    /// <summary>
    /// Indexed [row, column] over 25 rows and 8 columns; even columns hold names and odd columns
    /// hold values.
    /// </summary>
    RectangleF[,] ctrlLocations            = null;
    bool isPolling                         = false;
    bool minimized                         = true;
    StreamWriter loggerFile                = null;

    Bitmap surface                         = null;
    /// <summary>
    /// One entry per master poll, in poll order; ShowData's streamIndex indexes this list, and each
    /// entry's Items follow the stream's value order.
    /// </summary>
    List<ControlArray> polls               = new List<ControlArray>();
    StringBuilder strBuilder               = new StringBuilder();

    public AExControlView2()
    {
      InitializeComponent();
    }
    /// <summary>
    /// The surface bitmap is still null here, so _updateSurface only empties polls; the grid is
    /// built on the first OnResize that gives a usable size.
    /// </summary>
    public AExControlView2(IDeviceApplication pIApp)
    {
      owner = pIApp;
      InitializeComponent();
      _updateSurface();
    }

    /// <summary>
    /// Only stored; nothing in this class reads the flag.
    /// </summary>
    public bool IsPolling
    {
      get { return isPolling; }
      set { isPolling = value; }
    }

    public bool IsLogging
    {
      get { return loggerFile != null; }
    }

    public void OnContentLoad()
    {
    }
    public void OnContentChanged()
    {
      _updateSurface();
    }

    /// <summary>
    /// The stream starts with five UInt32 counters: total, good, data-error and no-response polls,
    /// then read time. After them come the register values in Items order, each sized by its data
    /// type. An index outside polls is ignored.
    /// </summary>
    public void ShowData(Stream stream, int streamIndex)
    {
      if ((streamIndex >= 0) && (streamIndex < polls.Count))
      {
        // Rewinds the stream, so any earlier position does not matter.
        stream.Seek(0, SeekOrigin.Begin);
        uint    totalPolls       = Serialization.ReadUInt32(stream);
        uint    goodPolls        = Serialization.ReadUInt32(stream);
        uint    dataErrPolls     = Serialization.ReadUInt32(stream);
        uint    noResponsePolls  = Serialization.ReadUInt32(stream);
        uint    readTime         = Serialization.ReadUInt32(stream);
        ulong   sumPolls         = goodPolls + dataErrPolls + noResponsePolls;

        // An unchanged total means the same result was delivered again, so values, log and repaint
        // are all skipped.
        if (polls[streamIndex].TotalPolls != totalPolls)
        {
          // A nonzero read time marks every value of this poll as invalid, so they are drawn in
          // gray.
          bool isValid = readTime == 0;

          polls[streamIndex].TotalPolls      = totalPolls;
          polls[streamIndex].GoodPolls       = goodPolls;
          polls[streamIndex].DataErrorPolls  = dataErrPolls;
          polls[streamIndex].NoResponsePolls = noResponsePolls;

          // display results of remote reads.
          for (int i = 0; i < polls[streamIndex].Items.Count; i++)
            polls[streamIndex].Items[i].Parse(stream, isValid);

          // Each line covers every poll's current values, not only this stream's, so the columns
          // always match the header written by StartLogger.
          if (loggerFile != null)
          {
            DateTime now = System.DateTime.Now;
            strBuilder.Remove(0, strBuilder.Length);
            strBuilder.AppendFormat("\"{0} {1}\",", now.ToLongDateString(), now.ToLongTimeString());
            for (int i = 0; i < polls.Count; i++)
            {
              for (int j = 0; j < polls[i].Items.Count; j++)
                strBuilder.AppendFormat("{0},", polls[i].Items[j].Value);
            }
            // Drops the trailing comma; the date field always puts at least one comma in the line.
            strBuilder.Remove(strBuilder.Length - 1, 1);

            loggerFile.WriteLine(strBuilder.ToString());
          }

          Invalidate();
        }
      }
    }

    /// <summary>
    /// Only the validity flags change; no repaint is requested, so the gray appears on the next
    /// paint.
    /// </summary>
    public void InvalidateData(int streamIndex)
    {
      if ((streamIndex >= 0) && (streamIndex < polls.Count))
      {
        for (int i = 0; i < polls[streamIndex].Items.Count; i++)
          polls[streamIndex].Items[i].IsValid = false;
      }
    }

    /// <summary>
    /// Appends to an existing file and writes the header row only when the file is new. That header
    /// lists every register's IReg text in the same order ShowData uses. Any failure is reported
    /// and logging stays off.
    /// </summary>
    public void StartLogger(string logName)
    {
      try
      {
        bool      isExisting     = File.Exists(logName);
        loggerFile = new StreamWriter(logName, true);
        if (!isExisting)
        {
          strBuilder.Remove(0, strBuilder.Length);
          strBuilder.Append("Date,");
          for (int i = 0; i < polls.Count; i++)
          {
            for (int j = 0; j < polls[i].Items.Count; j++)
              strBuilder.AppendFormat("{0},", polls[i].Items[j].IReg.ToString());
          }
          // With no registers this leaves just "Date".
          strBuilder.Remove(strBuilder.Length - 1, 1);
          loggerFile.WriteLine(strBuilder.ToString());
        }
      }
      catch (Exception e)
      {
        Program.PostException(e,true);
        loggerFile = null;
      }
    }

    /// <summary>
    /// Safe to call when no log is open.
    /// </summary>
    public void StopLogger()
    {
      if (loggerFile != null)
      {
        loggerFile.Close();
        loggerFile = null;
      }
    }

    /// <summary>
    /// Rebuilds polls and redraws the name labels on the surface bitmap from the owner's
    /// Setup_Master_Polls section. It must run after surface is allocated, and polls must be
    /// rebuilt with it so the value cells match the new cell sizes.
    /// </summary>
    void _updateSurface()
    {
      polls.Clear();
      if (surface != null)
      {
        float                     colWidth     = ClientRectangle.Width / 8.0f;
        // The 10 pixels leave room for an 8-pixel top margin. At 805x547 this gives cells of
        // 100.625 by 21.48, so index 30 starts at (201.25, 115.4).
        float                     rowHeight    = (ClientRectangle.Height - 10) / 25.0f;

        ctrlLocations = new RectangleF[25, 8];
        // Every cell is computed even when fewer registers exist; index 99 gives row 24 and
        // columns 6 and 7.
        for (int i = 0; i < maxRegister; i++)
        {
          Point   loc      = _getControlLocation(i);
          PointF  drawPt   = new PointF((loc.X * colWidth), 8 + (loc.Y * rowHeight));
          ctrlLocations[loc.Y, loc.X] = new RectangleF(drawPt.X, drawPt.Y, colWidth, rowHeight);
          ctrlLocations[loc.Y, loc.X + 1] = new RectangleF(drawPt.X + colWidth, drawPt.Y, colWidth, rowHeight);
        }

        using (Graphics gr = Graphics.FromImage(surface))
        {
          // Clears the old labels, so a poll list that is now empty leaves a plain black surface.
          gr.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

          IModbusMasterRead msRead = owner[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
          if ((msRead != null) && (msRead.Polls.Count > 0))
          {
            int       iRegister   = 0;
            // build and layout the poll rages.
            for (int i = 0; i < msRead.Polls.Count; i++)
            {
              // Every poll gets a ControlArray, even one left with no items after the limit, so
              // streamIndex values still line up with poll order.
              IModbusRead mbr           = msRead.Polls[i];
              ControlArray  ctrlGroup   = new ControlArray();
              polls.Add(ctrlGroup);

              // create groups of regsiters.
              for (int j = 0; j < mbr.Array.Count && iRegister < maxRegister; j++)
              {
                IRegisterAlias    reg     = mbr.Array[j];
                // Index 30 gives column 2 and row 5, with its value drawn in column 3. Registers past
                // maxRegister are left out, as they would fall outside ctrlLocations.
                Point             loc     = _getControlLocation(iRegister);
                gr.DrawString(reg.ObjectName, Font, Brushes.WhiteSmoke, ctrlLocations[loc.Y, loc.X]);
                // prepare and store the adornment.
                ControlArray.Layout     adorn       = new ControlArray.Layout(reg, ctrlLocations[loc.Y, loc.X + 1]);
                ctrlGroup.Items.Add(adorn);
                iRegister++;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills a column of 25 rows before moving to the next pair: index 24 gives (0,24) and index 25
    /// gives (2,0).
    /// </summary>
    Point _getControlLocation(int index)
    {
      int         col           = index / 25;
      return new Point(col * 2, index % 25);
    }

    /// <summary>
    /// The four counters hold the latest header values from ShowData; SumPolls adds the three
    /// outcome counters as ulong.
    /// </summary>
    class ControlArray
    {
      public ulong                    SumPolls            => GoodPolls + DataErrorPolls + NoResponsePolls;
      public uint                     TotalPolls          = 0;
      public uint                     GoodPolls           = 0;
      public uint                     DataErrorPolls      = 0;
      public uint                     NoResponsePolls     = 0;
      public List<Layout>             Items               = new List<Layout>();

      /// <summary>
      /// One register's value cell: the register, its rectangle in the value column, its last
      /// parsed text, and whether that text is current.
      /// </summary>
      public class Layout
      {
        public bool                 BValue           = false;
        public bool                 IsValid;
        public IRegisterAlias       IReg;
        public RectangleF           Location;
        public string               Value;

        public Layout(IRegisterAlias reg, RectangleF rect)
        {
          BValue                  = false;
          IReg                    = reg;
          Location                = rect;
          Value                   = string.Empty;
          IsValid                 = false;
        }

        /// <summary>
        /// Reads exactly one value from the stream at its current position, so calls must follow
        /// stream order. Bit types and Byte read a single byte; the others use their own
        /// Serialization widths. Other type codes read nothing and keep the previous text.
        /// </summary>
        public void Parse(Stream blob, bool isValid)
        {
          switch (IReg.DataType)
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
              BValue = blob.ReadByte() != 0;
              // BValue picks one of two language strings; BValue is also passed to the editor
              // dialog.
              Value = Language.Name(BValue ? 266 : 265);
              break;
            case edbDataTypeCode.UInt16:
              Value = Serialization.ReadUInt16(blob).ToString();
              break;
            case edbDataTypeCode.UInt32:
              Value = Serialization.ReadUInt32(blob).ToString();
              break;
            case edbDataTypeCode.Int16:
              Value = Serialization.ReadInt16(blob).ToString();
              break;
            case edbDataTypeCode.Int32:
              Value = Serialization.ReadInt32(blob).ToString();
              break;
            case edbDataTypeCode.Float:
              Value = DTSingle.Format(Serialization.ReadSingle(blob));
              break;
          }
          // Set after the switch, so it applies even when the type matched no case.
          IsValid = isValid;
        }

        /// <summary>
        /// Current values are drawn in green and stale ones in gray, always in the cell's
        /// rectangle.
        /// </summary>
        public void OnPaint(Graphics gr, Font f)
        {
          if (IsValid)
            gr.DrawString(Value, f, Brushes.LawnGreen, Location);
          else
            gr.DrawString(Value, f, Brushes.Gray, Location);
        }
      }
    }

    #region event handlers

    /// <summary>
    /// Opens the Modbus register dialog only when the register's protocol and alias allow control.
    /// The key is built from the commander access code and the register ordinal. Errors are
    /// reported rather than thrown back into the event handler.
    /// </summary>
    void attemptControl(ControlArray.Layout ctrl)
    {
      try
      {
        if (ctrl != null)
        {
          if (ProtocolCategories.CanControl(ctrl.IReg.Protocol, ctrl.IReg.Alias))
          {
            uint              key       = DeviceCore.CreateKey(OSAccessCode.Application_Commander, (uint)ctrl.IReg.Ordinal);
            FormDialogModbusRegister modbusEditor = new FormDialogModbusRegister(key, ctrl.IReg, ctrl.BValue, ctrl.Value);

            modbusEditor.ShowDialog(this);
          }
        }
      }
      catch (Exception e)
      {
        Program.PostException(e, true);
      }
    }

    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick(e);
      // The cursor position is taken at handling time and turned into client coordinates for the
      // hit test.
      Point       ptWindow    = PointToClient(Cursor.Position);
      PointF      ptCtrl      = new PointF(ptWindow.X, ptWindow.Y);
      for (int i = 0; i < polls.Count; i++)
      {
        for( int j = 0; j < polls[i].Items.Count; j++)
          if( polls[i].Items[j].Location.Contains(ptCtrl))
          {
            attemptControl(polls[i].Items[j]);
            // Leaves only the inner loop; value cells never overlap, so at most one cell matches.
            break;
         }
      }
    }

    /// <summary>
    /// Below 10 pixels in either direction the old buffer and bitmap are kept and not reallocated.
    /// Otherwise both are recreated at the new size and the grid is rebuilt, which discards any
    /// parsed values until the next ShowData.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      Rectangle   rcClient  = ClientRectangle;
      minimized = (rcClient.Width < 10) || (rcClient.Height < 10);
      if (!minimized)
      {
        if (grafx != null)
          grafx.Dispose();
        grafx = null;
        if (surface != null)
          surface.Dispose();
        surface = null;

        BufferedGraphicsContext   context = BufferedGraphicsManager.Current;
        // The shared context must allow a buffer as large as the client area before allocating it.
        context.MaximumBuffer     = rcClient.Size;
        grafx = context.Allocate(CreateGraphics(), rcClient);
        grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

        surface = new Bitmap(rcClient.Width, rcClient.Height);
        _updateSurface();
      }
    }

    /// <summary>
    /// While a buffer exists OnPaint covers the whole client area, so skipping the erase avoids
    /// flicker.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      if (grafx == null)
        base.OnPaintBackground(e);
    }

    /// <summary>
    /// Composes the labels and all value cells in the off-screen buffer, then shows them in one
    /// step.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      if (grafx == null)
        base.OnPaint(e);
      else
      {
        grafx.Graphics.ResetClip();
        grafx.Graphics.ResetTransform();
        grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

        // draw the current status of the adornments.
        for (int i = 0; i < polls.Count; i++)
        {
          for( int j = 0; j < polls[i].Items.Count; j++)
            polls[i].Items[j].OnPaint(grafx.Graphics, Font);
        }

        // Copies the buffer to the graphics it was allocated from in OnResize.
        grafx.Render();
      }
    }

    /// <summary>
    /// Closes any open log file, so its buffered lines are flushed when the control is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (loggerFile != null)
          loggerFile.Dispose();

        if (surface != null)
          surface.Dispose();
      }

      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    System.ComponentModel.IContainer components = null;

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
