/*
 * Shows a table's analysis time and cycle time in two text boxes above a grid of its events. It
 * loads these from an ITimedEventTableX and writes the edited times back. OnContentLoad must run
 * before OnContentCommit, because the commit writes into the table that the load stored.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    public class UserControlTimedEventTable : UserControl
    {
        private ITimedEventTableX iTable;
        private Panel panel1;
        private DbLabel dbLabelAnalysisTime;
        private DbTextBox dbTextBoxCycleTime;
        private DbLabel dbLabelCycleTime;
        private DbTextBox dbTextBoxAnalysisTime;
        private SectionGrid sectionGrid1;
        private IContainer components = null;

        public UserControlTimedEventTable()
        {
            InitializeComponent();

            // These texts stay visible until OnContentLoad replaces them with the table's own
            // values.
            this.dbTextBoxAnalysisTime.Text = "300";
            this.dbTextBoxCycleTime.Text = "305";
        }

        public void OnContentLoad(object obj)
        {
            // If the argument is not an ITimedEventTableX, this yields null and the next line
            // throws.
            this.iTable = (obj as ITimedEventTableX);

            this.dbTextBoxAnalysisTime.Text = this.iTable.AnalysisTime;
            this.dbTextBoxCycleTime.Text = this.iTable.CycleTime;

            this.sectionGrid1.OnContentLoad(this.iTable.Events);
        }

        public void OnContentCommit()
        {
            // Only the two times are copied back; this method does not touch the grid's events.
            this.iTable.AnalysisTime = this.dbTextBoxAnalysisTime.Text;
            this.iTable.CycleTime = this.dbTextBoxCycleTime.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.dbLabelAnalysisTime = new DbLabel();
            this.dbTextBoxAnalysisTime = new DbTextBox();
            this.dbTextBoxCycleTime = new DbTextBox();
            this.dbLabelCycleTime = new DbLabel();
            this.sectionGrid1 = new SectionGrid();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dbTextBoxCycleTime);
            this.panel1.Controls.Add(this.dbLabelCycleTime);
            this.panel1.Controls.Add(this.dbTextBoxAnalysisTime);
            this.panel1.Controls.Add(this.dbLabelAnalysisTime);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(720, 20);
            this.panel1.TabIndex = 0;
            // 
            // dbLabelAnalysisTime
            // 
            this.dbLabelAnalysisTime.Dock = DockStyle.Left;
            this.dbLabelAnalysisTime.Location = new Point(0, 0);
            this.dbLabelAnalysisTime.Name = "dbLabelAnalysisTime";
            this.dbLabelAnalysisTime.ObjectID = 918;
            this.dbLabelAnalysisTime.Size = new Size(84, 20);
            this.dbLabelAnalysisTime.TabIndex = 0;
            this.dbLabelAnalysisTime.Text = "Design";
            this.dbLabelAnalysisTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // dbTextBoxAnalysisTime
            // 
            this.dbTextBoxAnalysisTime.Dock = DockStyle.Left;
            this.dbTextBoxAnalysisTime.Location = new Point(84, 0);
            this.dbTextBoxAnalysisTime.Name = "dbTextBoxAnalysisTime";
            this.dbTextBoxAnalysisTime.ObjectID = 918;
            this.dbTextBoxAnalysisTime.Size = new Size(100, 20);
            this.dbTextBoxAnalysisTime.TabIndex = 1;
            // 
            // dbTextBoxCycleTime
            // 
            this.dbTextBoxCycleTime.Dock = DockStyle.Left;
            this.dbTextBoxCycleTime.Location = new Point(268, 0);
            this.dbTextBoxCycleTime.Name = "dbTextBoxCycleTime";
            this.dbTextBoxCycleTime.ObjectID = 49;
            this.dbTextBoxCycleTime.Size = new Size(100, 20);
            this.dbTextBoxCycleTime.TabIndex = 3;
            // 
            // dbLabelCycleTime
            // 
            this.dbLabelCycleTime.Dock = DockStyle.Left;
            this.dbLabelCycleTime.Location = new Point(184, 0);
            this.dbLabelCycleTime.Name = "dbLabelCycleTime";
            this.dbLabelCycleTime.ObjectID = 49;
            this.dbLabelCycleTime.Size = new Size(84, 20);
            this.dbLabelCycleTime.TabIndex = 2;
            this.dbLabelCycleTime.Text = "Design";
            this.dbLabelCycleTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = DockStyle.Fill;
            this.sectionGrid1.Location = new Point(0, 20);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new Size(720, 627);
            this.sectionGrid1.TabIndex = 1;
            // 
            // UserControlTimedEventTable
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.panel1);
            this.ForeColor = Color.White;
            this.Name = "UserControlTimedEventTable";
            this.Size = new Size(720, 647);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
