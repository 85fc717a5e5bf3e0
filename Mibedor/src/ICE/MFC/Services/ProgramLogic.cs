/*
 * Lays out, draws, wires and evaluates the gates of a logic diagram, and keeps a few layout
 * settings on disk. Initialize must run first: it measures the text font and derives the lead
 * spacing, lead lengths, click tolerance and bubble bitmap. Sizing, drawing and hit testing all
 * read these from shared static fields. CreateLogicImage wraps an ILogicGate in a GateDrawingInfo,
 * which owns the gate's bitmap, its screen bounds and one LeadDrawingInfo per input;
 * BuildConnectionPath routes right-angled wires between them. ExecuteLogic evaluates the diagram
 * in repeated passes, in which each input copies the output value of the gate feeding it once that
 * gate has resolved; the settings table and the per-type switches in drawing and evaluation are
 * all keyed by edbLogicType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Services {
    /// <summary>
    /// Every field and method declared directly on this class is static, so settings, fonts and
    /// measured sizes are shared by every diagram in the process; only the nested GateDrawingInfo
    /// and LeadDrawingInfo carry per-gate state.
    /// </summary>
    internal sealed class ProgramLogic {
        #region settings

        /// <summary>
        /// Gap in pixels that routed wires keep from gate edges and from the input lead end;
        /// persisted, and exposed as GatePadding.
        /// </summary>
        static int skootchBy = 15;
        /// <summary>
        /// How many trailing path segments LeadDrawingInfo.ObjectName shows; persisted, and exposed
        /// as NameCount.
        /// </summary>
        static int nameCount = 1;

        /// <summary>
        /// The settings file sits in the executable's folder, and the path is rebuilt on every
        /// access.
        /// </summary>
        private static string fileName { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "logic.edb"); } }

        /// <summary>
        /// Must be called before any gate is sized, drawn or hit-tested, since every size those
        /// steps use is zero or null until here. The scratch 100×100 bitmap only supplies a
        /// Graphics for measuring text.
        /// </summary>
        public static void Initialize() {
            Bitmap canvas = new Bitmap(100, 100);
            Graphics gr = Graphics.FromImage(canvas);

            // All sizes below derive from the height of one "M" in this font, so changing the font
            // rescales leads, spacing and the bubble together.
            txtFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblFont = new Font(txtFont.FontFamily, 7F, FontStyle.Bold);
            ItlFont = new Font(txtFont, FontStyle.Italic);

            // Lead spacing is 1.25 text lines; e.g. an "M" 14 high gives tLineHeight 17.5,
            // tLineZone 4.375, input leads 43.75 and output leads 21.875 long, and a 5-pixel
            // bubble.
            tLineHeight = gr.MeasureString("M", txtFont).Height * 1.25F;
            szLbl = gr.MeasureString("M", lblFont);
            tLineZone = tLineHeight / 4F;

            inputLeadLength = tLineHeight * 2.5F;
            outputLeadLength = inputLeadLength / 2F;

            // The bubble is a third of a line height, truncated to whole pixels; its X offset is
            // one full width so it sits just left of a lead end, and its Y offset is half the
            // width so it centres on the lead.
            int bmpDim = (int)(tLineHeight / 3F);
            invertNode = new Bitmap(bmpDim, bmpDim, gr);
            invertNodeXOffset = bmpDim;
            invertNodeYOffset = bmpDim / 2F;

            using (Graphics imgnGr = Graphics.FromImage(invertNode)) {
                imgnGr.FillRectangle(Brushes.Transparent, 0, 0, bmpDim, bmpDim);
                imgnGr.FillEllipse(Brushes.WhiteSmoke, 0, 0, bmpDim, bmpDim);
                imgnGr.Dispose();
            }

            gr.Dispose();

            // Loading comes last, so a stored tLineHeight replaces the measured one, while the
            // fonts, lead lengths, tLineZone and bubble keep the sizes derived from the
            // measurement above.
            loadSettings();
        }
        /// <summary>
        /// Writes two Int32 values and then one Single; loadSettings reads the same three values in
        /// the same order, so both must change together.
        /// </summary>
        private static void saveSettings() {
            using (BinaryWriter bw = new BinaryWriter(new FileStream(fileName, FileMode.OpenOrCreate))) {
                // OpenOrCreate keeps an existing file's bytes, so truncating first stops a
                // leftover tail from staying behind.
                bw.BaseStream.SetLength(0);

                bw.Write(skootchBy);
                bw.Write(nameCount);
                bw.Write(tLineHeight);

                bw.Close();
            }
        }

        /// <summary>
        /// With no file, the built-in defaults stand. A file shorter than the three values makes
        /// BinaryReader throw EndOfStreamException, which is not caught here.
        /// </summary>
        private static void loadSettings() {
            if (!File.Exists(fileName)) { return; }
            using (BinaryReader br = new BinaryReader(new FileStream(fileName, FileMode.Open))) {
                skootchBy = br.ReadInt32();
                nameCount = br.ReadInt32();
                tLineHeight = br.ReadSingle();

                br.Close();
            }
        }

        #endregion


        /// <summary>
        /// Accepts 1 to 499. Values outside that range are ignored without error, and writing the
        /// current value skips the disk write.
        /// </summary>
        public static int GatePadding {
            get { return skootchBy; }
            set {
                if (value > 0 && value < 500) {
                    if (value != skootchBy) {
                        skootchBy = value;
                        saveSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 19 segments; out-of-range values are ignored, and only a real change is
        /// saved.
        /// </summary>
        public static int NameCount {
            get { return nameCount; }
            set {
                if (value > 0 && value < 20) {
                    if (value != nameCount) {
                        nameCount = value;
                        saveSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes tLineHeight, accepting values strictly between 5 and 100. Only
        /// tLineHeight changes: the lead lengths, tLineZone and bubble computed in Initialize keep
        /// their sizes, and gate images keep theirs until rebuilt.
        /// </summary>
        public static float LeadSeparation {
            get { return tLineHeight; }
            set {
                if (value > 5F && value < 100F) {
                    if (value != tLineHeight) {
                        tLineHeight = value;
                        saveSettings();
                    }
                }
            }
        }


        /// <summary>
        /// Per-type limits and symbol text for one logic type; InputsAreBoolean is what
        /// GetInputType reports.
        /// </summary>
        private struct GateSettings {
            public bool InputsAreBoolean;
            public int MaxLeads;
            public int MinLeads;
            public string SymbolText;

            public GateSettings(bool inputsAreBoolean, int gMin, int gMax, string txt) {
                InputsAreBoolean = inputsAreBoolean;
                MinLeads = gMin;
                MaxLeads = gMax;
                SymbolText = txt;
            }
        }
        /// <summary>
        /// Looked up by casting edbLogicType to int, so a row's position is the type's value and
        /// rows must stay in the enum's order; inserting or removing a row shifts every later type.
        /// </summary>
        static GateSettings[] gateSettings = {


                new GateSettings(false, 2, 2, "a=b"),

                new GateSettings(false, 2, 2, "a≠b"),

                new GateSettings(false, 2, 2, "a>b"),

                new GateSettings(false, 2, 2, "a≥b"),

                new GateSettings(false, 2, 2, "a≤b"),

                new GateSettings(false, 2, 2, "a<b"),



                new GateSettings(true, 2, -1, "AND"),

                new GateSettings(true, 2, -1, "NAND"),

                new GateSettings(true, 2, -1, "OR"),

                new GateSettings(true, 2, -1, "NOR"),

                new GateSettings(true, 2, -1, "XOR"),

                new GateSettings(true, 2, -1, "XNOR"),

                new GateSettings(true, 1, 1, "NOT"),



                new GateSettings(false, 1, 1, "Log10"),

                new GateSettings(false, 1, 1, "Ln"),

                new GateSettings(false, 1, 1, "√"),

                new GateSettings(false, 1, 1, "1/x"),

                new GateSettings(false, 1, 1, "Abs"),

                new GateSettings(false, 1, 1, "Asin(θ)"),

                new GateSettings(false, 1, 1, "Acos(θ)"),

                new GateSettings(false, 1, 1, "Atan(θ)"),

                new GateSettings(false, 1, 1, "Sin(θ)"),

                new GateSettings(false, 1, 1, "Cos(θ)"),

                new GateSettings(false, 1, 1, "Tan(θ)"),

                new GateSettings(false, 1, 1, "Rad"),

                new GateSettings(false, 1, 1, "Deg"),

                new GateSettings(false, 1, 1, "±"),

                new GateSettings(false, 1, 1, "x*∏"),

                new GateSettings(false, 1, 1, "x/∏"),



                new GateSettings(false, 2, -1, "+(∑)"),

                new GateSettings(false, 2, -1, "-(Δ)"),

                new GateSettings(false, 2, -1, "X"),

                new GateSettings(false, 2, -1, "/"),

                new GateSettings(false, 2, 2, "xʸ"),

                new GateSettings(false, 3, 3, "y=mx+b"),

                new GateSettings(false, 6, 6, "y=k+ax+bx²"),
            new GateSettings(false, 6, 6, "PID"),


                new GateSettings(true, 0, 0, string.Empty)
        };

        /// <summary>
        /// These four lookups index gateSettings directly, so a type value outside the table throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static bool GetInputType(edbLogicType lType) { int iLog = (int)lType; return gateSettings[iLog].InputsAreBoolean; }
        public static int GateMaxiumLeads(edbLogicType lType) { int iLog = (int)lType; return gateSettings[iLog].MaxLeads; }
        public static int GateMinimumLeads(edbLogicType lType) { int iLog = (int)lType; return gateSettings[iLog].MinLeads; }
        public static string GateSymbolText(edbLogicType lType) { int iLog = (int)lType; return gateSettings[iLog].SymbolText; }

        /// <summary>
        /// Fonts and measured sizes filled in by Initialize and shared by all drawing and hit
        /// testing.
        /// </summary>
        public static Font ItlFont = null;
        private static Font txtFont = null;
        private static Font lblFont = null;
        /// <summary>
        /// Vertical distance between neighbouring input leads and the unit of gate height; DrawData
        /// also uses it as the label lift.
        /// </summary>
        private static float tLineHeight;
        /// <summary>
        /// Size of one "M" in the label font; its width times the symbol's character count
        /// estimates label width in _getImageDimensions.
        /// </summary>
        private static SizeF szLbl;
        /// <summary>
        /// A quarter of a line height: half the height of a lead's click band in findLeadIndex, and
        /// how far lead labels are raised above the lead.
        /// </summary>
        private static float tLineZone;

        /// <summary>
        /// Horizontal room for the input stubs left of the gate body; outputs get half as much on
        /// the right.
        /// </summary>
        private static float inputLeadLength;
        private static float outputLeadLength;

        /// <summary>
        /// Round bubble drawn on inverted inputs and on NAND, NOR and XNOR outputs.
        /// </summary>
        private static Bitmap invertNode;
        private static float invertNodeXOffset;
        private static float invertNodeYOffset;


        #region mouse interaction

        #region private methods
        /// <summary>
        /// The half span is truncated toward zero, so the result leans to src: 10→21 gives 11/2 =
        /// 5, plus 10 = 15, while 21→10 gives -11/2 = -5, plus 21 = 16.
        /// </summary>
        private static int _calculateMid(int src, int dst) { return ((dst - src) / 2) + src; }

        /// <summary>
        /// For an axis-aligned segment from (x1,y1) to (x2,y2), returns the gate whose edge
        /// crossing is nearest, or null. A vertical segment (equal x) takes gates whose horizontal
        /// span strictly contains x1 and whose Top or Bottom lies strictly inside the segment's y
        /// range; a horizontal segment mirrors this. A gate that covers the whole segment, with
        /// both edges outside it, is not found, since only edges are tested.
        /// </summary>
        private static GateDrawingInfo _findIntersectingGate(int x1, int y1, int x2, int y2, List<GateDrawingInfo> gates) {
            int left = x1 < x2 ? x1 : x2;
            int right = x1 > x2 ? x1 : x2;
            int top = y1 < y2 ? y1 : y2;
            int bottom = y1 > y2 ? y1 : y2;

            int minIndex = -1;
            int minDistance = int.MaxValue;

            if (left == right) {
                for (int nn = 0; nn < gates.Count; nn++) {
                    if (_isBetween(x1, gates[nn].Left, gates[nn].Right)) {
                        if (_isBetween(gates[nn].Top, top, bottom) || _isBetween(gates[nn].Bottom, top, bottom)) {
                            // yep, its an intersection; now is it closer to top or bottom
                            int otherY = (y1 < y2 ? gates[nn].Bottom : gates[nn].Top);
                            // Distance runs from the segment start to the gate's Bottom when the
                            // segment heads down, and to its Top when it heads up; the smallest
                            // distance wins, and ties keep the earlier gate.
                            int distanceTo = Math.Abs(y1 - otherY);
                            if (distanceTo < minDistance) {
                                minIndex = nn;
                                minDistance = distanceTo;
                            }
                        }
                    }
                }
            } else {
                for (int nn = 0; nn < gates.Count; nn++) {
                    if (_isBetween(y1, gates[nn].Top, gates[nn].Bottom)) {
                        if (_isBetween(gates[nn].Left, left, right) || _isBetween(gates[nn].Right, left, right)) {
                            // yep, its an intersection; now is it closer to left or right
                            int otherX = (x1 < x2 ? gates[nn].Left : gates[nn].Right);
                            // Mirrors the vertical case along X: heading right measures to the
                            // gate's Left, heading left to its Right.
                            int distanceTo = Math.Abs(x1 - otherX);
                            if (distanceTo < minDistance) {
                                minIndex = nn;
                                minDistance = distanceTo;
                            }
                        }
                    }
                }
            }

            return minIndex >= 0 ? gates[minIndex] : null;
        }

        private enum lineType { Vertical, Horizontal };
        /// <summary>
        /// Equal X means vertical. Any other pair, a diagonal included, counts as horizontal, and a
        /// zero-length segment counts as vertical.
        /// </summary>
        private static lineType _getLineType(Point line1Start, Point line1End) {
            return line1Start.X == line1End.X ? lineType.Vertical : lineType.Horizontal;
        }

        /// <summary>
        /// True only for two segments of the same orientation, on the same X (vertical) or Y
        /// (horizontal) line, whose spans overlap; perpendicular segments never count. Ends are
        /// tested with the strict _isBetween, so two identical segments, or two that only meet end
        /// to end, return false: (0,0)-(0,10) against itself has no end strictly inside the other.
        /// </summary>
        private static bool _isOverlapping(Point line1Start, Point line1End, Point line2Start, Point line2End) {
            lineType line1Type = _getLineType(line1Start, line1End);
            lineType line2Type = _getLineType(line2Start, line2End);

            if (line1Type == line2Type) {
                // same direction; compare along the axis perpendicular to the line direction

                if (line1Type == lineType.Vertical) {
                    if (line1Start.X == line2Start.X) {
                        if (_isBetween(line1Start.Y, line2Start.Y, line2End.Y) || _isBetween(line1End.Y, line2Start.Y, line2End.Y)) return true;
                        if (_isBetween(line2Start.Y, line1Start.Y, line1End.Y) || _isBetween(line2End.Y, line1Start.Y, line1End.Y)) return true;
                    }
                } else {
                    if (line1Start.Y == line2Start.Y) {
                        if (_isBetween(line1Start.X, line2Start.X, line2End.X) || _isBetween(line1End.X, line2Start.X, line2End.X)) return true;
                        if (_isBetween(line2Start.X, line1Start.X, line1End.X) || _isBetween(line2End.X, line1Start.X, line1End.X)) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Strict, order-free range test: _isBetween(5, 10, 0) is true, while the endpoints 0 and
        /// 10 themselves give false.
        /// </summary>
        private static bool _isBetween(int testPoint, int p1, int p2) {
            int minPoint = p1 <= p2 ? p1 : p2;
            int maxPoint = p1 > p2 ? p1 : p2;

            return testPoint > minPoint && testPoint < maxPoint;
        }

        private enum seekDirection { Left, Right, Up, Down };
        /// <summary>
        /// Casts a ray from (x, y) in one direction and returns the nearest gate it hits, or null.
        /// A gate qualifies when the coordinate across the ray lies strictly inside its span and
        /// its facing edge is at or ahead of the point; the distance is the gap to that edge. E.g.
        /// seeking Right from (100, 50), a gate with Left 130, Top 40 and Bottom 80 is 30 away,
        /// while one with Left 90 is behind and skipped. Ties keep the earlier gate.
        /// </summary>
        private static GateDrawingInfo _projectDicrection(seekDirection direction, int x, int y, List<GateDrawingInfo> gates) {
            int minIndex = -1;
            int minDistance;
            int minValue = int.MaxValue;

            switch (direction) {
                case seekDirection.Right:
                    for (int nn = 0; nn < gates.Count; nn++) {
                        if (_isBetween(y, gates[nn].Top, gates[nn].Bottom)) {
                            // ok, test to see if its closer than the minimum found
                            minDistance = gates[nn].Left - x;
                            if (minDistance >= 0 && minDistance < minValue) {
                                minValue = minDistance;
                                minIndex = nn;
                            }
                        }
                    }
                    break;

                case seekDirection.Left:
                    for (int nn = 0; nn < gates.Count; nn++) {
                        if (_isBetween(y, gates[nn].Top, gates[nn].Bottom)) {
                            // ok, test to see if its closer than the minimum found
                            minDistance = x - gates[nn].Right;
                            if (minDistance >= 0 && minDistance < minValue) {
                                minValue = minDistance;
                                minIndex = nn;
                            }
                        }
                    }
                    break;

                case seekDirection.Down:
                    for (int nn = 0; nn < gates.Count; nn++) {
                        if (_isBetween(x, gates[nn].Left, gates[nn].Right)) {
                            // ok, test to see if its closer than the minimum found
                            minDistance = gates[nn].Top - y;
                            if (minDistance >= 0 && minDistance < minValue) {
                                minValue = minDistance;
                                minIndex = nn;
                            }
                        }
                    }
                    break;

                case seekDirection.Up:
                    for (int nn = 0; nn < gates.Count; nn++) {
                        if (_isBetween(x, gates[nn].Left, gates[nn].Right)) {
                            // ok, test to see if its closer than the minimum found
                            minDistance = y - gates[nn].Bottom;
                            if (minDistance >= 0 && minDistance < minValue) {
                                minValue = minDistance;
                                minIndex = nn;
                            }
                        }
                    }
                    break;
            }

            return minIndex >= 0 ? gates[minIndex] : null;
        }
        #endregion

        /// <summary>
        /// Routes a wire from outputGate's output lead to inputLead, stores it in
        /// inputLead.ConnectionPath and returns it. Returns null if either argument is null or if
        /// the lead belongs to outputGate itself. The route alternates horizontal and vertical legs
        /// and steps around any gate found in the way; afterwards every stored path is compared,
        /// and overlapping middle legs are shifted apart.
        /// </summary>
        public static Point[] BuildConnectionPath(List<GateDrawingInfo> gates, GateDrawingInfo outputGate, LeadDrawingInfo inputLead) {
            if (outputGate != null && inputLead != null) {
                // create the path between the output lead and its destination input
                if (outputGate != inputLead.Gate) {    // your output is not your input!
                    List<Point> path = new List<Point>();
                    // Index -1 asks GetLeadEndPoint for the output lead's end at the gate's right
                    // edge; both end points are then truncated to whole pixels.
                    PointF srcPt = outputGate.GetLeadEndPoint(-1);
                    PointF dstPt = inputLead.EndPoint;

                    int x = (int)srcPt.X;
                    int y = (int)srcPt.Y;

                    // Routing aims skootchBy pixels left of the input, so the last leg enters the
                    // lead horizontally. E.g. with output end (200,100), input end (400,150) and
                    // skootchBy 15, the target is (385,150); with nothing in the way the loop adds
                    // (385,100) and then (385,150), and the final step adds (400,150).
                    int destX = (int)dstPt.X - skootchBy;
                    int destY = (int)dstPt.Y;

                    // start the line
                    path.Add(new Point(x, y));

                    // traversing left or right?
                    seekDirection sdXY = x > destX ? seekDirection.Left : seekDirection.Right;

                    //  main navigation loop
                    int safety = 0;
                    // Each pass adds one or two points. The counter caps the loop at 100 passes;
                    // after that the path ends wherever it stands, and the closing point then
                    // takes the current y rather than the destination's.
                    while ((x != destX || y != destY) && safety < 100) {
                        int dx = destX - x;
                        int dy = destY - y;

                        // Only the nearest gate in the current direction matters. A gate at or
                        // past the target on that axis is dropped just below, since the wire turns
                        // before reaching it.
                        GateDrawingInfo gInfo = _projectDicrection(sdXY, x, y, gates);

                        // did we overshoot our intended direction?
                        if (gInfo != null) {
                            switch (sdXY) {
                                case seekDirection.Right:
                                    if (gInfo.Left >= destX) gInfo = null;
                                    break;
                                case seekDirection.Left:
                                    if (gInfo.Right <= destX) gInfo = null;
                                    break;
                                case seekDirection.Down:
                                    if (gInfo.Top >= destY) gInfo = null;
                                    break;
                                case seekDirection.Up:
                                    if (gInfo.Bottom <= destY) gInfo = null;
                                    break;
                            }
                        }

                        // Horizontal legs: with the way clear, jump straight to destX and switch
                        // to a vertical leg toward destY, choosing Down when y already equals
                        // destY.
                        switch (sdXY) {
                            case seekDirection.Left:
                            case seekDirection.Right:
                                if (gInfo == null) {
                                    // ok, now its clear sailing!
                                    x += dx;
                                    path.Add(new Point(x, y));

                                    sdXY = y <= destY ? seekDirection.Down : seekDirection.Up;
                                } else {
                                    // Blocked: stop skootchBy short of the gate's near edge. If
                                    // the wire still has to change height, it then moves to
                                    // skootchBy beyond the gate's edge on the destination's side
                                    // and carries on horizontally.
                                    x = sdXY == seekDirection.Left ? gInfo.Right + skootchBy : gInfo.Left - skootchBy;
                                    path.Add(new Point(x, y));

                                    if (y != destY) {
                                        // side step the gate diagonally
                                        y = y <= destY ? gInfo.Bottom + skootchBy : gInfo.Top - skootchBy;
                                        sdXY = x < destX ? seekDirection.Right : seekDirection.Left;
                                        path.Add(new Point(x, y));
                                    } else {
                                        // side step only, like a leap frog
                                        int top = y - gInfo.Top;
                                        // Already at the target height, so the wire detours around
                                        // the nearer edge: at y 100, a gate with Top 80 and Bottom
                                        // 130 gives top 20 and bottom 30, so with skootchBy 15 the
                                        // wire goes above, to 80 - 15 = 65.
                                        int bottom = gInfo.Bottom - y;
                                        y = bottom < top ? gInfo.Bottom + skootchBy : gInfo.Top - skootchBy;
                                        path.Add(new Point(x, y));
                                        sdXY = x < destX ? seekDirection.Right : seekDirection.Left;
                                    }
                                }
                                break;

                            case seekDirection.Up:
                            case seekDirection.Down:
                                // Vertical legs mirror the horizontal ones: with the way clear,
                                // jump to destY and turn horizontal toward destX, choosing Right
                                // when x already equals destX.
                                if (gInfo == null) {
                                    // ok, now its clear sailing!
                                    y += dy;
                                    path.Add(new Point(x, y));

                                    sdXY = x > destX ? seekDirection.Left : seekDirection.Right;
                                } else {
                                    // Blocked going Up stops skootchBy below the gate's Bottom;
                                    // going Down stops skootchBy above its Top. The wire then
                                    // steps sideways past the gate: toward destX if it is off to
                                    // one side, otherwise around the nearer side edge.
                                    y = sdXY == seekDirection.Up ? gInfo.Bottom + skootchBy : gInfo.Top - skootchBy;
                                    path.Add(new Point(x, y));

                                    if (x != destX) {
                                        // side step the gate diagonally
                                        x = x <= destX ? gInfo.Right + skootchBy : gInfo.Left - skootchBy;
                                        sdXY = y < destY ? seekDirection.Down : seekDirection.Up;
                                        path.Add(new Point(x, y));
                                    } else {
                                        // side step only, like a leap frog
                                        int left = x - gInfo.Left;
                                        int right = gInfo.Right - x;
                                        x = right < left ? gInfo.Right + skootchBy : gInfo.Left - skootchBy;
                                        path.Add(new Point(x, y));
                                        sdXY = y < destY ? seekDirection.Down : seekDirection.Up;
                                    }
                                }
                                break;
                        }

                        safety++;
                    }

                    // complete with final destination point
                    path.Add(new Point((int)dstPt.X, y));

                    // path set into the listing
                    inputLead.ConnectionPath = path.ToArray();


                    //-----------------------------------------
                    // here we calculate any overlapping of paths
                    //-----------------------------------------
                    List<Point[]> skootches = new List<Point[]>();

                    // Collects the path of every input lead on every gate, the one just stored
                    // included. The list holds references to the stored arrays, so the nudges
                    // below edit each lead's ConnectionPath in place.
                    for (int dd = 0; dd < gates.Count; dd++) {
                        for (int nn = 0; nn < gates[dd].InputLeads.Length; nn++)
                            if (gates[dd].InputLeads[nn].ConnectionPath != null)
                                skootches.Add(gates[dd].InputLeads[nn].ConnectionPath);
                    }

                    // if any duplicates overlap; then we need to scootch one to avoud total overlap
                    if (skootches.Count > 1) {
                        // Every ordered pair is visited, so each pair is compared twice. Whichever
                        // index comes first, the path later in the list is the one shifted by 3
                        // pixels, and the earlier path keeps its position.
                        for (int sk = 0; sk < skootches.Count; sk++) {
                            Point[] src = skootches[sk];

                            for (int skk = 0; skk < skootches.Count; skk++) {
                                if (skk != sk) {
                                    Point[] dst = skootches[skk];

                                    // we have skipped the overlap checking for the first and last segments,
                                    // because they will always naturally overlap at the end-points.
                                    // we cannot skootch them without either creating new avoidable overlaps, 
                                    // or breaking lines

                                    for (int ln = 1; ln < src.Length - 2; ln++) {
                                        // src's legs run from index 1 to its second-to-last leg,
                                        // skipping its first and last; dst's legs below skip only
                                        // the first. A path with fewer than four points has no src
                                        // legs to test.
                                        Point fromPoint = src[ln];
                                        Point toPoint = src[ln + 1];

                                        for (int zn = 1; zn < dst.Length - 1; zn++) {
                                            Point fromPointD = dst[zn];
                                            Point toPointD = dst[zn + 1];

                                            // Both points of the moved leg shift, which also bends
                                            // the legs on either side so the path stays connected.
                                            // The axis follows _getLineType of fromPoint and
                                            // toPointD: X when their X values are equal, otherwise
                                            // Y. Shifts accumulate, so a leg that overlaps several
                                            // others can move more than once.
                                            if (_isOverlapping(fromPoint, toPoint, fromPointD, toPointD)) {
                                                // we need to skootch one of the lines by about 3 pixels

                                                if (_getLineType(fromPoint, toPointD) == lineType.Vertical) {
                                                    if (sk < skk) {
                                                        dst[zn].X += 3;
                                                        dst[zn + 1].X += 3;
                                                    } else {
                                                        src[ln].X += 3;
                                                        src[ln + 1].X += 3;
                                                    }
                                                } else {
                                                    if (sk < skk) {
                                                        dst[zn].Y += 3;
                                                        dst[zn + 1].Y += 3;
                                                    } else {
                                                        src[ln].Y += 3;
                                                        src[ln + 1].Y += 3;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                        }
                    }

                    // Returns the stored array, which the overlap pass above may have nudged.
                    return inputLead.ConnectionPath;
                }
            }

            return null;
        }

        #endregion


        #region drawing
        /// <summary>
        /// Sizes a gate image from its input count and symbol text. Width is the larger of a label
        /// estimate (szLbl.Width per character) and one line height per input, plus both lead
        /// lengths. Height is the larger of one line height per input plus one, and half the width.
        /// E.g. with tLineHeight 17.5, leads of 43.75 and 21.875, szLbl.Width 10, text "AND" and 2
        /// inputs: widths 95.625 and 100.625 give 100.625, and heights 52.5 and 50.3 give 52.5.
        /// </summary>
        private static SizeF _getImageDimensions(ILogicGate gate, string text) {
            int inputLeadCount = gate.InputLeads.Count;

            float wid0 = (szLbl.Width * text.Length) + (inputLeadLength + outputLeadLength);
            float wid1 = (inputLeadCount * tLineHeight) + (inputLeadLength + outputLeadLength);

            float wid = Math.Max(wid0, wid1);
            float hghtOut = wid / 2F;

            // Linear gets 15 extra pixels of width after the half-width height was taken, so its
            // height is unaffected; PID and Polynomial get a 25% larger minimum height.
            switch (gate.LogicType) {
                case edbLogicType.Linear:
                    wid += 15F;
                    break;
                case edbLogicType.PID:
                    hghtOut *= 1.25F;
                    wid *= 1F;
                    break;
                case edbLogicType.Polynomial:
                    hghtOut *= 1.25F;
                    break;
            }

            float hght0 = ((inputLeadCount + 1) * tLineHeight);
            float hght = Math.Max(hght0, hghtOut);

            return new SizeF(wid, hght);
        }

        /// <summary>
        /// The body spans the width left after both lead stubs, with a 1-pixel top margin and 3
        /// pixels trimmed from the height; e.g. a 100.625×52.5 image gives a body at (43.75, 1)
        /// sized 35×49.5.
        /// </summary>
        private static RectangleF _getGateDrawingArea(SizeF imageDimensions) {
            return new RectangleF(inputLeadLength, 1, imageDimensions.Width - (inputLeadLength + outputLeadLength), imageDimensions.Height - 3);
        }

        /// <summary>
        /// Fractional sizes are truncated, so the bitmap can be up to a pixel narrower and shorter
        /// than computed; Width and Height on GateDrawingInfo come from this bitmap.
        /// </summary>
        private static Bitmap _createBitmap(SizeF imageDimensions) {
            return new Bitmap((int)imageDimensions.Width, (int)imageDimensions.Height);
        }

        /// <summary>
        /// Paints the leads, body, bubbles and labels onto gInfo.Image. Along the way it writes the
        /// output and input lead offsets that EndPoint, hit testing and DrawData read. Offsets are
        /// in image coordinates; GateDrawingInfo adds its X and Y to place them on screen.
        /// </summary>
        private static void _drawOnLogicImage(GateDrawingInfo gInfo, string text) {
            float wid = gInfo.Width;
            float hgt = gInfo.Height;
            float m, n;

            Pen pen = new Pen(Color.White, 1);

            using (Graphics gr = Graphics.FromImage(gInfo.Image)) {
                gr.FillRectangle(Brushes.Transparent, 0, 0, wid, hgt);

                n = wid / 2F;
                m = hgt / 2F;

                // The output lead sits at half the image height, with its end at the body's right
                // edge.
                gInfo.OutputLeadXYOffset.Y = m;
                gInfo.OutputLeadXYOffset.X = gInfo.GateDrawingArea.Right;

                // Lead lines are drawn out to the image centre, and the body filled later covers
                // their inner part.
                gr.DrawLine(pen, n, m, wid, m);

                // Inputs are spaced tLineHeight apart and centred on the middle. The integer
                // half-count is taken before multiplying, and an even count adds back half a line:
                // 3 leads in a 70-high image start at 35 - 17.5 = 17.5 and fall at 17.5, 35 and
                // 52.5, while 2 leads start at 35 - 17.5 + 8.75 = 26.25 and fall at 26.25 and
                // 43.75.
                if (gInfo.InputLeads.Length > 1) {
                    // if its odd; then extrapolate up one-half position
                    m -=  gInfo.InputLeads.Length / 2 * tLineHeight;
                    if ((gInfo.InputLeads.Length & 1) == 0) m += tLineHeight / 2F;
                }

                for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) {
                    gInfo.InputLeads[nn].XYOffset.X = gInfo.GateDrawingArea.Left;
                    gInfo.InputLeads[nn].XYOffset.Y = m;
                    gr.DrawLine(pen, 0, m, n, m);
                    m += tLineHeight;
                }


                GraphicsPath gp = null;
                bool invertOut = false;
                bool invertedRoute = false;

                // Picks the body outline: AND-family gates get a flat back, the OR and XOR
                // families a curved back, arithmetic and curve types a rounded block, Invalid no
                // body, and NOT and every unlisted type a triangle. The flags record which outputs
                // get a bubble and which inputs must be pulled in to meet a curved back.
                switch (gInfo.Gate.LogicType) {
                    case edbLogicType.AND:
                        gp = _drawANDGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.NAND:
                        invertOut = true;
                        gp = _drawANDGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.OR:
                        invertedRoute = true;
                        gp = _drawORGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.NOR:
                        invertedRoute = true;
                        invertOut = true;
                        gp = _drawORGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.XOR:
                        invertedRoute = true;
                        gp = _drawXORGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.XNOR:
                        invertedRoute = true;
                        invertOut = true;
                        gp = _drawXORGate(gInfo.GateDrawingArea, gr, pen);
                        break;
                    case edbLogicType.NOT:
                        gp = _drawBuffer(gInfo.GateDrawingArea, gr, pen);
                        break;

                    case edbLogicType.Add:
                    case edbLogicType.Subtract:
                    case edbLogicType.Multiply:
                    case edbLogicType.Divide:
                    case edbLogicType.Linear:
                    case edbLogicType.Polynomial:
                    case edbLogicType.PID:
                        gp = _drawFunctionBlock(gInfo.GateDrawingArea, gr, pen);
                        break;

                    case edbLogicType.Invalid:
                        break;

                    default:
                        gp = _drawBuffer(gInfo.GateDrawingArea, gr, pen);
                        break;
                }

                // These quality settings come after _drawXORGate has already stroked its extra
                // back line, so they apply only to the fill and text that follow.
                gr.CompositingQuality = CompositingQuality.HighQuality;
                gr.SmoothingMode = SmoothingMode.HighQuality;

                float gateLeft = gInfo.GateDrawingArea.Left;

                if (gp != null) {
                    gp.Flatten();

                    Color clr1 = Color.FromArgb(255, 55, 55, 55);

                    // The gradient runs at 270 degrees across the body rectangle, between dark
                    // grey and khaki.
                    LinearGradientBrush br = new LinearGradientBrush(gInfo.GateDrawingArea, clr1, Color.DarkKhaki, 270F);
                    br.WrapMode = WrapMode.TileFlipXY;
                    gr.FillPath(br, gp);

                    // A curved back leaves the input ends short of the body. Each input offset
                    // therefore moves right in 0.125-pixel steps, up to 100 steps (12.5 pixels),
                    // until it lies inside the path, and gateLeft records the furthest point
                    // reached so the symbol text clears the curve. The lead lines were drawn
                    // earlier, so only the offsets, bubbles and labels move.
                    if (invertedRoute) {
                        for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) {
                            for (int pp = 0; pp < 100; pp++) {
                                if (!gp.IsVisible(gInfo.InputLeads[nn].XYOffset)) {
                                    gInfo.InputLeads[nn].XYOffset.X += 0.125F;
                                } else {
                                    gateLeft = Math.Max(gInfo.InputLeads[nn].XYOffset.X, gateLeft);
                                    break;
                                }
                            }
                        }
                    }
                }

                // The output bubble starts at the body's right edge and is centred on the lead.
                if (invertOut) gr.DrawImage(invertNode, gInfo.OutputLeadXYOffset.X, gInfo.OutputLeadXYOffset.Y - invertNodeYOffset);

                // Each input bubble ends at the lead's possibly adjusted end point, one bubble
                // width to its left.
                for (int nn = 0; nn < gInfo.InputLeads.Length; nn++)
                    if (gInfo.InputLeads[nn].Lead.IsInverted)
                        gr.DrawImage(invertNode, gInfo.InputLeads[nn].XYOffset.X - invertNodeXOffset, gInfo.InputLeads[nn].XYOffset.Y - invertNodeYOffset);

                // sz is used only to right-align arithmetic symbols against the output lead.
                SizeF sz = gr.MeasureString(text, lblFont);

                // Label layout per type. The comparison, Linear, Polynomial and PID labels index
                // fixed input positions, up to InputLeads[5], so those gates need at least two,
                // three or six inputs respectively.
                switch (gInfo.Gate.LogicType) {
                    case edbLogicType.EQ:
                    case edbLogicType.NE:
                    case edbLogicType.GT:
                    case edbLogicType.GE:
                    case edbLogicType.LE:
                    case edbLogicType.LT:
                        gr.DrawString(text, lblFont, Brushes.Yellow, gateLeft + 2, hgt / 2F - szLbl.Height / 2F);
                        gr.DrawString("a", lblFont, Brushes.Cyan, gInfo.InputLeads[0].XYOffset.X + 1, gInfo.InputLeads[0].XYOffset.Y - tLineZone);
                        gr.DrawString("b", lblFont, Brushes.Cyan, gInfo.InputLeads[1].XYOffset.X + 1, gInfo.InputLeads[1].XYOffset.Y - tLineZone);
                        break;


                    case edbLogicType.Add:
                    case edbLogicType.Subtract:
                    case edbLogicType.Multiply:
                    case edbLogicType.Divide:
                        // Arithmetic symbols end where the output lead starts, raised by two
                        // thirds of their height.
                        gr.DrawString(text, lblFont, Brushes.Yellow, gInfo.OutputLeadXYOffset.X - sz.Width, gInfo.OutputLeadXYOffset.Y - sz.Height / 1.5F);
                        break;

                    case edbLogicType.Linear:
                        gr.DrawString(text, lblFont, Brushes.Yellow, gInfo.GateDrawingArea.Left + 10, gInfo.GateDrawingArea.Top);
                        gr.DrawString("y", lblFont, Brushes.Cyan, gInfo.OutputLeadXYOffset.X - 10, gInfo.OutputLeadXYOffset.Y - tLineZone);
                        gr.DrawString("x", lblFont, Brushes.Cyan, gInfo.InputLeads[0].XYOffset.X + 1, gInfo.InputLeads[0].XYOffset.Y - tLineZone);
                        gr.DrawString("m", lblFont, Brushes.Cyan, gInfo.InputLeads[1].XYOffset.X + 1, gInfo.InputLeads[1].XYOffset.Y - tLineZone);
                        gr.DrawString("b", lblFont, Brushes.Cyan, gInfo.InputLeads[2].XYOffset.X + 1, gInfo.InputLeads[2].XYOffset.Y - tLineZone);
                        break;

                    case edbLogicType.Polynomial:
                        gr.DrawString(text, lblFont, Brushes.Yellow, gInfo.GateDrawingArea.Left + 10, gInfo.GateDrawingArea.Top);
                        gr.DrawString("y", lblFont, Brushes.Cyan, gInfo.OutputLeadXYOffset.X - 10, gInfo.OutputLeadXYOffset.Y - tLineZone);
                        gr.DrawString("x", lblFont, Brushes.Cyan, gInfo.InputLeads[0].XYOffset.X + 1, gInfo.InputLeads[0].XYOffset.Y - tLineZone);
                        gr.DrawString("k", lblFont, Brushes.Cyan, gInfo.InputLeads[1].XYOffset.X + 1, gInfo.InputLeads[1].XYOffset.Y - tLineZone);
                        gr.DrawString("a", lblFont, Brushes.Cyan, gInfo.InputLeads[2].XYOffset.X + 1, gInfo.InputLeads[2].XYOffset.Y - tLineZone);
                        gr.DrawString("b", lblFont, Brushes.Cyan, gInfo.InputLeads[3].XYOffset.X + 1, gInfo.InputLeads[3].XYOffset.Y - tLineZone);
                        gr.DrawString("c", lblFont, Brushes.Cyan, gInfo.InputLeads[4].XYOffset.X + 1, gInfo.InputLeads[4].XYOffset.Y - tLineZone);
                        gr.DrawString("d", lblFont, Brushes.Cyan, gInfo.InputLeads[5].XYOffset.X + 1, gInfo.InputLeads[5].XYOffset.Y - tLineZone);
                        break;
                    case edbLogicType.PID:
                        gr.DrawString(text, lblFont, Brushes.Yellow, gInfo.GateDrawingArea.Left + 10, gInfo.GateDrawingArea.Top);
                        gr.DrawString("PV", lblFont, Brushes.Cyan, gInfo.InputLeads[0].XYOffset.X + 1, gInfo.InputLeads[0].XYOffset.Y - tLineZone);
                        gr.DrawString("Setpoint", lblFont, Brushes.Cyan, gInfo.InputLeads[1].XYOffset.X + 1, gInfo.InputLeads[1].XYOffset.Y - tLineZone);
                        gr.DrawString("Proportion", lblFont, Brushes.Cyan, gInfo.InputLeads[2].XYOffset.X + 1, gInfo.InputLeads[2].XYOffset.Y - tLineZone);
                        gr.DrawString("Integral", lblFont, Brushes.Cyan, gInfo.InputLeads[3].XYOffset.X + 1, gInfo.InputLeads[3].XYOffset.Y - tLineZone);
                        gr.DrawString("Derivative", lblFont, Brushes.Cyan, gInfo.InputLeads[4].XYOffset.X + 1, gInfo.InputLeads[4].XYOffset.Y - tLineZone);
                        gr.DrawString("Windup", lblFont, Brushes.Cyan, gInfo.InputLeads[5].XYOffset.X + 1, gInfo.InputLeads[5].XYOffset.Y - tLineZone);
                        break;
                    default:
                        // Default: the symbol text is centred vertically just right of the body's
                        // back edge, or right of the curve through gateLeft.
                        gr.DrawString(text, lblFont, Brushes.Yellow, gateLeft + 2, hgt / 2F - szLbl.Height / 2F);
                        break;
                }


                gr.Dispose();
            }
        }

        /// <summary>
        /// Flat-backed body: a line from the top-left corner, then the right half of the ellipse
        /// that fills rect (270° through 0° to 90°), then lines along the bottom and up the back.
        /// </summary>
        private static GraphicsPath _drawANDGate(RectangleF rect, Graphics gr, Pen pen) {
            float l = rect.Height / 2F;

            GraphicsPath gp = new GraphicsPath();
            gp.FillMode = FillMode.Winding;
            gp.AddLine(rect.Left, rect.Top, rect.Left + l, rect.Top);
            gp.AddArc(rect, 270, 180);
            gp.AddLine(rect.Left + l, rect.Bottom, rect.Left, rect.Bottom);
            gp.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);

            return gp;
        }

        /// <summary>
        /// Curved body built from three Bezier curves. The first runs from top-left to the tip at
        /// the middle of the right edge, and the second back to bottom-left. The third, a back
        /// curve from bottom-left to top-left, has its control points 17.5% of the width inside,
        /// which makes the back concave; d is a third and e half of the height.
        /// </summary>
        private static GraphicsPath _drawORGate(RectangleF rect, Graphics gr, Pen pen) {
            float d = rect.Height / 3F;
            float e = rect.Height / 2F;
            float m = rect.Top + e;

            PointF p1 = new PointF(rect.Left, rect.Top);
            PointF p2 = new PointF(rect.Left, rect.Bottom);
            PointF p3 = new PointF(rect.Right, m);

            GraphicsPath gp = new GraphicsPath();
            gp.FillMode = FillMode.Winding;

            PointF p1a = new PointF(rect.Left + d * 1.5F, m - e * 1.0F);
            PointF p1b = new PointF(rect.Left + d * 2.0F, m - e * 0.95F);
            gp.AddBezier(p1, p1a, p1b, p3);

            PointF p2a = new PointF(rect.Left + d * 2.0F, m + e * 0.95F);
            PointF p2b = new PointF(rect.Left + d * 1.5F, m + e * 1.0F);

            gp.AddBezier(p3, p2a, p2b, p2);

            PointF p3a = new PointF(rect.Left + rect.Width * 0.175F, rect.Top + d * 1.0F);
            PointF p3b = new PointF(rect.Left + rect.Width * 0.175F, rect.Top + d * 2.0F);
            gp.AddBezier(p2, p3b, p3a, p1);

            return gp;
        }

        /// <summary>
        /// Same outline as the OR body, plus a second back curve 5 pixels further left. That curve
        /// is stroked straight onto gr and is not part of the returned path, so it is neither
        /// filled nor used by the input adjustment.
        /// </summary>
        private static GraphicsPath _drawXORGate(RectangleF rect, Graphics gr, Pen pen) {
            float d = rect.Height / 3F;
            float e = rect.Height / 2F;
            float m = rect.Top + e;

            PointF p1 = new PointF(rect.Left, rect.Top);
            PointF p2 = new PointF(rect.Left, rect.Bottom);
            PointF p3 = new PointF(rect.Right, m);

            PointF p1a = new PointF(rect.Left + d * 1.5F, m - e * 1.0F);
            PointF p1b = new PointF(rect.Left + d * 2.0F, m - e * 0.95F);
            PointF p2a = new PointF(rect.Left + d * 2.0F, m + e * 0.95F);
            PointF p2b = new PointF(rect.Left + d * 1.5F, m + e * 1.0F);

            PointF p3a = new PointF(rect.Left + rect.Width * 0.175F, rect.Top + d * 1.0F);
            PointF p3b = new PointF(rect.Left + rect.Width * 0.175F, rect.Top + d * 2.0F);

            GraphicsPath gpShifted = new GraphicsPath();
            gpShifted.FillMode = FillMode.Winding;
            gpShifted.AddBezier(p2.X - 5, p2.Y, p3b.X - 5, p3b.Y, p3a.X - 5, p3a.Y, p1.X - 5, p1.Y);
            gpShifted.Flatten();
            gr.DrawPath(pen, gpShifted);

            GraphicsPath gp = new GraphicsPath();
            gp.AddBezier(p1, p1a, p1b, p3);
            gp.AddBezier(p3, p2a, p2b, p2);
            gp.AddBezier(p2, p3b, p3a, p1);

            return gp;
        }

        /// <summary>
        /// Rounded rectangle over the whole body, with corner arcs in 10-pixel squares. Each edge
        /// and arc starts at the path's last point so the corners chain end to end, and CloseFigure
        /// joins the last arc back to the first line.
        /// </summary>
        private static GraphicsPath _drawFunctionBlock(RectangleF rect, Graphics gr, Pen pen) {
            float r = 10F;
            PointF z;

            PointF p1 = new PointF(rect.Left + 5, rect.Top);
            PointF p2 = new PointF(rect.Right - 5, rect.Top);
            PointF p3 = new PointF(rect.Right - 5, rect.Bottom);
            PointF p4 = new PointF(rect.Left + 5, rect.Bottom);

            GraphicsPath gp = new GraphicsPath();
            gp.FillMode = FillMode.Winding;
            gp.AddLine(rect.Left + r, rect.Top, rect.Right - r, rect.Top);
            z = gp.GetLastPoint();

            gp.AddArc(z.X, z.Y, r, r, 270, 90);
            z = gp.GetLastPoint();

            gp.AddLine(z.X, z.Y, z.X, rect.Bottom - r);
            z = gp.GetLastPoint();

            gp.AddArc(z.X - r, z.Y - r, r, r, 0, 90);
            z = gp.GetLastPoint();

            gp.AddLine(z.X, z.Y, rect.Left + r, z.Y);
            z = gp.GetLastPoint();

            gp.AddArc(z.X - r, z.Y - r, r, r, 90, 90);
            z = gp.GetLastPoint();

            gp.AddLine(z.X, z.Y, z.X, rect.Top + r);
            z = gp.GetLastPoint();

            gp.AddArc(z.X, z.Y - r, r, r, 180, 90);

            gp.CloseFigure();

            return gp;
        }

        /// <summary>
        /// Right-pointing triangle from the two back corners to the middle of the right edge; used
        /// for NOT, the comparisons, the single-input functions, Power and any other type without
        /// its own case.
        /// </summary>
        private static GraphicsPath _drawBuffer(RectangleF rect, Graphics gr, Pen pen) {
            float ht2 = rect.Height / 2F;
            float ty = rect.Top + ht2;

            PointF p1 = new PointF(rect.Left, rect.Top);
            PointF p2 = new PointF(rect.Left, rect.Bottom);
            PointF p3 = new PointF(rect.Right, ty);

            GraphicsPath gp = new GraphicsPath();
            gp.FillMode = FillMode.Winding;
            gp.AddLine(p1, p3);
            gp.AddLine(p3, p2);
            gp.AddLine(p2, p1);

            return gp;
        }

        /// <summary>
        /// Asks the application for its logic diagram section. If that section is missing or is not
        /// an ILogicDiagrams, returns null; otherwise it builds a new gate of lType and draws it.
        /// </summary>
        public static GateDrawingInfo CreateLogicImage(IDeviceApplication iApp, edbLogicType lType) {
            ILogicDiagrams logic = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
            if (logic != null) {
                return CreateLogicImage(logic.CreateGate(lType));
            } else {
                return null;
            }
        }
        /// <summary>
        /// Returns null for a null gate or for one with no inputs. The order matters: the size
        /// fixes the body rectangle and bitmap, the constructor creates the lead objects and the
        /// screen bounds, and only then can drawing write lead offsets into those leads.
        /// </summary>
        public static GateDrawingInfo CreateLogicImage(ILogicGate gate) {
            GateDrawingInfo gInfo = null;

            if (gate != null && gate.InputLeads.Count > 0) {
                string text = gate.SymbolText;
                SizeF sz = _getImageDimensions(gate, text);

                RectangleF gateDrawingArea = _getGateDrawingArea(sz);

                gInfo = new GateDrawingInfo(gate, _createBitmap(sz), gateDrawingArea);
                _drawOnLogicImage(gInfo, text);
            }

            return gInfo;
        }
        #endregion

        #region program execution
        /// <summary>
        /// Computes one gate's output from its input Values, which already have any lead inversion
        /// applied. Comparisons and Boolean gates return 1 or 0; unlisted types, Invalid among
        /// them, return 0.
        /// </summary>
        private static float _resolve(GateDrawingInfo gInfo) {
            switch (gInfo.Gate.LogicType) {
                case edbLogicType.EQ:
                    return (((gInfo.InputLeads[0].Value == gInfo.InputLeads[1].Value) ? 1F : 0F));
                case edbLogicType.NE:
                    return (((gInfo.InputLeads[0].Value != gInfo.InputLeads[1].Value) ? 1F : 0F));
                case edbLogicType.GT:
                    return (((gInfo.InputLeads[0].Value > gInfo.InputLeads[1].Value) ? 1F : 0F));
                case edbLogicType.GE:
                    return (((gInfo.InputLeads[0].Value >= gInfo.InputLeads[1].Value) ? 1F : 0F));
                case edbLogicType.LE:
                    return (((gInfo.InputLeads[0].Value <= gInfo.InputLeads[1].Value) ? 1F : 0F));
                case edbLogicType.LT:
                    return (((gInfo.InputLeads[0].Value < gInfo.InputLeads[1].Value) ? 1F : 0F));

                case edbLogicType.AND:
                    return _doAND(gInfo);
                case edbLogicType.NAND:
                    return _doNOT(_doAND(gInfo));

                case edbLogicType.OR:
                    return _doOR(gInfo);
                case edbLogicType.NOR:
                    return _doNOT(_doOR(gInfo));

                case edbLogicType.XOR:
                    return _doXOR(gInfo);
                case edbLogicType.XNOR:
                    return _doNOT(_doXOR(gInfo));

                // NOT reads only the first input.
                case edbLogicType.NOT:
                    return _doNOT(gInfo.InputLeads[0].Value);

                case edbLogicType.Log10:
                    return (float)Math.Log10(gInfo.InputLeads[0].Value);
                case edbLogicType.NaturalLog:
                    return (float)Math.Log(gInfo.InputLeads[0].Value);
                case edbLogicType.SquareRoot:
                    return (float)Math.Sqrt(gInfo.InputLeads[0].Value);
                case edbLogicType.Inverse:
                    return 1F / gInfo.InputLeads[0].Value;
                case edbLogicType.Abs:
                    return Math.Abs(gInfo.InputLeads[0].Value);
                // The trigonometric gates work in radians through System.Math; the inverse
                // functions return radians and give NaN outside their domain, e.g. Asin(2).
                case edbLogicType.ArcSine:
                    return (float)Math.Asin(gInfo.InputLeads[0].Value);
                case edbLogicType.ArcCosine:
                    return (float)Math.Acos(gInfo.InputLeads[0].Value);
                case edbLogicType.ArcTangent:
                    return (float)Math.Atan(gInfo.InputLeads[0].Value);
                case edbLogicType.Sine:
                    return (float)Math.Sin(gInfo.InputLeads[0].Value);
                case edbLogicType.Cosine:
                    return (float)Math.Cos(gInfo.InputLeads[0].Value);
                case edbLogicType.Tangent:
                    return (float)Math.Tan(gInfo.InputLeads[0].Value);
                // Radians multiplies by π/180, so 180 gives about 3.14159; Degrees applies the
                // inverse factor.
                case edbLogicType.Radians:
                    return gInfo.InputLeads[0].Value * d2r;
                case edbLogicType.Degrees:
                    return gInfo.InputLeads[0].Value * r2d;
                case edbLogicType.ChangeSign:
                    return gInfo.InputLeads[0].Value * -1;
                case edbLogicType.Multiply_by_PI:
                    return gInfo.InputLeads[0].Value * pi;
                case edbLogicType.Divide_by_PI:
                    return gInfo.InputLeads[0].Value / pi;

                case edbLogicType.Add:
                    return _doADD(gInfo);
                case edbLogicType.Subtract:
                    return _doSub(gInfo);
                case edbLogicType.Multiply:
                    return _doMult(gInfo);
                case edbLogicType.Divide:
                    return _doDiv(gInfo);
                case edbLogicType.Power:
                    // Math.Pow works in double and the result is narrowed to float; input 0 is the
                    // base and input 1 the exponent.
                    return (float)Math.Pow(gInfo.InputLeads[0].Value, (float)gInfo.InputLeads[1].Value);

                case edbLogicType.Linear:
                    return _doLinear(gInfo);
                case edbLogicType.Polynomial:
                    return _doPoly(gInfo);
                case edbLogicType.PID:
                    return _doPID(gInfo);
            }

            return 0F;
        }

        /// <summary>
        /// Float copies of π and of the degree/radian factors, each rounded once at compile time.
        /// </summary>
        const float pi = (float)Math.PI;
        const float d2r = (float)(Math.PI / 180);
        const float r2d = (float)(180 / Math.PI);

        /// <summary>
        /// Zero becomes 1, and any other value, such as 0.5 or -2, becomes 0.
        /// </summary>
        private static float _doNOT(float value) { return value == 0 ? 1 : 0; }
        /// <summary>
        /// Any input that is exactly 0 makes the result 0, so inputs 1, 0.3 and -5 give 1; with no
        /// inputs the loop never runs and the result is 1.
        /// </summary>
        private static float _doAND(GateDrawingInfo gInfo) { for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) if (gInfo.InputLeads[nn].Value == 0) return 0; return 1; }
        /// <summary>
        /// Any nonzero input gives 1; only all-zero inputs give 0.
        /// </summary>
        private static float _doOR(GateDrawingInfo gInfo) { for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) if (gInfo.InputLeads[nn].Value != 0) return 1; return 0; }
        /// <summary>
        /// Gives 1 only when exactly one input is nonzero: inputs 1, 0, 0 give 1, but 1, 1, 1 give
        /// 0, since the code counts nonzero inputs instead of taking parity.
        /// </summary>
        private static float _doXOR(GateDrawingInfo gInfo) {
            int truth = 0;
            for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) if (gInfo.InputLeads[nn].Value != 0) truth++;

            return truth == 1 ? 1 : 0;
        }
        /// <summary>
        /// Sums in double and narrows once, at the end.
        /// </summary>
        private static float _doADD(GateDrawingInfo gInfo) { double d = 0; for (int nn = 0; nn < gInfo.InputLeads.Length; nn++) d += gInfo.InputLeads[nn].Value; return (float)d; }
        /// <summary>
        /// The first input minus every later one, in double: 10, 3, 2 gives 5.
        /// </summary>
        private static float _doSub(GateDrawingInfo gInfo) { double d = gInfo.InputLeads[0].Value; for (int nn = 1; nn < gInfo.InputLeads.Length; nn++) d -= gInfo.InputLeads[nn].Value; return (float)d; }
        /// <summary>
        /// Product of all inputs, kept in double until the end.
        /// </summary>
        private static float _doMult(GateDrawingInfo gInfo) { double d = gInfo.InputLeads[0].Value; for (int nn = 1; nn < gInfo.InputLeads.Length; nn++) d *= gInfo.InputLeads[nn].Value; return (float)d; }
        /// <summary>
        /// The first input divided by each later one in turn: 100, 5, 2 gives 10. Dividing by zero
        /// in double yields infinity or NaN rather than an exception.
        /// </summary>
        private static float _doDiv(GateDrawingInfo gInfo) { double d = gInfo.InputLeads[0].Value; for (int nn = 1; nn < gInfo.InputLeads.Length; nn++) d /= gInfo.InputLeads[nn].Value; return (float)d; }
        /// <summary>
        /// y = x·m + b, with the inputs in the x, m, b order the labels show: 2, 3, 1 gives 7.
        /// </summary>
        private static float _doLinear(GateDrawingInfo gInfo) { return gInfo.InputLeads[0].Value * gInfo.InputLeads[1].Value + gInfo.InputLeads[2].Value; }
        /// <summary>
        /// Evaluates k + a·x + b·x² + c·x³ + d·x⁴ from inputs x, k, a, b, c, d, building each power
        /// with one more multiplication. E.g. x 2, k 1, a 1, b 1, c 0 and d 0 give 1 + 2 + 4 = 7.
        /// </summary>
        private static float _doPoly(GateDrawingInfo gInfo) {
            double x = gInfo.InputLeads[0].Value;
            double y = gInfo.InputLeads[1].Value;
            y += gInfo.InputLeads[2].Value * x;
            x *= gInfo.InputLeads[0].Value;
            y += gInfo.InputLeads[3].Value * x;
            x *= gInfo.InputLeads[0].Value;
            y += gInfo.InputLeads[4].Value * x;
            x *= gInfo.InputLeads[0].Value;
            y += gInfo.InputLeads[5].Value * x;
            x *= gInfo.InputLeads[0].Value;
            return (float)y;
        }
        /// <summary>
        /// Returns (PV − Setpoint) × Proportion: PV 10, Setpoint 8 and Proportion 0.5 give 1.
        /// </summary>
        private static float _doPID(GateDrawingInfo gInfo) {
            // PV Setpoint Prop Integral Derivative Windup
            float x = gInfo.InputLeads[0].Value - gInfo.InputLeads[1].Value;
            float y = x * gInfo.InputLeads[2].Value;

            return y;
        }


        /// <summary>
        /// Evaluates every gate in repeated passes. A gate resolves once all its inputs have
        /// values, and an input fed by another gate only gets a value after that gate has resolved.
        /// Passes repeat until one pass resolves every gate, or until 100 passes have run. List
        /// order sets the pass count: a chain where A feeds B and B feeds C, listed C, B, A, needs
        /// three passes. Gates whose feeds loop back to themselves never resolve, so such diagrams
        /// run all 100 passes.
        /// </summary>
        public static void ExecuteLogic(List<GateDrawingInfo> gates) {
            // Clears every gate's and lead's resolved flag so that values from an earlier run are
            // recomputed; leads with GateIndex 255 start out resolved.
            foreach (GateDrawingInfo gInfo in gates) gInfo.ResetLogic();

            int gatesResolved = 0;
            int loopCount = 0;

            do {
                loopCount++;
                gatesResolved = 0;

                // Gates that already resolved are resolved again on each pass, which recomputes
                // their outputs from the current inputs.
                foreach (GateDrawingInfo gInfo in gates) {
                    if (gInfo.Resolve(gates))  gatesResolved++;
                }
            } while (gatesResolved < gates.Count && loopCount < 100);
        }

        #endregion

        /// <summary>
        /// Drawing and runtime state for one input of a gate: where its lead end sits in the gate
        /// image, which gate feeds it, the routed wire into it, and the value it holds during
        /// execution.
        /// </summary>
        public class LeadDrawingInfo {
            public ILogicLead Lead;
            private GateDrawingInfo parent;
            public PointF XYOffset;
            private int ordinal;
            public GateDrawingInfo GateFeedingThisInput;
            private bool hasValue;
            private float value;
            public Point[] ConnectionPath;

            /// <summary>
            /// Reading applies the lead's inversion and writing stores the raw value: with
            /// IsInverted set, a stored 0 reads as 1, and any nonzero value, even 3.7, reads as 0.
            /// </summary>
            public float Value {
                get { return Lead.IsInverted ? value == 0 ? 1F : 0F : value; }
                set { this.value = value; }
            }
            public bool HasValue { get { return hasValue; } }

            public GateDrawingInfo Gate { get { return parent; } }
            public int Ordinal { get { return ordinal; } }
            /// <summary>
            /// Whether an input is Boolean comes from the gate, not the lead, so all inputs of one
            /// gate share it.
            /// </summary>
            public bool IsBooleanValue { get { return parent.Gate.IsBoolInput; } }

            /// <summary>
            /// The gate's left image edge at the lead's height, i.e. where the input stub begins,
            /// in screen coordinates.
            /// </summary>
            public PointF EndPoint {
                get { return new PointF(parent.X, parent.Y + XYOffset.Y); }
            }


            /// <summary>
            /// A GateIndex of 255 marks the lead as having a value from the start; any other index
            /// waits for Resolve to find the feeding gate.
            /// </summary>
            public void ResetLogic() {
                hasValue = Lead.GateIndex == 255;
            }

            /// <summary>
            /// Only leads with a GateIndex below 255 are looked up; the others keep the flag set by
            /// ResetLogic. Once the feeding gate has resolved, its output goes through the Value
            /// setter as a raw value, so this lead's inversion still applies when the value is
            /// read.
            /// </summary>
            public bool Resolve(List<GateDrawingInfo> gates) {
                if (Lead.GateIndex < 255) {
                    // The feeding gate is looked up by reference in the list, so a feeding gate
                    // that is not in the list gives null here, and the lead keeps its fixed value.
                    GateDrawingInfo gInfo = _findGate(this, gates);
                    hasValue = gInfo == null || gInfo.HasValue;
                    if (gInfo != null && hasValue) this.Value = gInfo.OutputValue;
                }

                return hasValue;
            }


            /// <summary>
            /// Display name for the lead's variable. An invalid variable returns its ObjectName; a
            /// valid one returns the last nameCount segments of its ObjectPath, found by counting
            /// separators from the end. Writing the separator as '/', "a/b/c/d" with nameCount 2
            /// gives "c/d", and a path with fewer separators than nameCount comes back whole.
            /// </summary>
            public string ObjectName {
                get {
                    if (!Lead.Variable.IsValid) return Lead.Variable.ObjectName;

                    string path = Lead.Variable.ObjectPath;
                    int separatorCount = 0;
                    for (int nn = path.Length - 1; nn >= 0; nn--) {
                        if (path[nn] == DeviceObject.PathSeparator) {
                            separatorCount++;
                            if (separatorCount >= nameCount) return path.Substring(nn + 1);
                        }
                    }

                    return path;
                }
            }
            public LeadDrawingInfo(GateDrawingInfo pParent, int pOrdinal, ILogicLead pLead) {
                parent = pParent;
                ordinal = pOrdinal;
                Lead = pLead;
            }

            /// <summary>
            /// Debug text. Left shows the gate's X, while Right shows the lead's offset inside the
            /// image.
            /// </summary>
            public override string ToString() {
                return string.Format("Lead: Left[{0}] Right[{1}] Y[{2}]", parent.X, XYOffset.X, XYOffset.Y);
            }
            
            /// <summary>
            /// Matches by reference, so a feeding gate that was removed from the list, or replaced
            /// by a new GateDrawingInfo, is no longer found.
            /// </summary>
            private static GateDrawingInfo _findGate(LeadDrawingInfo lead, List<GateDrawingInfo> gates) {
                if (lead.GateFeedingThisInput != null) {
                    for (int nn = 0; nn < gates.Count; nn++) if (lead.GateFeedingThisInput == gates[nn]) return gates[nn];
                }

                return null;
            }
        }

        /// <summary>
        /// A gate placed on screen: the ILogicGate, its rendered bitmap, one LeadDrawingInfo per
        /// input, its cached bounds and its output from the last execution. The bounds come from
        /// Gate.ScreenPosition and the bitmap size, and alignRect refreshes them after every move
        /// or rebuild.
        /// </summary>
        public class GateDrawingInfo {
            /// <summary>
            /// Cached screen bounds; right and bottom are exclusive edges.
            /// </summary>
            private int x, y;
            private int right, bottom;
            private ILogicGate gate;
            private bool isOutputSelected = false;
            private bool hasValue;
            private float outputValue;

            /// <summary>
            /// The lead offsets in here are image-relative and are written by _drawOnLogicImage.
            /// Replacing the array drops the old leads' feed links and wires.
            /// </summary>
            public LeadDrawingInfo[] InputLeads;
            public PointF OutputLeadXYOffset;
            public RectangleF GateDrawingArea;
            public Bitmap Image;

            public ILogicGate Gate { get { return gate; } }

            public bool IsOutputSelected { get { return isOutputSelected; } set { isOutputSelected = value; } }

            public int X { get { return x; } }
            public int Y { get { return y; } }
            public int Left { get { return x; } }
            public int Top { get { return y; } }
            public int Right { get { return right; } }
            public int Bottom { get { return bottom; } }
            public int Width { get { return Image.Width; } }
            public int Height { get { return Image.Height; } }
            public bool HasValue { get { return hasValue; } }
            public float OutputValue { get { return outputValue; } }


            /// <summary>
            /// Leads are created before the image is assigned, and alignRect runs last because it
            /// needs Image to find the right and bottom edges. The lead offsets stay zero until the
            /// caller draws the image.
            /// </summary>
            internal GateDrawingInfo(ILogicGate pGate, Bitmap pImage, RectangleF pGateDrawingArea) {
                gate = pGate;
                InputLeads = createLeads(this);
                Image = pImage;
                GateDrawingArea = pGateDrawingArea;

                alignRect();
            }
            /// <summary>
            /// Moves relative to the gate's stored screen position.
            /// </summary>
            public void MoveBy(int x, int y) {
                moveTo(Gate.ScreenPosition.X + x, Gate.ScreenPosition.Y + y);
            }

            public void MoveTo(int x, int y) {
                moveTo(x, y);
            }

            /// <summary>
            /// Half-open test: a point on the left or top edge is inside, while one on the right or
            /// bottom edge is not.
            /// </summary>
            public bool Contains(int pX, int pY) {
                return x <= pX && pX < right && y <= pY && pY < bottom;
            }

            public override string ToString() {
                return string.Format(
                    "Gate {0}: Left[{1}] Top[{2}] Right[{3}] Bottom[{4}]",
                    gate.LogicType,
                    x,
                    y,
                    right,
                    bottom
                );
            }

            public void Draw(Graphics gr) {
                gr.DrawImageUnscaled(Image, x, y);
            }

            /// <summary>
            /// Only the exact text "0" draws red; anything else, "0.5" included, draws green.
            /// </summary>
            private static void drawBooleanValue(Graphics gr, float x, float y, string value) {
                Brush br = value == "0" ? Brushes.Red : Brushes.LawnGreen;
                gr.DrawString(value, txtFont, br, x, y);
            }

            /// <summary>
            /// Draws text around the gate. Each input's text is right-aligned to end two bubble
            /// widths left of the lead end, one line height above it. In diagnostics mode that text
            /// is the input's value, shown for every lead; otherwise it is the variable name, shown
            /// only for leads that no gate feeds. The output shows its value above the lead in
            /// diagnostics mode, or a selection box when it is selected.
            /// </summary>
            public void DrawData(Graphics gr, bool diagnosticsMode) {
                bool isBoolean = gate.IsBoolInput;

                for (int nn = 0; nn < InputLeads.Length; nn++) {
                    float pdnX = x + (InputLeads[nn].XYOffset.X - invertNodeXOffset * 2);
                    float pdnY = y + InputLeads[nn].XYOffset.Y - tLineHeight;
                    string pdnTxt = diagnosticsMode ? InputLeads[nn].Value.ToString() : InputLeads[nn].ObjectName;

                    // Shifting left by the measured width right-aligns the text.
                    pdnX -= gr.MeasureString(pdnTxt, txtFont).Width;

                    if (diagnosticsMode) {
                        if (isBoolean)
                            drawBooleanValue(gr, pdnX, pdnY, pdnTxt);
                        else
                            gr.DrawString(pdnTxt, txtFont, Brushes.Cyan, pdnX, pdnY);
                    } else {
                        if (InputLeads[nn].GateFeedingThisInput == null)
                            gr.DrawString(pdnTxt, txtFont, Brushes.WhiteSmoke, pdnX, pdnY);
                    }
                }

                float podnX = x + GateDrawingArea.Right;
                float podnY = y + OutputLeadXYOffset.Y;

                if (diagnosticsMode) {
                    string n = this.outputValue.ToString();

                    if (isBoolean)
                        drawBooleanValue(gr, podnX, podnY - tLineHeight, n);
                    else
                        gr.DrawString(n, txtFont, Brushes.Cyan, podnX, podnY - tLineHeight);
                } else if (isOutputSelected) {
                    // The box runs from the body's right edge to the gate's right edge and spans
                    // tLineZone above and below the lead, roughly the band in which findLeadIndex
                    // accepts a click.
                    gr.DrawRectangle(Pens.WhiteSmoke, podnX, podnY - tLineZone, right - podnX, tLineZone * 2F);
                }
            }
            public void DrawBorder(Graphics gr, Pen pen) {
                gr.DrawRectangle(pen, x, y, Image.Width, Image.Height);
            }

            public enum MouseClickAction { None, SelectedOutputToggle, InputInvertToggle, InputBooleanToggle, InputAnalogEdit };

            /// <summary>
            /// Out-of-range indices return null instead of throwing.
            /// </summary>
            public LeadDrawingInfo this[int index] {
                get { return 0 <= index && index < InputLeads.Length ? InputLeads[index] : null; }
            }

            /// <summary>
            /// Hit-tests a screen point, giving null for the output lead or for no lead.
            /// </summary>
            public LeadDrawingInfo this[Point pt] {
                get { return findLead(pt.X, pt.Y); }
            }

            /// <summary>
            /// Gives an input index, -1 for the output lead, or -2 when the point hits no lead.
            /// </summary>
            public int GetLeadIndex(Point pt) {
                return findLeadIndex(pt.X, pt.Y);
            }

            /// <summary>
            /// -1 selects the output lead's end at the right edge; any other index goes straight to
            /// InputLeads and throws when out of range.
            /// </summary>
            public PointF GetLeadEndPoint(int index) {
                if (index == -1) return new PointF(right, y + OutputLeadXYOffset.Y);
                return InputLeads[index].EndPoint;
            }

            /// <summary>
            /// Handles a double-click at e.X, e.Y, tested against the same screen bounds that
            /// Contains uses. In edit mode the output toggles selection and an input toggles
            /// inversion. In diagnostics mode a Boolean input flips its value, an analog input is
            /// reported back for editing, and the output does nothing.
            /// </summary>
            public MouseClickAction OnMouseDoubleClick(MouseEventArgs e, bool isDiagnostics) {
                int leadIndex = findLeadIndex(e.X, e.Y);

                if (leadIndex == -1) {
                    if (!isDiagnostics) {
                        isOutputSelected = !isOutputSelected;
                        return MouseClickAction.SelectedOutputToggle;
                    }
                } else if (leadIndex >= 0) {
                    ILogicLead lead = InputLeads[leadIndex].Lead;

                    if (isDiagnostics) {
                        if (InputLeads[leadIndex].IsBooleanValue) {
                            // Setting Value stores the raw value while reading applies inversion,
                            // so the raw value is chosen with the inversion in mind to flip what
                            // is displayed.
                            if ((InputLeads[leadIndex].Value == 0) != lead.IsInverted) InputLeads[leadIndex].Value = 1F; else InputLeads[leadIndex].Value = 0F;
                            return MouseClickAction.InputBooleanToggle;
                        }
                        // Analog values are not changed here; the caller receives InputAnalogEdit
                        // and handles the edit.
                        return MouseClickAction.InputAnalogEdit;
                    }

                    // just toggle and be on with your life
                    lead.IsInverted = !lead.IsInverted;
                    // The rebuild keeps the existing lead objects, so wires and feed links survive
                    // while the bubbles are redrawn.
                    _rebuildImage(true);
                    return MouseClickAction.InputInvertToggle;
                }

                return MouseClickAction.None;
            }

            /// <summary>
            /// Returns the gate's input count after the call, which can differ from count if the
            /// gate adjusts it. The image is rebuilt with new leads only when the count changed,
            /// and that drops the wires and feed links held by the old leads.
            /// </summary>
            public int SetLeadCount(int count) {
                int oldCount = gate.InputLeads.Count;

                gate.SetLeadCount(count);

                if (oldCount != gate.InputLeads.Count) _rebuildImage(false);

                return gate.InputLeads.Count;
            }

            /// <summary>
            /// A new type rebuilds the image with fresh leads, dropping any wires and feed links,
            /// because the shape, size and labels all depend on the type.
            /// </summary>
            public void SetLogicType(edbLogicType lType) {
                if (lType != gate.LogicType) {
                    gate.LogicType = lType;
                    // redraw the gate
                    _rebuildImage(false);
                }
            }


            /// <summary>
            /// The public rebuild keeps the lead objects.
            /// </summary>
            public void RebuildImage() { _rebuildImage(true); }

            public void ResetLogic() {
                hasValue = false;
                for (int nn = 0; nn < InputLeads.Length; nn++) InputLeads[nn].ResetLogic();
            }

            /// <summary>
            /// Asks every input to resolve, even after one fails, so each lead's flag is current.
            /// The output is recomputed only when all inputs have values; otherwise HasValue is
            /// false and OutputValue keeps its previous number.
            /// </summary>
            public bool Resolve(List<GateDrawingInfo> gates) {
                int gatesResolved = 0;

                for (int nn = 0; nn < InputLeads.Length; nn++) if (InputLeads[nn].Resolve(gates)) gatesResolved++;

                hasValue = gatesResolved == InputLeads.Length;

                if (hasValue) outputValue = _resolve(this);

                return hasValue;
            }

            #region private methods
            /// <summary>
            /// One LeadDrawingInfo per gate input, with an ordinal equal to its index.
            /// </summary>
            private static LeadDrawingInfo[] createLeads(GateDrawingInfo gInfo) {
                LeadDrawingInfo[] leads = new LeadDrawingInfo[gInfo.Gate.InputLeads.Count];
                for (int nn = 0; nn < leads.Length; nn++) leads[nn] = new LeadDrawingInfo(gInfo, nn, gInfo.Gate.InputLeads[nn]);

                return leads;
            }
            /// <summary>
            /// Writes the new position to the gate, then refreshes the cached bounds.
            /// </summary>
            private void moveTo(int pX, int pY) {
                Gate.ScreenPosition = new Point(pX, pY);
                alignRect();
            }

            /// <summary>
            /// Must run after any change to position or image size, since Right, Bottom and
            /// Contains read these cached values.
            /// </summary>
            private void alignRect() {
                x = Gate.ScreenPosition.X;
                y = Gate.ScreenPosition.Y;
                right = x + Image.Width;
                bottom = y + Image.Height;
            }

            /// <summary>
            /// Gives an input index, -1 for the output or -2 for no lead, and the point must be
            /// inside the gate. Left of the body it matches the first input whose Y lies in [testY
            /// - tLineZone, testY + tLineZone); right of the body the output is matched by the same
            /// rule; over the body nothing matches. E.g. with tLineZone 4.375, an input at Y 26.25
            /// matches image Y above 21.875 up to 30.625.
            /// </summary>
            private int findLeadIndex(int pX, int pY) {
                if (Contains(pX, pY)) {
                    float testX = pX - x;
                    float testY = pY - y;

                    float testY1 = testY - tLineZone;
                    float testY2 = testY + tLineZone;

                    if (testX < GateDrawingArea.Left) {
                        for (int nn = 0; nn < InputLeads.Length; nn++)
                            if (_isInsideParameters(InputLeads[nn].XYOffset.Y, testY1, testY2)) return nn;
                    } else if (testX > GateDrawingArea.Right) {
                        if (_isInsideParameters(OutputLeadXYOffset.Y, testY1, testY2)) return -1;
                    }
                }

                return -2;
            }

            private LeadDrawingInfo findLead(int pX, int pY) {
                int leadIndex = findLeadIndex(pX, pY);
                return leadIndex >= 0 ? InputLeads[leadIndex] : null;
            }

            /// <summary>
            /// Half-open range: paramMin counts and paramMax does not.
            /// </summary>
            private static bool _isInsideParameters(float testCase, float paramMin, float paramMax) {
                return paramMin <= testCase && testCase < paramMax;
            }

            /// <summary>
            /// Redraws the gate after its inputs, type or inversions change. Without preserveLeads,
            /// a new lead array is first built from the gate, so sizing and offsets follow the new
            /// count. The old bitmap is disposed before it is replaced, and alignRect refreshes the
            /// bounds for the new size.
            /// </summary>
            private void _rebuildImage(bool preserveLeads) {
                if (!preserveLeads) InputLeads = createLeads(this);

                if (Image != null) Image.Dispose();

                // draw the gate again
                string text = gate.SymbolText;
                SizeF sz = _getImageDimensions(gate, text);

                this.GateDrawingArea = _getGateDrawingArea(sz);

                // A 32-bit ARGB bitmap with an alpha channel, the same format the plain
                // Bitmap(width, height) constructor used for new gates produces.
                Image = new Bitmap((int)sz.Width, (int)sz.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                _drawOnLogicImage(this, text);

                alignRect();
            }
            #endregion
        }
    }
}
