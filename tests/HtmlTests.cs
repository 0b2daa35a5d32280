/*
 * Checks Html.Generate on element syntax, nesting and repeats, shortcut expansion and malformed
 * input, each case against an exact expected string.
 */
using System;
using System.Collections.Generic;
using TorlaTra.ZenCoding;
using TorlaTra.ZenCoding.Core;
using Xunit;

namespace Tests
{
	public class HtmlTests
	{
		private static string Generate(string zen, char quoteStyle = '"', params string[] shortCuts)
		{
			// Each shortcut is given in the "code|zen" form and parsed by ZenShortcut.
			return Html.Generate(zen, quoteStyle, new List<ZenShortcut>(Array.ConvertAll(shortCuts, s => new ZenShortcut(s))));
		}

		[Fact]
		public void Elements_TakeIdClassesAndAttributesInThatOrder_AndSomeCloseThemselves()
		{
			Assert.Equal("<a id='home' class='nav top' href='/' title='Home'></a>", Generate("a#home.nav.top[href=/ title=Home]", '\''));
			Assert.Equal("<div class=\"box\"><div id=\"x\"></div><img src=\"a.png\" /></div>", Generate(".box>#x+img[src=a.png]"));
			// A bare attribute gets an empty value, and input and hr close themselves.
			Assert.Equal("<input type=\"text\" required=\"\" /><hr />", Generate("input[type=text required]+hr"));
			Assert.Equal("", Generate(""));
		}

		[Fact]
		public void Nesting_Siblings_Repeats_AndGroups_NumberEachRepeat()
		{
			Assert.Equal("<ul><li class=\"item1\"></li><li class=\"item2\"></li><li class=\"item3\"></li></ul>", Generate("ul>li.item$*3"));
			Assert.Equal("<h1></h1><p></p><h1></h1><p></p><br />", Generate("(h1+p)*2+br"));
			// b has no repeat of its own, so it takes its p's number; i, outside the group, takes
			// 1.
			Assert.Equal("<p id=\"p1\"><b class=\"b1\"></b></p><p id=\"p2\"><b class=\"b2\"></b></p><i class=\"i1\"></i>", Generate("(p#p$*2>b.b$)+i.i$"));
		}

		[Fact]
		public void ShortCuts_ExpandOnce_WithTheElementsAttributesChildrenAndRepeats()
		{
			// d becomes div and keeps #m; ul*2 repeats the whole ul>li expansion.
			Assert.Equal("<div id=\"m\"><ul><li></li></ul><ul><li></li></ul></div>", Generate("d#m>ul*2", '"', "d|div", "ul|ul>li"));
			Assert.Equal("<ul class=\"c\"><li><a></a></li></ul>", Generate("ul.c>a", '"', "d|div", "ul|ul>li"));
		}

		/// <summary>
		/// In order: an empty item after '&gt;', a missing ')', a non-digit count, an unclosed '[',
		/// and text left over after ')'.
		/// </summary>
		[Theory]
		[InlineData("ul>")]
		[InlineData("(ul")]
		[InlineData("li*x")]
		[InlineData("a[href=x")]
		[InlineData("a)b")]
		public void MalformedAbbreviations_Throw(string zen)
		{
			Assert.Throws<FormatException>(() => Generate(zen));
		}
	}
}
