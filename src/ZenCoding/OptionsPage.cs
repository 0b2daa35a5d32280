/*
 * Options page that holds the quote character, which defaults to a double quote; the menu command
 * passes it to the generator. Its window is an OptionsForm tied back to this page.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace TorlaTra.ZenCoding
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("1D9ECCF3-5D2F-4112-9B25-264596873DC9")]
    [CLSCompliant(false)]
    public class OptionsPage : DialogPage
    {
        public OptionsPage()
        {
            QuoteStyle = '"';
        }

        public char QuoteStyle
        {
            get;
            set;
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                // A new form is built on each get, and it is given this page before Initialize is
                // called, so it already holds the page when Initialize runs.
                var f = new OptionsForm();
                f.optionsPage = this;
                f.Initialize();
                return f;
            }
        }
    }
}
