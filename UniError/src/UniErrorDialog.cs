/*
 * Shows an error as a fixed-size dialog whose MsgID, Cause, Tip and ResultOfError properties read
 * and write label text directly, while the exception is kept in a field. On Load, the exception's
 * source, message and stack trace fill read-only boxes, the full designed height is stored, and
 * the window shrinks to end just below the OK button. The Advanced button restores the stored
 * height, which reveals the debug group. Exception must be set before the form is shown, because
 * Load reads its members.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;

namespace UniError
{
	public class UniErrorDialog : System.Windows.Forms.Form, IUniErrorDialog
	{
		#region Private variables

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.PictureBox picErrorIcon;
		private System.Windows.Forms.GroupBox grpTip;
		private System.Windows.Forms.Label lblCause;
		private System.Windows.Forms.Label lblMsgID;
		private System.Windows.Forms.Label lblTip;
		private System.Windows.Forms.GroupBox grpDebugInformation;
		private System.Windows.Forms.TextBox txtStackTrace;
		private System.Windows.Forms.Label lblStackTrace;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtSource;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button cmdAdvanced;
		private System.Windows.Forms.Label lblResultOfError;

		/// <summary>
		/// Full outer height of the designed form, captured in Load before shrinking and restored
		/// by the Advanced button.
		/// </summary>
		private int _advancedDialogHeight;
		private Exception _exception;

		#endregion

		#region Public Properties

		/// <summary>
		/// Error message id 
		/// </summary>
		public string MsgID 
		{
			get 
			{
				return lblMsgID.Text; 
			}
			set 
			{
				lblMsgID.Text = value; 
			}
		}

		/// <summary>
		/// Cause of the error
		/// </summary>
		public string Cause 
		{
			get 
			{ 
				return lblCause.Text; 
			}
			set
			{
				lblCause.Text = value;
			}
		}

		/// <summary>
		/// Get or set Tip property of the dialog
		/// </summary>
		public string Tip 
		{
			get 
			{ 
				return lblTip.Text; 
			}

			set 
			{ 
				lblTip.Text = value; 
			}
		}

		/// <summary>
		/// Get or set ResultOfError property of the dialog
		/// </summary>
		public string ResultOfError 
		{
			get 
			{ 
				return lblResultOfError.Text; 
			}

			set 
			{ 
				lblResultOfError.Text = value; 
			}
		}

		/// <summary>
		/// Get or set Exception property of the dialog
		/// </summary>
		public Exception Exception 
		{
			get 
			{ 
				return _exception; 
			}

			set 
			{
				_exception = value;
			}

		}

		#endregion
		#region Public constructor 

		public UniErrorDialog ()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
		}
		
		#endregion

		#region IDisposable - related code
		
		protected override void Dispose( bool disposing )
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
		
		#endregion

		#region Designer code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UniErrorDialog));
			this.lblCause = new System.Windows.Forms.Label();
			this.picErrorIcon = new System.Windows.Forms.PictureBox();
			this.lblMsgID = new System.Windows.Forms.Label();
			this.grpTip = new System.Windows.Forms.GroupBox();
			this.lblTip = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblResultOfError = new System.Windows.Forms.Label();
			this.grpDebugInformation = new System.Windows.Forms.GroupBox();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.txtSource = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblSource = new System.Windows.Forms.Label();
			this.lblStackTrace = new System.Windows.Forms.Label();
			this.txtStackTrace = new System.Windows.Forms.TextBox();
			this.cmdAdvanced = new System.Windows.Forms.Button();
			this.grpTip.SuspendLayout();
			this.grpDebugInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCause
			// 
			this.lblCause.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblCause.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCause.ForeColor = System.Drawing.Color.Red;
			this.lblCause.Location = new System.Drawing.Point(72, 8);
			this.lblCause.Name = "lblCause";
			this.lblCause.Size = new System.Drawing.Size(272, 48);
			this.lblCause.TabIndex = 0;
			this.lblCause.Text = "Cause of Error";
			// 
			// picErrorIcon
			// 
			this.picErrorIcon.BackColor = System.Drawing.SystemColors.Control;
			this.picErrorIcon.Image = ((System.Drawing.Image)(resources.GetObject("picErrorIcon.Image")));
			this.picErrorIcon.Location = new System.Drawing.Point(8, 8);
			this.picErrorIcon.Name = "picErrorIcon";
			this.picErrorIcon.Size = new System.Drawing.Size(48, 48);
			this.picErrorIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picErrorIcon.TabIndex = 1;
			this.picErrorIcon.TabStop = false;
			// 
			// lblMsgID
			// 
			this.lblMsgID.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblMsgID.Location = new System.Drawing.Point(352, 8);
			this.lblMsgID.Name = "lblMsgID";
			this.lblMsgID.Size = new System.Drawing.Size(72, 16);
			this.lblMsgID.TabIndex = 2;
			this.lblMsgID.Text = "ERR-0001";
			this.lblMsgID.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// grpTip
			// 
			this.grpTip.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grpTip.Controls.Add(this.lblTip);
			this.grpTip.Location = new System.Drawing.Point(8, 72);
			this.grpTip.Name = "grpTip";
			this.grpTip.Size = new System.Drawing.Size(416, 80);
			this.grpTip.TabIndex = 4;
			this.grpTip.TabStop = false;
			this.grpTip.Text = "Tip";
			// 
			// lblTip
			// 
			this.lblTip.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblTip.Location = new System.Drawing.Point(8, 24);
			this.lblTip.Name = "lblTip";
			this.lblTip.Size = new System.Drawing.Size(400, 48);
			this.lblTip.TabIndex = 0;
			this.lblTip.Text = "This area of the error message gives information to the user regarding how they m" +
				"ight solve the problem that has occured.";
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(173, 216);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(88, 24);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// lblResultOfError
			// 
			this.lblResultOfError.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblResultOfError.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblResultOfError.Location = new System.Drawing.Point(16, 168);
			this.lblResultOfError.Name = "lblResultOfError";
			this.lblResultOfError.Size = new System.Drawing.Size(408, 32);
			this.lblResultOfError.TabIndex = 6;
			this.lblResultOfError.Text = "This area of the error message gives information to the user regarding what will" +
				" happen when the user clicks the OK button.";
			this.lblResultOfError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// grpDebugInformation
			// 
			this.grpDebugInformation.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grpDebugInformation.Controls.Add(this.txtMessage);
			this.grpDebugInformation.Controls.Add(this.txtSource);
			this.grpDebugInformation.Controls.Add(this.lblMessage);
			this.grpDebugInformation.Controls.Add(this.lblSource);
			this.grpDebugInformation.Controls.Add(this.lblStackTrace);
			this.grpDebugInformation.Controls.Add(this.txtStackTrace);
			this.grpDebugInformation.Location = new System.Drawing.Point(8, 256);
			this.grpDebugInformation.Name = "grpDebugInformation";
			this.grpDebugInformation.Size = new System.Drawing.Size(416, 312);
			this.grpDebugInformation.TabIndex = 2;
			this.grpDebugInformation.TabStop = false;
			this.grpDebugInformation.Text = "Debug Information";
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMessage.Location = new System.Drawing.Point(80, 46);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.Size = new System.Drawing.Size(328, 13);
			this.txtMessage.TabIndex = 1;
			this.txtMessage.Text = "";
			// 
			// txtSource
			// 
			this.txtSource.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSource.Location = new System.Drawing.Point(80, 22);
			this.txtSource.Name = "txtSource";
			this.txtSource.ReadOnly = true;
			this.txtSource.Size = new System.Drawing.Size(328, 13);
			this.txtSource.TabIndex = 0;
			this.txtSource.Text = "";
			// 
			// lblMessage
			// 
			this.lblMessage.AutoSize = true;
			this.lblMessage.Location = new System.Drawing.Point(8, 48);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(53, 16);
			this.lblMessage.TabIndex = 11;
			this.lblMessage.Text = "Message:";
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(8, 24);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(43, 16);
			this.lblSource.TabIndex = 10;
			this.lblSource.Text = "Source:";
			// 
			// lblStackTrace
			// 
			this.lblStackTrace.AutoSize = true;
			this.lblStackTrace.Location = new System.Drawing.Point(8, 72);
			this.lblStackTrace.Name = "lblStackTrace";
			this.lblStackTrace.Size = new System.Drawing.Size(68, 16);
			this.lblStackTrace.TabIndex = 9;
			this.lblStackTrace.Text = "Stack Trace:";
			// 
			// txtStackTrace
			// 
			this.txtStackTrace.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.txtStackTrace.Location = new System.Drawing.Point(8, 96);
			this.txtStackTrace.Multiline = true;
			this.txtStackTrace.Name = "txtStackTrace";
			this.txtStackTrace.ReadOnly = true;
			this.txtStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtStackTrace.Size = new System.Drawing.Size(400, 208);
			this.txtStackTrace.TabIndex = 2;
			this.txtStackTrace.Text = "";
			this.txtStackTrace.WordWrap = false;
			// 
			// cmdAdvanced
			// 
			this.cmdAdvanced.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cmdAdvanced.Location = new System.Drawing.Point(328, 216);
			this.cmdAdvanced.Name = "cmdAdvanced";
			this.cmdAdvanced.Size = new System.Drawing.Size(88, 24);
			this.cmdAdvanced.TabIndex = 1;
			this.cmdAdvanced.Text = "Advanced >>";
			this.cmdAdvanced.Click += new System.EventHandler(this.cmdAdvanced_Click);
			// 
			// UniErrorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(434, 576);
			this.ControlBox = false;
			this.Controls.Add(this.cmdAdvanced);
			this.Controls.Add(this.grpDebugInformation);
			this.Controls.Add(this.lblResultOfError);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.grpTip);
			this.Controls.Add(this.lblMsgID);
			this.Controls.Add(this.picErrorIcon);
			this.Controls.Add(this.lblCause);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UniErrorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "An error has occured...";
			this.Load += new System.EventHandler(this.UniErrorDialog_Load);
			this.grpTip.ResumeLayout(false);
			this.grpDebugInformation.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		private void cmdAdvanced_Click(object sender, System.EventArgs e)
		{
			// The button hides itself after expanding, since there is no way back to the short
			// layout.
			this.Height = _advancedDialogHeight;
			cmdOK.Focus();
			cmdAdvanced.Visible = false;
		}

		private void UniErrorDialog_Load(object sender, System.EventArgs e)
		{
			txtSource.Text = _exception.Source;
			txtMessage.Text = _exception.Message;
			txtStackTrace.Text = _exception.StackTrace;

			_advancedDialogHeight = this.Height;
			// Height - ClientSize.Height is the title bar and border size, which turns the client
			// offset into an outer height. At the designed size, 216 + (int)(24 * 1.75) = 258
			// client pixels, so the window ends 18 pixels under OK and cuts off the debug group,
			// which starts at 256.
			this.Height = cmdOK.Top + (int)(cmdOK.Height * 1.75) + (this.Height - this.ClientSize.Height);
		}
		#endregion
	}
}
