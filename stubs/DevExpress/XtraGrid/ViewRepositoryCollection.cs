using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid
{
    public partial class ViewRepositoryCollection { public void AddRange(DevExpress.XtraGrid.Views.Base.BaseView[] views) { } }
}
