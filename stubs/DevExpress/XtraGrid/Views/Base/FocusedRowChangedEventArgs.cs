// Stands in for DevExpress FocusedRowChangedEventArgs (not served): the row handle that has the focus now.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
	public class FocusedRowChangedEventArgs : EventArgs
	{
		private int focusedRowHandle;

		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			this.focusedRowHandle = focusedRowHandle;
		}

		public int FocusedRowHandle
		{
			get { return focusedRowHandle; }
		}
	}
}
