/*
 * Draws a circuit-board picture as a WinForms user control and turns pointer positions on it into
 * terminal records. A static table of 66 terminals is searched on each mouse move, press and
 * double-click. Each terminal is tied to one of ten blocks and carries a rectangle and a shared
 * scale value. The terminal found, or null, is passed to subscribers through three events. One
 * instance field remembers the last terminal found, so hover is reported only when it changes, and
 * press and double-click also update it. The designer method builds the overlay label and picture
 * boxes, OnLoad then swaps their icons, and two setters let the owner fill the help area.
 */
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.UserForms.Decorations {

  /// <summary>
  /// Holds no per-instance terminal data: both tables are static, so every instance of the control
  /// hit-tests against the same 66 entries and hands out the same objects.
  /// </summary>
  internal class UserControlBoardLayoutRevD : UserControl {

    /// <summary>
    /// Signature shared by all three events; the argument is the terminal record found under the
    /// pointer, which for some events can be null.
    /// </summary>
    public delegate void TerminalEventHandler ( IOTerminalData terminal );
    /// <summary>
    /// Raised from OnMouseMove only when the terminal under the pointer differs from the one last
    /// recorded. That includes moving off every terminal, in which case subscribers receive null.
    /// </summary>
    public event TerminalEventHandler TerminalHoverEventHandler;
    /// <summary>
    /// Raised on every mouse press over the control's own surface, even when no terminal is hit, so
    /// handlers must accept a null argument.
    /// </summary>
    public event TerminalEventHandler TerminalMouseDownEventHandler;
    /// <summary>
    /// Raised from OnMouseDoubleClick only when a terminal was actually hit, so the argument is
    /// never null here.
    /// </summary>
    public event TerminalEventHandler TerminalDoubleClickEventHandler;

    /// <summary>
    /// Passed unchanged as the last argument of every terminal entry below, so all entries share
    /// one value and changing it affects the whole table at once.
    /// </summary>
    const float Scaler = 0.636719f;

    /// <summary>
    /// Ten block records; each constructor's first argument equals its array index. Entries 2 and 3
    /// carry the same caption but are separate objects, so terminals in those two groups stay
    /// distinguishable by block.
    /// </summary>
    static IOBlockData[] bData =
      new[]
      {
        new IOBlockData ( 0, "Digital Inputs" ),
        new IOBlockData ( 1, "ANALOG INPUTS" ),
        new IOBlockData ( 2, "SERIAL PORTS" ),
        new IOBlockData ( 3, "SERIAL PORTS" ),
        new IOBlockData ( 4, "I2C" ),
        new IOBlockData ( 5, "STEPPER MOTOR" ),
        new IOBlockData ( 6, "Analog Outputs" ),
        new IOBlockData ( 7, "Relay Outputs" ),
        new IOBlockData ( 8, "Solenoid & Furnace Outputs" ),
        new IOBlockData ( 9, "Power" ) };

    /// <summary>
    /// Arguments are index, block, label, x, y, width, height and the shared scale value; the index
    /// always equals the array position, 0 through 65. Labels are not unique (for example "S1"
    /// appears at 51 and 52, "COM" in several blocks), so identify a terminal by its index or
    /// reference, never by label. Neighbouring rows are laid out 18 units apart with 17-unit
    /// heights or widths, leaving a one-unit gap: the first input spans y 104 to 121 and the next
    /// starts at 122. Order matters because the search returns the first match.
    /// </summary>
    static IOTerminalData[] tData =
      new[]
      {
        new IOTerminalData ( 0, bData[ 0], "DI-1+", 77,104, 44,17, Scaler ),
        new IOTerminalData ( 1, bData[ 0], "DI-1-", 77,122, 44,17, Scaler ),
        new IOTerminalData ( 2, bData[ 0], "DI-2+", 77,140, 44,17, Scaler ),
        new IOTerminalData ( 3, bData[ 0], "DI-2-", 77,158, 44,17, Scaler ),
        new IOTerminalData ( 4, bData[ 0], "DI-3+", 77,176, 44,17, Scaler ),
        new IOTerminalData ( 5, bData[ 0], "DI-3-", 77,194, 44,17, Scaler ),
        new IOTerminalData ( 6, bData[ 0], "DI-4+", 77,212, 44,17, Scaler ),
        new IOTerminalData ( 7, bData[ 0], "DI-4-", 77,230, 44,17, Scaler ),
        new IOTerminalData ( 8, bData[ 1], "PWR" , 164,72, 17,38, Scaler ),
        new IOTerminalData ( 9, bData[ 1], "SEN+", 182,72, 17,38, Scaler ),
        new IOTerminalData (10, bData[ 1], "SEN-", 200,72, 17,38, Scaler ),
        new IOTerminalData (11, bData[ 1], "COM" , 218,72, 17,38, Scaler ),
        new IOTerminalData (12, bData[ 1], "4-20+",236,72, 17,38, Scaler ),
        new IOTerminalData (13, bData[ 1], "4-20-",254,72, 17,38, Scaler ),
        new IOTerminalData (14, bData[ 2], "RS-485-1 COM", 339,72, 17,38, Scaler ),
        new IOTerminalData (15, bData[ 2], "RS-485-1, B",  357,72, 17,38, Scaler ),
        new IOTerminalData (16, bData[ 2], "RS-485-1, A",  375,72, 17,38, Scaler ),
        new IOTerminalData (17, bData[ 2], "RS-232-0 COM", 393,72, 17,38, Scaler ),
        new IOTerminalData (18, bData[ 2], "RS-232-0, TX", 411,72, 17,38, Scaler ),
        new IOTerminalData (19, bData[ 2], "RS-232-0, RX", 429,72, 17,38, Scaler ),
        new IOTerminalData (20, bData[ 3], "RS-485-3 COM", 540,100, 17,38, Scaler ),
        new IOTerminalData (21, bData[ 3], "RS-485-3, B" , 558,100, 17,38, Scaler ),
        new IOTerminalData (22, bData[ 3], "RS-485-3, A" , 576,100, 17,38, Scaler ),
        new IOTerminalData (23, bData[ 3], "RS-485-2 COM", 594,100, 17,38, Scaler ),
        new IOTerminalData (24, bData[ 3], "RS-485-2, B", 612,100, 17,38, Scaler ),
        new IOTerminalData (25, bData[ 3], "RS-485-2, A", 630,100, 17,38, Scaler ),
        new IOTerminalData (26, bData[ 4], "COM", 733,72, 17,38, Scaler ),
        new IOTerminalData (27, bData[ 4], "SCL", 751,72, 17,38, Scaler ),
        new IOTerminalData (28, bData[ 4], "SDA", 769,72, 17,38, Scaler ),
        new IOTerminalData (29, bData[ 4], "VCC", 787,72, 17,38, Scaler ),
        new IOTerminalData (30, bData[ 5], "WHT", 856,72, 17,38, Scaler ),
        new IOTerminalData (31, bData[ 5], "BLK", 874,72, 17,38, Scaler ),
        new IOTerminalData (32, bData[ 5], "BLU", 892,72, 17,38, Scaler ),
        new IOTerminalData (33, bData[ 5], "RED", 910,72, 17,38, Scaler ),
        new IOTerminalData (34, bData[ 5], "PWR", 928,72, 17,38, Scaler ),
        new IOTerminalData (35, bData[ 6], "AO-2-", 117,624, 17,38, Scaler ),
        new IOTerminalData (36, bData[ 6], "AO-2+", 135,624, 17,38, Scaler ),
        new IOTerminalData (37, bData[ 6], "AO-1-", 153,624, 17,38, Scaler ),
        new IOTerminalData (38, bData[ 6], "AO-1+", 171,624, 17,38, Scaler ),
        new IOTerminalData (39, bData[ 7], "RLY-1 NO", 264,624, 17,38, Scaler ),
        new IOTerminalData (40, bData[ 7], "RLY-1 COM", 282,624, 17,38, Scaler ),
        new IOTerminalData (41, bData[ 7], "RLY-1 NC", 300,624, 17,38, Scaler ),
        new IOTerminalData (42, bData[ 7], "RLY-2 NO", 318,624, 17,38, Scaler ),
        new IOTerminalData (43, bData[ 7], "RLY-2 COM", 336,624, 17,38, Scaler ),
        new IOTerminalData (44, bData[ 7], "RLY-2 NC", 354,624, 17,38, Scaler ),
        new IOTerminalData (45, bData[ 7], "RLY-3 NO", 372,624, 17,38, Scaler ),
        new IOTerminalData (46, bData[ 7], "RLY-3 COM", 390,624, 17,38, Scaler ),
        new IOTerminalData (47, bData[ 7], "RLY-3 NC", 408,624, 17,38, Scaler ),
        new IOTerminalData (48, bData[ 7], "RLY-4 NO", 426,624, 17,38, Scaler ),
        new IOTerminalData (49, bData[ 7], "RLY-4 COM", 444,624, 17,38, Scaler ),
        new IOTerminalData (50, bData[ 7], "RLY-4 NC", 462,624, 17,38, Scaler ),
        new IOTerminalData (51, bData[ 8], "S1", 556,624, 12,38, Scaler ),
        new IOTerminalData (52, bData[ 8], "S1", 574,624, 12,38, Scaler ),
        new IOTerminalData (53, bData[ 8], "S2", 592,624, 12,38, Scaler ),
        new IOTerminalData (54, bData[ 8], "S2", 610,624, 12,38, Scaler ),
        new IOTerminalData (55, bData[ 8], "S3", 628,624, 12,38, Scaler ),
        new IOTerminalData (56, bData[ 8], "S3", 646,624, 12,38, Scaler ),
        new IOTerminalData (57, bData[ 8], "S4", 664,624, 12,38, Scaler ),
        new IOTerminalData (58, bData[ 8], "S4", 682,624, 12,38, Scaler ),
        new IOTerminalData (59, bData[ 8], "F1", 700,624, 12,38, Scaler ),
        new IOTerminalData (60, bData[ 8], "F1", 718,624, 12,38, Scaler ),
        new IOTerminalData (61, bData[ 9], "FG - Frame Gnd", 773,615, 33,43, Scaler ),
        new IOTerminalData (62, bData[ 9], "F-H - Furnace Hot", 807,615, 33,43, Scaler ),
        new IOTerminalData (63, bData[ 9], "F-N - Furnace Neutral", 841,615, 33,43, Scaler ),
        new IOTerminalData (64, bData[ 9], "L-N - Line Neutral", 875,615, 33,43, Scaler ),
        new IOTerminalData (65, bData[ 9], "L-H - Line Hot", 909,615, 23,43, Scaler ),
      };

    /// <summary>
    /// Bounds-checked access by position into the static terminal table.
    /// </summary>
    private Mibedor.ICE.Types.IOTerminalData this[ int index ] {
      get {
        // Out-of-range positions yield null instead of throwing: with 66 entries, -1 and 66 both
        // return null, while 0 and 65 return the first and last terminals.
        return ((index < 0) || (index >= tData.Length)) ? null : tData[ index ];
      }
    }

    /// <summary>
    /// All child controls are created and placed here; their final icons are set only later, in
    /// OnLoad.
    /// </summary>
    public UserControlBoardLayoutRevD() {
      InitializeComponent();
    }

    /// <summary>
    /// Writes straight into the yellow overlay label. Because mnemonics are turned off on that
    /// label, an "&amp;" in the text is shown literally.
    /// </summary>
    public void SetHelpText ( string text ) {
      labelTerminalInfo.Text = text;
    }

    /// <summary>
    /// Shows the image in the help picture box, which sits just below the info label and is stacked
    /// above every other child.
    /// </summary>
    public void SetHelpImage ( Image img ) {
      pictureBoxHelp.Image = img;
    }

    /// <summary>
    /// Runs after the designer code, so the bitmaps assigned here replace the resource images set
    /// in InitializeComponent. The designer images therefore only appear at design time or before
    /// the first load.
    /// </summary>
    protected override void OnLoad ( System.EventArgs e ) {
      // The base call comes first so that Load subscribers run before the icons are swapped.
      base.OnLoad ( e );
      //
      pictureBoxAI1.BackgroundImage = Misc.BitmapAnalogIO;
      // The four analog boxes, inputs and outputs alike, share one analog bitmap.
      pictureBoxAI2.BackgroundImage = Misc.BitmapAnalogIO;
      pictureBoxAO1.BackgroundImage = Misc.BitmapAnalogIO;
      pictureBoxAO2.BackgroundImage = Misc.BitmapAnalogIO;
      //
      pictureBoxFlexD1.BackgroundImage = Misc.BitmapDiscreteIO;
      // The four digital-input boxes get the discrete bitmap.
      pictureBoxFlexD2.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxFlexD3.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxFlexD4.BackgroundImage = Misc.BitmapDiscreteIO;
      //
      pictureBoxR1.BackgroundImage = Misc.BitmapDiscreteIO;
      // The relay boxes reuse the same discrete bitmap.
      pictureBoxR2.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxR3.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxR4.BackgroundImage = Misc.BitmapDiscreteIO;
      //
      pictureBoxV1.BackgroundImage = Misc.BitmapDiscreteIO;
      // The V boxes get the discrete bitmap too, replacing the square-wave resource set by the
      // designer.
      pictureBoxV2.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxV3.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxV4.BackgroundImage = Misc.BitmapDiscreteIO;
      //
      pictureBoxFlexS1.BackgroundImage = Misc.BitmapDiscreteIO;
      // S1 through S4 share the discrete bitmap.
      pictureBoxFlexS2.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxFlexS3.BackgroundImage = Misc.BitmapDiscreteIO;
      pictureBoxFlexS4.BackgroundImage = Misc.BitmapDiscreteIO;
      // S5 is the only box given the frequency bitmap, which overrides the saw-tooth resource the
      // designer assigned to it.
      pictureBoxFlexS5.BackgroundImage = Misc.BitmapFrequency;
    }

    /// <summary>
    /// Mouse events over a child picture box or the label go to that child, so this override and
    /// the search behind it run only for points over the control's own surface. The result is
    /// stored before the event is raised. As a result, a following mouse move over the same
    /// terminal does not produce a second hover event.
    /// </summary>
    protected override void OnMouseDown ( MouseEventArgs e ) {
      // The base call runs first, so MouseDown subscribers on the control are notified before the
      // terminal event.
      base.OnMouseDown ( e );
      //
      lastTerminalIndex = _find_terminal ( e.Location );
      //
      if ( TerminalMouseDownEventHandler != null )
        TerminalMouseDownEventHandler ( lastTerminalIndex );
    }

    /// <summary>
    /// Hover is edge-triggered: nothing fires while the pointer stays within one terminal or stays
    /// over empty board, and one event fires on each transition. For example, moving from DI-1+
    /// onto the gap and then onto DI-1- raises the event with DI-1+, then null, then DI-1-.
    /// </summary>
    protected override void OnMouseMove ( MouseEventArgs e ) {
      // The base call runs first, so ordinary MouseMove subscribers see the event before the
      // terminal comparison.
      base.OnMouseMove ( e );
      //
      IOTerminalData value = _find_terminal ( e.Location );
      //
      if ( value != lastTerminalIndex )
        if ( TerminalHoverEventHandler != null )
          TerminalHoverEventHandler ( value );
      //
      lastTerminalIndex = value;
    }

    /// <summary>
    /// Unlike the press handler, this one suppresses the event on empty board but still records the
    /// null result. The next move over a terminal is therefore reported as hover.
    /// </summary>
    protected override void OnMouseDoubleClick ( MouseEventArgs e ) {
      // The base call runs first, so standard double-click subscribers run before the terminal
      // event.
      base.OnMouseDoubleClick ( e );
      //
      IOTerminalData value = _find_terminal ( e.Location );
      //
      if ( ( value != null ) && ( TerminalDoubleClickEventHandler != null ) )
        TerminalDoubleClickEventHandler ( value );
      //
      lastTerminalIndex = value;
    }

    /// <summary>
    /// Does a linear scan over all 66 entries and returns the first whose Contains accepts the
    /// point, or null when none does. The point is in this control's client coordinates, as
    /// MouseEventArgs.Location supplies it. Because it is static and uses only the static table, it
    /// needs no instance state and is the single hit-test used by all three mouse handlers.
    /// </summary>
    static IOTerminalData _find_terminal ( Point pt ) {
      // Scan order is table order, so if two rectangles ever overlapped, the lower index would
      // win.
      for ( int n = 0 ; n < tData.Length ; ++n )
        if ( tData[ n ].Contains ( pt ) )
          return tData[ n ];
      //
      return null;
    }

    /// <summary>
    /// Despite its name, this holds a terminal record, not an index. It starts as null, meaning no
    /// terminal, and is written by all three mouse handlers. OnMouseMove reads it to decide whether
    /// the hover event fires.
    /// </summary>
    private IOTerminalData lastTerminalIndex = null;

    #region IDisposable for UserControl Designer
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose ( bool disposing ) {
      // InitializeComponent never assigns the container, so it stays null and this branch is
      // skipped. The child controls are still disposed, because base.Dispose disposes everything
      // in the Controls collection.
      if ( disposing && ( components != null ) ) {
        components.Dispose ( );
      }
      // Always runs, for both disposing and finalizer paths, so the base control releases its
      // handle and children.
      base.Dispose ( disposing );
    }
    #endregion

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ( ) {
      // Every child is created before any property is set, so the BeginInit calls that follow can
      // bracket all of their setup.
      labelTerminalInfo = new Label ( );
      pictureBoxV4 = new PictureBox ( );
      pictureBoxV3 = new PictureBox ( );
      pictureBoxV2 = new PictureBox ( );
      pictureBoxV1 = new PictureBox ( );
      pictureBoxAI2 = new PictureBox ( );
      pictureBoxAI1 = new PictureBox ( );
      pictureBoxFlexD4 = new PictureBox ( );
      pictureBoxFlexD3 = new PictureBox ( );
      pictureBoxFlexD2 = new PictureBox ( );
      pictureBoxFlexD1 = new PictureBox ( );
      pictureBoxAO1 = new PictureBox ( );
      pictureBoxAO2 = new PictureBox ( );
      pictureBoxFlexS5 = new PictureBox ( );
      pictureBoxFlexS4 = new PictureBox ( );
      pictureBoxFlexS3 = new PictureBox ( );
      pictureBoxFlexS2 = new PictureBox ( );
      pictureBoxFlexS1 = new PictureBox ( );
      pictureBoxR4 = new PictureBox ( );
      pictureBoxR3 = new PictureBox ( );
      pictureBoxR2 = new PictureBox ( );
      pictureBoxR1 = new PictureBox ( );
      pictureBoxHelp = new PictureBox ( );
      ( (ISupportInitialize)( pictureBoxV4 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxV3 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxV2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxV1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxAI2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxAI1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD4 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD3 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxAO1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxAO2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS5 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS4 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS3 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxR4 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxR3 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxR2 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxR1 ) ).BeginInit ( );
      ( (ISupportInitialize)( pictureBoxHelp ) ).BeginInit ( );
      // Layout is suspended while positions and sizes are assigned, and the children are added one
      // by one. ResumeLayout(false) at the end resumes it without forcing an immediate layout
      // pass.
      SuspendLayout ( );
      // 
      // labelTerminalInfo
      // 
      labelTerminalInfo.BackColor = Color.Transparent;
      // Yellow text on a transparent background lets the label read over the stretched board image
      // rather than over a solid box.
      labelTerminalInfo.ForeColor = Color.Yellow;
      // The label shares its x position and 384 width with the help picture box. It ends at y 111,
      // just above the picture box, which starts at 114.
      labelTerminalInfo.Location = new Point ( 107, 94 );
      labelTerminalInfo.Name = "labelTerminalInfo";
      labelTerminalInfo.Size = new Size ( 384, 17 );
      labelTerminalInfo.TabIndex = 40;
      labelTerminalInfo.TextAlign = ContentAlignment.MiddleLeft;
      // With mnemonics off, an "&" in text passed to SetHelpText is drawn as a character rather
      // than being turned into an underlined access key.
      labelTerminalInfo.UseMnemonic = false;
      // 
      // pictureBoxV4
      // 
      pictureBoxV4.BackgroundImage = Properties.Resources.ImageSquareWave;
      // Each icon is stretched to fill its 20 by 15 box, whatever the bitmap's own size. The same
      // layout applies to the bitmaps swapped in by OnLoad.
      pictureBoxV4.BackgroundImageLayout = ImageLayout.Stretch;
      // The four V boxes sit in one row at y 74, spaced 23 apart: x 531, 554, 577 and 600.
      pictureBoxV4.Location = new Point ( 600, 74 );
      pictureBoxV4.Name = "pictureBoxV4";
      pictureBoxV4.Size = new Size ( 20, 15 );
      pictureBoxV4.TabIndex = 39;
      // Picture boxes are display-only, so they are kept out of the tab order.
      pictureBoxV4.TabStop = false;
      // 
      // pictureBoxV3
      // 
      pictureBoxV3.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxV3.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxV3.Location = new Point ( 577, 74 );
      pictureBoxV3.Name = "pictureBoxV3";
      pictureBoxV3.Size = new Size ( 20, 15 );
      pictureBoxV3.TabIndex = 38;
      pictureBoxV3.TabStop = false;
      // 
      // pictureBoxV2
      // 
      pictureBoxV2.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxV2.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxV2.Location = new Point ( 554, 74 );
      pictureBoxV2.Name = "pictureBoxV2";
      pictureBoxV2.Size = new Size ( 20, 15 );
      pictureBoxV2.TabIndex = 37;
      pictureBoxV2.TabStop = false;
      // 
      // pictureBoxV1
      // 
      pictureBoxV1.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxV1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxV1.Location = new Point ( 531, 74 );
      pictureBoxV1.Name = "pictureBoxV1";
      pictureBoxV1.Size = new Size ( 20, 15 );
      pictureBoxV1.TabIndex = 36;
      pictureBoxV1.TabStop = false;
      // 
      // pictureBoxAI2
      // 
      pictureBoxAI2.BackgroundImage = Properties.Resources.ImageSineWave;
      pictureBoxAI2.BackgroundImageLayout = ImageLayout.Stretch;
      // The two analog-input icons sit side by side at y 73, 30 apart: x 115 and 145.
      pictureBoxAI2.Location = new Point ( 145, 73 );
      pictureBoxAI2.Name = "pictureBoxAI2";
      pictureBoxAI2.Size = new Size ( 20, 15 );
      pictureBoxAI2.TabIndex = 35;
      pictureBoxAI2.TabStop = false;
      // 
      // pictureBoxAI1
      // 
      pictureBoxAI1.BackgroundImage = Properties.Resources.ImageSineWave;
      pictureBoxAI1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxAI1.Location = new Point ( 115, 73 );
      pictureBoxAI1.Name = "pictureBoxAI1";
      pictureBoxAI1.Size = new Size ( 20, 15 );
      pictureBoxAI1.TabIndex = 34;
      pictureBoxAI1.TabStop = false;
      // 
      // pictureBoxFlexD4
      // 
      pictureBoxFlexD4.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexD4.BackgroundImageLayout = ImageLayout.Stretch;
      // The four digital-input icons form a column at x 80: y 67, 90, 113 and 135.
      pictureBoxFlexD4.Location = new Point ( 80, 135 );
      pictureBoxFlexD4.Name = "pictureBoxFlexD4";
      pictureBoxFlexD4.Size = new Size ( 20, 15 );
      pictureBoxFlexD4.TabIndex = 32;
      pictureBoxFlexD4.TabStop = false;
      // 
      // pictureBoxFlexD3
      // 
      pictureBoxFlexD3.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexD3.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexD3.Location = new Point ( 80, 113 );
      pictureBoxFlexD3.Name = "pictureBoxFlexD3";
      pictureBoxFlexD3.Size = new Size ( 20, 15 );
      pictureBoxFlexD3.TabIndex = 31;
      pictureBoxFlexD3.TabStop = false;
      // 
      // pictureBoxFlexD2
      // 
      pictureBoxFlexD2.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexD2.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexD2.Location = new Point ( 80, 90 );
      pictureBoxFlexD2.Name = "pictureBoxFlexD2";
      pictureBoxFlexD2.Size = new Size ( 20, 15 );
      pictureBoxFlexD2.TabIndex = 30;
      pictureBoxFlexD2.TabStop = false;
      // 
      // pictureBoxFlexD1
      // 
      pictureBoxFlexD1.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexD1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexD1.Location = new Point ( 80, 67 );
      pictureBoxFlexD1.Name = "pictureBoxFlexD1";
      pictureBoxFlexD1.Size = new Size ( 20, 15 );
      pictureBoxFlexD1.TabIndex = 29;
      pictureBoxFlexD1.TabStop = false;
      // 
      // pictureBoxAO1
      // 
      pictureBoxAO1.BackgroundImage = Properties.Resources.ImageSineWave;
      pictureBoxAO1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxAO1.Location = new Point ( 100, 383 );
      pictureBoxAO1.Name = "pictureBoxAO1";
      pictureBoxAO1.Size = new Size ( 20, 15 );
      pictureBoxAO1.TabIndex = 28;
      pictureBoxAO1.TabStop = false;
      // 
      // pictureBoxAO2
      // 
      pictureBoxAO2.BackgroundImage = Properties.Resources.ImageSineWave;
      pictureBoxAO2.BackgroundImageLayout = ImageLayout.Stretch;
      // AO2 is placed left of AO1, at x 76 against 100, on the same row at y 383.
      pictureBoxAO2.Location = new Point ( 76, 383 );
      pictureBoxAO2.Name = "pictureBoxAO2";
      pictureBoxAO2.Size = new Size ( 20, 15 );
      pictureBoxAO2.TabIndex = 27;
      pictureBoxAO2.TabStop = false;
      // 
      // pictureBoxFlexS5
      // 
      pictureBoxFlexS5.BackgroundImage = Properties.Resources.ImageSawToothWave;
      pictureBoxFlexS5.BackgroundImageLayout = ImageLayout.Stretch;
      // S5 sits at the right end of the S row at y 366. Its saw-tooth resource is replaced in
      // OnLoad.
      pictureBoxFlexS5.Location = new Point ( 459, 366 );
      pictureBoxFlexS5.Name = "pictureBoxFlexS5";
      pictureBoxFlexS5.Size = new Size ( 20, 15 );
      pictureBoxFlexS5.TabIndex = 26;
      pictureBoxFlexS5.TabStop = false;
      // 
      // pictureBoxFlexS4
      // 
      pictureBoxFlexS4.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexS4.BackgroundImageLayout = ImageLayout.Stretch;
      // S1 through S5 run left to right at x 366, 389, 411, 433 and 459, all on y 366.
      pictureBoxFlexS4.Location = new Point ( 433, 366 );
      pictureBoxFlexS4.Name = "pictureBoxFlexS4";
      pictureBoxFlexS4.Size = new Size ( 20, 15 );
      pictureBoxFlexS4.TabIndex = 25;
      pictureBoxFlexS4.TabStop = false;
      // 
      // pictureBoxFlexS3
      // 
      pictureBoxFlexS3.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexS3.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexS3.Location = new Point ( 411, 366 );
      pictureBoxFlexS3.Name = "pictureBoxFlexS3";
      pictureBoxFlexS3.Size = new Size ( 20, 15 );
      pictureBoxFlexS3.TabIndex = 24;
      pictureBoxFlexS3.TabStop = false;
      // 
      // pictureBoxFlexS2
      // 
      pictureBoxFlexS2.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexS2.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexS2.Location = new Point ( 389, 366 );
      pictureBoxFlexS2.Name = "pictureBoxFlexS2";
      pictureBoxFlexS2.Size = new Size ( 20, 15 );
      pictureBoxFlexS2.TabIndex = 23;
      pictureBoxFlexS2.TabStop = false;
      // 
      // pictureBoxFlexS1
      // 
      pictureBoxFlexS1.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxFlexS1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxFlexS1.Location = new Point ( 366, 366 );
      pictureBoxFlexS1.Name = "pictureBoxFlexS1";
      pictureBoxFlexS1.Size = new Size ( 20, 15 );
      pictureBoxFlexS1.TabIndex = 22;
      pictureBoxFlexS1.TabStop = false;
      // 
      // pictureBoxR4
      // 
      pictureBoxR4.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxR4.BackgroundImageLayout = ImageLayout.Stretch;
      // The four relay icons sit on y 346 at x 170, 214, 256 and 299, about 43 apart.
      pictureBoxR4.Location = new Point ( 299, 346 );
      pictureBoxR4.Name = "pictureBoxR4";
      pictureBoxR4.Size = new Size ( 20, 15 );
      pictureBoxR4.TabIndex = 21;
      pictureBoxR4.TabStop = false;
      // 
      // pictureBoxR3
      // 
      pictureBoxR3.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxR3.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxR3.Location = new Point ( 256, 346 );
      pictureBoxR3.Name = "pictureBoxR3";
      pictureBoxR3.Size = new Size ( 20, 15 );
      pictureBoxR3.TabIndex = 20;
      pictureBoxR3.TabStop = false;
      // 
      // pictureBoxR2
      // 
      pictureBoxR2.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxR2.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxR2.Location = new Point ( 214, 346 );
      pictureBoxR2.Name = "pictureBoxR2";
      pictureBoxR2.Size = new Size ( 20, 15 );
      pictureBoxR2.TabIndex = 19;
      pictureBoxR2.TabStop = false;
      // 
      // pictureBoxR1
      // 
      pictureBoxR1.BackgroundImage = Properties.Resources.ImageSquareWave;
      pictureBoxR1.BackgroundImageLayout = ImageLayout.Stretch;
      pictureBoxR1.Location = new Point ( 170, 346 );
      pictureBoxR1.Name = "pictureBoxR1";
      pictureBoxR1.Size = new Size ( 20, 15 );
      pictureBoxR1.TabIndex = 18;
      pictureBoxR1.TabStop = false;
      // 
      // pictureBoxHelp
      // 
      pictureBoxHelp.BackColor = Color.Transparent;
      pictureBoxHelp.Location = new Point ( 107, 114 );
      pictureBoxHelp.Name = "pictureBoxHelp";
      // At 384 by 172 this is the largest child. Anything inside its bounds receives its own mouse
      // events, so terminal hit-testing does not run over it.
      pictureBoxHelp.Size = new Size ( 384, 172 );
      pictureBoxHelp.TabIndex = 41;
      pictureBoxHelp.TabStop = false;
      // 
      // UserControlBoardLayoutRevD
      // 
      AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
      // Font-based scaling: if the font differs from the 6 by 13 design metrics, child positions
      // and sizes are rescaled together.
      AutoScaleMode = AutoScaleMode.Font;
      // The board picture is stretched to whatever size the control has, and the icons are placed
      // on top of it.
      BackgroundImage = Properties.Resources._1d;
      BackgroundImageLayout = ImageLayout.Stretch;
      // The first control added is at the top of the z-order, so the help picture box is drawn
      // above the label and every icon, and the label above the icons.
      Controls.Add ( pictureBoxHelp );
      Controls.Add ( labelTerminalInfo );
      Controls.Add ( pictureBoxV4 );
      Controls.Add ( pictureBoxV3 );
      Controls.Add ( pictureBoxV2 );
      Controls.Add ( pictureBoxV1 );
      Controls.Add ( pictureBoxAI2 );
      Controls.Add ( pictureBoxAI1 );
      Controls.Add ( pictureBoxFlexD4 );
      Controls.Add ( pictureBoxFlexD3 );
      Controls.Add ( pictureBoxFlexD2 );
      Controls.Add ( pictureBoxFlexD1 );
      Controls.Add ( pictureBoxAO1 );
      Controls.Add ( pictureBoxAO2 );
      Controls.Add ( pictureBoxFlexS5 );
      Controls.Add ( pictureBoxFlexS4 );
      Controls.Add ( pictureBoxFlexS3 );
      Controls.Add ( pictureBoxFlexS2 );
      Controls.Add ( pictureBoxFlexS1 );
      Controls.Add ( pictureBoxR4 );
      Controls.Add ( pictureBoxR3 );
      Controls.Add ( pictureBoxR2 );
      Controls.Add ( pictureBoxR1 );
      // Double buffering avoids flicker when the stretched background and the transparent overlays
      // repaint together.
      DoubleBuffered = true;
      Name = "UserControlBoardLayoutRevD";
      // The design-time size. The stretched background follows any later resize, but the icon
      // coordinates above are fixed.
      Size = new Size ( 652, 489 );
      ( (ISupportInitialize)( pictureBoxV4 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxV3 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxV2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxV1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxAI2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxAI1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD4 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD3 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexD1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxAO1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxAO2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS5 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS4 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS3 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxFlexS1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxR4 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxR3 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxR2 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxR1 ) ).EndInit ( );
      ( (ISupportInitialize)( pictureBoxHelp ) ).EndInit ( );
      // Passing false applies the pending layout lazily rather than performing it immediately.
      ResumeLayout ( false );
    }

    /// <summary>
    /// Icon boxes created in InitializeComponent. OnLoad assigns their final bitmaps, and none of
    /// them handle input themselves.
    /// </summary>
    private PictureBox pictureBoxAO1;
    private PictureBox pictureBoxAO2;
    private PictureBox pictureBoxFlexS5;
    private PictureBox pictureBoxFlexS4;
    private PictureBox pictureBoxFlexS3;
    private PictureBox pictureBoxFlexS2;
    private PictureBox pictureBoxFlexS1;
    private PictureBox pictureBoxR4;
    private PictureBox pictureBoxR3;
    private PictureBox pictureBoxR2;
    private PictureBox pictureBoxR1;
    private PictureBox pictureBoxFlexD4;
    private PictureBox pictureBoxFlexD3;
    private PictureBox pictureBoxFlexD2;
    private PictureBox pictureBoxFlexD1;
    private PictureBox pictureBoxAI2;
    private PictureBox pictureBoxAI1;
    private PictureBox pictureBoxV4;
    private PictureBox pictureBoxV3;
    private PictureBox pictureBoxV2;
    private PictureBox pictureBoxV1;
    /// <summary>
    /// Overlay text area filled through SetHelpText.
    /// </summary>
    private Label labelTerminalInfo;
    /// <summary>
    /// Overlay image area filled through SetHelpImage.
    /// </summary>
    private PictureBox pictureBoxHelp;
  }
}
