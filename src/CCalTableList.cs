using System;
using System.Collections;

namespace Agilent.N5530S {
	public class CCalTableList {
		ArrayList table;
		int bytesUsed;
		int bytesAvailable;

		public CCalTableList() { 
			table = new ArrayList();
		}

		public CCalTableInfo this[int index] {
			get { return (CCalTableInfo) table[index]; }
			set { table[index] = value; }
		}
		
		public int BytesUsed {
			get { return bytesUsed; }
			set { bytesUsed = value; }
		}

		public int BytesAvailable {
			get { return bytesAvailable; }
			set { bytesAvailable = value; }
		}

		public int Length {
			get { return table.Count; }
		}
			
		/// <summary>
		/// Expects used bytes, available bytes, then quoted name,x,bytes records, e.g.
		/// 100,900,"A,0,40","B,0,60" gives 100, 900, then entries A/40 and B/60; the +2 and +3
		/// steps skip the comma and quote characters between fields.
		/// </summary>
		public void Parse(string s) {
			
			table.Clear();
			
			int index = 0;
			char[] delimiter = new char[]{','};
			int quote = s.IndexOf(delimiter[0]);
			bytesUsed = Int32.Parse(s.Substring(0, quote));
			index = quote+1;
			quote = s.IndexOf(delimiter[0], index);
			bytesAvailable = Int32.Parse(s.Substring(index, quote-index));
			index = quote+2;
			while(index < s.Length) {
				quote = s.IndexOf('\"',index);
				string[] arr = s.Substring(index, quote-index).Split(delimiter , 3);
				table.Add(new CCalTableInfo(arr[0], Int32.Parse(arr[2])));
				index = quote + 3;
			}
		}
	}
}
