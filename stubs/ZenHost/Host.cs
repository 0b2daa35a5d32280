// Stand-in for Visual Studio itself, and the start: loads the package, serves it the editor,
// clicks a button of its command table and shows its pages under Tools > Options.
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell;
using TorlaTra.TopLevelMenu;

namespace ZenHost
{
	public static class Host
	{
		private static readonly XNamespace Vsct = "http://schemas.microsoft.com/VisualStudio/2005-10-18/CommandTable";

		public static TopLevelMenuPackage Load(IServiceProvider site)
		{
			var package = new TopLevelMenuPackage();
			package.SetSite(site);
			return package;
		}

		// Invokes the command of the button with this text in the package's command table, read as
		// XML in place of its compiled form; false when no button has that text.
		public static bool Click(Package package, string buttonText)
		{
			var table = XDocument.Load(package.GetType().Assembly.GetManifestResourceStream("Menus.ctmenu"));
			var button = table.Descendants(Vsct + "Button").FirstOrDefault(b => b.Element(Vsct + "Strings")?.Element(Vsct + "ButtonText")?.Value == buttonText);
			if (button == null)
				return false;
			var guid = table.Descendants(Vsct + "GuidSymbol").Single(g => g.Attribute("name").Value == button.Attribute("guid").Value);
			var id = guid.Elements().Single(i => i.Attribute("name").Value == button.Attribute("id").Value);
			var commands = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
			return commands.GlobalInvoke(new CommandID(new Guid(guid.Attribute("value").Value), Convert.ToInt32(id.Attribute("value").Value, 16)));
		}

		// Tools > Options: a tab for each option page of the package; OK saves every page.
		public static Form Options(Package package)
		{
			var form = new Form { Text = "Options", Width = 480, Height = 360 };
			var tabs = new TabControl { Dock = DockStyle.Fill };
			var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
			foreach (ProvideOptionPageAttribute option in package.GetType().GetCustomAttributes(typeof(ProvideOptionPageAttribute), false))
			{
				var page = package.GetPropertyPage(option.PageType);
				var window = Control.FromHandle(page.Handle);
				window.Dock = DockStyle.Fill;
				tabs.TabPages.Add(new TabPage(option.CategoryName + " > " + option.PageName) { Controls = { window } });
				ok.Click += (sender, e) => page.SaveSettingsToStorage();
			}
			ok.Click += (sender, e) => form.Close();
			form.Controls.AddRange(new Control[] { tabs, ok });
			return form;
		}

		[STAThread]
		public static int Main(string[] args)
		{
			if (args[0] == "options")
			{
				Application.Run(Options(Load(null)));
				return 0;
			}
			var editor = new Editor(File.ReadAllLines(args[1]), int.Parse(args[2]) - 1, int.Parse(args[3]) - 1);
			if (!Click(Load(editor), args[0]))
			{
				Console.Error.WriteLine("No button \"{0}\" in the package's command table.", args[0]);
				return 1;
			}
			File.WriteAllLines(args[1], editor.Lines);
			Console.WriteLine(string.Join(Environment.NewLine, editor.Lines));
			return 0;
		}
	}
}
