using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public partial class BarManager : Component
    {
        public BarManager(IContainer container) { }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public Bars Bars { get; }
        public BarDockControls DockControls { get; }
        public Control Form { get; set; }
        public BarManagerItemsCollection Items { get; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }
    }
}
