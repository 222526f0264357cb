/*
 * Shows the application's release notes in a read-only dialog, with text read from a file beside
 * the executable. The designer code builds a docked multiline text box and an Ok button that
 * closes the dialog with DialogResult.OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.TimeboxerCore;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI
{
	/// <summary>
	/// Dialog that shows the application's release notes.
	/// </summary>
	public class FormReleaseNotes : FormBase
	{
		private Unity.WidgitLibrary.TextBoxBase txtReleaseNotes;
		private Unity.WidgitLibrary.ButtonBase cmdOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormReleaseNotes(VisualStyle style):base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The style is set after InitializeComponent, once the controls it applies to exist.
			this.Style = style;

			// The designer marks the box editable, and this switches it off so the notes can only
			// be read.
			txtReleaseNotes.IsEditable = false;
			// File.ReadAllText throws if the file is missing, so the dialog then fails to
			// construct.
			txtReleaseNotes.Text = File.ReadAllText(TimeboxerConfiguration.ApplicationExeFolder + "\\ReleaseNotes.txt");
			// Clearing the selection and moving the caret to the start keeps the text from
			// appearing highlighted.
			txtReleaseNotes.SelectionLength = 0;
			txtReleaseNotes.SelectionStart = 0;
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
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReleaseNotes));
			this.txtReleaseNotes = new Unity.WidgitLibrary.TextBoxBase();
			this.cmdOk = new Unity.WidgitLibrary.ButtonBase();
			this.SuspendLayout();
			// 
			// txtReleaseNotes
			// 
			this.txtReleaseNotes.BackColor = System.Drawing.SystemColors.Window;
			this.txtReleaseNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtReleaseNotes.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtReleaseNotes.ForeColor = System.Drawing.Color.Black;
			this.txtReleaseNotes.IsEditable = true;
			this.txtReleaseNotes.Location = new System.Drawing.Point(5, 5);
			this.txtReleaseNotes.Multiline = true;
			this.txtReleaseNotes.Name = "txtReleaseNotes";
			this.txtReleaseNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtReleaseNotes.Size = new System.Drawing.Size(367, 192);
			this.txtReleaseNotes.TabIndex = 0;
			this.txtReleaseNotes.WordWrap = false;
			// 
			// cmdOk
			// 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdOk.BackColor = System.Drawing.Color.Transparent;            
			this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOk.ForeColor = System.Drawing.Color.DimGray;
			this.cmdOk.Location = new System.Drawing.Point(152, 203);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 1;
			this.cmdOk.Text = "Ok";
			this.cmdOk.UseVisualStyleBackColor = true;
			// 
			// FormReleaseNotes
			// 
			this.ClientSize = new System.Drawing.Size(377, 232);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.txtReleaseNotes);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormReleaseNotes";
			this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Release Notes";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
