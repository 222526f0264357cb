/*
 * Lets the user move a timebox between setup, live and closed with three radio buttons, each
 * paired with a picture that is drawn in 3D for the current status and in 2D otherwise. Setting
 * TimeboxStatus redraws the pictures and checks and enables the buttons; reading it maps the
 * checked button back to a status. StatusChanged is raised from the buttons' shared CheckedChanged
 * handler, but not while the setter itself is changing them, which _settingStatus tracks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI
{
    public partial class TimeboxWorkflowView : CtrlBase
    {
        #region Local Variables
        /// <summary>
        /// True only while the TimeboxStatus setter runs, so the Checked changes it makes do not
        /// raise StatusChanged.
        /// </summary>
        private bool _settingStatus;
        #endregion
        
        #region Construction
        public TimeboxWorkflowView()
        {
            InitializeComponent();
            _settingStatus = false;
        }
        #endregion

        #region Public Properties
        public TimeboxStatus TimeboxStatus
        {
            set
            {
                _settingStatus = true;
                TimeboxStatus status = value;

                // With no pictures there is nothing to update, but the flag is still cleared so
                // later clicks raise StatusChanged.
                if (pbSetup == null)
                {
                    _settingStatus = false;
                    return;
                }

                // Set the images
                pbSetup.Image = status == TimeboxStatus.SETUP ? ilBoxs.Images["LogoAmber3d.bmp"] : ilBoxs.Images["LogoAmber2d.bmp"];
                pbLive.Image = status == TimeboxStatus.LIVE ? ilBoxs.Images["LogoGreen3d.bmp"] : ilBoxs.Images["LogoGreen2d.bmp"];
                pbClosed.Image = status == TimeboxStatus.CLOSED ? ilBoxs.Images["LogoGrey3d.bmp"] : ilBoxs.Images["LogoGrey2d.bmp"];

                // Set the radio buttons
                switch (status)
                {
                    // Only adjacent moves are enabled: from setup the closed button is disabled,
                    // from closed the setup button is disabled, and live or any other status
                    // enables all three.
                    case TimeboxStatus.SETUP:
                        rbSetup.Checked = true;
                        rbSetup.Enabled = true;
                        rbLive.Checked = false;
                        rbLive.Enabled = true;
                        rbClosed.Checked = false;
                        rbClosed.Enabled = false;
                        break;
                    case TimeboxStatus.LIVE:
                        rbSetup.Checked = false;
                        rbSetup.Enabled = true;
                        rbLive.Checked = true;
                        rbLive.Enabled = true;
                        rbClosed.Checked = false;
                        rbClosed.Enabled = true;
                        break;
                    case TimeboxStatus.CLOSED:
                        rbSetup.Checked = false;
                        rbSetup.Enabled = false;
                        rbLive.Checked = false;
                        rbLive.Enabled = true;
                        rbClosed.Checked = true;
                        rbClosed.Enabled = true;
                        break;
                    default:
                        rbSetup.Checked = false;
                        rbSetup.Enabled = true;
                        rbLive.Checked = false;
                        rbLive.Enabled = true;
                        rbClosed.Checked = false;
                        rbClosed.Enabled = true;
                        break;
                }

                _settingStatus = false;

            } // set
            // With no button checked, as after the default case, this reports CLOSED.
            get
            {
                if (rbSetup.Checked == true)
                {
                    return TimeboxStatus.SETUP;
                }
                if (rbLive.Checked == true)
                {
                    return TimeboxStatus.LIVE;
                }
                return TimeboxStatus.CLOSED;
            }
        }
        #endregion

        #region Events
        private EventHandler _statusChanged;
        public event EventHandler StatusChanged
        {
            add { _statusChanged += value; }
            remove { _statusChanged -= value; }
        }

        /// <summary>
        /// All three buttons share this handler, so one change of selection can raise StatusChanged
        /// once for each button whose Checked value changed; the sender is that button, not this
        /// control.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (_settingStatus == false && _statusChanged != null)
            {
                _statusChanged(sender, e);
            }
        }
        #endregion
    }
}
