/*
 * Drives the package through ZenHost as a user would. It expands the caret line, and it sets
 * options in the Tools > Options window, pressing OK to save them and loading a new package to
 * read them back. Tests run one at a time because they share the registry key the option pages are
 * saved under.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZenHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The three jobs, run through the package as ZenHost loads it; each new package is a restart.
	/// </summary>
	public class JobTests
	{
		public JobTests()
		{
			// Clears saved options so each test starts from the defaults; false makes a missing
			// key no error.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\VsShell", false);
		}

		private static List<string> ExpandZen(params string[] lines)
		{
			var editor = new Editor(lines, 1, 0);
			Assert.True(Host.Click(Host.Load(editor), "Expand Zen"));
			return editor.Lines;
		}

		private static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
		}

		private static T Find<T>(Control control, string text) where T : Control
		{
			// Single throws unless exactly one control of the type matches by Text or Name; the
			// TabControl and ListView are found by "" because their Text is empty.
			return All(control).OfType<T>().Single(c => c.Text == text || c.Name == text);
		}

		private static Control OpenOptions(string tabText)
		{
			var form = Host.Options(Host.Load(null));
			form.Show();
			var tabs = Find<TabControl>(form, "");
			return tabs.SelectedTab = Find<TabPage>(tabs, tabText);
		}

		[Fact]
		public void ExpandZen_ReplacesTheCaretLine_AndLeavesAMalformedOneAsItWas()
		{
			Assert.Equal(new[] { "<body>", "<ul><li></li><li></li></ul>", "</body>" }, ExpandZen("<body>", "  ul>li*2 ", "</body>"));
			Assert.Equal(new[] { "<body>", "ul>", "</body>" }, ExpandZen("<body>", "ul>", "</body>"));
			// Line -1 means no active view; the command must still be found and must run without
			// throwing.
			var noView = new Editor(new[] { "ul" }, -1, 0);
			Assert.True(Host.Click(Host.Load(noView), "Expand Zen"));
		}

		[Fact]
		public void GeneralPage_TheQuoteChosenAndSavedIsUsedAfterARestart()
		{
			Assert.Equal("<a id=\"x\"></a>", ExpandZen("", "a#x")[1]);
			var page = OpenOptions("ZenConfig > General");
			Find<RadioButton>(page, "'").PerformClick();
			Find<Button>(page.FindForm(), "OK").PerformClick();
			Assert.Equal("<a id='x'></a>", ExpandZen("", "a#x")[1]);

			page = OpenOptions("ZenConfig > General");
			Assert.True(Find<RadioButton>(page, "'").Checked);
		}

		[Fact]
		public void ShortCutsPage_AddedEntriesAreUsedAfterARestart_AndRemovedOnesAreGone()
		{
			var page = OpenOptions("ZenConfig > ShortCuts");
			// The ("p", "") entry has an empty zen part, so Add skips it and the list later shows
			// only two rows.
			foreach (var (code, zen) in new[] { ("d", "div"), ("ul", "ul>li"), ("p", "") })
			{
				Find<TextBox>(page, "Code").Text = code;
				Find<TextBox>(page, "Zen").Text = zen;
				Find<Button>(page, "Add").PerformClick();
			}
			Find<Button>(page.FindForm(), "OK").PerformClick();
			Assert.Equal("<div><ul><li></li></ul></div>", ExpandZen("", "d>ul")[1]);

			page = OpenOptions("ZenConfig > ShortCuts");
			var list = Find<ListView>(page, "");
			Assert.Equal(new[] { "d div", "ul ul>li" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
			list.Items[0].Selected = true;
			Find<Button>(page, "Remove").PerformClick();
			Find<Button>(page.FindForm(), "OK").PerformClick();
			// With d removed, d is an ordinary element name again.
			Assert.Equal("<d><ul><li></li></ul></d>", ExpandZen("", "d>ul")[1]);
		}
	}
}
