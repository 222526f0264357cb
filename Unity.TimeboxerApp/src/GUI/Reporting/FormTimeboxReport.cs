/*
 * Base dialog for timebox reports: a resizable form holding a Crystal Reports viewer and an OK
 * button. On Load it calls the virtual LoadWidgits, which subclasses override to fill their report
 * for _timeboxId from _model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore;
using CrystalDecisions.Shared;

namespace Unity.TimeboxerApp.GUI.Reporting
{
    public class FormTimeboxReport : FormBase
    {
        protected TimeboxerModel _model;
        protected int _timeboxId;
        private System.ComponentModel.IContainer components;
        protected Unity.WidgitLibrary.ButtonBase cmdOk;
        protected CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;

        public FormTimeboxReport(Crownwood.DotNetMagic.Common.VisualStyle style, int timeboxId, TimeboxerModel model)
        {
            _model = model;
            _timeboxId = timeboxId;
            this.Style = style;

            InitializeComponent();
        }

        /// <summary>
        /// Leaves _model null and _timeboxId zero, so only the base LoadWidgits, which does
        /// nothing, can run on a form built this way.
        /// </summary>
        public FormTimeboxReport()
        {
            InitializeComponent();
        }

        protected virtual void LoadWidgits()
        {
            //To be implemented by sub classes
        }


        /// <summary>
        /// Defers report loading to Load, after every constructor, including a subclass's
        /// InitializeComponent, has finished.
        /// </summary>
        private void FormPostTimeboxReport_Load(object sender, EventArgs e)
        {
            LoadWidgits();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmdOk = new Unity.WidgitLibrary.ButtonBase();
            this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdOk.BackColor = System.Drawing.Color.Transparent;
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdOk.ForeColor = System.Drawing.Color.DimGray;
            this.cmdOk.Location = new System.Drawing.Point(294, 290);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = -1;
            this.crystalReportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalReportViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.crystalReportViewer1.DisplayBackgroundEdge = false;
            this.crystalReportViewer1.DisplayGroupTree = false;
            this.crystalReportViewer1.Location = new System.Drawing.Point(9, 9);
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.SelectionFormula = "";
            this.crystalReportViewer1.ShowGroupTreeButton = false;
            this.crystalReportViewer1.Size = new System.Drawing.Size(643, 275);
            this.crystalReportViewer1.TabIndex = 3;
            this.crystalReportViewer1.ViewTimeSelectionFormula = "";
            // 
            // FormTimeboxReport
            // 
            this.ClientSize = new System.Drawing.Size(660, 321);
            this.Controls.Add(this.crystalReportViewer1);
            this.Controls.Add(this.cmdOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "FormTimeboxReport";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 40);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = " ";
            this.Load += new System.EventHandler(this.FormPostTimeboxReport_Load);
            this.ResumeLayout(false);
        }
    }
}
