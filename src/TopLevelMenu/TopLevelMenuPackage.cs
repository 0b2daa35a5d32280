using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.Win32;
using TorlaTra.ZenCoding;
using TorlaTra.ZenCoding.Core;
using Constants = Microsoft.VisualStudio.TextManager.Interop.Constants;

namespace TorlaTra.TopLevelMenu
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    ///
    /// The package is InstalledProductRegistration-decorated,
    /// so Help-About dialog will automatically register its VSPackage information.
    ///
    /// The [ProvideMenuResource] attribute allows it to expose its menu information.
    ///
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VsPackage" ...&gt; in .vsixmanifest file.
    /// </summary>
    // This attribute makes the Package System Registry information available in the Visual Studio Help - About Dialog.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1), Guid(GuidList.guidTopLevelMenuPkgString)]
    [ProvideOptionPage(typeof(OptionsPage), "ZenConfig", "General", 0, 0, true)]
    [ProvideOptionPage(typeof(ShortCutOptionsPage), "ZenConfig", "ShortCuts", 0, 0, true)]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    public sealed class TopLevelMenuPackage : Package
    {
        /// <summary>
        /// Default constructor of the package.
        /// </summary>
        public TopLevelMenuPackage()
        {
        }

        /// <summary>
        /// GetDialogPage hands back the shell's shared page instance, so this reads the saved
        /// General settings, including QuoteStyle.
        /// </summary>
        private OptionsPage Options
        {
            get
            {
               
                return (OptionsPage)GetDialogPage(typeof (OptionsPage));

            }
        }
        /// <summary>
        /// Same page instance the ShortCuts settings dialog edits, so abbreviations added there are
        /// seen here without a restart.
        /// </summary>
        private ShortCutOptionsPage ShortCutOptions
        {
            get
            {

                return (ShortCutOptionsPage)GetDialogPage(typeof(ShortCutOptionsPage));

            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        #region Package Members

        /// <summary>
        /// Initialization of the package.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", ToString()));
            base.Initialize();

            // Add our command handlers for menu (commands must exist in the .vsct file)
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            // Without the menu command service the command is never registered and the menu item
            // does nothing.
            if ( null != mcs )
            {
                //// Create the command for the menu item.
                CommandID menuCommandID = new CommandID(GuidList.guidTopLevelMenuCmdSet, (int)PkgCmdIDList.cmdExpandZen);
                // The id pair must match the button declared in the .vsct file, or the click is
                // never routed to MenuItemCallback.
                MenuCommand menuItem = new MenuCommand(MenuItemCallback, menuCommandID );
                mcs.AddCommand( menuItem );
            }
        }

        private void OptionsCallback(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            IVsTextManager textManager = (IVsTextManager)this.GetService(typeof(SVsTextManager));
            IVsTextView currentView = null;
            // Passing 1 asks for the view that has focus; the buffer and caret are read from that
            // view.
            textManager.GetActiveView(1, null, out currentView);
            if (currentView == null)
                return;
            string line;
            int caretY = 0;
            int caretX = 0;
            
            IVsTextLines textLines;
            currentView.GetBuffer(out textLines);
            // GetCaretPos yields the line first, so caretX holds the line index and caretY the
            // column.
            currentView.GetCaretPos(out caretX,out caretY);
            int lenOfLine;
            textLines.GetLengthOfLine(caretX, out lenOfLine);
            // Reads the whole caret line, from column 0 to its length, as the abbreviation source.
            textLines.GetLineText(caretX, 0, caretX, lenOfLine, out line);
                        try
                        {
                            // Starts empty so Html.Generate still gets a list when no
                            // abbreviations are stored.
                            List<ZenShortcut> shortCuts = new List<ZenShortcut>();
                            if (ShortCutOptions.ShortCuts != null)
                            {
                                // Each stored entry is "code|zen", the same form AddShortCuts
                                // writes; an entry without '|' throws here and ends the command.
                                shortCuts = ShortCutOptions.ShortCuts.Select(o => new ZenShortcut() {ShortCutName = o.Split('|')[0], ZenCode = o.Split('|')[1]})
                                    .ToList();
                            }
                            // Surrounding whitespace is trimmed before expansion, yet the whole
                            // original line is replaced.
                            var output = Html.Generate(line.Trim(), Options.QuoteStyle, shortCuts);
                            // Replaces columns 0 to lenOfLine of the caret line. Any exception
                            // above skips this and leaves the buffer untouched.
                            currentView.ReplaceTextOnLine(caretX, 0, lenOfLine, output, output.Length);
                        }
                        catch
                        {
                        }
        }

        #endregion


    }
}
