/*
 * Turns an abbreviation into markup. A recursive-descent parser moves one shared position through
 * the string and builds a tree of Node values, and Render then writes that tree depth first into
 * one StringBuilder. Items join with '+', nest with '>', repeat with '*n' and group in
 * parentheses, and a shortcut name is replaced by the parsed tree of its own abbreviation. Every
 * parse error throws before Render starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TorlaTra.ZenCoding.Core
{
	/// <summary>
	/// Expands a zen abbreviation, such as "ul>li.item$*3", into markup on one line.
	/// </summary>
	public static class Html
	{
		/// <summary>
		/// Characters that end a name, id, class or repeat count; '$' is not among them, so it
		/// stays in the text for Render to number.
		/// </summary>
		private const string NameEnds = "#.[>+*()";
		private static readonly string[] SelfClosing = { "br", "hr", "img", "input", "link", "meta" };

		// An element, or, with no name, a group or an expanded shortcut.
		private class Node
		{
			public string Name, Id;
			public readonly List<string> Classes = new List<string>();
			public readonly List<(string, string)> Attributes = new List<(string, string)>();
			public List<Node> Children = new List<Node>();
			public int Times;
		}

		// Throws FormatException for a malformed abbreviation.
		public static string Generate(string zen, char quoteStyle, List<ZenShortcut> shortCuts)
		{
			var markup = new StringBuilder();
			if (zen.Length > 0)
				Render(Parse(zen, shortCuts), 1, quoteStyle, markup);
			return markup.ToString();
		}

		private static Node Parse(string zen, List<ZenShortcut> shortCuts)
		{
			int pos = 0;
			var group = new Node { Children = ParseList(zen, ref pos, shortCuts) };
			// Anything left unread is an error: for "a)b" the list stops at ')' with pos 1 of 3.
			return pos < zen.Length ? throw new FormatException(zen) : group;
		}

		private static List<Node> ParseList(string zen, ref int pos, List<ZenShortcut> shortCuts)
		{
			var nodes = new List<Node> { ParseItem(zen, ref pos, shortCuts) };
			while (Next(zen, pos) == '+')
			{
				pos++;
				nodes.Add(ParseItem(zen, ref pos, shortCuts));
			}
			return nodes;
		}

		private static Node ParseItem(string zen, ref int pos, List<ZenShortcut> shortCuts)
		{
			Node node;
			if (Next(zen, pos) == '(')
			{
				pos++;
				node = new Node { Children = ParseList(zen, ref pos, shortCuts) };
				if (Next(zen, pos++) != ')')
					throw new FormatException(zen);
			}
			else
				node = ParseElement(zen, ref pos, shortCuts);
			if (Next(zen, pos) == '*')
			{
				pos++;
				// NumberStyles.None takes digits only, so "li*x" or "li*" throws FormatException;
				// "*0" leaves Times 0, and the item renders once like an unrepeated one.
				node.Times = int.Parse(Read(zen, ref pos, NameEnds), NumberStyles.None);
			}
			if (Next(zen, pos) == '>')
			{
				pos++;
				// Children go under the item's last, deepest descendant, so with shortcut
				// "ul|ul>li", "ul.c>a" puts a inside li; a '*' read before '>' repeats the item
				// together with these children.
				Deepest(node).Children.AddRange(ParseList(zen, ref pos, shortCuts));
			}
			return node;
		}

		private static Node ParseElement(string zen, ref int pos, List<ZenShortcut> shortCuts)
		{
			var node = new Node { Name = Read(zen, ref pos, NameEnds) };
			for (char c; (c = Next(zen, pos)) == '#' || c == '.' || c == '['; )
			{
				pos++;
				if (c == '#')
					node.Id = Read(zen, ref pos, NameEnds);
				else if (c == '.')
					node.Classes.Add(Read(zen, ref pos, NameEnds));
				else
				{
					for (char a; (a = Next(zen, pos)) != ']'; )
					{
						if (a == '\0')
							throw new FormatException(zen);
						if (a == ' ')
						{
							pos++;
							continue;
						}
						// Names end at '=', space or ']', and values at space or ']', so values
						// cannot hold spaces; a name without '=' keeps the value "", written as
						// required="".
						string name = Read(zen, ref pos, "= ]"), value = "";
						if (Next(zen, pos) == '=')
						{
							pos++;
							value = Read(zen, ref pos, " ]");
						}
						node.Attributes.Add((name, value));
					}
					pos++;
				}
			}
			// An item needs a name, id, class or attribute, so the empty item after the '>' of
			// "ul>" throws.
			if (node.Name.Length == 0 && node.Id == null && node.Classes.Count + node.Attributes.Count == 0)
				throw new FormatException(zen);

			var shortCut = shortCuts?.FirstOrDefault(s => s.ShortCutName == node.Name);
			if (shortCut == null)
			{
				node.Name = node.Name.Length == 0 ? "div" : node.Name;
				return node;
			}
			// Names inside the expansion are not looked up again, so a shortcut cannot loop.
			var expansion = Parse(shortCut.ZenCode, null);
			var first = expansion;
			// The expansion is a nameless group; following first children reaches its first
			// element, which takes the item's id if one is given and appends the item's classes
			// and attributes after its own.
			while (first.Name == null)
				first = first.Children[0];
			first.Id = node.Id ?? first.Id;
			first.Classes.AddRange(node.Classes);
			first.Attributes.AddRange(node.Attributes);
			return expansion;
		}

		private static Node Deepest(Node node)
		{
			return node.Children.Count == 0 ? node : Deepest(node.Children.Last());
		}

		private static char Next(string zen, int pos)
		{
			return pos < zen.Length ? zen[pos] : '\0';
		}

		private static string Read(string zen, ref int pos, string ends)
		{
			int start = pos;
			while (pos < zen.Length && ends.IndexOf(zen[pos]) < 0)
				pos++;
			return zen.Substring(start, pos - start);
		}

		// Number is the 1-based repeat that the node stands in, written for "$" in attribute values.
		private static void Render(Node node, int number, char quoteStyle, StringBuilder markup)
		{
			for (int i = 1; i <= Math.Max(1, node.Times); i++)
			{
				// A repeated node numbers its copies 1, 2, 3; any other node takes its parent's
				// number, so in "(p#p$*2>b.b$)+i.i$" each b gets its p's number and the top-level
				// i gets 1.
				int n = node.Times > 0 ? i : number;
				if (node.Name != null)
				{
					markup.Append('<').Append(node.Name);
					var classes = node.Classes.Count > 0 ? string.Join(" ", node.Classes) : null;
					foreach (var (name, value) in new[] { ("id", node.Id), ("class", classes) }.Concat(node.Attributes))
					{
						if (value != null)
							markup.Append($" {name}={quoteStyle}{value.Replace("$", n.ToString())}{quoteStyle}");
					}
					if (SelfClosing.Contains(node.Name))
					{
						markup.Append(" />");
						// A self-closing element writes no closing tag and drops any children it
						// was given.
						continue;
					}
					markup.Append('>');
				}
				foreach (var child in node.Children)
					Render(child, n, quoteStyle, markup);
				if (node.Name != null)
					markup.Append($"</{node.Name}>");
			}
		}
	}
}
