using XPTable.Models;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    class ListViewExScrollDelegate
    {
        /// <summary>
        /// Scrolls a table to the row holding the specified DTO
        /// </summary>
        /// <param name="table">
        /// The table to scroll.
        /// </param>
        /// <param name="itemDTO">
        /// The DTO of the row to scroll to.
        /// </param>
        public void ScrollToShowItem(Table table, AbstractDTO itemDTO)
        {
            for (int index = 0; index < table.TableModel.Rows.Count; index++)
            {
                AbstractDTO itemDTO2 = (AbstractDTO)table.TableModel.Rows[index].Tag;
                if (itemDTO2.Id == itemDTO.Id)
                {
                    table.EnsureVisible(index);
                    break;
                }
            }
        }
    }
}
