// Stands in for the WebKit framework on this host: the script object of a page's window. No script runs here; the
// object keeps the values set on it, and the web view's buttons call window.external through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Selnebex;
using Selnebex.Foundation;

namespace WebKit
{
	/// <summary>
	/// The page's window object: a key set on it is a property of window in the page's script.
	/// </summary>
	[ObjectiveCClass("WebScriptObject")]
	public class WebScriptObject : Selnebex.WebKit.WebScriptObject
	{
		private readonly Dictionary<string, Id> values = new Dictionary<string, Id>();

		#region Constructors

		public WebScriptObject(IntPtr value) : base(value)
		{
		}

		internal WebScriptObject() : base()
		{
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Keeps (retains) the value under the key, in place of the one before.
		/// </summary>
		[ObjectiveCMessage("setValue:forKey:")]
		public void SetValueForKey(Id value, NSString key)
		{
			value?.SendMessage("retain");
			if (this.values.TryGetValue(key, out var old))
			{
				old?.Release();
			}

			this.values[key] = value;
		}

		/// <summary>
		/// Calls window.external.name(arguments): sends the external object the selector its class names
		/// name through +webScriptNameForSelector:, unless +isSelectorExcludedFromWebScript: hides it; the
		/// arguments go as strings, missing ones as nil. A name no selector answers to does nothing.
		/// </summary>
		internal void CallExternal(string name, List<string> arguments)
		{
			if (!this.values.TryGetValue("external", out var external) || external == null)
			{
				return;
			}

			var selector = ScriptSelector(external.SendMessage<Class>("class"), name);
			if (selector != null)
			{
				var parameters = Enumerable.Range(0, selector.Count(c => c == ':'))
					.Select(i => i < arguments.Count ? (NSString)arguments[i] : null)
					.ToArray<object>();
				external.SendMessage(selector, parameters);
			}
		}

		private static string ScriptSelector(Class cls, string name)
		{
			if (!Answers(cls, "webScriptNameForSelector:"))
			{
				return null;
			}

			var checksExclusion = Answers(cls, "isSelectorExcludedFromWebScript:");
			for (var c = cls; c != null; c = c.SendMessage<Class>("superclass"))
			{
				var methods = class_copyMethodList(c.NativePointer, out var count);
				try
				{
					for (var i = 0; i < count; i++)
					{
						var selector = method_getName(Marshal.ReadIntPtr(methods, i * IntPtr.Size));
						if ((!checksExclusion || !cls.SendMessage<bool>("isSelectorExcludedFromWebScript:", selector))
							&& (string)cls.SendMessage<NSString>("webScriptNameForSelector:", selector) == name)
						{
							return ObjectiveCRuntime.Selector(selector);
						}
					}
				}
				finally
				{
					objc_free(methods);
				}
			}

			return null;
		}

		private static bool Answers(Class cls, string selector)
		{
			return cls.SendMessage<bool>("respondsToSelector:", ObjectiveCRuntime.Selector(selector));
		}

		[DllImport("libobjc.so.4")]
		private static extern IntPtr class_copyMethodList(IntPtr cls, out uint count);

		[DllImport("libobjc.so.4")]
		private static extern IntPtr method_getName(IntPtr method);

		[DllImport("libobjc.so.4")]
		private static extern void objc_free(IntPtr memory);

		#endregion
	}
}
