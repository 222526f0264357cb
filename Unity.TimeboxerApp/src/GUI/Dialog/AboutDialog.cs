using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Unity.WidgitLibrary;
using Unity.TimeboxerApp.Deployment;
using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI.Dialog {
	/// <summary>
	/// Summary description for AboutDialog.
	/// </summary>
	public class AboutDialog : Unity.WidgitLibrary.FormBase {

		private System.ComponentModel.IContainer components;

		private Unity.WidgitLibrary.PanelBase panelBase1;
		private Label lblBetaVersion;
		private Unity.WidgitLibrary.LabelBase lblVersion;
		private Unity.WidgitLibrary.LabelBase lblCopyright;
		private LinkLabel webLink;
		private Unity.WidgitLibrary.LabelBase lblEngineVersion;
		private Unity.WidgitLibrary.LabelBase lblSerial;

		public AboutDialog(TimeboxerDisplayState displayState) {
			InitializeComponent();

			this.Style = displayState.DisplayStyle;
			this.lblVersion.Text = "Timebox Manager - Version ";
			this.lblVersion.Text += Assembly.GetExecutingAssembly().GetName().Version.ToString();

			this.lblEngineVersion.Text = "Timeboxing Engine - Version ";
			this.lblEngineVersion.Text += TimeboxerConfiguration.EngineVersion.ToString();

			this.webLink.Text = Properties.Settings.Default.WebLink;

			// Only the first AssemblyCopyrightAttribute is read, and indexing [0] throws if the
			// assembly declares none.
			lblCopyright.Text = ((AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(
									typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;

			lblBetaVersion.Visible = false;
			lblSerial.Visible = true;
			// A product licence wins; without one the label shows the trial expiry in the current
			// culture's short date format.
			if (LicenseUtil.DoesProductLicenseExist()) {
				lblSerial.Text = "Serial Number - " + LicenseUtil.GetSerialNumber();
			} else {
				lblSerial.Text = "Trial Version - Expires on " + TrialUtil.GetTrialExpiryDate().ToShortDateString();
			}
		}

		private void webLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// The setting is read again instead of webLink.Text, so changing the label text does
			// not change the address that opens.
			System.Diagnostics.Process.Start(Unity.TimeboxerApp.Properties.Settings.Default.WebLink);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.panelBase1 = new Unity.WidgitLibrary.PanelBase(this.components);
            this.lblBetaVersion = new System.Windows.Forms.Label();
            this.lblVersion = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblCopyright = new Unity.WidgitLibrary.LabelBase(this.components);
            this.webLink = new System.Windows.Forms.LinkLabel();
            this.lblEngineVersion = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblSerial = new Unity.WidgitLibrary.LabelBase(this.components);
            this.SuspendLayout();
            // 
            // panelBase1
            // 
            this.panelBase1.BackColor = System.Drawing.Color.White;
            this.panelBase1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBase1.BackgroundImage")));
            this.panelBase1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelBase1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBase1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBase1.Location = new System.Drawing.Point(0, 0);
            this.panelBase1.Name = "panelBase1";
            this.panelBase1.Size = new System.Drawing.Size(424, 100);
            this.panelBase1.TabIndex = 5;
            // 
            // lblBetaVersion
            // 
            this.lblBetaVersion.AutoSize = true;
            this.lblBetaVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblBetaVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBetaVersion.Location = new System.Drawing.Point(19, 107);
            this.lblBetaVersion.Name = "lblBetaVersion";
            this.lblBetaVersion.Size = new System.Drawing.Size(166, 16);
            this.lblBetaVersion.TabIndex = 4;
            this.lblBetaVersion.Text = "Beta Version - Expires ";
            this.lblBetaVersion.Visible = false;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.Purple;
            this.lblVersion.Location = new System.Drawing.Point(20, 125);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(176, 13);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "Timebox Manager - Version x.x.x.x";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.ForeColor = System.Drawing.Color.Purple;
            this.lblCopyright.Location = new System.Drawing.Point(21, 195);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(31, 13);
            this.lblCopyright.TabIndex = 1;
            this.lblCopyright.Text = "xxxx";
            // 
            // webLink
            // 
            this.webLink.AutoSize = true;
            this.webLink.BackColor = System.Drawing.Color.Transparent;
            this.webLink.Location = new System.Drawing.Point(20, 177);
            this.webLink.Name = "webLink";
            this.webLink.Size = new System.Drawing.Size(170, 13);
            this.webLink.TabIndex = 6;
            this.webLink.TabStop = true;
            this.webLink.Text = "www.timebox.example";
            this.webLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.webLink_LinkClicked);
            // 
            // lblEngineVersion
            // 
            this.lblEngineVersion.AutoSize = true;
            this.lblEngineVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblEngineVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEngineVersion.ForeColor = System.Drawing.Color.Purple;
            this.lblEngineVersion.Location = new System.Drawing.Point(20, 142);
            this.lblEngineVersion.Name = "lblEngineVersion";
            this.lblEngineVersion.Size = new System.Drawing.Size(180, 13);
            this.lblEngineVersion.TabIndex = 7;
            this.lblEngineVersion.Text = "Timeboxing Engine - Version x.x.x.x";
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.BackColor = System.Drawing.Color.Transparent;
            this.lblSerial.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerial.ForeColor = System.Drawing.Color.Purple;
            this.lblSerial.Location = new System.Drawing.Point(21, 108);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(95, 13);
            this.lblSerial.TabIndex = 8;
            this.lblSerial.Text = "Serial No - xxxx";
            // 
            // AboutDialog
            // 
            this.ClientSize = new System.Drawing.Size(424, 215);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.lblEngineVersion);
            this.Controls.Add(this.webLink);
            this.Controls.Add(this.panelBase1);
            this.Controls.Add(this.lblBetaVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.MaximizeBox = false;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Timebox Manager";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
