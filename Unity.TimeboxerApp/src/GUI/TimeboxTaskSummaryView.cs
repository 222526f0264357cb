/*
 * Shows the tasks of one timebox, picked by id, in a tree list whose columns depend on the
 * timebox's status. The full constructor registers the view with the model, attaches it to the
 * display state and hooks the task menu's Copying event to the list. It then builds the list
 * through UpdateView with CreateNew. Model notifications reach ModelChanged, which hands them to a
 * LazyUpdateStrategy built from this view and the display state. UpdateView rebuilds the columns
 * when the status moves and reloads or refreshes the rows by change type, and the Dispose in the
 * designer part undoes the attach and the Copying subscription.
 */
using System.Windows.Forms;
using Unity.TimeboxerCore.DTO;
using Unity.MVC;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI
{
    public partial class TimeboxTaskSummaryView : CtrlViewBase, ILazilyUpdatingView, IDisplayStateObserver
    {
        public TimeboxTaskSummaryView(Unity.TimeboxerCore.TimeboxerModel model, TimeboxController controller, MDIMain mdiMain,
                                      TimeboxerDisplayState displayState, int timeboxId)
            : base()
        {
            SetModel(model);
            model.RegisterListener(this);

            SetController(controller);

            _displayState = displayState;
            _displayState.Attach(this);

            _mdiMain = mdiMain;
            _timeboxId = timeboxId;

            // CLOSED is only the starting status to compare against; the CreateNew call below sets
            // up the columns whatever the real status is.
            _currentStatus = TimeboxStatus.CLOSED;

            try
            {
                InitializeComponent();
            }
            catch
            {
                // A refused tree leaves the view half-built: it lets go of the model and display state.
                Dispose();
                throw;
            }

            _timeboxId = timeboxId;

            // Dispose treats a non-null strategy as proof that the Copying handler is subscribed,
            // so the strategy must exist before the subscription and nothing that can throw may
            // sit between them.
            _updateStrategy = new LazyUpdateStrategy(this, displayState);

            lvwTasks.ResourceDropPoint = true;
            _mdiMain.TaskMenu.Copying += lvwTasks.TaskListView_Copying;
            lvwTasks.CascadeLoad = true;

            // CreateNew forces SetupColumns even if the status equals the stored one, so the list
            // is initialised and its columns built before the first load.
            UpdateView(ModelChangeType.CreateNew);
        }

        #region IDisplayStateObserver Members

        /// <summary>
        /// Display-state notifications that arrive through the Attach in the constructor are
        /// ignored here.
        /// </summary>
        public void UpdateDisplayState()
        {
        }

        #endregion

        /// <summary>
        /// Builds only the controls: no model, controller, display state or strategy is set, so the
        /// null checks in Dispose skip the detach and the unsubscribe.
        /// </summary>
        public TimeboxTaskSummaryView()
        {
            InitializeComponent();
        }
        protected TimeboxerDisplayState _displayState;

        public override void ModelChanged(Unity.MVC.ModelChangeType changeType)
        {
            // The strategy receives the change first; the base class is notified afterwards.
            _updateStrategy.NotifiedOfChange(changeType);
            base.ModelChanged(changeType);
        }

        #region ILazilyUpdatingView Members

        private int _timeboxId;
        public int TimeboxId { get { return _timeboxId; } }

        /// <summary>
        /// Kept so that Dispose can unsubscribe from the task menu it subscribed to in the
        /// constructor.
        /// </summary>
        private MDIMain _mdiMain;

        public void SetupColumns(TimeboxStatus status)
        {
            // The list gets the controller, model and display state again on each rebuild, before
            // any headers are set.
            lvwTasks.Initialise((TimeboxController)GetController(), (Unity.TimeboxerCore.TimeboxerModel)GetModel(), _displayState);

            switch (status)
            {
                // SETUP is the only status with editable cells.
                case TimeboxStatus.SETUP:
                    // Name takes over the column that is last at this point instead of adding one;
                    // each later column is appended and then labelled through the new last index.
                    // Text is the localised caption and TagString a fixed key for the column.
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "Name");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "Name";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "InitialEstimate");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "InitialEstimate";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "MoSCoW");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "MoSCoW";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "ResourceCommitments");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "ResourceCommitments";

                    // SETUP ends with four columns: Name, InitialEstimate, MoSCoW and
                    // ResourceCommitments.
                    lvwTasks.CellsEditable = true;
                    break;
                case TimeboxStatus.ABORTED: // no "Prepare" status in the core

                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "Name");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "Name";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DSDMStage");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DSDMStage";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "CurrentEstimate");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "CurrentEstimate";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DurationWorkedSoFar");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DurationWorkedSoFar";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DurationRemaining");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DurationRemaining";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "PeriodAllocated");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "PeriodAllocated";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "MoSCoW");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "MoSCoW";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "ResourceCommitments");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "ResourceCommitments";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "Closed");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "Closed";

                    // ABORTED and LIVE build the same nine columns, from Name to Closed, all
                    // read-only.
                    lvwTasks.CellsEditable = false;

                    break;
                case TimeboxStatus.LIVE:
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "Name");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "Name";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DSDMStage");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DSDMStage";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "CurrentEstimate");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "CurrentEstimate";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DurationWorkedSoFar");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DurationWorkedSoFar";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "DurationRemaining");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "DurationRemaining";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "PeriodAllocated");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "PeriodAllocated";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "MoSCoW");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "MoSCoW";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "ResourceCommitments");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "ResourceCommitments";

                    lvwTasks.Columns.Add();
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].Text = MessageLoader.GetColumnText(lvwTasks, "Closed");
                    lvwTasks.Headers[0, lvwTasks.Columns.Count - 1].TagString = "Closed";

                    lvwTasks.CellsEditable = false;

                    break;
            }

            lvwTasks.SetupCustomColumns();
        }

        public void UpdateView(Unity.MVC.ModelChangeType changeType)
        {
            // Skips all model access once the control is disposed.
            if (IsDisposed)
                return;
            
            // The timebox is read again on each update, so its status always comes from the model;
            // a null result, as for an unknown id, leaves the list unchanged.
            TimeboxDTO timebox = ((Unity.TimeboxerCore.TimeboxerModel)GetModel()).GetTimeboxFacade().GetTimebox(_timeboxId);
            if (timebox != null)
            {
                // For example, a timebox that moves from SETUP to LIVE gets its columns rebuilt on
                // the next update, and later updates while it stays LIVE only touch the rows.
                if (timebox.Status != _currentStatus || changeType == ModelChangeType.CreateNew)
                {
                    SetupColumns(timebox.Status);
                }
                _currentStatus = timebox.Status;

                // The comparisons use the enum's numeric order: changes at or above Reschedule get
                // a full reload, those from Update up to below Reschedule only a refresh, and
                // smaller changes neither.
                if (changeType >= ModelChangeType.Reschedule)
                {
                    lvwTasks.ReloadView();
                }
                else if (changeType >= ModelChangeType.Update)
                {
                    lvwTasks.RefreshView();
                }
            }
        }


        #endregion

        /// <summary>
        /// The status the columns were last built for; UpdateView compares it to decide whether to
        /// rebuild them.
        /// </summary>
        private TimeboxStatus _currentStatus;
        private LazyUpdateStrategy _updateStrategy;
    }
}
