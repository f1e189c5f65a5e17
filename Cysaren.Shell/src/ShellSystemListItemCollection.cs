/*
 * Holds the ShellSystemListItem objects of one ShellSystemList as a list that outside code can
 * only read, index and enumerate. Each public mutator throws and IsReadOnly reports true, while
 * the internal AddInternal and ClearInternal let code in the assembly fill and empty the backing
 * list. Items keep the order in which AddInternal appended them.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Cysaren.Shell
{
	public class ShellSystemListItemCollection :
		IList<ShellSystemListItem>
	{
		/// <summary>
		/// Used only to build the messages of the rejected mutators.
		/// </summary>
		private const string m_Name = "ShellSystemListViewItemCollection";
		private readonly ShellSystemList m_ShellSystemList;
		private readonly List<ShellSystemListItem> m_Items = new List<ShellSystemListItem>();

		internal ShellSystemListItemCollection(
			ShellSystemList shellSystemList
			)
		{
			m_ShellSystemList = shellSystemList;
		}

		public ShellSystemList ShellSystemList
		{
			get
			{
				return m_ShellSystemList;
			}
		}

		#region IList<ShellSystemListItem> Members

		public int IndexOf( ShellSystemListItem item )
		{
			return m_Items.IndexOf( item );
		}

		public void Insert( int index, ShellSystemListItem item )
		{
			throw new Exception( "An item cannot be inserted into a " + m_Name );
		}

		public void RemoveAt( int index )
		{
			throw new Exception( "An item cannot be removed from a " + m_Name );
		}

		public ShellSystemListItem this[ int index ]
		{
			get
			{
				// An out-of-range index raises the List indexer's ArgumentOutOfRangeException.
				return m_Items[ index ];
			}
			set
			{
				throw new Exception( "An item at index cannot be set in a " + m_Name );
			}
		}

		#endregion

		#region ICollection<ShellSystemListItem> Members

		public void Add( ShellSystemListItem item )
		{
			throw new Exception( "An item cannot be added to a " + m_Name );
		}

		/// <summary>
		/// Rejects null, so enumerating never yields a null item; duplicates are not checked.
		/// </summary>
		internal void AddInternal( ShellSystemListItem item )
		{
			if( item == null )
				throw new ArgumentNullException( "item" );

			m_Items.Add( item );
		}

		public void Clear()
		{
			throw new Exception( "Cannot clear a " + m_Name );
		}

		internal void ClearInternal()
		{
			m_Items.Clear();
		}

		public bool Contains( ShellSystemListItem item )
		{
			return m_Items.Contains( item );
		}

		public void CopyTo( ShellSystemListItem[] array, int arrayIndex )
		{
			// Copies in insertion order; List.CopyTo throws if the array is null or too short from
			// arrayIndex on.
			m_Items.CopyTo( array, arrayIndex );
		}

		public int Count
		{
			get
			{
				return m_Items.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public bool Remove( ShellSystemListItem item )
		{
			throw new Exception( "Cannot remove from a " + m_Name + " collection is readonly" );
		}

		#endregion

		#region IEnumerable<ShellSystemListItem> Members

		public IEnumerator<ShellSystemListItem> GetEnumerator()
		{
			// Returns the List enumerator, so an AddInternal or ClearInternal call during a
			// foreach makes the next MoveNext throw.
			return m_Items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
