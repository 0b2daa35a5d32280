using System.Collections.Generic;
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
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\VsShell", false);
		}

		private static List<string> ExpandZen(params string[] lines)
		{
			var editor = new Editor(lines, 1, 0);
			Assert.True(Host.Click(Host.Load(editor), "Expand Zen"));
			return editor.Lines;
		}

		[Fact]
		public void ExpandZen_ReplacesTheCaretLine_AndLeavesAMalformedOneAsItWas()
		{
			Assert.Equal(new[] { "<body>", "<ul><li></li><li></li></ul>", "</body>" }, ExpandZen("<body>", "  ul>li*2 ", "</body>"));
			Assert.Equal(new[] { "<body>", "ul>", "</body>" }, ExpandZen("<body>", "ul>", "</body>"));
		}
	}
}
