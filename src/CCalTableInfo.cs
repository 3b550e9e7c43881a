/*
 * Holds one calibration table's name, byte size and point count; the two-argument constructor
 * leaves Points at zero.
 */
namespace Agilent.N5530S {
	public class CCalTableInfo {
		string name;
		int bytes;
		int points;
	
		public CCalTableInfo() {
		}

		public CCalTableInfo(string name, int bytes) { 
			this.name = name;
			this.bytes = bytes;
		}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public int Bytes {
			get { return bytes; }
			set { bytes = value; }
		}

		public int Points {
			get { return points; }
			set { points = value; }
		}
	}
}
