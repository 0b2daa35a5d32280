// Stand-in for Visual Studio's editor: one file's lines and a caret, served to the package as
// SVsTextManager through transparent proxies of the text manager interop interfaces.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace ZenHost
{
	public class Editor : IServiceProvider
	{
		public readonly List<string> Lines;
		private readonly int line, column;

		// The caret's line and column count from 0; with a line below 0 no view has focus.
		public Editor(IEnumerable<string> lines, int line, int column)
		{
			Lines = new List<string>(lines);
			this.line = line;
			this.column = column;
		}

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(SVsTextManager) ? new Proxy(typeof(IVsTextManager), this).GetTransparentProxy() : null;
		}

		// Answers an interop call by its method name, setting its out parameters in args.
		private object Answer(string method, object[] args)
		{
			switch (method)
			{
				case "GetActiveView":
					args[2] = line < 0 ? null : new Proxy(typeof(IVsTextView), this).GetTransparentProxy();
					break;
				case "GetBuffer":
					args[0] = new Proxy(typeof(IVsTextLines), this).GetTransparentProxy();
					break;
				case "GetCaretPos":
					args[0] = line;
					args[1] = column;
					break;
				case "GetLengthOfLine":
					args[1] = Lines[(int)args[0]].Length;
					break;
				case "GetLineText" when args[0].Equals(args[2]):
					args[4] = Lines[(int)args[0]].Substring((int)args[1], (int)args[3] - (int)args[1]);
					break;
				case "ReplaceTextOnLine":
					Lines[(int)args[0]] = Lines[(int)args[0]].Remove((int)args[1], (int)args[2])
						.Insert((int)args[1], ((string)args[3]).Substring(0, (int)args[4]));
					break;
				default:
					throw new NotSupportedException(method);
			}
			return VSConstants.S_OK;
		}

		private class Proxy : RealProxy
		{
			private readonly Editor editor;

			public Proxy(Type type, Editor editor) : base(type)
			{
				this.editor = editor;
			}

			public override IMessage Invoke(IMessage message)
			{
				var call = (IMethodCallMessage)message;
				var args = call.Args;
				return new ReturnMessage(editor.Answer(call.MethodName, args), args, args.Length, call.LogicalCallContext, call);
			}
		}
	}
}
