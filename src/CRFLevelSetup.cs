/*
 * Holds the settings for a tuned RF level measurement: resolution bandwidth, averaging count,
 * accuracy mode and range hold. The constructor and Default() share one Initialize(), so both give
 * 75 Hz, Low accuracy, 25 averages and range hold off.
 */
using System;
using System.ComponentModel;

namespace Agilent.N5530S
{
	[ Serializable ]
	public class CRFLevelSetup : ICloneable
	{
		double rbw;
		int averages;
		AccuracyMode accuracy;
		bool rangeHold;

		public CRFLevelSetup()
		{
			Initialize();
		}

		private void Initialize()
		{
			this.rbw = 75.0;
			this.accuracy = AccuracyMode.Low;
			this.averages = 25;
			this.rangeHold = false;
		}

		[ Category( "Measurement" ),
		Description( "Resolution bandwidth or IF bandwidth (Hz)" ) ]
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

		[ Description( "Number of linear power averages to perform.  This number is only used when Accuracy is set to Manual." ),
		Category( "Measurement" ) ]
		public int Averages
		{
			get
			{
				return averages;
			}

			set
			{
				averages = value;
			}
		}

		[ Category( "Measurement" ),
		Description( "Accuracy controls how much averaging is needed for the measurement." ) ]
		public AccuracyMode Accuracy
		{
			get
			{
				return accuracy;
			}

			set
			{
				accuracy = value;
			}
		}

		[ Description( "RangeHold, if set to true, will lock in the power range of the test.  At this point manual ranging can be used to set the power range of the test." ),
		Category( "Measurement" ) ]
		public bool RangeHold
		{
			get
			{
				return rangeHold;
			}

			set
			{
				rangeHold = value;
			}
		}

		public void Default()
		{
			Initialize();
		}

		public object Clone()
		{
			// Every field is a value type, so the memberwise copy is a full, independent copy.
			return this.MemberwiseClone();
		}
	}
}
