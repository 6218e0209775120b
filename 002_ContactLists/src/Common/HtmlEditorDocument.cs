using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class HtmlEditorDocument
    {
        public string BaseUrl;
        public string Charset;
        public string Html;
        public bool IsHtml;
        public bool LoadResources;
        public string Text;
    }
}
