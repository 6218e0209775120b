// Stands in for DevExpress GridView (not served): a column view whose options set the grid's editing and selection.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridView : ColumnView
	{
		private GridOptionsBehavior optionsBehavior;
		private GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
		private GridOptionsSelection optionsSelection;
		private GridOptionsView optionsView = new GridOptionsView();

		public GridView()
		{
			optionsBehavior = new GridOptionsBehavior(this);
			optionsSelection = new GridOptionsSelection(this);
		}

		public GridOptionsBehavior OptionsBehavior
		{
			get { return optionsBehavior; }
		}

		public GridOptionsCustomization OptionsCustomization
		{
			get { return optionsCustomization; }
		}

		public GridOptionsSelection OptionsSelection
		{
			get { return optionsSelection; }
		}

		public GridOptionsView OptionsView
		{
			get { return optionsView; }
		}

		internal override void OnAttach()
		{
			base.OnAttach();
			ApplyOptions();
		}

		/// <summary>
		/// A view that is not editable makes the grid read-only; without a focused-cell look the whole row is selected.
		/// </summary>
		internal void ApplyOptions()
		{
			if (Grid == null)
			{
				return;
			}
			Grid.ReadOnly = !optionsBehavior.Editable;
			Grid.SelectionMode = optionsSelection.EnableAppearanceFocusedCell ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
		}
	}
}
