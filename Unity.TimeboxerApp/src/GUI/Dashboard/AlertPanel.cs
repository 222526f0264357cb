/*
 * A fixed-size 200×120 panel that shows incoming mentor messages as a read-only log, newest first.
 * Each message is put at the top, and the oldest lines are dropped once the line count exceeds
 * DashboardView.MaxLinesInTicker. Clear empties the log.
 */
using System.Windows.Forms;
using Unity.TimeboxerCore;
using Unity.WidgitLibrary;
using TextBoxBase = Unity.WidgitLibrary.TextBoxBase;

namespace Unity.TimeboxerApp.GUI.Dashboard
{
    public class AlertPanel : CtrlBase
    {
        public AlertPanel()
        {
            InitializeComponent();

            // This replaces the LightGray set in InitializeComponent, so it must run after that
            // call.
            txtTicker.BackColor = DisabledBackColor;
        }

        /// <summary>
        /// Only e.Message is used, so the method can be attached to any handler of this shape. It
        /// sets the textbox text once, and sets it again if lines are trimmed.
        /// </summary>
        public void MentorActionTickerRaised(object sender, MentorEventArgs e)
        {
            // Putting the new message first keeps the newest entry at the top.
            txtTicker.Text = e.Message + "\r\n" + txtTicker.Text;
            if (txtTicker.Lines.Length > DashboardView.MaxLinesInTicker)
            {
                var l = new System.Collections.Generic.List<string>(txtTicker.Lines);
                // Lines are removed from the end, which holds the oldest messages. For example,
                // with a cap of 3 and 4 lines, only the last line is removed.
                while (l.Count > DashboardView.MaxLinesInTicker)
                    l.RemoveAt(l.Count - 1);
                txtTicker.Lines = l.ToArray();
            }
            txtTicker.ScrollToCaret();
        }

        public void Clear()
        {
            txtTicker.Clear();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private GroupBoxBase gpTicker;
        private TextBoxBase txtTicker;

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
            this.components = new System.ComponentModel.Container();
            this.gpTicker = new GroupBoxBase(this.components);
            this.txtTicker = new TextBoxBase();
            this.gpTicker.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpTicker
            // 
            this.gpTicker.Controls.Add(this.txtTicker);
            this.gpTicker.Dock = DockStyle.Fill;
            this.gpTicker.ForeColor = System.Drawing.Color.Purple;
            this.gpTicker.Location = new System.Drawing.Point(3, 3);
            this.gpTicker.MinimumSize = new System.Drawing.Size(100, 100);
            this.gpTicker.Name = "gpTicker";
            this.gpTicker.Padding = new Padding(5);
            this.gpTicker.Size = new System.Drawing.Size(194, 114);
            this.gpTicker.TabIndex = 2;
            this.gpTicker.TabStop = false;
            this.gpTicker.Text = "Log";
            // 
            // txtTicker
            // 
            this.txtTicker.BackColor = System.Drawing.Color.LightGray;
            this.txtTicker.Dock = DockStyle.Fill;
            this.txtTicker.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTicker.ForeColor = System.Drawing.Color.Black;
            this.txtTicker.IsEditable = false;
            this.txtTicker.Location = new System.Drawing.Point(5, 18);
            this.txtTicker.Multiline = true;
            this.txtTicker.Name = "txtTicker";
            this.txtTicker.ReadOnly = true;
            this.txtTicker.ScrollBars = ScrollBars.Vertical;
            this.txtTicker.Size = new System.Drawing.Size(184, 91);
            this.txtTicker.TabIndex = 0;
            // 
            // AlertPanel
            // 
            this.Controls.Add(this.gpTicker);
            this.MaximumSize = new System.Drawing.Size(200, 120);
            this.MinimumSize = new System.Drawing.Size(200, 120);
            this.Name = "AlertPanel";
            this.Padding = new Padding(3);
            this.Size = new System.Drawing.Size(200, 120);
            this.gpTicker.ResumeLayout(false);
            this.gpTicker.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
