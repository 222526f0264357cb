using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// A combo listing the MoSCoW priorities in order, as the task dialog shows and reads them.
    /// </summary>
    public class MoSCoWCombo : ComboBoxBase
    {
        public MoSCoWCombo()
        {
            LoadComboList();
        }

        public MoSCoWCombo(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            LoadComboList();
        }

        private void LoadComboList()
        {
            Items.Clear();
            Items.AddRange(new object[] { "Must", "Should", "Could", "Won't" });
        }
    }
}
