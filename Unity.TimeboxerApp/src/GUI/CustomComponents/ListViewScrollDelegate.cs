using System;
using System.Windows.Forms;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    class ListViewScrollDelegate
    {
        /// <summary>
        /// Scrolls a list view to the item holding the specified DTO
        /// </summary>
        /// <param name="listView">
        /// The list view to scroll.
        /// </param>
        /// <param name="itemDTO">
        /// The DTO of the item to scroll to.
        /// </param>
        public void ScrollToShowItem(ListView listView, AbstractDTO itemDTO)
        {
            foreach (ListViewItem item in listView.Items)
            {
                // Every item's Tag must hold an AbstractDTO; a null Tag throws on the Id read
                // below.
                AbstractDTO itemDTO2 = (AbstractDTO)item.Tag;
                // Matches by Id rather than reference, and stops at the first match.
                if (itemDTO2.Id == itemDTO.Id)
                {
                    listView.EnsureVisible(item.Index);
                    break;
                }
            }
        }
    }
}
