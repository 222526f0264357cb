using System;
using System.Collections;
using System.Collections.Generic;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.Wizard
{
	/// <summary>
	/// Summary description for WizardList.
	/// </summary>
	public class WizardListItem
	{
		public WizardListItem(int entityId, string entityName, bool committed, AbstractDTO tag)
		{
			_entityId  = entityId;
			_entityName = entityName;
			_committed = committed;
			_tag = tag;
		}

		public WizardListItem(string entityName, bool committed)
			: this(0, entityName, committed, null)
		{
		}

		public WizardListItem(string entityName)
			: this(0, entityName, false, null)
		{
		}

		/// <summary>
		/// EntityID is 0 for items created from a name alone.
		/// </summary>
		public int EntityID
		{
			get
			{
				return _entityId;
			}
		}

		public string EntityName
		{
			get
			{
				return _entityName;
			}
			set
			{
				_entityName = value;
			}
		}

		public bool Committed
		{
			get
			{
				return _committed;
			}
			set
			{
				_committed = value;
			}
		}

		public AbstractDTO Tag
		{
			get
			{
				return _tag;
			}
		}

		private string _entityName;
		private int _entityId;
		private bool _committed;
		private AbstractDTO _tag;
	}

	/// <summary>
	/// The first Length items are "used". Items past Length are kept, so committed ones can still
	/// be listed as unused.
	/// </summary>
	public class WizardList
	{
		public WizardList(string nameMask)
		{
			// The resolved label is a format string whose {0} gets the item's 1-based position.
			_entityName = MessageLoader.GetControlLabel(this, nameMask);
		}

		public int Length
		{
			get
			{
				return _length;
			}

			set
			{
				// Lowering Length removes nothing; the items beyond it only drop out of
				// GetEnumerator. Raising Length from 2 to 4 with 2 items adds items named with "3"
				// and "4".
				_length = value;
				int _lCount = _list.Count;
				if ( _length > _lCount)
				/* Add elements to _list as required by a new value for Length. */
				{
					int newElementCount = _length - _lCount; 
					for (int i = 0; i < newElementCount; i++)
					{
						string entityName = String.Format( _entityName, (_lCount + i + 1).ToString() ); 
						WizardListItem lItem = new WizardListItem(entityName);
						_list.Add(lItem);
					}
				}
				// Otherwise don't remove any elements -- it must all be handled in processing.
			}
		}

		public void RenameItem(string newName, string oldName)
		{
			foreach (WizardListItem item in _list)
			{
				// Only the first item with exactly oldName is renamed. If none matches, nothing
				// changes.
				if (item.EntityName.Equals(oldName))
				{
					item.EntityName = newName;
					break;
				}
			}
		}

		public void Add(WizardListItem item)
		{
			_list.Add(item);
			// Setting Length to the count marks every item as used, including any that were unused
			// before.
			Length = _list.Count;  // Implemented as a property.
		}

		public void SilentlyAdd(WizardListItem item)
		{
			// If Length is below the count, the item lies beyond Length and counts as unused. It
			// then appears in EnumerateUnused when committed.
			_list.Add(item);
			// BUT DON'T UPDATE LENGTH
		}

		public void Clear()
		{
			// Length is kept as it is. Setting it again refills the list with generated names
			// starting from 1.
			_list.Clear();
		}

		/// <summary>
		/// Return an enumerator to access the _used_ members of the list.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<WizardListItem> GetEnumerator()
		{
			IList<WizardListItem> unusedType = new List<WizardListItem>();
			int count = 0;
			foreach (WizardListItem item in _list)
			{
				// This stops after Length items. If Length is larger than the list, all items are
				// returned.
				if (count++ == _length)
				{
					break;
				}
				unusedType.Add(item);
			}
			// The enumerator is over a copy, so later changes to the list are not seen.
			return (IEnumerator<WizardListItem>) unusedType.GetEnumerator();
		}

		public IEnumerator<WizardListItem> EnumerateUnused()
		{
			IList<WizardListItem> usedType = new List<WizardListItem>();
			int count = 0;
			foreach (WizardListItem item in _list)
			{
				if (count++ >= _length)
				/* Add to the the members that aren't used. */
				{
					if (item.Committed)
					/* Only add if they were committed at some point. */
					{
						usedType.Add(item);
					}
				}
			}
			return (IEnumerator<WizardListItem>) usedType.GetEnumerator();
		}

		/// <summary>
		/// This counts the same items that EnumerateUnused returns.
		/// </summary>
		public int NumUnusedCommittedItems
		{
			get
			{
				int count = 0;
				int found = 0;
				foreach (WizardListItem item in _list)
				{
					if (count++ >= _length)
					/* Increment if they were committed at some point. */
					{
						if (item.Committed)
						{
							found ++;
						}
					}
				}
				return found;
			}
		}
	
		private IList<WizardListItem> _list = new List<WizardListItem>();
		private int _length;
		private string _entityName;
	}
}
