/*
 * Carries hyperlink display text, address, screen tip and a start and end position under the short
 * property names txt, addr, tip, s and e.
 */
namespace StyleGuard
{
	public class HyperlinkObject
	{
		public HyperlinkObject()
		{
		}
		public HyperlinkObject(string linkDisplayText
					,string linkAddress
					,string linkScreenTip
					,int linkRangeStart
					,int linkRangeEnd
					)
		{
			txt = linkDisplayText;
			addr = linkAddress;
			tip = linkScreenTip;
			s = linkRangeStart;
			e = linkRangeEnd;			
		}

		public string txt {get;set;}
		public string addr {get;set;}
		public string tip {get;set;}
		public int s {get;set;}
		public int e {get;set;}

	}
}
