/*
 * Name and code pair. The string constructor splits "name|code" at '|' and throws if there is no
 * '|'.
 */
using System;

namespace TorlaTra.ZenCoding
{
	public class ZenShortcut
	{
		public string ShortCutName { get; set; }
		public string ZenCode { get; set; }
		public ZenShortcut(string s)
		{
			string[] c = s.Split('|');
			ShortCutName = c[0];
			ZenCode = c[1];
		}

		public ZenShortcut()
		{
			
		}

	}
}
