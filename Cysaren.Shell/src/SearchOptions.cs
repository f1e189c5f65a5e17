/*
 * Holds the settings for a file search: a wildcard filter and the regex built from it, file-size
 * bounds, recursion, hidden and files-only flags, and optional date intervals for creation, access
 * and last write. DateTimeInterval stores an optional lower and upper bound and tests whether a
 * time lies strictly between them. SearchOptions keeps the filter string and its regex in step:
 * setting Filter rebuilds the regex through ShellBrowser.Filter2Regex, and changing
 * FilterIgnoreCase reassigns Filter so the regex is rebuilt. Assign copies another instance's
 * settings, copying the filter list into a new list but sharing the interval objects and the
 * Regex. The type descriptor members report an empty property collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Cysaren.Shell;

namespace Cysaren.Shell
{
	/// <summary>
	/// Provides information about a daten/time interval for filtering.
	/// </summary>
	public class DateTimeInterval
	{
		public DateTimeInterval(DateTime p_MinTime, DateTime p_MaxTime)
		{
			SetInterval(p_MinTime, p_MaxTime);
		}


		/// <summary>
		/// When after is true the time becomes the lower bound and the upper side stays open; when
		/// false it becomes the upper bound only.
		/// </summary>
		public DateTimeInterval(DateTime p_Time, bool after)
		{
			if (after)
				SetInterval(p_Time, null);
			else
				SetInterval(null, p_Time);
		}

		/// <summary>
		/// At least one bound is required, and the minimum may not be later than the maximum; a
		/// minimum equal to the maximum passes this check.
		/// </summary>
		public void SetInterval(DateTime? p_MinTime, DateTime? p_MaxTime)
		{
			// Invalidate Min&Max params
			if (!p_MinTime.HasValue && !p_MaxTime.HasValue)
				throw new ArgumentException("p_Min and p_Max can't both be null");


			// check that start < end for valid time interval
			if (p_MaxTime.HasValue && p_MinTime.HasValue)
				if (p_MinTime.Value.Ticks > p_MaxTime.Value.Ticks)
					throw new ArgumentException("start time 'p_MinTime' cannot be after end time 'p_MaxTime' of interval");

			m_MinTime = p_MinTime;
			m_MaxTime = p_MaxTime;
		}

		/// <summary>
		/// Both comparisons are strict, so a time equal to a bound is outside. With bounds 10:00
		/// and 12:00, 11:00 gives true and 10:00 gives false. A bound that is not set puts no limit
		/// on that side.
		/// </summary>
		public bool IsInInterval(DateTime p_DateTime)
		{
			bool inInterval = true;
			if (m_MinTime.HasValue)
				inInterval &= p_DateTime.Ticks > m_MinTime.Value.Ticks;

			if (m_MaxTime.HasValue)
				inInterval &= p_DateTime.Ticks < m_MaxTime.Value.Ticks;
			return inInterval;
		}

		public DateTime Min
		{
			// An unset lower bound reads as DateTime.MinValue, so callers always get a usable
			// value.
			get { return m_MinTime.HasValue ? m_MinTime.Value : DateTime.MinValue; }
			set
			{
				// If the new minimum is later than the current maximum, the values swap rather
				// than throw. With a maximum of 12:00, setting Min to 14:00 gives the interval
				// 12:00 to 14:00.
				if(m_MaxTime.HasValue)
					if (m_MaxTime.Value.Ticks < value.Ticks)
					{
						m_MinTime = m_MaxTime;
						m_MaxTime = value;
						return;
					}
				m_MinTime = value;
			}
		}

		public DateTime Max
		{
			get { return m_MaxTime.HasValue ? m_MaxTime.Value : DateTime.MaxValue; }
			set
			{
				// Mirrors the Min setter: a new maximum earlier than the current minimum becomes
				// the minimum, and the old minimum becomes the maximum.
				if (m_MinTime.HasValue)
					if (m_MinTime.Value.Ticks > value.Ticks)
					{
						m_MaxTime = m_MinTime;
						m_MinTime = value;
						return;
					}
				m_MaxTime = value;
			}

		}


		/// <summary>
		/// A null field means that side of the interval is unbounded.
		/// </summary>
		private DateTime? m_MaxTime = null;
		private DateTime? m_MinTime = null;
	}


	/// <summary>
	/// This class encapsulates the filesearch parameter like filter (passed to Directory.GetFiles as search parameter) and a filter on the file's size..
	/// </summary>
	[DebuggerDisplay("RecursiveSearch={RecursiveSearch} Filter={Filter} (Regex is {FilterRegex}) MaxFileSize={MaxFileSize} MinFileSize={MinFileSize} FilesOnly={FilesOnly}")]
	public class SearchOptions : ICustomTypeDescriptor
	{
		#region Construction
		/// <summary>
		/// Only the filter string is set here; m_FilterRegex stays null, so FilterMatches accepts
		/// every name until Filter is assigned. The minimum size keeps its default of 0.
		/// </summary>
		public SearchOptions()
		{
			m_RecursiveSearch = true;
			// default: files up to ~ release 3.4.4 were only limited to uint.MaxValue (4GB),
			// since we now support 64bit FileLength, latest builds are limited to 64bit MaxValue
			m_MaxFileSize = ulong.MaxValue;
			m_SplittedFilter = new List<string>();
			m_Filter = "*";
		}

		/// <summary>
		/// Field initializers run before Assign, which then overwrites them all, FilterIgnoreCase
		/// included.
		/// </summary>
		public SearchOptions(SearchOptions other)
		{
			Assign(other);
		}

		/// <summary>
		/// Fields are copied directly, bypassing the Filter setter, so the regex is not rebuilt and
		/// both instances share the same Regex object.
		/// </summary>
		public void Assign(SearchOptions other)
		{
			m_Filter = other.m_Filter;
			m_FilterRegex = other.m_FilterRegex;
			m_FilterIgnoreCase = other.m_FilterIgnoreCase;
			m_MaxFileSize = other.m_MaxFileSize;
			m_MinFileSize = other.m_MinFileSize;
			m_FilesOnly = other.m_FilesOnly;
			m_IncludeHidden = other.m_IncludeHidden;
			m_SplittedFilter = new List<string>(other.m_SplittedFilter);
			m_AccessInterval = other.m_AccessInterval;
			m_RecursiveSearch = other.m_RecursiveSearch;
			m_CreationInterval = other.m_CreationInterval;
			m_LastWriteInterval = other.m_LastWriteInterval;
		}

		#endregion

		#region SearchOptions
		public bool FilterMatches(string p_ObjectName)
		{
			// With no regex, every name matches.
			if (m_FilterRegex == null)
				return true;
			return m_FilterRegex.Match(p_ObjectName).Success;
		}
		#endregion


		#region data members
		private ulong m_MaxFileSize, m_MinFileSize;
		private bool m_RecursiveSearch;
		private DateTimeInterval m_CreationInterval, m_AccessInterval, m_LastWriteInterval;
		private bool m_FilesOnly;
		private bool m_IncludeHidden;
		private string m_Filter;
		private Regex m_FilterRegex;
		private List<string> m_SplittedFilter;
		private bool m_FilterIgnoreCase = true;
		#endregion

		#region Properties

		public ulong MaxFileSize { get { return m_MaxFileSize; } set { m_MaxFileSize = value; } }
		public ulong MinFileSize { get { return m_MinFileSize; } set { m_MinFileSize = value; } }
		public bool RecursiveSearch { get { return m_RecursiveSearch; } set { m_RecursiveSearch = value; } }
		/// <summary>
		/// Returns a new array each call, so changes to it do not reach the options.
		/// </summary>
		public string[] FilterList { get { return m_SplittedFilter.ToArray(); } }
		public DateTimeInterval CreationInterval { get { return m_CreationInterval; } set { m_CreationInterval = value; } }
		public DateTimeInterval AccessInterval { get { return m_AccessInterval; } set { m_AccessInterval = value; } }
		public DateTimeInterval LastWriteInterval { get { return m_LastWriteInterval; } set { m_LastWriteInterval = value; } }

		[DefaultValue(false)]
		public bool FilesOnly { get { return m_FilesOnly; } set { m_FilesOnly = value; } }

		[Description("Define a filter like *.txt so that only certain files will be enumerated")]
		[DefaultValue("*"), Category("ShellBrowser")]
		public string Filter
		{
			get { return m_Filter; }
			set
			{
				m_Filter = (value == null) ? "" : value;
				// Every assignment replaces any regex set directly through FilterRegex; when case
				// matters the regex is built with RegexOptions.None.
				m_FilterRegex = FilterIgnoreCase ? ShellBrowser.Filter2Regex(value) : ShellBrowser.Filter2Regex(value, RegexOptions.None);
			}
		}
		/// <summary>
		/// Set the FilterRegex property to match against a regular expression. This property is also set if the 'Filter' property is modified.
		/// </summary>
		[DefaultValue(null), Category("ShellBrowser"), Description("Set the FilterRegex property to match against a regular expression. This property is also set if the 'Filter' property is modified.")]
		public Regex FilterRegex { get { return m_FilterRegex; } set { m_FilterRegex = value; } }

		/// <summary>
		/// Per default this property is true, if the Filter property is set to a wildcard, the files are filtered case-insensitive. If this property is false,
		/// the files returned are case sensitive, e.g. setting Filter to "*.png" will notreturn any files with extensions like ".PNG".
		/// </summary>
		[DefaultValue(true), Category("ShellBrowser"), Description("Per default this property is true, if the Filter property is set to a wildcard, the files are filtered case-insensitive. If this property is false,the files returned are case sensitive, e.g. setting Filter to \"*.png\" will notreturn any files with extensions like \".PNG\".")]
		public bool FilterIgnoreCase
		{
			get { return m_FilterIgnoreCase; }
			set
			{
				if (m_FilterIgnoreCase != value)
				{
					m_FilterIgnoreCase = value;
					// Assigning Filter to itself reruns its setter, rebuilding the regex with the
					// new case option. The inequality check avoids a rebuild when the value does
					// not change.
					Filter = Filter;
				}
			}
		}

		[DefaultValue(false)]
		public bool IncludeHidden { get { return m_IncludeHidden; } set { m_IncludeHidden = value; } }

		#endregion

		#region ICustomTypeDescriptor Members
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The same instance owns every property descriptor.
			return this;
		}
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored; the result is always the empty collection from
			// GetProperties().
			return GetProperties();
		}
		public PropertyDescriptorCollection GetProperties()
		{
			// Passing null yields an empty collection, so property browsers that use this
			// descriptor list no properties for the object.
			return new PropertyDescriptorCollection(null);
		}
		#endregion

	}
}
