using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class WizardBase : DevExpress.XtraEditors.XtraForm
    {
        // NOTE: union of every member name the 13 derived wizards use; see missing.md (inconsistent naming)
        public enum ActionType { Open, Next, Prev, New, INIT, FORWARD, Back, Enter, Do, Show, FirstPageActivated, NextBtn, PrevBtn,
            CloseForm, GetValue, GoBack, GoInit, AfterNavigate, BackNavigate, BeforeNavigate, Init, ToNext, ToPrev }
        public static string FinishText;
        public static string NextText;
        protected Button buttonNext;
        protected Button buttonPrev;
        protected Button buttonCancel;
        protected Label labelStep;
        protected Label labelDescription;
        protected Panel panel;
        protected Panel panelButtons;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl;
        protected TabsHelper tabsHelper;
        protected virtual void Do(ActionType actionType) { throw new NotImplementedException(); }
        protected void Go(string tabName) { throw new NotImplementedException(); }
    }
}
