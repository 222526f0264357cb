using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Alnonix.Controls
{
	/// <summary>
	/// Summary description for about.
	/// </summary>
	internal class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cOKButton;
		/// <summary>
		/// Supplies every value shown on Load, which reads it without a null check, so it must be
		/// set before the form is shown.
		/// </summary>
		private AlnonixUserControl m_OwningControl = null;
		private PictureBox cProductBitmap;
		private Label cProduct;
		private Label cCopyright;
		private LinkLabel cCompanyLink;
		private GroupBox cGroupBox1;
		private TextBox cVersion;
		/// <summary>
		/// When true, Load builds an extra line holding the design-time license and version.
		/// </summary>
		private bool m_fDesignerInfo = false;
		private PictureBox cLargeProductPicture;
		private Button cOrderButton;
		private ToolTip cToolTip;
	private System.ComponentModel.IContainer components;


		internal AboutForm(AlnonixUserControl Control, Boolean fDesignerInfo)
		{
			m_OwningControl = Control;
			m_fDesignerInfo = fDesignerInfo;

		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		///
		private void InitializeComponent()
		{
	this.components = new System.ComponentModel.Container();
			this.cOKButton = new System.Windows.Forms.Button();
			this.cProductBitmap = new System.Windows.Forms.PictureBox();
			this.cProduct = new System.Windows.Forms.Label();
			this.cCopyright = new System.Windows.Forms.Label();
			this.cCompanyLink = new System.Windows.Forms.LinkLabel();
			this.cGroupBox1 = new System.Windows.Forms.GroupBox();
			this.cVersion = new System.Windows.Forms.TextBox();
			this.cLargeProductPicture = new System.Windows.Forms.PictureBox();
			this.cOrderButton = new System.Windows.Forms.Button();
			this.cToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.cProductBitmap)).BeginInit();
			this.cGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cLargeProductPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// cOKButton
			// 
			this.cOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cOKButton.Location = new System.Drawing.Point(473, 292);
			this.cOKButton.Name = "cOKButton";
			this.cOKButton.Size = new System.Drawing.Size(66, 24);
			this.cOKButton.TabIndex = 0;
			this.cOKButton.Text = "Close";
			// 
			// cProductBitmap
			// 
			this.cProductBitmap.ErrorImage = null;
			this.cProductBitmap.InitialImage = null;
			this.cProductBitmap.Location = new System.Drawing.Point(205, 15);
			this.cProductBitmap.Name = "cProductBitmap";
			this.cProductBitmap.Size = new System.Drawing.Size(32, 32);
			this.cProductBitmap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.cProductBitmap.TabIndex = 1;
			this.cProductBitmap.TabStop = false;
			// 
			// cProduct
			// 
			this.cProduct.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.cProduct.Location = new System.Drawing.Point(248, 15);
			this.cProduct.Name = "cProduct";
			this.cProduct.Size = new System.Drawing.Size(291, 46);
			this.cProduct.TabIndex = 2;
			this.cProduct.Text = "?";
			// 
			// cCopyright
			// 
			this.cCopyright.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.cCopyright.Location = new System.Drawing.Point(202, 61);
			this.cCopyright.Name = "cCopyright";
			this.cCopyright.Size = new System.Drawing.Size(337, 39);
			this.cCopyright.TabIndex = 3;
			this.cCopyright.Text = "?";
			// 
			// cCompanyLink
			// 
			this.cCompanyLink.Location = new System.Drawing.Point(202, 107);
			this.cCompanyLink.Name = "cCompanyLink";
			this.cCompanyLink.Size = new System.Drawing.Size(153, 23);
			this.cCompanyLink.TabIndex = 3;
			this.cCompanyLink.TabStop = true;
			this.cCompanyLink.Text = "Alnonix, Inc.";
			this.cCompanyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cCompanyLink_LinkClicked);
			// 
			// cGroupBox1
			// 
			this.cGroupBox1.Controls.Add(this.cVersion);
			this.cGroupBox1.Location = new System.Drawing.Point(205, 139);
			this.cGroupBox1.Name = "cGroupBox1";
			this.cGroupBox1.Size = new System.Drawing.Size(334, 147);
			this.cGroupBox1.TabIndex = 7;
			this.cGroupBox1.TabStop = false;
			// 
			// cVersion
			// 
			this.cVersion.BackColor = System.Drawing.SystemColors.Control;
			this.cVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.cVersion.Location = new System.Drawing.Point(8, 16);
			this.cVersion.Multiline = true;
			this.cVersion.Name = "cVersion";
			this.cVersion.ReadOnly = true;
			this.cVersion.Size = new System.Drawing.Size(320, 121);
			this.cVersion.TabIndex = 6;
			this.cVersion.Text = "textBox1";
			// 
			// cLargeProductPicture
			// 
			this.cLargeProductPicture.BackColor = System.Drawing.Color.White;
			this.cLargeProductPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.cLargeProductPicture.ErrorImage = null;
			this.cLargeProductPicture.InitialImage = null;
			this.cLargeProductPicture.Location = new System.Drawing.Point(0, 0);
			this.cLargeProductPicture.Name = "cLargeProductPicture";
			this.cLargeProductPicture.Size = new System.Drawing.Size(190, 325);
			this.cLargeProductPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.cLargeProductPicture.TabIndex = 8;
			this.cLargeProductPicture.TabStop = false;
			// 
			// cOrderButton
			// 
			this.cOrderButton.Location = new System.Drawing.Point(205, 292);
			this.cOrderButton.Name = "cOrderButton";
			this.cOrderButton.Size = new System.Drawing.Size(109, 24);
			this.cOrderButton.TabIndex = 5;
			this.cOrderButton.Text = "Order...";
			this.cOrderButton.Click += new System.EventHandler(this.cOrderButton_Click);
			// 
			// cToolTip
			// 
			this.cToolTip.AutoPopDelay = 20000;
			this.cToolTip.InitialDelay = 500;
			this.cToolTip.IsBalloon = true;
			this.cToolTip.ReshowDelay = 100;
			this.cToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.cToolTip.ToolTipTitle = "Automatic Updates";
			// 
			// AboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cOKButton;
			this.ClientSize = new System.Drawing.Size(551, 323);
			this.Controls.Add(this.cOrderButton);
			this.Controls.Add(this.cLargeProductPicture);
			this.Controls.Add(this.cGroupBox1);
			this.Controls.Add(this.cCompanyLink);
			this.Controls.Add(this.cCopyright);
			this.Controls.Add(this.cProduct);
			this.Controls.Add(this.cProductBitmap);
			this.Controls.Add(this.cOKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Alnonix, Inc.";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.cProductBitmap)).EndInit();
			this.cGroupBox1.ResumeLayout(false);
			this.cGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cLargeProductPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	private void AboutForm_Load(object sender, System.EventArgs e)
	{
		System.Reflection.Assembly asm;
		Object[] attributes;
		string[] asVer;

		//	Set the icon
		this.Icon = m_OwningControl.ProductIcon;
		//	Set the product bitmap
		cVersion.Text = "";
		// With no order link the button is disabled, so a click never reaches cOrderButton_Click
		// with an empty link.
		if (m_OwningControl.OrderLink == "")
		{
			cOrderButton.Enabled = false;
		}

		this.cProductBitmap.Image = m_OwningControl.ProductBitmap;
		this.cLargeProductPicture.Image = m_OwningControl.LargeProductBitmap;

	  //	Get details about this product's assembly
		asm = System.Reflection.Assembly.GetAssembly(m_OwningControl.GetType());
		
		//	get the product name and version
		attributes = asm.GetCustomAttributes (typeof(System.Reflection.AssemblyTitleAttribute), true);
		// Only the first attribute is read; if the assembly has no title attribute, cProduct keeps
		// the designer text "?".
		if (attributes.GetLength(0) > 0)
		{
			System.Reflection.AssemblyTitleAttribute outer;
			
			outer = (System.Reflection.AssemblyTitleAttribute)attributes[0];
			// The limit of 3 keeps the tail together: "2.5.1234.0" splits into "2", "5", "1234.0",
			// so the title reads "Title 2.5". ProductVersion needs at least one dot because
			// asVer[1] is read.
			asVer = m_OwningControl.ProductVersion.Split (new char[]{'.'}	, 3);
			this.cProduct.Text = 
				string.Format ("{0} {1}.{2}", outer.Title, asVer[0], asVer[1]);
		}

		attributes = asm.GetCustomAttributes (typeof(System.Reflection.AssemblyCopyrightAttribute), true);
		if (attributes.GetLength(0) > 0)
		{
			System.Reflection.AssemblyCopyrightAttribute outer;
			
			outer = (System.Reflection.AssemblyCopyrightAttribute)attributes[0];
			this.cCopyright.Text = outer.Copyright;
		}

		//	Version information
		string sDesignInfo = "";

		// Each empty design value is shown as "n/a", e.g. an empty DesignLicense gives "Design
		// Time License Used: n/a".
		if (m_fDesignerInfo)
		{
			sDesignInfo = "Design Time License Used: " + 
				((m_OwningControl.DesignLicense == "") ? "n/a" : m_OwningControl.DesignLicense);
			sDesignInfo += " Version : " +
				((m_OwningControl.DesignVersion == "") ? "n/a" : m_OwningControl.DesignVersion);
		}
		
		// Five lines: name and version, a blank line, the license or demo text, a blank line, and
		// the design info, which stays an empty string unless m_fDesignerInfo is set.
		string [] asVersionInfo = 
			{
			m_OwningControl.ProductName + " - Assembly Version " + m_OwningControl.ProductVersion,
			"",
			(m_OwningControl.License == "") ? "Demo Version/Run-time Only" : "License " + m_OwningControl.License,
			"", sDesignInfo
		};

		cVersion.Lines = asVersionInfo;
	}

	private void cCompanyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs evArgs)
	{
		cCompanyLink.Links[0].Visited = true;
		try
		{
			System.Diagnostics.Process.Start("http://www.alnonix.example");
		}
		catch(Exception err)
		{
			MessageClass.ErrorMessage("Your web browser could not be started: " + err.ToString());
		}
	}

	private void cHelpButton_Click(object sender, System.EventArgs e)
	{
		// The page name is appended straight onto HelpFileName; no separator is added.
		Help.ShowHelp(this, m_OwningControl.HelpFileName + "r_about.html", HelpNavigator.TableOfContents);
	}

	private void cOrderButton_Click(object sender, System.EventArgs e)
	{
		// This marks the company link as visited, not the Order button.
		cCompanyLink.Links[0].Visited = true;
		try
		{
			System.Diagnostics.Process.Start(m_OwningControl.OrderLink);
		}
		catch(Exception err)
		{
			MessageClass.ErrorMessage("Your web browser could not be started: " + err.ToString());
		}
	}
	}
}
