/*
 * Holds two unchecked settings for reference locking, a lock-enable flag and an external reference
 * frequency, which start as false and 0.
 */
namespace Agilent.N5530S
{
	public class CFreqRef
	{
		bool enableRefLock;
		double extRefFreq;

		public CFreqRef()
		{
			enableRefLock = false;
			extRefFreq = 0;
		}

		public bool EnableRefLock
		{
			get
			{
				return enableRefLock;
			}

			set
			{
				enableRefLock = value;
			}
		}

		public double ExtRefFreq
		{
			get
			{
				return extRefFreq;
			}

			set
			{
				extRefFreq = value;
			}
		}
	}
}
