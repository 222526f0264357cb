/*
 * Edits one timebox's title, objective, start date and end date. The Load event calls LoadTimebox,
 * which fetches the timebox DTO, fills the controls with _loading set, captions the parent form
 * and enables or disables fields by permission when the timebox is LIVE. Validated and LostFocus
 * events on the fields call AttributeValueChanged, which copies any differing control values into
 * the cached DTO, sends it to the controller and reloads. Model changes pass to the lazy update
 * strategy, whose UpdateView reloads; entering any field marks this timebox as selected in the
 * shared display state.
 */
using System;
using Unity.WidgitLibrary;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI
{
	public class TimeboxView : CtrlViewBase, ILazilyUpdatingView, IDisplayStateObserver
	{
		private System.ComponentModel.IContainer components;
		
		#region UI Variables
		protected Unity.WidgitLibrary.TextBoxBase txtTitle;
		protected Unity.WidgitLibrary.LabelBase lblTitle;
		protected Unity.WidgitLibrary.LabelBase lblEnd;
		protected Unity.WidgitLibrary.LabelBase lblStart;
		protected Unity.WidgitLibrary.LabelBase lblObjective;
		protected Unity.WidgitLibrary.TextBoxBase txtObjective;
		protected Unity.WidgitLibrary.DatetimePickerBase endDatetime;
		protected Unity.WidgitLibrary.DatetimePickerBase startDatetime;
		protected Unity.WidgitLibrary.GroupBoxBase gpTimeboxDetails;
		#endregion 
		
		protected LazyUpdateStrategy _updateStrategy;
		
		protected TimeboxerDisplayState _displayState;
		private int _timeboxId;

		private MDIMain _mdiMain;

		/// <summary>
		/// Null until LoadTimebox finds the timebox; edits are written into this object before it
		/// is passed to UpdateTimebox.
		/// </summary>
		protected Unity.TimeboxerCore.DTO.TimeboxDTO _timeboxDto;
		
		/// <summary>
		/// True while LoadTimebox writes into the controls, so events those writes raise do not
		/// save them back.
		/// </summary>
		private bool _loading;
		/// <summary>
		/// Set while AttributeValueChanged runs so that any nested call returns at once.
		/// </summary>
		private bool _inAttributeChanged;

		protected override void Dispose( bool disposing )
		{
		        // Runs whether or not disposing is true, before the base class disposes.
		        _displayState.Detach(this);
		        _updateStrategy.Dispose();
		        if( disposing )
		        {
		                if(components != null)
		                {
		                        components.Dispose();
		                }
		        }
		        base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gpTimeboxDetails = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.endDatetime = new Unity.WidgitLibrary.DatetimePickerBase(this.components);
            this.startDatetime = new Unity.WidgitLibrary.DatetimePickerBase(this.components);
            this.txtObjective = new Unity.WidgitLibrary.TextBoxBase();
            this.lblObjective = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblEnd = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblStart = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblTitle = new Unity.WidgitLibrary.LabelBase(this.components);
            this.txtTitle = new Unity.WidgitLibrary.TextBoxBase();
            this.gpTimeboxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpTimeboxDetails
            // 
            this.gpTimeboxDetails.Controls.Add(this.endDatetime);
            this.gpTimeboxDetails.Controls.Add(this.startDatetime);
            this.gpTimeboxDetails.Controls.Add(this.txtObjective);
            this.gpTimeboxDetails.Controls.Add(this.lblObjective);
            this.gpTimeboxDetails.Controls.Add(this.lblEnd);
            this.gpTimeboxDetails.Controls.Add(this.lblStart);
            this.gpTimeboxDetails.Controls.Add(this.lblTitle);
            this.gpTimeboxDetails.Controls.Add(this.txtTitle);
            this.gpTimeboxDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTimeboxDetails.ForeColor = System.Drawing.Color.Purple;
            this.gpTimeboxDetails.Location = new System.Drawing.Point(5, 5);
            this.gpTimeboxDetails.Name = "gpTimeboxDetails";
            this.gpTimeboxDetails.Size = new System.Drawing.Size(592, 109);
            this.gpTimeboxDetails.TabIndex = 0;
            this.gpTimeboxDetails.TabStop = false;
            this.gpTimeboxDetails.Text = "Timebox Details";
            this.gpTimeboxDetails.Enter += new System.EventHandler(this.WidgitEntered);
            // 
            // endDatetime
            // 
            this.endDatetime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.endDatetime.CustomFormat = "dd/MM/yyyy ";
            this.endDatetime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDatetime.Location = new System.Drawing.Point(454, 53);
            this.endDatetime.Name = "endDatetime";
            this.endDatetime.Size = new System.Drawing.Size(132, 20);
            this.endDatetime.TabIndex = 11;
            this.endDatetime.Validated += new System.EventHandler(this.AttributeValueChanged);
            this.endDatetime.Enter += new System.EventHandler(this.WidgitEntered);
            this.endDatetime.LostFocus += new System.EventHandler(this.AttributeValueChanged);
            // 
            // startDatetime
            // 
            this.startDatetime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.startDatetime.CustomFormat = "dd/MM/yyyy ";
            this.startDatetime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDatetime.Location = new System.Drawing.Point(454, 27);
            this.startDatetime.Name = "startDatetime";
            this.startDatetime.Size = new System.Drawing.Size(132, 20);
            this.startDatetime.TabIndex = 10;
            this.startDatetime.Validated += new System.EventHandler(this.AttributeValueChanged);
            this.startDatetime.Enter += new System.EventHandler(this.WidgitEntered);
            this.startDatetime.LostFocus += new System.EventHandler(this.AttributeValueChanged);
            // 
            // txtObjective
            // 
            this.txtObjective.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtObjective.BackColor = System.Drawing.SystemColors.Window;
            this.txtObjective.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtObjective.ForeColor = System.Drawing.Color.Black;
            this.txtObjective.IsEditable = true;
            this.txtObjective.Location = new System.Drawing.Point(60, 53);
            this.txtObjective.Name = "txtObjective";
            this.txtObjective.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtObjective.Size = new System.Drawing.Size(333, 21);
            this.txtObjective.TabIndex = 9;
            this.txtObjective.Validated += new System.EventHandler(this.AttributeValueChanged);
            this.txtObjective.Enter += new System.EventHandler(this.WidgitEntered);
            // 
            // lblObjective
            // 
            this.lblObjective.AutoSize = true;
            this.lblObjective.BackColor = System.Drawing.Color.Transparent;
            this.lblObjective.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjective.ForeColor = System.Drawing.Color.Black;
            this.lblObjective.Location = new System.Drawing.Point(6, 58);
            this.lblObjective.Name = "lblObjective";
            this.lblObjective.Size = new System.Drawing.Size(53, 13);
            this.lblObjective.TabIndex = 8;
            this.lblObjective.Text = "Objective";
            // 
            // lblEnd
            // 
            this.lblEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEnd.AutoSize = true;
            this.lblEnd.BackColor = System.Drawing.Color.Transparent;
            this.lblEnd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnd.ForeColor = System.Drawing.Color.Black;
            this.lblEnd.Location = new System.Drawing.Point(420, 58);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(25, 13);
            this.lblEnd.TabIndex = 6;
            this.lblEnd.Text = "End";
            // 
            // lblStart
            // 
            this.lblStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStart.AutoSize = true;
            this.lblStart.BackColor = System.Drawing.Color.Transparent;
            this.lblStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStart.ForeColor = System.Drawing.Color.Black;
            this.lblStart.Location = new System.Drawing.Point(420, 32);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(31, 13);
            this.lblStart.TabIndex = 3;
            this.lblStart.Text = "Start";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Location = new System.Drawing.Point(6, 32);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(27, 13);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTitle.BackColor = System.Drawing.SystemColors.Window;
            this.txtTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTitle.ForeColor = System.Drawing.Color.Black;
            this.txtTitle.IsEditable = true;
            this.txtTitle.Location = new System.Drawing.Point(60, 27);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtTitle.Size = new System.Drawing.Size(333, 21);
            this.txtTitle.TabIndex = 8;
            this.txtTitle.Validated += new System.EventHandler(this.AttributeValueChanged);
            this.txtTitle.Enter += new System.EventHandler(this.WidgitEntered);
            // 
            // TimeboxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gpTimeboxDetails);
            this.MinimumSize = new System.Drawing.Size(454, 156);
            this.Name = "TimeboxView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(602, 156);
            this.Load += new System.EventHandler(this.TimeboxView_Load);
            this.gpTimeboxDetails.ResumeLayout(false);
            this.gpTimeboxDetails.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion

		public int TimeboxId
		{
			// Once a DTO is loaded its Id wins; otherwise the stored id is returned, which is 0 if
			// never set.
			get
			{
				if (_timeboxDto != null)
					return _timeboxDto.Id;
				else if (_timeboxId != 0)
					return _timeboxId;
				else
					return 0;
			}
			set
			{
				// Only stores the id; it does not change what the getter returns once _timeboxDto
				// is loaded.
				_timeboxId = value;
			}
		}
		
		public TimeboxView()
		{
		        InitializeComponent();
		}

		/// <summary>
		/// Loads no data; the timebox is read when the Load event fires.
		/// </summary>
		public TimeboxView(TimeboxerModel model, 
		        TimeboxController controller, 
		        MDIMain mdiMain,
		        TimeboxerDisplayState displayState,
		        int timeboxId)
		{
	                SetModel(model);
	                model.RegisterListener(this);
	                SetController(controller);
	                _displayState = displayState;
	                _displayState.Attach(this);
	                InitializeComponent();
	                _mdiMain = mdiMain;
	                _updateStrategy = new LazyUpdateStrategy(this, _displayState);
	                
	                TimeboxId = timeboxId;
			_loading = false;
			_inAttributeChanged = false;
		}
		#region IModelListener Members

		public override void ModelChanged(Unity.MVC.ModelChangeType changeType)
		{
			_updateStrategy.NotifiedOfChange(changeType);
			// The window of a deleted timebox closes now, displayed or not, rather than once it is
			// activated: a close inside its own activation leaves Mono handling a disposed form.
			if (changeType >= Unity.MVC.ModelChangeType.REFACTOR && ParentForm != null
				&& GetTimeboxerModel().GetTimeboxFacade().GetTimebox(TimeboxId) == null)
			{
				ParentForm.Close();
			}
			// Runs after the strategy is notified and any close has been requested.
			base.ModelChanged (changeType);
		}

		#endregion

		#region Loading
		
		protected virtual void LoadTimebox(int timeboxId)
		{
			UniError.UniMessage msg;
			Unity.TimeboxerCore.Profiles.ITimeboxPermissions permissions = null;

			try
			{
				// Assigned before the null check, so a missing timebox leaves _timeboxDto null and
				// later edits and UpdateView do nothing.
				_timeboxDto = GetTimeboxerModel().GetTimeboxFacade().GetTimebox(timeboxId);

                if (_timeboxDto == null)
                {
                    if (ParentForm != null)
                    {
                        ParentForm.Close();
                    }
                    return;
                }

            }
			catch (UniError.UniException ex)
			{
				msg = UniError.UniErrorHandler.GetInstance().Messages.GetMessage(ex.MsgID);
				// The message's Cause, Tip and ResultOfError templates are each formatted with the
				// exception's Args; the controls are left unchanged.
				UniError.UniErrorHandler.GetInstance().DisplayError(msg.MsgID,                                   
                    string.Format(msg.Cause,ex.Args),
					string.Format(msg.Tip,ex.Args),           
					string.Format(msg.ResultOfError,ex.Args),
					ex);
				return;
			}

			// Only set after a successful fetch, so the early returns leave it false.
			_loading = true;

			// Keeps the assigned values inside the pickers' range: only the start is checked
			// against MinDate and only the end against MaxDate.
			startDatetime.Value = (_timeboxDto.StartDate < startDatetime.MinDate) ? startDatetime.MinDate : _timeboxDto.StartDate;
			endDatetime.Value = (_timeboxDto.EndDate > endDatetime.MaxDate) ? endDatetime.MaxDate : _timeboxDto.EndDate;

			txtTitle.Text = _timeboxDto.Title;

            if (ParentForm != null) { ParentForm.Text = txtTitle.Text; }

            txtObjective.Text = _timeboxDto.Objective;
			
			permissions = GetTimeboxerModel().GetTimeboxFacade().GetTimeboxPermissions();

			// Each field is locked only when the timebox is LIVE and its matching permission is
			// false; otherwise it is re-enabled, since the same controls are reused on every
			// reload.
			if (!permissions.CanChangeEndDateWhenLive
				&& _timeboxDto.Status == TimeboxStatus.LIVE)
			{
				endDatetime.Enabled = false;
			}
			else
			{
				endDatetime.Enabled = true;
			}

			if (!permissions.CanChangeStartDateWhenLive
				&& _timeboxDto.Status == TimeboxStatus.LIVE)
			{
				startDatetime.Enabled = false;
			}
			else
			{
				startDatetime.Enabled = true;
			}
			if (!permissions.CanChangeObjectiveWhenLive
				&& _timeboxDto.Status == TimeboxStatus.LIVE)
			{
				txtObjective.Enabled = false;
				txtObjective.BackColor = DisabledBackColor;
			}
			else
			{
				txtObjective.Enabled = true;
				txtObjective.BackColor = EnabledBackColor;
			}


			_loading = false;
		}
		#endregion

		#region Handlers
		
		/// <summary>
		/// Empty here; subclasses may override it.
		/// </summary>
		public virtual void UpdateDisplayState()
		{			
		}
		private void AttributeValueChanged(object sender, System.EventArgs e)
		{
			DateTime end;
            DateTime start;
            bool tbChanged = false;
			UniError.UniMessage uniMessage;					
			
			// Events can fire before any timebox is loaded; nothing is compared or saved then.
			if (_timeboxDto == null) return;

			if (_inAttributeChanged) return;
			
			end = _timeboxDto.EndDate;
			start = _timeboxDto.StartDate;

			if (_loading)
			{
                // Events raised by LoadTimebox's own writes put the DTO dates back into the
                // pickers and save nothing.
                startDatetime.Value = start;
                endDatetime.Value = end;
				return;
			}
			
			// Each control is compared with the DTO value; if only the title differs, only Title
			// is assigned, tbChanged becomes true and UpdateTimebox runs once.
			_inAttributeChanged = true;

			if (!(start.Equals(startDatetime.Value)))
			{
                _timeboxDto.StartDate = startDatetime.Value;
				tbChanged = true;
			}

			if (!(end.Equals(endDatetime.Value)))
			{
				_timeboxDto.EndDate = endDatetime.Value;
				tbChanged = true;
			}

			if (!(_timeboxDto.Title.Equals(txtTitle.Text)))
			{
				_timeboxDto.Title = txtTitle.Text;
				tbChanged = true;
			}
			if (!(_timeboxDto.Objective.Equals(txtObjective.Text)))
			{
				_timeboxDto.Objective = txtObjective.Text;
				tbChanged = true;
			}

            if (tbChanged)
            {
                try
                {
                    // Only DateSenseCheckException is caught here; its warning box takes its
                    // caption from the TimeboxUpdateFailed key of the AppError/ErrorHeaders
                    // configuration section.
                    GetTimeboxController().UpdateTimebox(_timeboxDto);
                }
                catch (Unity.TimeboxerCore.Exceptions.DateSenseCheckException ex)
                {
                    uniMessage = UniError.UniErrorHandler.GetInstance().Messages.GetMessage(ex.MsgID);
	                System.Windows.Forms.MessageBox.Show(
		                string.Format(uniMessage.Cause, ex.Message)+ "\n\n" + uniMessage.Tip,
		                ((System.Collections.Specialized.NameValueCollection)System.Configuration.ConfigurationManager.GetSection("AppError/ErrorHeaders"))["TimeboxUpdateFailed"],
		                System.Windows.Forms.MessageBoxButtons.OK,
		                System.Windows.Forms.MessageBoxIcon.Warning);  
                }
                // Reloads after success or a rejected date, so the controls and DTO show the
                // stored values and a rejected edit is discarded.
                LoadTimebox(_timeboxId);
            }

			_inAttributeChanged = false;
		}

		private void WidgitEntered(object sender, System.EventArgs e)
		{
			// Focusing the group box or any field makes this the selected timebox for other
			// observers of the display state.
			_displayState.SelectedTimeboxId = TimeboxId;
		}

		private void TimeboxView_Load(object sender, System.EventArgs e)
		{
			// Skipped in the designer, where no model is available.
			if (!DesignMode)
			{
                LoadTimebox(this.TimeboxId);
			}
		}

		#endregion


		#region ILazilyUpdatingView Members

		public virtual void UpdateView(Unity.MVC.ModelChangeType changeType)
		{
			// Does nothing until the first successful load has set the DTO.
			if (_timeboxDto != null)
				LoadTimebox(_timeboxDto.Id);
		}
		#endregion
    }
}
