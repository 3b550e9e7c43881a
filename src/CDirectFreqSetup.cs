/*
 * Holds the gate time, resolution bandwidth and averaging settings for a direct frequency
 * measurement; the nested CAverage is reset by Default() and copied by Clone() so that clones do
 * not share it.
 */
using System;
using System.ComponentModel;

namespace Agilent.N5530S
{
	[ Serializable ]
	public class CDirectFreqSetup : ICloneable
	{
		private CAverage average;
		private double gateTime;
		private OnOff gateTimeAuto;
		private double rbw;

		public CDirectFreqSetup()
		{
			average = new CAverage();
			Initialize();
		}

		private void Initialize()
		{
			// Time and Auto are set through their properties; starting values are a 0.1 gate time,
			// Auto On and an rbw of 1000.
			Time = 0.1;
			Auto = OnOff.On;
			rbw = 1000.0;
		}

		[ Category( "Average" ) ]
		public CAverage Average
		{
			get
			{
				return average;
			}

			set
			{
				average = value;
			}
		}

		[ Description( "The gate time mode.  When this is set to On, the gate time is automatically determined." ),
		Category( "Gate Time" ) ]
		public OnOff Auto
		{
			get
			{
				return gateTimeAuto;
			}

			set
			{
				gateTimeAuto = value;
			}
		}

		[ Category( "Gate Time" ),
		Description( "The gate time length.  Time is in seconds.  This parameter affects the measurement when Auto is set to Off" ) ]
		public double Time
		{
			get
			{
				return gateTime;
			}

			set
			{
				gateTime = value;
			}
		}

		[ Category( "Rbw" ),
		Description( "The resolution bandwidth of the frequency measurement.  The smaller the more accurate the measurement." ) ]
		public double Rbw
		{
			get
			{
				return rbw;
			}

			set
			{
				rbw = value;
			}
		}

		public void Default()
		{
			// Resets the average in place rather than replacing it, so any other holder of the
			// same CAverage sees the reset too.
			Initialize();
			average.Default();
		}

		public object Clone()
		{
			CDirectFreqSetup newObj = ( CDirectFreqSetup )this.MemberwiseClone();
			newObj.average = ( CAverage )this.average.Clone();
			return newObj;
		}
	}
}
