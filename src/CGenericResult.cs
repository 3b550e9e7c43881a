/*
 * Carries measurement output in simple holders: Pair is a name/value couple of strings, and
 * CGenericResult keeps one named result with its unit, a derived value, an availability flag and a
 * timestamp, none of which the class fills in or checks itself.
 */
using System;

namespace Agilent.N5530S
{
	public class Pair
	{
		string nam;
		string val;

		/// <summary>
		/// Starts both strings empty rather than null.
		/// </summary>
		public Pair()
		{
			nam = "";
			val = "";
		}

		public Pair( string name, string value )
		{
			nam = name;
			val = value;
		}

		public string Name
		{
			get
			{
				return nam;
			}

			set
			{
				nam = value;
			}
		}

		public string Value
		{
			get
			{
				return val;
			}

			set
			{
				val = value;
			}
		}
	}

	public class CGenericResult
	{
		string name;
		double result;
		double derived;
		string unit;
		bool avail;
		DateTime time;

		public string Name
		{
			get
			{
				return name;
			}

			set
			{
				name = value;
			}
		}

		public double Result
		{
			get
			{
				return result;
			}

			set
			{
				result = value;
			}
		}

		public string Unit
		{
			get
			{
				return unit;
			}

			set
			{
				unit = value;
			}
		}

		public bool IsAvailable
		{
			get
			{
				return avail;
			}

			set
			{
				avail = value;
			}
		}

		public DateTime LastModified
		{
			get
			{
				return time;
			}

			set
			{
				time = value;
			}
		}

		public double DerivedResult
		{
			get
			{
				return derived;
			}

			set
			{
				derived = value;
			}
		}

		/// <summary>
		/// Only Name, Result and Unit appear, with Result formatted in the current culture, e.g.
		/// "Measure Results\r\nPower = -10 dBm\r\n"; DerivedResult, IsAvailable and LastModified
		/// are left out.
		/// </summary>
		public override string ToString()
		{
			string text = "Measure Results\r\n";
			text += this.Name + " = " + this.Result + " " + this.Unit + "\r\n";
			return text;
		}
	}
}
