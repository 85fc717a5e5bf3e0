using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.ADS131M08Demo
{
	/// <summary>
	/// ADC demo test: decodes ADS131M08 data frames captured from its SPI bus. A frame is ten
	/// 24-bit words (status, channels 0 to 7, CRC), written as hex; each channel code is a 24-bit
	/// two's-complement value, and its voltage is code × 1.2 V / (gain × 2^23).
	/// </summary>
	internal class ADS131M08Demo : UserControl
	{
		private const int WordsPerFrame = 10;
		private const double VReference = 1.2;

		private TextBox textBoxCapture;
		private ComboBox comboBoxGain;
		private DataGridView gridChannels;

		public ADS131M08Demo()
		{
			textBoxCapture = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Top, Height = 120 };
			comboBoxGain = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
			foreach (int g in new int[] { 1, 2, 4, 8, 16, 32, 64, 128 }) comboBoxGain.Items.Add(g);
			comboBoxGain.SelectedIndex = 0;
			Button buttonDecode = new Button { Text = "Decode", AutoSize = true };
			buttonDecode.Click += (s, e) => Decode();
			FlowLayoutPanel panelOptions = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			panelOptions.Controls.Add(new Label { Text = "Gain", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
			panelOptions.Controls.Add(comboBoxGain);
			panelOptions.Controls.Add(buttonDecode);

			gridChannels = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
			gridChannels.Columns.Add("Frame", "Frame");
			gridChannels.Columns.Add("Status", "Status");
			for (int ch = 0; ch < 8; ch++) gridChannels.Columns.Add("CH" + ch, "CH" + ch + " (V)");

			Controls.Add(gridChannels);
			Controls.Add(panelOptions);
			Controls.Add(textBoxCapture);
		}

		/// <summary>Fills one grid row per whole frame; a trailing partial frame is ignored.</summary>
		public void Decode()
		{
			List<int> words = new List<int>();
			foreach (string token in textBoxCapture.Text.Split(new char[] { ' ', ',', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int value;
				string hex = token.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? token.Substring(2) : token;
				if (int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) words.Add(value & 0xFFFFFF);
			}
			int gain = (int)comboBoxGain.SelectedItem;
			gridChannels.Rows.Clear();
			for (int f = 0; f + WordsPerFrame <= words.Count; f += WordsPerFrame)
			{
				object[] row = new object[10];
				row[0] = f / WordsPerFrame + 1;
				row[1] = words[f].ToString("X6");
				for (int ch = 0; ch < 8; ch++)
					row[2 + ch] = ToVolts(words[f + 1 + ch], gain).ToString("F6");
				gridChannels.Rows.Add(row);
			}
		}

		public static double ToVolts(int code24, int gain)
		{
			int code = (code24 & 0x800000) != 0 ? code24 - 0x1000000 : code24;
			return code * VReference / (gain * 8388608.0);
		}
	}
}
