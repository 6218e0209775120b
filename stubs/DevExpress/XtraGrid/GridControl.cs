using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : Control
    {
        public object DataSource { get; set; }
        public DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator { get; }
        public DevExpress.XtraGrid.Views.Base.BaseView MainView { get; set; }
        public object MenuManager { get; set; }
        public RepositoryItemCollection RepositoryItems { get; }
        public ViewRepositoryCollection ViewCollection { get; }
    }
}
