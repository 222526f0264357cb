using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// A tab of a composite's window: it hosts one list of the timebox's items and reloads it
    /// through a <see cref="LazyUpdateStrategy"/> while that timebox is displayed.
    /// </summary>
    public abstract class CompositeTabView : CtrlViewBase, ILazilyUpdatingView
    {
        private LazyUpdateStrategy _updateStrategy;
        private int _timeboxId;

        protected void Host(Control list, TimeboxerModel model, IController controller,
            TimeboxerDisplayState displayState, int timeboxId)
        {
            _timeboxId = timeboxId;
            list.Dock = DockStyle.Fill;
            Controls.Add(list);
            Dock = DockStyle.Fill;

            SetModel(model);
            SetController(controller);
            model.RegisterListener(this);
            _updateStrategy = new LazyUpdateStrategy(this, displayState);
            UpdateView(ModelChangeType.FullRefresh);
        }

        public int TimeboxId
        {
            get { return _timeboxId; }
        }

        public override void ModelChanged(ModelChangeType changeType)
        {
            _updateStrategy.NotifiedOfChange(changeType);
        }

        public abstract void UpdateView(ModelChangeType changeType);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _updateStrategy.Dispose();
            base.Dispose(disposing);
        }
    }
}
