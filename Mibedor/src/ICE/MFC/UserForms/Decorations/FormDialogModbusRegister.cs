/*
 * Shows a small modal dialog that writes one register value over the link of the given register
 * alias. The constructor reads the register's data type once to decide whether the value is a
 * boolean picked from a two-item combo box or a number typed into the text box, and it shows only
 * that control. On OK, button1_Click fills a new MemoryStream through _sendBoolean or _sendAnalog,
 * which pass it to CommAPI.Write with the stored key. The dialog then closes with DialogResult.OK
 * whatever the write did.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class FormDialogModbusRegister : Form
    {
        UInt32 key;
        bool bValue;
        string sValue;
        /// <summary>
        /// Set once in the constructor; it picks both the visible control and the send path
        /// button1_Click takes.
        /// </summary>
        bool isBoolean;

        Devices.IRegisterAlias iReg = null;

        /// <summary>
        /// Constructor: pKey identifies the register written on OK. sVal prefills the text box, and
        /// bVal selects the second combo entry when true. pIReg must be non-null because its
        /// ToString and RegisterDataType are read here.
        /// </summary>
        public FormDialogModbusRegister(UInt32 pKey, Devices.IRegisterAlias pIReg, bool bVal, string sVal)
        {
            key = pKey;
            iReg = pIReg;
            bValue = bVal;
            sValue = sVal;
            InitializeComponent();
            this.Text = iReg.ToString();
            // Every type code listed below takes the text path; any type code not listed is
            // treated as boolean.
            switch (iReg.RegisterDataType)
            {
                case Devices.edbDataTypeCode.Int16:
                case Devices.edbDataTypeCode.String:
                case Devices.edbDataTypeCode.Int32:
                case Devices.edbDataTypeCode.UInt16:
                case Devices.edbDataTypeCode.UInt32:
                case Devices.edbDataTypeCode.Float:
                case Devices.edbDataTypeCode.Bytes:
                    isBoolean = false;
                    break;

                default:
                    isBoolean = true;
                    break;
            }
            comboBox1.Items.Clear();
            comboBox1.Items.Add(Devices.Language.Name(265));
            comboBox1.Items.Add(Devices.Language.Name(266));
            // True selects item 1 and false selects item 0; _sendBoolean maps these indices back
            // to 255 and 0.
            comboBox1.SelectedIndex = bValue ? 1 : 0;
            textBox1.Text = sVal;
            comboBox1.Visible = isBoolean;
            textBox1.Visible = !isBoolean;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MemoryStream stream = new MemoryStream();
            if (isBoolean)
            {
                _sendBoolean(stream);
            }
            else
            {
                _sendAnalog(stream);
            }
            // Reached even when _sendAnalog caught a conversion error or wrote nothing, so callers
            // see OK in those cases too.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();            
        }

        private void _sendBoolean(MemoryStream stream)
        {
            // The boolean goes out as a single byte: 0 for the first combo item, 255 for any other
            // index.
            if (comboBox1.SelectedIndex == 0)
                stream.WriteByte((byte)0);
            else
                stream.WriteByte(255);

            CommAPI.Write(iReg.App.Link, null, key, stream, null);
        }
        
        private void _sendAnalog(MemoryStream stream)
        {
            // Convert throws on text that is not a number or is out of range for the type, such as
            // "70000" for Int16; the catch posts it through Program.PostException and no write is
            // made.
            try
            {
                switch (iReg.RegisterDataType)
                {
                    case Devices.edbDataTypeCode.Int16:
                        Devices.Utilities.Serialization.Write(Convert.ToInt16(textBox1.Text), stream);
                        break;

                    case Devices.edbDataTypeCode.Int32:
                        Devices.Utilities.Serialization.Write(Convert.ToInt32(textBox1.Text), stream);
                        break;

                    case Devices.edbDataTypeCode.UInt16:
                        Devices.Utilities.Serialization.Write(Convert.ToUInt16(textBox1.Text), stream);
                        break;

                    case Devices.edbDataTypeCode.UInt32:
                        Devices.Utilities.Serialization.Write(Convert.ToUInt32(textBox1.Text), stream);
                        break;

                    case Devices.edbDataTypeCode.Float:
                        Devices.Utilities.Serialization.Write(Convert.ToSingle(textBox1.Text), stream);
                        break;

                    // String and Bytes land here and return before CommAPI.Write, so nothing is
                    // sent for them.
                    default:
                        return;
                }
                CommAPI.Write(iReg.App.Link, null, key, stream, null);
            }
            catch(Exception ex)
            {
                Program.PostException(ex, true);
            }
        }
    }
}
