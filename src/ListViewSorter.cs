using System.Collections;
using System.Windows.Forms;

namespace MacroRecorder
{
	public class ListViewSorter : IComparer
	{
		private int ColumnToSort;
		private SortOrder OrderOfSort;
		private CaseInsensitiveComparer ObjectCompare;

		public ListViewSorter()
		{
			// Initialize the column to '0'
			ColumnToSort = 0;

			// Initialize the sort order to 'none'
			OrderOfSort = SortOrder.None;

			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		
		public int Compare(object x, object y)
		{
			int CompareResult;
			ListViewItem ListItemX, ListItemY;
    
			// Cast the objects to be compared to ListViewItem objects
			ListItemX = (ListViewItem)x;
			ListItemY = (ListViewItem)y;
    
			// Compare the two items
			CompareResult = ObjectCompare.Compare(
				ListItemX.SubItems[ColumnToSort].Text, ListItemY.SubItems[ColumnToSort].Text);

			// Calculate correct return value based on object comparison
			if(OrderOfSort == SortOrder.Ascending)
			{
				// Ascending sort is selected, return typical result of compare operation
				return CompareResult;
			}
			else if (OrderOfSort == SortOrder.Descending)
			{
				// Descending sort is selected, return negative result of compare operation
				return (-CompareResult);
			}
			else
			{
				// Return '0' to indicate they are equal
				return 0;
			}
		}
    
		
		public int SortColumn
		{
			set
			{
				ColumnToSort = value;
			}
			get
			{
				return ColumnToSort;
			}
		}

		
		public SortOrder Order
		{
			set
			{
				OrderOfSort = value;
			}
			get
			{
				return OrderOfSort;
			}
		}
	}
}
