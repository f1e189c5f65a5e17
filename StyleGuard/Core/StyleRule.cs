using System;
using System.Text.RegularExpressions;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// One rule of a style: the phrase it looks for and what it suggests instead
	/// (a Rule element of dictionary.xml).
	/// </summary>
	public class StyleRule
	{
		private Regex search;

		public Guid ID { get; internal set; }

		/// <summary>Informational rules point something out; issue rules ask for a change. A rule can be both.</summary>
		public bool IsInformational { get; internal set; }
		public bool IsIssue { get; internal set; }

		public RuleCategory Category { get; internal set; }
		public string AdditionalDescription { get; internal set; }

		/// <summary>The phrase the rule finds: whole words, any case, any run of white space between words.</summary>
		public string MatchExpression { get; internal set; }

		/// <summary>The replacement text; empty when the rule only asks to follow the style.</summary>
		internal string Suggestion { get; set; }

		public Style ParentStyle { get; internal set; }

		/// <summary>Set by the user's "ignore all"; an ignored rule finds nothing.</summary>
		public bool Ignored { get; set; }

		internal Regex Search
		{
			get
			{
				if (search == null)
				{
					// Escape the phrase, let each space stand for any white space, and require
					// that no letter or digit touches either end.
					string pattern = Regex.Escape(MatchExpression.Trim()).Replace("\\ ", "\\s+");
					search = new Regex("(?<!\\w)" + pattern + "(?!\\w)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
				}
				return search;
			}
		}
	}
}
