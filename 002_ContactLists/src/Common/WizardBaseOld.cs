using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class WizardBaseOld : Form
    {
        public enum ActionType { None, First, Next, Prev, Show }
        public static string FinishText;
        protected Button buttonNext;
        protected Button buttonPrev;
        protected Button buttonCancel;
        protected Label labelStep;
        protected Label labelDescription;
        protected Panel panel;
        protected Panel panelButtons;
        protected TabControl tabControl;
        protected TabsHelperOld tabsHelper;
        protected virtual void Do(ActionType actionType) { throw new NotImplementedException(); }
        protected void Go(string tabName) { throw new NotImplementedException(); }
    }
}
