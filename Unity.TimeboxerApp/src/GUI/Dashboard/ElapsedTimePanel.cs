/*
 * Shows a timebox's progress as a pie dial next to a status picture, a caption label and a
 * tooltip. LoadDials is the entry point: it reads the working-day figures and status from the
 * metrics to set the dial's range, caption, value and colour, then passes the timebox to
 * SetStatusImage. SetStatusImage picks the picture by the timebox's runtime type and status, and
 * sets the alert flag, label text and tooltip text, title and icon. Either argument may be null:
 * null metrics reads as day 0 of 0 with status NONE, and a null timebox shows the plain picture
 * with no alert.
 */
using System;
using System.Windows.Forms;

using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Dashboard
{
    public partial class ElapsedTimePanel : CtrlBase
    {
        #region Construction
        public ElapsedTimePanel()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Write-only; it passes the value straight to the pie dial.
        /// </summary>
        public bool Animate
        {
            set
            {
                pieElapsed.Animate = value;
            }
        }
        #endregion

        #region Public Methods

        public void LoadDials(TimeboxMetricsDTO metrics, TimeboxDTO timebox)
        {
            // Get the values to display from the metrics
            int currentDay  = (metrics == null) ? 0 : metrics.CurrentWorkingDayNo;
            // With null metrics both figures are 0, so the dial range set below collapses to 0..0.
            int timeboxDays = (metrics == null) ? 0 : metrics.WorkingDayCount;
            TimeboxStatus status = (metrics == null) ? TimeboxStatus.NONE : metrics.Status;

            // Set the text and the value for the dial
            pieElapsed.MinValue = 0;
            pieElapsed.MaxValue = timeboxDays;
            // Picks the caption and value from the metrics status, which can differ from the
            // status of the timebox used for the picture below.
            switch (status)
            {
                case TimeboxStatus.SETUP:
                    pieElapsed.Text = String.Format("{0} day timebox", timeboxDays);
                    pieElapsed.CurrentValue = 0;
                    break;
                // The day number can fall outside 0..timeboxDays and is passed to the dial
                // unclamped; in a 10-day timebox, day -3 reads "Start in 3 days", day 12 reads
                // "Ended 2 days ago" and day 4 reads "Day 4 of 10".
                case TimeboxStatus.LIVE:
                    // Set the text
                    if (currentDay < 0)
                    {
                        pieElapsed.Text = String.Format("Start in {0} days", -currentDay);
                    }
                    else if (currentDay > timeboxDays)
                    {
                        pieElapsed.Text = String.Format("Ended {0} days ago", currentDay - timeboxDays);
                    }
                    else
                    {
                        pieElapsed.Text = String.Format("Day {0} of {1}", currentDay, timeboxDays);
                    }

                    // Set the value
                    pieElapsed.CurrentValue = currentDay; 
                    break;
                // A closed timebox shows a full dial, e.g. value 10 of 10.
                case TimeboxStatus.CLOSED:
                    pieElapsed.Text = String.Format("{0} day timebox", timeboxDays); ;
                    pieElapsed.CurrentValue = timeboxDays;
                    break;
                // NONE and any other status show "Project" with a full dial.
                default:
                    pieElapsed.Text = String.Format("Project");
                    pieElapsed.CurrentValue = timeboxDays;
                    break;
            }

            // Set the colour
            SetDialColor(pieElapsed, status);

            // Set the status image
            SetStatusImage(timebox);
        }

        /// <summary>
        /// Takes any dashboard component; only SETUP and LIVE have their own colours, while CLOSED,
        /// NONE and any other status share the closed colour.
        /// </summary>
        private void SetDialColor(IDashboardComponent ctrl, TimeboxStatus status)
        {
            switch (status)
            {
                case TimeboxStatus.SETUP:
                    ctrl.Color = DashboardView.TimeboxLoadingColor;
                    break;
                case TimeboxStatus.LIVE:
                    ctrl.Color = DashboardView.TimeboxElapsedTimeColor;
                    break;
                default:
                    ctrl.Color = DashboardView.TimeboxClosedColor;
                    break;
            }
        }

        /// <summary>
        /// Tooltips are cleared first because every branch below registers new text for pbStatus.
        /// Branches are tried in order: null, project, composite, then status, so a project or
        /// composite timebox gets its own picture whatever its status. A timebox whose status is
        /// none of SETUP, LIVE or CLOSED keeps its previous picture and label and has no tooltip
        /// unless the alert step at the end adds one.
        /// </summary>
        private void SetStatusImage(TimeboxDTO timebox)
        {
            // Kill any existing tooltips
            toolTip.RemoveAll();
            toolTip.IsBalloon = true;

            // Set the alert status
            if (timebox != null)
            {
                // Any AlertStatus other than NORMAL counts as an alert; no timebox means no alert.
                pbStatus.Alert = (timebox.AlertStatus == AlertStatus.NORMAL) ? false : true;
            }
            else
            {
                pbStatus.Alert = false;
            }


            
            if (timebox == null)
            {
                pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.Timebox3d.ToString()];
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusNone"));
                lblStatus.Text = "";
                
            }
            else if (typeof(ProjectDTO).IsAssignableFrom(timebox.GetType()))
            {
                // A project shows the same plain picture as no timebox and has no label; its
                // AlertStatus only sets the alert flag.
                pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.Timebox3d.ToString()];
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusNone"));
                lblStatus.Text = "";

            }
            
            else if (typeof(CompositeTimeboxDTO).IsAssignableFrom(timebox.GetType()))
            {
                // Composite timeboxes choose between a normal and an alert picture but never show
                // a status label.
                if (timebox.AlertStatus == AlertStatus.NORMAL)
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.CompositeTimebox3d.ToString()];
                }
                else
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.CompositeTimeboxAlert3d.ToString()];
                }
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusComposite"));
                lblStatus.Text = "";


            }

            else if (timebox.Status == TimeboxStatus.SETUP)
            {
                // For ordinary timeboxes the picture depends on both status and alert, and the
                // label names the status.
                if (timebox.AlertStatus == AlertStatus.NORMAL)
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.SetupTimebox3d.ToString()];
                }
                else
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.SetupTimeboxAlert3d.ToString()];
                }
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusSetup"));
                lblStatus.Text = "Setup";
            }

            else if (timebox.Status == TimeboxStatus.LIVE)
            {
                if (timebox.AlertStatus == AlertStatus.NORMAL)
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.LiveTimebox3d.ToString()];
                }
                else
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.LiveTimeboxAlert3d.ToString()];
                }
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusLive"));
                lblStatus.Text = "Live";
            }
            
            else if (timebox.Status == TimeboxStatus.CLOSED)
            {
                if (timebox.AlertStatus == AlertStatus.NORMAL)
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.ClosedTimebox3d.ToString()];
                }
                else
                {
                    pbStatus.Image = ImageManager.GetInstance().LargeImages.Images[ImageManager.ImageKeys.ClosedTimeboxAlert3d.ToString()];
                }
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusClosed"));
                lblStatus.Text = "Closed";

            }

            // Runs last so that any alerting timebox has its status tooltip replaced by the
            // exception text; the title and icon set here belong to the whole ToolTip component.
            if(pbStatus.Alert)
            {
                toolTip.SetToolTip(this.pbStatus, MessageLoader.GetControlTooltip(this, "StatusException"));
                toolTip.ToolTipTitle = "Alert";
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
            }
            else
            {
                toolTip.ToolTipTitle = "Timebox Status";
                toolTip.ToolTipIcon = ToolTipIcon.Info;
            }

        }
        #endregion
    }
}
