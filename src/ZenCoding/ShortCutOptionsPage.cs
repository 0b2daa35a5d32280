/*
 * Keeps user shortcuts in two forms: a persisted string, ShortCutSettings, and a working list,
 * ShortCuts, that is split from it on load. Each entry has the form "name|code". Adding or
 * removing an entry rebuilds the string from the list, and the menu command splits each entry at
 * '|'.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using TorlaTra.ZenCoding.Core;

namespace TorlaTra.ZenCoding
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("2dcfa90f-08e6-4479-bb98-127fb02bf045"), CLSCompliant(false)]
    public class ShortCutOptionsPage : DialogPage
    {
        public ShortCutOptionsPage()
        {
            
        }

        public string ShortCutSettings { get; set; }

        internal List<string> ShortCuts { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                var f = new ShortcutOptions();
                f.optionsPage = this;
                f.Initialize();
                return f;
            }
        }

        public override void LoadSettingsFromStorage()
        {
            base.LoadSettingsFromStorage();
            // A null or empty string gives an empty list rather than null. For example, "a|b§c|d"
            // becomes the list "a|b", "c|d".
            ShortCuts = string.IsNullOrEmpty(ShortCutSettings) ? new List<string>() : ShortCutSettings.Split('§').ToList();
        }

        internal void AddShortCuts(string entry)
        {
            // ShortCuts is only assigned in LoadSettingsFromStorage, so settings must be loaded
            // before this is called.
            ShortCuts.Add(entry);
            // Appending '§' after each entry and then trimming the end turns the list "a|b", "c|d"
            // into "a|b§c|d".
            ShortCutSettings = ShortCuts.Aggregate("",
                (current, sh) => current + sh + "§").TrimEnd ('§');
        }
        public void RemoveShortCut(string code, string zen)
        {
            // List.Remove drops only the first entry equal to "code|zen". If nothing matches, the
            // list is left as it was.
            ShortCuts.Remove(string.Format("{0}|{1}", code, zen));

            ShortCutSettings = ShortCuts.Aggregate("",
                (current, sh) => current + sh + "§").TrimEnd('§');
        }
    }
}
