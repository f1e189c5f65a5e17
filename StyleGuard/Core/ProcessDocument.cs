using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// The text analyser: a search dictionary of the rules that are in force, and the matching of
	/// a paragraph against it.
	/// </summary>
	public static class ProcessDocument
	{
		/// <summary>Characters of context taken on each side of a match.</summary>
		private const int ContextLength = 40;

		private static readonly object dictionaryLock = new object();
		private static readonly Dictionary<Guid, StyleRule> searchDictionary = new Dictionary<Guid, StyleRule>();
		private static bool isBuilt;

		/// <summary>
		/// Fills the dictionary with the rules of the enabled styles of the enabled collections that
		/// are not ignored and that the settings show (issues, informational rules).
		/// </summary>
		public static void BuildSearchDictionary()
		{
			lock (dictionaryLock)
			{
				searchDictionary.Clear();
				foreach (StyleCollection sc in UserSettings.EnabledCollections)
				{
					foreach (Style s in sc.EnabledStyles)
					{
						foreach (StyleRule r in s.Rules)
						{
							if (!r.Ignored && ((r.IsIssue && UserSettings.ShowIssues) || (r.IsInformational && UserSettings.ShowInformational)))
							{
								searchDictionary[r.ID] = r;
							}
						}
					}
				}
				isBuilt = true;
			}
		}

		/// <summary>Empties the dictionary; the next AnalyzeText builds it again from the current settings.</summary>
		public static void ClearDictionary()
		{
			lock (dictionaryLock)
			{
				searchDictionary.Clear();
				isBuilt = false;
			}
		}

		public static int EnabledRulesCount()
		{
			lock (dictionaryLock)
			{
				return searchDictionary.Count;
			}
		}

		/// <summary>Takes one rule out of the dictionary.</summary>
		public static void RemoveStyleEntry(StyleRule rule)
		{
			lock (dictionaryLock)
			{
				searchDictionary.Remove(rule.ID);
			}
		}

		/// <summary>
		/// Finds every match of the dictionary's rules in a paragraph, ordered by offset. Hidden
		/// characters of the document arrive as '\b' and keep their place, so offsets stay those of
		/// the paragraph. A match whose text already equals its suggestion counts as informational.
		/// </summary>
		public static IList<MatchedItem> AnalyzeText(string text)
		{
			List<MatchedItem> matches = new List<MatchedItem>();
			if (string.IsNullOrEmpty(text))
			{
				return matches;
			}
			List<StyleRule> rules;
			lock (dictionaryLock)
			{
				if (!isBuilt)
				{
					BuildSearchDictionary();
				}
				rules = searchDictionary.Values.ToList();
			}
			foreach (StyleRule rule in rules)
			{
				if (rule.Ignored)
				{
					continue;
				}
				foreach (Match m in rule.Search.Matches(text))
				{
					if (!UserSettings.ShowInformational && m.Value.Equals(rule.Suggestion))
					{
						continue;
					}
					matches.Add(CreateMatch(text, m, rule));
				}
			}
			return matches.OrderBy(mi => mi.start).ThenByDescending(mi => mi.length).ToList();
		}

		private static MatchedItem CreateMatch(string text, Match m, StyleRule rule)
		{
			int end = m.Index + m.Length;
			int leftStart = Math.Max(0, m.Index - ContextLength);
			int rightEnd = Math.Min(text.Length, end + ContextLength);
			MatchedItem mi = new MatchedItem();
			mi.start = m.Index;
			mi.length = m.Length;
			mi.text = m.Value;
			mi.suggestion = rule.Suggestion;
			mi.styleRule = rule;
			mi.leftContextEndText = leftStart == 0;
			mi.rightContextEndText = rightEnd == text.Length;
			string left = VisibleText(text.Substring(leftStart, m.Index - leftStart));
			string right = VisibleText(text.Substring(end, rightEnd - end));
			// A context cut inside a word loses that part of the word.
			if (!mi.leftContextEndText && !char.IsWhiteSpace(text[leftStart - 1]) && left.IndexOf(' ') >= 0)
			{
				left = left.Substring(left.IndexOf(' ') + 1);
			}
			if (!mi.rightContextEndText && !char.IsWhiteSpace(text[rightEnd]) && right.LastIndexOf(' ') > 0)
			{
				right = right.Substring(0, right.LastIndexOf(' '));
			}
			mi.leftContext = left;
			mi.rightContext = right;
			return mi;
		}

		private static string VisibleText(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (!char.IsControl(c) || c == '\t')
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
