/*
 * Holds the averaging settings for an RF power measurement; the constructor calls Default(), so
 * new and reset objects both start with Auto On and a count of 4.
 */
using System;
using System.ComponentModel;

namespace Agilent.N5530S
{
	[ Serializable ]
	public class CRFPowerSetup : ICloneable
	{
		int count;
		OnOff auto;

		public CRFPowerSetup()
		{
			Default();
		}

		[ Category( "Average" ),
		Description( "Determines whether the number of averages is automatically determined." ) ]
		public OnOff Auto
		{
			get
			{
				return auto;
			}

			set
			{
				auto = value;
			}
		}

		[ Category( "Average" ),
		Description( "The number of averages.  Affects the measurement only when Auto is set to Off." ) ]
		public int Count
		{
			get
			{
				return count;
			}

			set
			{
				count = value;
			}
		}

		public void Default()
		{
			this.auto = OnOff.On;
			this.count = 4;
		}

		public object Clone()
		{
			// Both fields are value types, so the memberwise copy shares nothing with the source.
			return this.MemberwiseClone();
		}
	}
}
