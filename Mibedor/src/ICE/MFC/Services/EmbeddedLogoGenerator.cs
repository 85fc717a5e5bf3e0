using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Services
{
	/// <summary>
	/// Options ▸ Generate Logo: turns a picture into a C source array for firmware, one bit per
	/// pixel (dark pixels set), rows top to bottom, eight pixels a byte with the leftmost in the
	/// high bit. The .c file is written beside the picture.
	/// </summary>
	internal static class EmbeddedLogoGenerator
	{
		public static void Execute()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Images|*.bmp;*.png;*.gif;*.jpg;*.jpeg|All files|*.*";
				if (dlg.ShowDialog() != DialogResult.OK) return;
				string outPath = Path.ChangeExtension(dlg.FileName, ".c");
				using (Bitmap bmp = new Bitmap(dlg.FileName))
					File.WriteAllText(outPath, Generate(bmp, Path.GetFileNameWithoutExtension(dlg.FileName)));
				MessageBox.Show("Logo written to " + outPath, "Generate Logo");
			}
		}

		/// <summary>
		/// A pixel is set when its brightness is below one half. Each row is padded to whole bytes.
		/// </summary>
		public static string Generate(Bitmap bmp, string name)
		{
			string id = _identifier(name);
			int bytesPerRow = (bmp.Width + 7) / 8;
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("const unsigned int {0}_width = {1};\r\n", id, bmp.Width);
			sb.AppendFormat("const unsigned int {0}_height = {1};\r\n", id, bmp.Height);
			sb.AppendFormat("const unsigned char {0}[{1}] = {{\r\n", id, bytesPerRow * bmp.Height);
			for (int y = 0; y < bmp.Height; y++)
			{
				sb.Append("  ");
				for (int bx = 0; bx < bytesPerRow; bx++)
				{
					int b = 0;
					for (int bit = 0; bit < 8; bit++)
					{
						int x = bx * 8 + bit;
						if (x < bmp.Width && bmp.GetPixel(x, y).GetBrightness() < 0.5f)
							b |= 0x80 >> bit;
					}
					sb.AppendFormat("0x{0:X2},", b);
				}
				sb.Append("\r\n");
			}
			sb.Append("};\r\n");
			return sb.ToString();
		}

		private static string _identifier(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in name) sb.Append(char.IsLetterOrDigit(c) ? c : '_');
			if (sb.Length == 0 || char.IsDigit(sb[0])) sb.Insert(0, "logo_");
			return sb.ToString();
		}
	}
}
