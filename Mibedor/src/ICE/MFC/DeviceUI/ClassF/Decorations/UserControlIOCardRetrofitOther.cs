/*
 * Shows one retrofit I/O card as a scrollable form with its name and four labelled grids, one for
 * each channel category. OnContentLoad fills the grids from the card's channels, filtered by type
 * and direction, and sets the inherited de flag while it does so. OnContentCommit passes the
 * commit on to each grid. The panels dock to the top in child-index order, giving discrete inputs
 * at y 0, discrete outputs at 150, analog outputs at 397 and frequency outputs at 500.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
	/// <summary>
	/// Shows a retrofit card's name and four channel grids: discrete inputs, discrete outputs,
	/// analog outputs and frequency outputs.
	/// </summary>
	internal class UserControlIOCardRetrofitOther : UserControlIOCard
	{
		/// <summary>
		/// Each grid fills its panel below a 13-pixel label, so the discrete-input grid gets 150 −
		/// 13 = 137 pixels.
		/// </summary>
		private Panel panelDiscreteInputs;
		private SectionGrid sectionGridDiscreteInputs;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelDiscreteInputs;
		private Panel panelDiscreteOutputs;
		private SectionGrid sectionGridDiscreteOutputs;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelDiscreteOutputs;
		private Panel panelAnalogOutputs;
		private SectionGrid sectionGridAnalogOutputs;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelAnalogOutputs;
		private Panel panelFrequencyOutputs;
		private SectionGrid sectionGridFrequencyOutputs;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelFrequencyOutputs;
		private Mibedor.ICE.MFC.Decorations.DbTextBox dbTextBoxCardName;

		private System.ComponentModel.IContainer components = null;

		public UserControlIOCardRetrofitOther()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The card goes to the base, which stores it as iCard for OnContentLoad to test.
		/// </summary>
		public UserControlIOCardRetrofitOther(IAcanthaIOCardRetrofit pICard) : base(pICard)
		{
			InitializeComponent();
			// The panels total 603 pixels in height, so scroll bars appear when the control is
			// shorter than that.
			this.AutoScroll = true;
		}

		public override void OnContentLoad()
		{
			// Only a retrofit card is loaded; for any other card type the name box and grids keep
			// their current contents.
			if (iCard is IAcanthaIOCardRetrofit)
			{
				// The name goes to the base's card-name box, the one shown above the grids.
				base.OnContentLoad();
				// de stays true for the whole load and is reset only after all four grids are
				// filled.
				de = true;

				// The is check above guarantees that retro is not null here.
				IAcanthaIOCardRetrofit retro = iCard as IAcanthaIOCardRetrofit;

				dbTextBoxCardName.Text = retro.Name;
				// Each grid receives only the channels matching its type and direction, so a
				// channel appears in at most one grid.
				sectionGridDiscreteInputs.OnContentLoad(retro.GetChannels(edbChannelType.Discrete, edbDataDirection.Input));
				sectionGridDiscreteOutputs.OnContentLoad(retro.GetChannels(edbChannelType.Discrete, edbDataDirection.Output));
				sectionGridAnalogOutputs.OnContentLoad(retro.GetChannels(edbChannelType.Analog, edbDataDirection.Output));
				sectionGridFrequencyOutputs.OnContentLoad(retro.GetChannels(edbChannelType.Frequency, edbDataDirection.Output));

				// With no try/finally, an exception from GetChannels or a grid load leaves de set
				// to true.
				de = false;
			}
		}
		/// <summary>
		/// Unlike loading, commit does not check the card type, so each grid commits whatever it
		/// last loaded.
		/// </summary>
		public override void OnContentCommit()
		{
			// Commit is called on direct children that are SectionGrid or UserControlIOCardH2S,
			// then on the four channel grids held inside their panels.
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is SectionGrid)
					(ctrl as SectionGrid).OnContentCommit();
				else if(ctrl is UserControlIOCardH2S)
					(ctrl as UserControlIOCardH2S).OnContentCommit();
			}
			// The grids are committed in the same order they were loaded.
			sectionGridDiscreteInputs.OnContentCommit();
			sectionGridDiscreteOutputs.OnContentCommit();
			sectionGridAnalogOutputs.OnContentCommit();
			sectionGridFrequencyOutputs.OnContentCommit();
		}

		/// <summary>
		/// components is disposed only when disposing is true; the base call then releases the
		/// child controls.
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelFrequencyOutputs = new System.Windows.Forms.Panel();
			this.sectionGridFrequencyOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.dbLabelFrequencyOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.panelAnalogOutputs = new System.Windows.Forms.Panel();
			this.sectionGridAnalogOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.dbLabelAnalogOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.panelDiscreteOutputs = new System.Windows.Forms.Panel();
			this.sectionGridDiscreteOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.dbLabelDiscreteOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.panelDiscreteInputs = new System.Windows.Forms.Panel();
			this.sectionGridDiscreteInputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.dbLabelDiscreteInputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.dbTextBoxCardName = new Mibedor.ICE.MFC.Decorations.DbTextBox();
			this.panelFrequencyOutputs.SuspendLayout();
			this.panelAnalogOutputs.SuspendLayout();
			this.panelDiscreteOutputs.SuspendLayout();
			this.panelDiscreteInputs.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFrequencyOutputs
			// 
			this.panelFrequencyOutputs.Controls.Add(this.sectionGridFrequencyOutputs);
			this.panelFrequencyOutputs.Controls.Add(this.dbLabelFrequencyOutputs);
			this.panelFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFrequencyOutputs.Location = new System.Drawing.Point(0, 500);
			this.panelFrequencyOutputs.Name = "panelFrequencyOutputs";
			this.panelFrequencyOutputs.Size = new System.Drawing.Size(758, 103);
			this.panelFrequencyOutputs.TabIndex = 11;
			// 
			// sectionGridFrequencyOutputs
			// 
			this.sectionGridFrequencyOutputs.AllowDrop = true;
			this.sectionGridFrequencyOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGridFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionGridFrequencyOutputs.Location = new System.Drawing.Point(0, 13);
			this.sectionGridFrequencyOutputs.Name = "sectionGridFrequencyOutputs";
			this.sectionGridFrequencyOutputs.Size = new System.Drawing.Size(758, 90);
			this.sectionGridFrequencyOutputs.TabIndex = 3;
			// 
			// dbLabelFrequencyOutputs
			// 
			this.dbLabelFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.dbLabelFrequencyOutputs.Location = new System.Drawing.Point(0, 0);
			this.dbLabelFrequencyOutputs.Name = "dbLabelFrequencyOutputs";
			this.dbLabelFrequencyOutputs.ObjectID = 221;
			this.dbLabelFrequencyOutputs.Size = new System.Drawing.Size(758, 13);
			this.dbLabelFrequencyOutputs.TabIndex = 2;
			this.dbLabelFrequencyOutputs.Text = "Design";
			this.dbLabelFrequencyOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelAnalogOutputs
			// 
			this.panelAnalogOutputs.Controls.Add(this.sectionGridAnalogOutputs);
			this.panelAnalogOutputs.Controls.Add(this.dbLabelAnalogOutputs);
			this.panelAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelAnalogOutputs.Location = new System.Drawing.Point(0, 397);
			this.panelAnalogOutputs.Name = "panelAnalogOutputs";
			this.panelAnalogOutputs.Size = new System.Drawing.Size(758, 103);
			this.panelAnalogOutputs.TabIndex = 9;
			// 
			// sectionGridAnalogOutputs
			// 
			this.sectionGridAnalogOutputs.AllowDrop = true;
			this.sectionGridAnalogOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGridAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionGridAnalogOutputs.Location = new System.Drawing.Point(0, 13);
			this.sectionGridAnalogOutputs.Name = "sectionGridAnalogOutputs";
			this.sectionGridAnalogOutputs.Size = new System.Drawing.Size(758, 90);
			this.sectionGridAnalogOutputs.TabIndex = 3;
			// 
			// dbLabelAnalogOutputs
			// 
			this.dbLabelAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.dbLabelAnalogOutputs.Location = new System.Drawing.Point(0, 0);
			this.dbLabelAnalogOutputs.Name = "dbLabelAnalogOutputs";
			this.dbLabelAnalogOutputs.ObjectID = 217;
			this.dbLabelAnalogOutputs.Size = new System.Drawing.Size(758, 13);
			this.dbLabelAnalogOutputs.TabIndex = 2;
			this.dbLabelAnalogOutputs.Text = "Design";
			this.dbLabelAnalogOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelDiscreteOutputs
			// 
			this.panelDiscreteOutputs.Controls.Add(this.sectionGridDiscreteOutputs);
			this.panelDiscreteOutputs.Controls.Add(this.dbLabelDiscreteOutputs);
			this.panelDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDiscreteOutputs.Location = new System.Drawing.Point(0, 150);
			this.panelDiscreteOutputs.Name = "panelDiscreteOutputs";
			this.panelDiscreteOutputs.Size = new System.Drawing.Size(758, 247);
			this.panelDiscreteOutputs.TabIndex = 5;
			// 
			// sectionGridDiscreteOutputs
			// 
			this.sectionGridDiscreteOutputs.AllowDrop = true;
			this.sectionGridDiscreteOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGridDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionGridDiscreteOutputs.Location = new System.Drawing.Point(0, 13);
			this.sectionGridDiscreteOutputs.Name = "sectionGridDiscreteOutputs";
			this.sectionGridDiscreteOutputs.Size = new System.Drawing.Size(758, 234);
			this.sectionGridDiscreteOutputs.TabIndex = 3;
			// 
			// dbLabelDiscreteOutputs
			// 
			this.dbLabelDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.dbLabelDiscreteOutputs.Location = new System.Drawing.Point(0, 0);
			this.dbLabelDiscreteOutputs.Name = "dbLabelDiscreteOutputs";
			this.dbLabelDiscreteOutputs.ObjectID = 219;
			this.dbLabelDiscreteOutputs.Size = new System.Drawing.Size(758, 13);
			this.dbLabelDiscreteOutputs.TabIndex = 2;
			this.dbLabelDiscreteOutputs.Text = "Design";
			this.dbLabelDiscreteOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelDiscreteInputs
			// 
			this.panelDiscreteInputs.Controls.Add(this.sectionGridDiscreteInputs);
			this.panelDiscreteInputs.Controls.Add(this.dbLabelDiscreteInputs);
			this.panelDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDiscreteInputs.Location = new System.Drawing.Point(0, 0);
			this.panelDiscreteInputs.Name = "panelDiscreteInputs";
			this.panelDiscreteInputs.Size = new System.Drawing.Size(758, 150);
			this.panelDiscreteInputs.TabIndex = 3;
			// 
			// sectionGridDiscreteInputs
			// 
			this.sectionGridDiscreteInputs.AllowDrop = true;
			this.sectionGridDiscreteInputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGridDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionGridDiscreteInputs.Location = new System.Drawing.Point(0, 13);
			this.sectionGridDiscreteInputs.Name = "sectionGridDiscreteInputs";
			this.sectionGridDiscreteInputs.Size = new System.Drawing.Size(758, 137);
			this.sectionGridDiscreteInputs.TabIndex = 3;
			// 
			// dbLabelDiscreteInputs
			// 
			this.dbLabelDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Top;
			this.dbLabelDiscreteInputs.Location = new System.Drawing.Point(0, 0);
			this.dbLabelDiscreteInputs.Name = "dbLabelDiscreteInputs";
			this.dbLabelDiscreteInputs.ObjectID = 218;
			this.dbLabelDiscreteInputs.Size = new System.Drawing.Size(758, 13);
			this.dbLabelDiscreteInputs.TabIndex = 2;
			this.dbLabelDiscreteInputs.Text = "Design";
			this.dbLabelDiscreteInputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dbTextBoxCardName
			// 
			this.dbTextBoxCardName.Dock = System.Windows.Forms.DockStyle.Left;
			this.dbTextBoxCardName.Location = new System.Drawing.Point(80, 0);
			this.dbTextBoxCardName.MaxLength = 20;
			this.dbTextBoxCardName.Name = "dbTextBoxCardName";
			this.dbTextBoxCardName.ObjectID = -1;
			this.dbTextBoxCardName.Size = new System.Drawing.Size(150, 20);
			this.dbTextBoxCardName.TabIndex = 1;
			// 
			// UserControlIOCardRetrofitOther
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.panelFrequencyOutputs);
			this.Controls.Add(this.panelAnalogOutputs);
			this.Controls.Add(this.panelDiscreteOutputs);
			this.Controls.Add(this.panelDiscreteInputs);
			this.Name = "UserControlIOCardRetrofitOther";
			this.Size = new System.Drawing.Size(758, 680);
			this.Controls.SetChildIndex(this.panelDiscreteInputs, 0);
			this.Controls.SetChildIndex(this.panelDiscreteOutputs, 0);
			this.Controls.SetChildIndex(this.panelAnalogOutputs, 0);
			this.Controls.SetChildIndex(this.panelFrequencyOutputs, 0);
			this.panelFrequencyOutputs.ResumeLayout(false);
			this.panelAnalogOutputs.ResumeLayout(false);
			this.panelDiscreteOutputs.ResumeLayout(false);
			this.panelDiscreteInputs.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
