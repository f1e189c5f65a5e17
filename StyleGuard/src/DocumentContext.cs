/*
 * Gathers per-document state in one object: character, word and paragraph counts, an integer
 * property value, an informational flag, the adjusted match list, a Guid-to-int lookup,
 * hyperlinks, comments, deletions and the paragraph list. Each member is a plain get/set pair over
 * a private field with no validation. The constructor assigns nothing, so every list starts as
 * null until a caller sets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	public class DocumentContext
	{
		private	bool			informational;
		private	int				docCharCount;
		private int				docWordCount;
		private	int				docParaCount;
		private int				docProperties;
		private List<AdjustedMatchItem>	arrMatches;
		private Dictionary<Guid,int>	dictMatches;
		private	IList<HyperlinkObject>	hyperlinks;
		private	IList<CommentObject>	comments;
		private	IList<DeletionObject>	deletions;
		private IList<ScriptHelper.WordParagraph>	listPara;

		public	DocumentContext()
		{
		}

		public	bool			Informational
		{
			get { return informational; }
			set { informational = value; }
		}
		public	int				DocCharCount
		{
			get { return docCharCount; }
			set { docCharCount = value; }
		}
		public	int				DocWordCount
		{
			get { return docWordCount; }
			set { docWordCount = value; }
		}
		public	int				DocParaCount
		{
			get { return docParaCount; }
			set { docParaCount = value; }
		}
		public	int				DocProperties
		{
			get { return docProperties; }
			set { docProperties = value; }
		}
		public	List<AdjustedMatchItem>		ArrMatches
		{
			get { return arrMatches; }
			set { arrMatches = value; }
		}
		public	Dictionary<Guid, int>	DictMatches
		{
			get { return dictMatches; }
			set { dictMatches = value; }
		}
		public	IList<HyperlinkObject>	Hyperlinks
		{
			get { return hyperlinks; }
			set { hyperlinks = value; }
		}
		public	IList<CommentObject> Comments
		{
			get { return comments; }
			set { comments = value; }
		}
		public IList<DeletionObject>	Deletions
		{
			get { return deletions; }
			set { deletions = value; }
		}
		public	IList<ScriptHelper.WordParagraph> ListPara
		{
			get { return listPara; }
			set { listPara = value; }
		}
	
		/// <summary>
		/// Placeholders select arguments by position, so {5} and {6} print the DictMatches and
		/// ListPara counts and {8} prints Informational; -1 marks a null collection.
		/// </summary>
		public	override	string		ToString()
		{
			return	String.Format( "[DocumentContext: Informational={8}, DocCharCount={0}, DocWordCount={1}, ArrMatches={2}, DictMatches={5}, ListPara={6}]",
			             DocCharCount,
			             DocWordCount,
			             ArrMatches == null ? -1 : ArrMatches.Count,
			           null == String.Empty,String.Empty,
			           DictMatches == null ? -1 : DictMatches.Count,
			           ListPara == null ? -1 : ListPara.Count,
			           String.Empty,
			           Informational );
		}
	}
}
