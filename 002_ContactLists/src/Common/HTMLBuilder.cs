using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class HTMLBuilder
    {
        public HTMLBuilder(string dirName, HtmlEditorDocument document, bool deleteScript) { }
        public void SaveSource() { throw new NotImplementedException(); }
    }
}
