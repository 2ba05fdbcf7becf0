using System;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	//A derived ListViewItem to provide Equals and GetHashCode so that it can
	//be used as a key in hashtable
	public class MainListViewItem : ListViewItem
	{
		public MainListViewItem(string[] item,int index) : base(item, index)
		{
		}

		/// <summary>
		/// The hash folds the digit groups of the time text in base 100, e.g. "12:34:56.789" gives
		/// ((12*100+34)*100+56)*100+789 = 12346289; groups above 99 overlap the next and long times
		/// overflow silently, which only weakens the hash.
		/// </summary>
		public override int GetHashCode()
		{
			//This item is the time
			string t = this.SubItems[0].Text;
			char[] signs = new char[] {':','.'};
			string[] time = t.Split(signs);
			int code=0;
		
			foreach (string s in time)
			{
				// Char.IsDigit(s,0) throws on an empty group, so text with adjacent or trailing
				// separators cannot be hashed.
				if (Char.IsDigit(s,0))
				{
					code = int.Parse(s) + code * 100;
				}
			}

			return code;
		}

		/// <summary>
		/// An item equals only itself: Mono's list view refuses an item equal to one it holds, and
		/// the rows of one millisecond share their time text.
		/// </summary>
		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		/// <summary>
		/// Builds one fixed-width text line, one padded cell per column, for printing.
		/// </summary>
		public string LineForPrinting()
		{
			string lineText = string.Empty;

			//calculate the number of chars to a column based on listview font height and column widths.
			Font listviewFont = this.ListView.Font;
			int charColumnWidth = listviewFont.Height*2/3;
			
			int ind=0;

			try
			{
				foreach(ColumnHeader header in this.ListView.Columns)
				{
					string subitemText = this.SubItems[ind++].Text;
				
					int headerLen = header.Width/charColumnWidth;
				
					// Each cell is sized by its header text length plus two spaces; longer text is
					// cut to the header length and followed by two spaces.
					int cols = header.Text.Length + 2;
					if (subitemText.Length<cols) subitemText=subitemText.PadRight(cols,' ');
					else subitemText = subitemText.Substring(0,cols-2)+"  ";
					
					lineText += subitemText;
				}
			}
			catch{}

			return lineText;
		}
	}
}
