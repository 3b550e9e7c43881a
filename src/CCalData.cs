/*
 * Caches calibration offsets for one frequency and RBW. Setting either property to a new value
 * clears both offsets and their valid flags, so the next Correction or Loss call returns 0 for
 * them until PwrOffset or RangeOffset is assigned again.
 */
using System;

namespace Agilent.N5530S {
	public class CCalData	{
		/// <summary>
		/// Static, so every instance compares against the last frequency and RBW set on any
		/// instance.
		/// </summary>
		static double _prevFreq = 0;
		static double _prevRbw = 0;
		private const double _divisor = 5000;
		private const int interval = 120000;
		double _freq = 0;
		double _rbw = 0;
		double _pwrOffset = 0;
		double _rangeOffset = 0;
		double _range = 0;
		bool _pwrValid = false;
		bool _rangeValid = false;
		double _pwr = 0;

		public CCalData() {
		}

		public void Invalidate() {
			_pwrValid = false;
			_rangeValid = false;
			_pwrOffset = 0;
			_rangeOffset = 0;
		}

		public double Frequency {
			get {
				// Rounds to the nearest multiple of 5000, e.g. 1002600 / 5000 = 200.52, plus 0.5
				// truncates to 201, giving 1005000.
				return (int)((_freq/_divisor)+0.5)*_divisor;
			}
			set {
				_freq = value;
				int prevFreq = (int)(_prevFreq/_divisor+0.5);
				int freq = (int)(_freq/_divisor+0.5);
				// Compares the rounded 5000 buckets, so moving from 1001000 to 1002000 (both in
				// bucket 200) keeps the offsets.
				if (prevFreq.CompareTo(freq)!=0) {
					_prevFreq = _freq;
					Invalidate();
				}
			}
		}

		public double RBW {
			get {
				return _rbw;
			}
			set {
				_rbw = value;
				if((int)_rbw != (int)_prevRbw) {
					// record only a 1 Hz RBW change	
					_prevRbw = _rbw;
					Invalidate();
				}
			}
		
		}

		public double PwrOffset {
			get {
				return _pwrOffset;
			}
			set {
				_pwrOffset = value;
				_pwrValid = true;
			}
		}

		public double RangeOffset {
			get {
				return _rangeOffset;
			}
			set {
				_rangeOffset = value;
				_rangeValid = true;
			}
		}
		
		public double Range {
			get {
				return _range;
			}
			set {
				_range = value;
			}
		}

		public bool PwrOffsetValid {
			get {
				return _pwrValid;
			}
			set {
				_pwrValid = value;
			}
		}

		public bool RangeOffsetValid {
			get {
				return _rangeValid;
			}
		}

		public double PowerMeterPower {
			get {
				return _pwr;
			}
			set {
				_pwr = value;
			}
		}

		public double Correction(TunedRange r) {
			// The range offset counts only for Range2 and only once it has been set; the loss is
			// always added.
			return ((r == TunedRange.Range2)?(_rangeValid?_rangeOffset:0):0) + Loss();
		}

		public double Loss() {
			return (_pwrValid?_pwrOffset:0);
		}
	}
}
