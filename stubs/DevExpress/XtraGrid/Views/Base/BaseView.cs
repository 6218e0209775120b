using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView : Component
    {
        public DevExpress.XtraGrid.GridControl GridControl { get; set; }
        public string Name { get; set; }
    }
}
