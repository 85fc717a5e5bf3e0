using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.Devices.Drawing
{
    /// <summary>
    /// Provides color constants.
    /// A custom class mimicking System.Drawing.Color so
    /// that System.Drawing.Color isn't needed.
    /// </summary>
    public class Color
    {
        /// <summary>
        /// transparent color constant
        /// </summary>
        public const int Transparent = 0xFFFFFF;

        /// <summary>
        /// AliceBlue system color constant
        /// </summary>
        public const int AliceBlue = unchecked((int)0xFFF0F8FF);
        /// <summary>
        /// AntiqueWhite system color constant
        /// </summary>
        public const int AntiqueWhite = unchecked((int)0xFFFAEBD7);
        /// <summary>
        /// Aqua system color constant
        /// </summary>
        public const int Aqua = unchecked((int)0xFF00FFFF);
        /// <summary>
        /// Aquamarine system color constant
        /// </summary>
        public const int Aquamarine = unchecked((int)0xFF7FFFD4);
        /// <summary>
        /// Azure system color constant
        /// </summary>
        public const int Azure = unchecked((int)0xFFF0FFFF);
        /// <summary>
        /// Beige system color constant
        /// </summary>
        public const int Beige = unchecked((int)0xFFF5F5DC);
        /// <summary>
        /// Bisque system color constant
        /// </summary>
        public const int Bisque = unchecked((int)0xFFFFE4C4);
        /// <summary>
        /// Black system color constant
        /// </summary>
        public const int Black = unchecked((int)0xFF000000);
        /// <summary>
        /// BlanchedAlmond system color constant
        /// </summary>
        public const int BlanchedAlmond = unchecked((int)0xFFFFEBCD);
        /// <summary>
        /// Blue system color constant
        /// </summary>
        public const int Blue = unchecked((int)0xFF0000FF);
        /// <summary>
        /// BlueViolet system color constant
        /// </summary>
        public const int BlueViolet = unchecked((int)0xFF8A2BE2);
        /// <summary>
        /// Brown system color constant
        /// </summary>
        public const int Brown = unchecked((int)0xFFA52A2A);
        /// <summary>
        /// BurlyWood system color constant
        /// </summary>
        public const int BurlyWood = unchecked((int)0xFFDEB887);
        /// <summary>
        /// CadetBlue system color constant
        /// </summary>
        public const int CadetBlue = unchecked((int)0xFF5F9EA0);
        /// <summary>
        /// Chartreuse system color constant
        /// </summary>
        public const int Chartreuse = unchecked((int)0xFF7FFF00);
        /// <summary>
        /// Chocolate system color constant
        /// </summary>
        public const int Chocolate = unchecked((int)0xFFD2691E);
        /// <summary>
        /// Coral system color constant
        /// </summary>
        public const int Coral = unchecked((int)0xFFFF7F50);
        /// <summary>
        /// CornflowerBlue system color constant
        /// </summary>
        public const int CornflowerBlue = unchecked((int)0xFF6495ED);
        /// <summary>
        /// Cornsilk system color constant
        /// </summary>
        public const int Cornsilk = unchecked((int)0xFFFFF8DC);
        /// <summary>
        /// Crimson system color constant
        /// </summary>
        public const int Crimson = unchecked((int)0xFFDC143C);
        /// <summary>
        /// Cyan system color constant
        /// </summary>
        public const int Cyan = unchecked((int)0xFF00FFFF);
        /// <summary>
        /// DarkBlue system color constant
        /// </summary>
        public const int DarkBlue = unchecked((int)0xFF00008B);
        /// <summary>
        /// DarkCyan system color constant
        /// </summary>
        public const int DarkCyan = unchecked((int)0xFF008B8B);
        /// <summary>
        /// DarkGoldenrod system color constant
        /// </summary>
        public const int DarkGoldenrod = unchecked((int)0xFFB8860B);
        /// <summary>
        /// DarkGray system color constant
        /// </summary>
        public const int DarkGray = unchecked((int)0xFFA9A9A9);
        /// <summary>
        /// DarkGreen system color constant
        /// </summary>
        public const int DarkGreen = unchecked((int)0xFF006400);
        /// <summary>
        /// DarkKhaki system color constant
        /// </summary>
        public const int DarkKhaki = unchecked((int)0xFFBDB76B);
        /// <summary>
        /// DarkMagenta system color constant
        /// </summary>
        public const int DarkMagenta = unchecked((int)0xFF8B008B);
        /// <summary>
        /// DarkOliveGreen system color constant
        /// </summary>
        public const int DarkOliveGreen = unchecked((int)0xFF556B2F);
        /// <summary>
        /// DarkOrange system color constant
        /// </summary>
        public const int DarkOrange = unchecked((int)0xFFFF8C00);
        /// <summary>
        /// DarkOrchid system color constant
        /// </summary>
        public const int DarkOrchid = unchecked((int)0xFF9932CC);
        /// <summary>
        /// DarkRed system color constant
        /// </summary>
        public const int DarkRed = unchecked((int)0xFF8B0000);
        /// <summary>
        /// DarkSalmon system color constant
        /// </summary>
        public const int DarkSalmon = unchecked((int)0xFFE9967A);
        /// <summary>
        /// DarkSeaGreen system color constant
        /// </summary>
        public const int DarkSeaGreen = unchecked((int)0xFF8FBC8F);
        /// <summary>
        /// DarkSlateBlue system color constant
        /// </summary>
        public const int DarkSlateBlue = unchecked((int)0xFF483D8B);
        /// <summary>
        /// DarkSlateGray system color constant
        /// </summary>
        public const int DarkSlateGray = unchecked((int)0xFF2F4F4F);
        /// <summary>
        /// DarkTurquoise system color constant
        /// </summary>
        public const int DarkTurquoise = unchecked((int)0xFF00CED1);
        /// <summary>
        /// DarkViolet system color constant
        /// </summary>
        public const int DarkViolet = unchecked((int)0xFF9400D3);
        /// <summary>
        /// DeepPink system color constant
        /// </summary>
        public const int DeepPink = unchecked((int)0xFFFF1493);
        /// <summary>
        /// DeepSkyBlue system color constant
        /// </summary>
        public const int DeepSkyBlue = unchecked((int)0xFF00BFFF);
        /// <summary>
        /// DimGray system color constant
        /// </summary>
        public const int DimGray = unchecked((int)0xFF696969);
        /// <summary>
        /// DodgerBlue system color constant
        /// </summary>
        public const int DodgerBlue = unchecked((int)0xFF1E90FF);
        /// <summary>
        /// Firebrick system color constant
        /// </summary>
        public const int Firebrick = unchecked((int)0xFFB22222);
        /// <summary>
        /// FloralWhite system color constant
        /// </summary>
        public const int FloralWhite = unchecked((int)0xFFFFFAF0);
        /// <summary>
        /// ForestGreen system color constant
        /// </summary>
        public const int ForestGreen = unchecked((int)0xFF228B22);
        /// <summary>
        /// Fuchsia system color constant
        /// </summary>
        public const int Fuchsia = unchecked((int)0xFFFF00FF);
        /// <summary>
        /// Gainsboro system color constant
        /// </summary>
        public const int Gainsboro = unchecked((int)0xFFDCDCDC);
        /// <summary>
        /// GhostWhite system color constant
        /// </summary>
        public const int GhostWhite = unchecked((int)0xFFF8F8FF);
        /// <summary>
        /// Gold system color constant
        /// </summary>
        public const int Gold = unchecked((int)0xFFFFD700);
        /// <summary>
        /// Goldenrod system color constant
        /// </summary>
        public const int Goldenrod = unchecked((int)0xFFDAA520);
        /// <summary>
        /// Gray system color constant
        /// </summary>
        public const int Gray = unchecked((int)0xFF808080);
        /// <summary>
        /// Green system color constant
        /// </summary>
        public const int Green = unchecked((int)0xFF008000);
        /// <summary>
        /// GreenYellow system color constant
        /// </summary>
        public const int GreenYellow = unchecked((int)0xFFADFF2F);
        /// <summary>
        /// Honeydew system color constant
        /// </summary>
        public const int Honeydew = unchecked((int)0xFFF0FFF0);
        /// <summary>
        /// HotPink system color constant
        /// </summary>
        public const int HotPink = unchecked((int)0xFFFF69B4);
        /// <summary>
        /// IndianRed system color constant
        /// </summary>
        public const int IndianRed = unchecked((int)0xFFCD5C5C);
        /// <summary>
        /// Indigo system color constant
        /// </summary>
        public const int Indigo = unchecked((int)0xFF4B0082);
        /// <summary>
        /// Ivory system color constant
        /// </summary>
        public const int Ivory = unchecked((int)0xFFFFFFF0);
        /// <summary>
        /// Khaki system color constant
        /// </summary>
        public const int Khaki = unchecked((int)0xFFF0E68C);
        /// <summary>
        /// Lavender system color constant
        /// </summary>
        public const int Lavender = unchecked((int)0xFFE6E6FA);
        /// <summary>
        /// LavenderBlush system color constant
        /// </summary>
        public const int LavenderBlush = unchecked((int)0xFFFFF0F5);
        /// <summary>
        /// LawnGreen system color constant
        /// </summary>
        public const int LawnGreen = unchecked((int)0xFF7CFC00);
        /// <summary>
        /// LemonChiffon system color constant
        /// </summary>
        public const int LemonChiffon = unchecked((int)0xFFFFFACD);
        /// <summary>
        /// LightBlue system color constant
        /// </summary>
        public const int LightBlue = unchecked((int)0xFFADD8E6);
        /// <summary>
        /// LightCoral system color constant
        /// </summary>
        public const int LightCoral = unchecked((int)0xFFF08080);
        /// <summary>
        /// LightCyan system color constant
        /// </summary>
        public const int LightCyan = unchecked((int)0xFFE0FFFF);
        /// <summary>
        /// LightGoldenrodYellow system color constant
        /// </summary>
        public const int LightGoldenrodYellow = unchecked((int)0xFFFAFAD2);
        /// <summary>
        /// LightGray system color constant
        /// </summary>
        public const int LightGray = unchecked((int)0xFFD3D3D3);
        /// <summary>
        /// LightGreen system color constant
        /// </summary>
        public const int LightGreen = unchecked((int)0xFF90EE90);
        /// <summary>
        /// LightPink system color constant
        /// </summary>
        public const int LightPink = unchecked((int)0xFFFFB6C1);
        /// <summary>
        /// LightSalmon system color constant
        /// </summary>
        public const int LightSalmon = unchecked((int)0xFFFFA07A);
        /// <summary>
        /// LightSeaGreen system color constant
        /// </summary>
        public const int LightSeaGreen = unchecked((int)0xFF20B2AA);
        /// <summary>
        /// LightSkyBlue system color constant
        /// </summary>
        public const int LightSkyBlue = unchecked((int)0xFF87CEFA);
        /// <summary>
        /// LightSlateGray system color constant
        /// </summary>
        public const int LightSlateGray = unchecked((int)0xFF778899);
        /// <summary>
        /// LightSteelBlue system color constant
        /// </summary>
        public const int LightSteelBlue = unchecked((int)0xFFB0C4DE);
        /// <summary>
        /// LightYellow system color constant
        /// </summary>
        public const int LightYellow = unchecked((int)0xFFFFFFE0);
        /// <summary>
        /// Lime system color constant
        /// </summary>
        public const int Lime = unchecked((int)0xFF00FF00);
        /// <summary>
        /// LimeGreen system color constant
        /// </summary>
        public const int LimeGreen = unchecked((int)0xFF32CD32);
        /// <summary>
        /// Linen system color constant
        /// </summary>
        public const int Linen = unchecked((int)0xFFFAF0E6);
        /// <summary>
        /// Magenta system color constant
        /// </summary>
        public const int Magenta = unchecked((int)0xFFFF00FF);
        /// <summary>
        /// Maroon system color constant
        /// </summary>
        public const int Maroon = unchecked((int)0xFF800000);
        /// <summary>
        /// MediumAquamarine system color constant
        /// </summary>
        public const int MediumAquamarine = unchecked((int)0xFF66CDAA);
        /// <summary>
        /// MediumBlue system color constant
        /// </summary>
        public const int MediumBlue = unchecked((int)0xFF0000CD);
        /// <summary>
        /// MediumOrchid system color constant
        /// </summary>
        public const int MediumOrchid = unchecked((int)0xFFBA55D3);
        /// <summary>
        /// MediumPurple system color constant
        /// </summary>
        public const int MediumPurple = unchecked((int)0xFF9370DB);
        /// <summary>
        /// MediumSeaGreen system color constant
        /// </summary>
        public const int MediumSeaGreen = unchecked((int)0xFF3CB371);
        /// <summary>
        /// MediumSlateBlue system color constant
        /// </summary>
        public const int MediumSlateBlue = unchecked((int)0xFF7B68EE);
        /// <summary>
        /// MediumSpringGreen system color constant
        /// </summary>
        public const int MediumSpringGreen = unchecked((int)0xFF00FA9A);
        /// <summary>
        /// MediumTurquoise system color constant
        /// </summary>
        public const int MediumTurquoise = unchecked((int)0xFF48D1CC);
        /// <summary>
        /// MediumVioletRed system color constant
        /// </summary>
        public const int MediumVioletRed = unchecked((int)0xFFC71585);
        /// <summary>
        /// MidnightBlue system color constant
        /// </summary>
        public const int MidnightBlue = unchecked((int)0xFF191970);
        /// <summary>
        /// MintCream system color constant
        /// </summary>
        public const int MintCream = unchecked((int)0xFFF5FFFA);
        /// <summary>
        /// MistyRose system color constant
        /// </summary>
        public const int MistyRose = unchecked((int)0xFFFFE4E1);
        /// <summary>
        /// Moccasin system color constant
        /// </summary>
        public const int Moccasin = unchecked((int)0xFFFFE4B5);
        /// <summary>
        /// NavajoWhite system color constant
        /// </summary>
        public const int NavajoWhite = unchecked((int)0xFFFFDEAD);
        /// <summary>
        /// Navy system color constant
        /// </summary>
        public const int Navy = unchecked((int)0xFF000080);
        /// <summary>
        /// OldLace system color constant
        /// </summary>
        public const int OldLace = unchecked((int)0xFFFDF5E6);
        /// <summary>
        /// Olive system color constant
        /// </summary>
        public const int Olive = unchecked((int)0xFF808000);
        /// <summary>
        /// OliveDrab system color constant
        /// </summary>
        public const int OliveDrab = unchecked((int)0xFF6B8E23);
        /// <summary>
        /// Orange system color constant
        /// </summary>
        public const int Orange = unchecked((int)0xFFFFA500);
        /// <summary>
        /// OrangeRed system color constant
        /// </summary>
        public const int OrangeRed = unchecked((int)0xFFFF4500);
        /// <summary>
        /// Orchid system color constant
        /// </summary>
        public const int Orchid = unchecked((int)0xFFDA70D6);
        /// <summary>
        /// PaleGoldenrod system color constant
        /// </summary>
        public const int PaleGoldenrod = unchecked((int)0xFFEEE8AA);
        /// <summary>
        /// PaleGreen system color constant
        /// </summary>
        public const int PaleGreen = unchecked((int)0xFF98FB98);
        /// <summary>
        /// PaleTurquoise system color constant
        /// </summary>
        public const int PaleTurquoise = unchecked((int)0xFFAFEEEE);
        /// <summary>
        /// PaleVioletRed system color constant
        /// </summary>
        public const int PaleVioletRed = unchecked((int)0xFFDB7093);
        /// <summary>
        /// PapayaWhip system color constant
        /// </summary>
        public const int PapayaWhip = unchecked((int)0xFFFFEFD5);
        /// <summary>
        /// PeachPuff system color constant
        /// </summary>
        public const int PeachPuff = unchecked((int)0xFFFFDAB9);
        /// <summary>
        /// Peru system color constant
        /// </summary>
        public const int Peru = unchecked((int)0xFFCD853F);
        /// <summary>
        /// Pink system color constant
        /// </summary>
        public const int Pink = unchecked((int)0xFFFFC0CB);
        /// <summary>
        /// Plum system color constant
        /// </summary>
        public const int Plum = unchecked((int)0xFFDDA0DD);
        /// <summary>
        /// PowderBlue system color constant
        /// </summary>
        public const int PowderBlue = unchecked((int)0xFFB0E0E6);
        /// <summary>
        /// Purple system color constant
        /// </summary>
        public const int Purple = unchecked((int)0xFF800080);
        /// <summary>
        /// Red system color constant
        /// </summary>
        public const int Red = unchecked((int)0xFFFF0000);
        /// <summary>
        /// RosyBrown system color constant
        /// </summary>
        public const int RosyBrown = unchecked((int)0xFFBC8F8F);
        /// <summary>
        /// RoyalBlue system color constant
        /// </summary>
        public const int RoyalBlue = unchecked((int)0xFF4169E1);
        /// <summary>
        /// SaddleBrown system color constant
        /// </summary>
        public const int SaddleBrown = unchecked((int)0xFF8B4513);
        /// <summary>
        /// Salmon system color constant
        /// </summary>
        public const int Salmon = unchecked((int)0xFFFA8072);
        /// <summary>
        /// SandyBrown system color constant
        /// </summary>
        public const int SandyBrown = unchecked((int)0xFFF4A460);
        /// <summary>
        /// SeaGreen system color constant
        /// </summary>
        public const int SeaGreen = unchecked((int)0xFF2E8B57);
        /// <summary>
        /// SeaShell system color constant
        /// </summary>
        public const int SeaShell = unchecked((int)0xFFFFF5EE);
        /// <summary>
        /// Sienna system color constant
        /// </summary>
        public const int Sienna = unchecked((int)0xFFA0522D);
        /// <summary>
        /// Silver system color constant
        /// </summary>
        public const int Silver = unchecked((int)0xFFC0C0C0);
        /// <summary>
        /// SkyBlue system color constant
        /// </summary>
        public const int SkyBlue = unchecked((int)0xFF87CEEB);
        /// <summary>
        /// SlateBlue system color constant
        /// </summary>
        public const int SlateBlue = unchecked((int)0xFF6A5ACD);
        /// <summary>
        /// SlateGray system color constant
        /// </summary>
        public const int SlateGray = unchecked((int)0xFF708090);
        /// <summary>
        /// Snow system color constant
        /// </summary>
        public const int Snow = unchecked((int)0xFFFFFAFA);
        /// <summary>
        /// SpringGreen system color constant
        /// </summary>
        public const int SpringGreen = unchecked((int)0xFF00FF7F);
        /// <summary>
        /// SteelBlue system color constant
        /// </summary>
        public const int SteelBlue = unchecked((int)0xFF4682B4);
        /// <summary>
        /// Tan system color constant
        /// </summary>
        public const int Tan = unchecked((int)0xFFD2B48C);
        /// <summary>
        /// Teal system color constant
        /// </summary>
        public const int Teal = unchecked((int)0xFF008080);
        /// <summary>
        /// Thistle system color constant
        /// </summary>
        public const int Thistle = unchecked((int)0xFFD8BFD8);
        /// <summary>
        /// Tomato system color constant
        /// </summary>
        public const int Tomato = unchecked((int)0xFFFF6347);
        /// <summary>
        /// Turquoise system color constant
        /// </summary>
        public const int Turquoise = unchecked((int)0xFF40E0D0);
        /// <summary>
        /// Violet system color constant
        /// </summary>
        public const int Violet = unchecked((int)0xFFEE82EE);
        /// <summary>
        /// Wheat system color constant
        /// </summary>
        public const int Wheat = unchecked((int)0xFFF5DEB3);
        /// <summary>
        /// White system color constant
        /// </summary>
        public const int White = unchecked((int)0xFFFFFFFF);
        /// <summary>
        /// WhiteSmoke system color constant
        /// </summary>
        public const int WhiteSmoke = unchecked((int)0xFFF5F5F5);
        /// <summary>
        /// Yellow system color constant
        /// </summary>
        public const int Yellow = unchecked((int)0xFFFFFF00);
        /// <summary>
        /// YellowGreen system color constant
        /// </summary>
        public const int YellowGreen = unchecked((int)0xFF9ACD32);

        /// <summary>
        /// color's alpha
        /// </summary>
        private byte a;

        /// <summary>
        /// color's red
        /// </summary>
        private byte r;

        /// <summary>
        /// color's green
        /// </summary>
        private byte g;

        /// <summary>
        /// color's blue
        /// </summary>
        private byte b;

        /// <summary>
        /// gets the color's alpha
        /// </summary>
        public byte A
        {
            get { return a; }
        }

        /// <summary>
        /// gets the color's red
        /// </summary>
        public byte R
        {
            get { return r; }
        }

        /// <summary>
        /// gets the color's green
        /// </summary>
        public byte G
        {
            get { return g; }
        }

        /// <summary>
        /// gets the color's blue
        /// </summary>
        public byte B
        {
            get { return b; }
        }

        /// <summary>
        /// gets or sets the color's argb value
        /// </summary>
        public int Argb
        {
            // Each read packs the four stored bytes again; nothing is cached.
            get { return _toArgb(this); }
            set { _fromArgb(this, value); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pA">alpha</param>
        /// <param name="pR">red</param>
        /// <param name="pG">green</param>
        /// <param name="pB">blue</param>
        public Color(byte pA, byte pR, byte pG, byte pB)
        {
            // Each channel is stored as given, so any value from 0 to 255 is accepted.
            a = pA;
            r = pR;
            g = pG;
            b = pB;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="argb">argb value as an int</param>
        public Color(int argb)
        {
            // Unpacks alpha, red, green and blue from the packed value, alpha in the high byte.
            _fromArgb(this, argb);
        }

        /// <summary>
        /// assigns a color argb values
        /// </summary>
        /// <param name="c">color to assign values to</param>
        /// <param name="argb">assign argb as an uncasted int</param>
        private static void _fromArgb(Color c, int argb)
        {
            // A negative argb shifts in sign bits, and the 0xFF mask keeps only the wanted byte.
            // For Coral, 0xFFFF7F50, this gives a=0xFF, r=0xFF, g=0x7F, b=0x50.
            c.a = (byte)((argb >> 24) & 0xFF);
            c.r = (byte)((argb >> 16) & 0xFF);
            c.g = (byte)((argb >> 8) & 0xFF);
            c.b = (byte)(argb & 0xFF);
        }

        /// <summary>
        /// casts a color into an int
        /// </summary>
        /// <param name="c">color to cast to uint</param>
        /// <returns>the converted color to uint</returns>
        private static int _toArgb(Color c)
        {
            // The bytes are combined in uint so that shifting alpha into bit 31 cannot overflow a
            // signed value.
            uint argb = 0x00000000;

            argb = c.b;
            argb |= (((uint)c.g) << 8);
            argb |= (((uint)c.r) << 16);
            // Alpha goes in the top byte, which gives the same 0xAARRGGBB layout that _fromArgb
            // reads.
            argb |= (((uint)c.a) << 24);

            // Any alpha of 0x80 or more gives a negative int. For example, Black, 0xFF000000,
            // becomes -16777216. The round trip with _fromArgb is still lossless.
            return (int)argb;
        }

        /// <summary>
        /// Writes the stream source to a stream.
        /// </summary>
        /// <param name="stream">stream to write to</param>
        public void Write(Stream stream)
        {
            // Writes four bytes in A, R, G, B order; Read must use the same order.
            stream.WriteByte(a);
            stream.WriteByte(r);
            stream.WriteByte(g);
            stream.WriteByte(b);
        }

        /// <summary>
        /// Reads the stream source from a stream.
        /// </summary>
        /// <param name="stream">stream to read from</param>
        public void Read(Stream stream)
        {
            // Reads the four bytes in the order Write used. ReadByte returns -1 at the end of the
            // stream, and the cast turns that into 0xFF.
            a = (byte)stream.ReadByte();
            r = (byte)stream.ReadByte();
            g = (byte)stream.ReadByte();
            b = (byte)stream.ReadByte();
        }
    }

    /// <summary>
    /// Font description whose four fields round-trip through a comma-separated string: family,
    /// size, style and packed argb colour.
    /// </summary>
    public class Font
    {
        public string FamilyName;
        public float Size;
        public string Style;
        public Color Color;

        /// <summary>
        /// The colour is taken as a packed argb int and unpacked into a new Color.
        /// </summary>
        public Font(string familyName, float sz, string style, int argb)
        {
            FamilyName = familyName;
            Size = sz;
            Style = style;
            // Each font gets its own Color instance, so changing one font's colour does not affect
            // another.
            Color = new Color(argb);
        }

        /// <summary>
        /// Parses the text made by ToString. It needs at least four comma-separated fields, or
        /// indexing throws.
        /// </summary>
        public Font(string poppedInfo)
        {
            // Commas are the field separator, so a family or style name containing a comma moves
            // the later fields.
            string[] arr = poppedInfo.Split(',');
            FamilyName = arr[0];
            // Size is parsed with the invariant culture, the same culture ToString formats it with.
            Size = float.Parse(arr[1], CultureInfo.InvariantCulture);
            Style = arr[2];
            // The colour is the signed packed argb. For example, "-16777216" restores opaque
            // black.
            Color = new Color(int.Parse(arr[3]));
        }

        /// <summary>
        /// Produces text the string constructor reads back. For example, "Arial,10,Bold,-16777216".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", 
                FamilyName, Size, Style, Color.Argb);
        }

        public bool Equals(Font font)
        {
            // Only size and style are compared; family name and colour do not affect the result,
            // and a null argument throws.
            return Size == font.Size && Style == font.Style;
        }

        public Font Clone()
        {
            // The colour is copied by its argb value, so the clone and the source never share a
            // Color instance.
            return new Font(FamilyName, Size, Style, Color.Argb);
        }
    }
}
