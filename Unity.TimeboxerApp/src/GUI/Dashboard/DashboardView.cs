using System;
using System.Drawing;
using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Dashboard
{
    /// <summary>
    /// The docked dashboard of the selected timebox: its elapsed time, its load and musts dials
    /// coloured by the alert cutoffs, and the mentor's ticker.
    /// </summary>
    public class DashboardView : CtrlViewBase, IDisplayStateObserver
    {
        /// <summary>
        /// AlertPanel reads this when it trims its log, so a change here applies to every panel.
        /// </summary>
        public static int MaxLinesInTicker = 50;
        public static Color TimeboxLoadingColor = Color.Orange;
        public static Color TimeboxElapsedTimeColor = Color.Green;
        public static Color TimeboxClosedColor = Color.Gray;
        /// <summary>
        /// Indexed by (int)TimeboxMetricStatus, so the order must follow that enum's values: green,
        /// orange, red.
        /// </summary>
        public static Color[] MetricStatusColors = { Color.Green, Color.Orange, Color.Red };

        private TimeboxerDisplayState _displayState;
        private int _timeboxId;
        private ElapsedTimePanel pnlElapsed;
        private GroupBoxBase gpDials;
        private PieChartComponent pieLoad;
        private PieChartComponent pieMusts;
        private AlertPanel pnlAlerts;

        public DashboardView(TimeboxerModel model, TimeboxerDisplayState displayState)
        {
            _displayState = displayState;
            InitializeComponent();
            SetModel(model);
            model.RegisterListener(this);
            // Needs pnlAlerts, so this must follow InitializeComponent. Dispose removes the same
            // handler.
            model.GetMentorFacade().MentorActionTicker += new MentorEventHandler(pnlAlerts.MentorActionTickerRaised);
            _displayState.Attach(this);
            // _timeboxId is still 0 here, so the first load asks the facade for timebox 0.
            LoadDials();
        }

        private void LoadDials()
        {
            TimeboxerModel model = GetTimeboxerModel();
            TimeboxDTO timebox = model.GetTimeboxFacade().GetTimebox(_timeboxId);
            // Metrics are only requested for an existing timebox. Without them both dials show 0%
            // in the closed colour.
            TimeboxMetricsDTO metrics = (timebox == null) ? null : model.GetTimeboxFacade().GetTimeboxMetrics(_timeboxId);
            pnlElapsed.LoadDials(metrics, timebox);
            LoadDial(pieLoad, "Load", metrics == null ? 0 : metrics.Progress, metrics == null ? (TimeboxMetricStatus?)null : metrics.ProgressStatus);
            LoadDial(pieMusts, "Musts", metrics == null ? 0 : metrics.Pressure, metrics == null ? (TimeboxMetricStatus?)null : metrics.PressureStatus);
        }

        private static void LoadDial(PieChartComponent dial, string name, double percent, TimeboxMetricStatus? status)
        {
            dial.MinValue = 0;
            dial.MaxValue = 100;
            dial.Color = status.HasValue ? MetricStatusColors[(int)status.Value] : TimeboxClosedColor;
            dial.Text = String.Format("{0} {1:0}%", name, percent);
            // Math.Round rounds halves to even, but the {1:0} format rounds them away from zero.
            // So 12.5 shows "13%" with a value of 12.
            dial.CurrentValue = (int)Math.Round(percent);
        }

        public override void ModelChanged(ModelChangeType changeType)
        {
            // Only an open or new project can drop the shown timebox. The view then falls back to
            // id 0 and empties the ticker.
            if (changeType == ModelChangeType.OPEN_OR_NEW_PROJECT && GetTimeboxerModel().GetTimeboxFacade().GetTimebox(_timeboxId) == null)
            {
                _timeboxId = 0;
                pnlAlerts.Clear();
            }
            LoadDials();
        }

        public void UpdateDisplayState()
        {
            // Other display-state changes leave the shown timebox and the dials alone.
            if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.SELECTED_TIMEBOX)
                _timeboxId = _displayState.SelectedTimeboxId;
            else if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAYED_TIMEBOX)
                _timeboxId = _displayState.DisplayedTimeboxId;
            else
                return;
            LoadDials();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _displayState.Detach(this);
                // A new delegate to the same target and method compares equal, so this removes the
                // handler added in the constructor.
                GetTimeboxerModel().GetMentorFacade().MentorActionTicker -= new MentorEventHandler(pnlAlerts.MentorActionTickerRaised);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlElapsed = new ElapsedTimePanel();
            this.gpDials = new GroupBoxBase(new System.ComponentModel.Container());
            this.pieLoad = new PieChartComponent();
            this.pieMusts = new PieChartComponent();
            this.pnlAlerts = new AlertPanel();
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.TopDown;
            flow.WrapContents = false;
            flow.AutoScroll = true;
            // 
            // gpDials
            // 
            this.gpDials.ForeColor = Color.Purple;
            this.gpDials.Margin = new Padding(6, 3, 3, 3);
            this.gpDials.Size = new Size(194, 114);
            this.gpDials.Text = "Dials";
            this.pieLoad.Name = "pieLoad";
            this.pieLoad.Location = new Point(6, 17);
            this.pieLoad.Size = new Size(88, 92);
            this.pieMusts.Name = "pieMusts";
            this.pieMusts.Location = new Point(100, 17);
            this.pieMusts.Size = new Size(88, 92);
            this.gpDials.Controls.Add(this.pieLoad);
            this.gpDials.Controls.Add(this.pieMusts);
            this.pnlElapsed.Name = "pnlElapsed";
            this.pnlAlerts.Name = "pnlAlerts";
            flow.Controls.Add(this.pnlElapsed);
            flow.Controls.Add(this.gpDials);
            flow.Controls.Add(this.pnlAlerts);
            this.Controls.Add(flow);
            this.Name = "DashboardView";
            this.Size = new Size(210, 380);
        }
    }
}
