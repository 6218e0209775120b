// Stands in for DevExpress GridControl (not served): a DataGridView that shows its data source through the columns of its main view.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
	public class GridControl : DataGridView
	{
		private ControlNavigator embeddedNavigator = new ControlNavigator();
		private BaseView mainView;
		private RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		private ViewRepositoryCollection viewCollection = new ViewRepositoryCollection();

		public GridControl()
		{
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			MultiSelect = false;
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			BackgroundColor = SystemColors.Window;
		}

		public object MenuManager { get; set; }

		/// <summary>
		/// Binding focuses the first row when none is focused, as DevExpress does; Mono's grid leaves none after the bound rows were cleared and added again.
		/// </summary>
		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				base.DataSource = value;
				if (CurrentCell == null && mainView is ColumnView)
				{
					((ColumnView)mainView).FocusedRowHandle = 0;
				}
			}
		}

		public ControlNavigator EmbeddedNavigator
		{
			get { return embeddedNavigator; }
		}

		public BaseView MainView
		{
			get { return mainView; }
			set
			{
				mainView = value;
				if (value != null)
				{
					value.GridControl = this;
				}
			}
		}

		public RepositoryItemCollection RepositoryItems
		{
			get { return repositoryItems; }
		}

		public ViewRepositoryCollection ViewCollection
		{
			get { return viewCollection; }
		}

		/// <summary>
		/// A column edited by an image combo box shows the description of the item that holds the value.
		/// </summary>
		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			GridColumn column = e.ColumnIndex < 0 ? null : Columns[e.ColumnIndex].Tag as GridColumn;
			RepositoryItemImageComboBox imageComboBox = column == null ? null : column.ColumnEdit as RepositoryItemImageComboBox;
			if (imageComboBox != null)
			{
				e.Value = imageComboBox.GetDisplayText(e.Value);
				e.FormattingApplied = true;
			}
		}

		/// <summary>
		/// A cell's text is drawn as it is: Mono's cells take an &amp; for a mnemonic and leave it out.
		/// </summary>
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			string text = e.FormattedValue as string;
			if (e.Handled || e.RowIndex < 0 || text == null || text.IndexOf('&') < 0)
				return;
			e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
			Color color = (e.State & DataGridViewElementStates.Selected) != 0 ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
			TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, e.CellBounds, color, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
			e.Handled = true;
		}
	}
}
