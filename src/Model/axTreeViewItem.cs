/*
 * Folder entry with a display name, tag and tooltip plus a list of child entries. These entries
 * form the tree that a worker builds and the control turns into tree nodes.
 */
using System;
using System.Collections.Generic;

namespace OutlookAddOn.Model
{
	public class axTreeViewItem : IEquatable<axTreeViewItem>, IComparable<axTreeViewItem>
	{
		public string Name { get; set; }
		public string Tag { get; set; }
		public string ToolTip { get; set; }
		private List<axTreeViewItem> _lstSubItem;

		/// <summary>
		/// Returns the list itself, so adding to it changes this item's children.
		/// </summary>
		public List<axTreeViewItem> GetSubItems()
		{
			return _lstSubItem;
		}
		
		public axTreeViewItem()
		{
			Name = string.Empty;
			Tag = string.Empty;
			ToolTip = string.Empty;
			_lstSubItem = new List<axTreeViewItem>();
		}

		public axTreeViewItem(string name, string tag, string tooltip)
		{
			this.Name = name;
			this.Tag = tag;
			this.ToolTip = tooltip;
			_lstSubItem = new List<axTreeViewItem>();
		}

		// Add Sub Item
		public void AddSubItem(axTreeViewItem oItem)
		{
			_lstSubItem.Add(oItem);
		}

		public void AddSubItem(string name, string tag, string tooltip)
		{
			_lstSubItem.Add(new axTreeViewItem(name, tag, tooltip));
		}

		public bool Equals(axTreeViewItem other)
		{
			// If other is not a valid object reference, this is not equal
			if (other == null)
				return false;

			// Items are equal when their tags match, whatever their names or tooltips.
			return Tag.Equals(other.Tag);
		}

		public int CompareTo(axTreeViewItem other)
		{
			// A null name sorts after everything. A null other sorts before this item, since
			// String.CompareTo(null) returns 1.
			if (Name == null)
				return 1;

			// Alphabetic sorting
			return Name.CompareTo(other == null ? null : other.Name);
		}

	}
}
