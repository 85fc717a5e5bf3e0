/*
 * A picture box that draws a stretched speech-bubble image with a white bold message label over
 * most of it and a "Close" label near the bottom-right corner. Setting Message updates the label's
 * text straight away, and every resize recomputes both labels from the control's current size.
 * Clicking Close hides the bubble and records messageNum as seen through BaseUserPreferences. The
 * control's size is held between 180x80 and 267x138.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    public class CustomControl_SpeechBox : System.Windows.Forms.PictureBox
    {
        /// <summary>
        /// Updates the label as well as the backing value, so a new message shows at once without
        /// waiting for a resize.
        /// </summary>
        public string Message { get { return message; } 
            set {
                message = value;
                if (msgLbl != null) msgLbl.Text = this.message;
            } }

        /// <summary>
        /// This number is passed to BaseUserPreferences.SetToSeen when the user clicks Close.
        /// </summary>
        public int messageNum { get; set; }
        Label msgLbl = null;
        Label closeLbl = null;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The default greeting is what the label shows until Message is set; the constructor shows
        /// a null value as an empty string.
        /// </summary>
        string message { get; set; } = "Message: Hello! Welcome to the GCS UI!";

        public CustomControl_SpeechBox()
		{
            InitializeComponent();
			
            this.BackgroundImage = Resources.SpBubble_Blue1;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            
            this.BackColor = Color.Transparent;
            // Any size request outside these bounds is clamped by the control, and the resize
            // handler then lays the labels out again for the clamped size.
            this.MinimumSize = new System.Drawing.Size(180, 80);
            this.MaximumSize = new System.Drawing.Size(267, 138);

            msgLbl = new Label();
            msgLbl.Text = message != null ? message : "";
            msgLbl.BackColor = Color.Transparent;
            // Label size is taken from the control's size at construction, leaving a 30 px strip
            // at the bottom for the close label.
            msgLbl.Width = this.Width;
            msgLbl.ForeColor = Color.White;
            msgLbl.Height = this.Height - 30;
            msgLbl.AutoSize = false;
            msgLbl.Padding = new Padding(6);
            Font efont = new Font("Segoe UI", 7, FontStyle.Bold);
            msgLbl.Font = efont;
            this.Controls.Add(msgLbl);

            closeLbl = new Label();
            closeLbl.Text = "Close";
            closeLbl.BackColor = Color.Transparent;
            closeLbl.AutoSize = false;
            this.Controls.Add(closeLbl);
            closeLbl.Click += CloseLbl_Click;

            Point objectPoint;
            objectPoint = new Point();
            objectPoint.Y = this.Location.Y + this.Height - 30;
            objectPoint.X = this.Location.X + this.Width- 40;
            closeLbl.Location = objectPoint;
            // From the first resize on, layout follows the handler's 40 px offsets, not the ones
            // used in the constructor.
            this.Resize += CustomControl_SpeechBox_Resize;
        }

        /// <summary>
        /// Hiding rather than disposing keeps the control and its message available, so it can be
        /// shown again.
        /// </summary>
        private void CloseLbl_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            BaseUserPreferences.SetToSeen(this.messageNum);
        }

        private void CustomControl_SpeechBox_Resize(object sender, EventArgs e)
        {
            msgLbl.Text = message;
            msgLbl.Width = this.Width;
            msgLbl.Height = this.Height-40;
            msgLbl.AutoSize = false;


            Point objectPoint;
            objectPoint = new Point();
            // Offsets are relative to the control's own corner; at the maximum size of 267x138 the
            // close label sits at (227, 98) and the message label is 267x98.
            objectPoint.Y = this.Height - 40;
            objectPoint.X = this.Width - 40;

            closeLbl.Location = objectPoint;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            
            // Call the OnPaint method of the base class.
            base.OnPaint(pe);
        }

        /// <summary>
        /// Releases the components container created in InitializeComponent, but only when called
        /// from Dispose() and not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
		}
	}
}
