/*
 * Supplies property-editor converters for the labeled enums, a calibration table keyed by
 * frequency, and unit conversions. The four converters share FilterConverter, which offers each
 * subclass's label array as standard values; each converter maps an enum value to a label by
 * numeric position and maps text back by exact match. CLevelCalTable stores calibration data in a
 * Hashtable that hashes and compares keys through CLevelCalHelper, so frequencies in the same 5000
 * bucket count as one key. CMath converts between base values (Hz, dBm, percent, radians) and the
 * units named in MyConstString.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace Agilent.N5530S
{
	#region Converter Classes
	public class FilterConverter : StringConverter
	{
		/// <summary>
		/// Filled by each subclass constructor; GetStandardValues and the subclasses' ConvertTo and
		/// ConvertFrom all index into it.
		/// </summary>
		protected string[] _standardValues;

		/// <summary>
		/// Returning true lets editors such as a property grid list the labels;
		/// GetStandardValuesExclusive is not overridden, so typed text outside the list still
		/// reaches ConvertFrom.
		/// </summary>
		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			return new StandardValuesCollection( _standardValues );
		}

		public override bool CanConvertTo( ITypeDescriptorContext context, System.Type destinationType )
		{
			if( destinationType == typeof( string ) )
				return true;
			return base.CanConvertTo( context, destinationType );
		}

		public override bool CanConvertFrom( ITypeDescriptorContext context, System.Type sourceType )
		{
			if( sourceType == typeof( string ) )
				return true;

			return base.CanConvertFrom( context, sourceType );
		}
	}

	public class HPFilterConverter : FilterConverter
	{
		public HPFilterConverter()
			:
			base()
		{
			_standardValues = new string[] { "<20 Hz", "50 Hz", "300 Hz" };
		}

		/// <summary>
		/// Uses the enum's numeric value as the label index and clamps values past the end to the
		/// last label, so (HPFilterType)3 prints as "300 Hz".
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if( destinationType == typeof( string ) && value is HPFilterType )
			{
				HPFilterType res = ( HPFilterType )value;
				int i = ( int )res;
				if( i > _standardValues.Length - 1 )
					i = _standardValues.Length - 1;
				return _standardValues[ i ];
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}

		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if( value is string )
			{
				string str = ( ( string )value ).Trim();
				bool match = false;
				int k;
				for( k = 0;k < _standardValues.Length;k++ )
				{
					// Exact, case-sensitive comparison against the labels, ignoring surrounding spaces.
					if( str.CompareTo( _standardValues[k] ) == 0 )
					{
						match = true;
						break;
					}
				}
				// Text matching no label becomes the label count, 3 here, which is past the last
				// member and which ConvertTo shows as the last label.
				if( match )
					return ( HPFilterType )k;
				else
					return ( HPFilterType )_standardValues.Length;
			}
			return base.ConvertFrom( context, culture, value );
		}
	}

	public class LPFilterConverter : FilterConverter
	{
		public LPFilterConverter()
			:
			base()
		{
			_standardValues = new string[] { "3 kHz", "15 kHz", ">20 kHz", ">200 kHz" };
		}

		/// <summary>
		/// Same scheme over four labels: F15kHz prints "15 kHz", and " 15 kHz " parses back to
		/// F15kHz after Trim.
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if( destinationType == typeof( string ) && value is LPFilterType )
			{
				LPFilterType res = ( LPFilterType )value;
				int i = ( int )res;
				if( i > _standardValues.Length - 1 )
					i = _standardValues.Length - 1;
				return _standardValues[ i ];
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}

		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if( value is string )
			{
				string str = ( ( string )value ).Trim();
				bool match = false;
				int k;
				for( k = 0;k < _standardValues.Length;k++ )
				{
					if( str.CompareTo( _standardValues[k] ) == 0 )
					{
						match = true;
						break;
					}
				}
				if( match )
					return ( LPFilterType )k;
				else
					return ( LPFilterType )_standardValues.Length;
			}
			return base.ConvertFrom( context, culture, value );
		}
	}

	public class DeemphasisConverter : FilterConverter
	{
		public DeemphasisConverter()
			:
			base()
		{
			_standardValues = new string[] { "Off", "25us", "50us", "75us", "750us" };
		}

		/// <summary>
		/// Labels line up with DeemphasisType by position, e.g. T75us has value 3 and prints
		/// "75us".
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if( destinationType == typeof( string ) && value is DeemphasisType )
			{
				DeemphasisType res = ( DeemphasisType )value;
				int i = ( int )res;
				if( i > _standardValues.Length - 1 )
					i = _standardValues.Length - 1;
				return _standardValues[ i ];
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}

		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if( value is string )
			{
				string str = ( ( string )value ).Trim();
				bool match = false;
				int k;
				for( k = 0;k < _standardValues.Length;k++ )
				{
					if( str.CompareTo( _standardValues[k] ) == 0 )
					{
						match = true;
						break;
					}
				}
				if( match )
					return ( DeemphasisType )k;
				else
					return ( DeemphasisType )_standardValues.Length;
			}
			return base.ConvertFrom( context, culture, value );
		}
	}

	public class DetectorConverter : FilterConverter
	{
		public DetectorConverter()
			:
			base()
		{
			_standardValues = new string[] { "Peak+", "Peak-", "Peak+- /2", "RMS" };
		}

		public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
		{
			if( destinationType == typeof( string ) && value is DetectorType )
			{
				DetectorType res = ( DetectorType )value;
				int i = ( int )res;
				if( i > _standardValues.Length - 1 )
					i = _standardValues.Length - 1;
				return _standardValues[ i ];
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}

		/// <summary>
		/// Parsing needs the label exactly, including the inner space in "Peak+- /2", because only
		/// outer spaces are trimmed; unmatched text yields 4.
		/// </summary>
		public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
		{
			if( value is string )
			{
				string str = ( ( string )value ).Trim();
				bool match = false;
				int k;
				for( k = 0;k < _standardValues.Length;k++ )
				{
					if( str.CompareTo( _standardValues[k] ) == 0 )
					{
						match = true;
						break;
					}
				}
				if( match )
					return ( DetectorType )k;
				else
					return ( DetectorType )_standardValues.Length;
			}
			return base.ConvertFrom( context, culture, value );
		}
	}
	#endregion

	#region Cal Table Helpers

	/// <summary>
	/// Serves as both hash provider and comparer for CLevelCalTable, so two double keys are treated
	/// as one key when they round to the same multiple of 5000.
	/// </summary>
	public class CLevelCalHelper : System.Collections.IComparer,
		System.Collections.IHashCodeProvider
	{
		private const double _divisor = 5000.0;

		public int Compare( object x, object y )
		{
			if( x is double && y is double )
			{
				double val1 = ( double )x;
				double val2 = ( double )y;

				// Use 5 kHz as the bucket size
				int ival1 = ( int )( val1 / _divisor + 0.5 );
				int ival2 = ( int )( val2 / _divisor + 0.5 );

				// Adding 0.5 before truncating rounds non-negative values to the nearest bucket:
				// 12400 gives 2.98 -> 2 and 12600 gives 3.02 -> 3, so they differ, while 17400
				// gives 3.48 -> 3 and equals 12600.
				return ival1.CompareTo( ival2 );
			}
			// Arguments that are not doubles compare as equal to each other.
			return 0;
		}

		public int GetHashCode( object obj )
		{
			if( obj is double )
			{
				double val = ( double )obj;
				// Buckets exactly as Compare does; keys that compare equal must hash alike, or a
				// stored entry could not be found again.
				return ( ( int )( val / _divisor + 0.5 ) ).GetHashCode();
			}
			return 0;
		}
	}

	public class CLevelCalTable
	{
		/// <summary>
		/// One shared helper fills both roles in the Hashtable constructor: hash-code provider and
		/// comparer.
		/// </summary>
		private static CLevelCalHelper _helper = new CLevelCalHelper();
		private Hashtable _table = new Hashtable( _helper, _helper );

		/// <summary>
		/// The key is boxed as a double, which the helper requires; a lookup for 10100 finds an
		/// entry stored under 9900, since both fall in bucket 2.
		/// </summary>
		public bool Contains( double key )
		{
			return _table.Contains( key );
		}

		public CCalData this[ double key ]
		{
			get
			{
				// Hashtable yields null for a key with no entry, so callers should check Contains
				// first or handle null.
				return ( CCalData )_table[ key ];
			}

			set
			{
				_table[ key ] = value;
			}
		}
	}
	#endregion

	public class CMath
	{
		public CMath()
		{
		}

		/// <summary>
		/// Takes a value in Hz and expresses it in the given unit: 2500000 with "MHz" gives 2.5.
		/// Units are matched by exact string equality with MyConstString.FreqUnit, and "Hz" or an
		/// unmatched unit returns the value unchanged.
		/// </summary>
		public static double ToDerivedFreq( string unit, double res )
		{
			if( unit == MyConstString.FreqUnit[0] )
				return res;
			else if( unit == MyConstString.FreqUnit[1] )
				return res / 1000;
			else if( unit == MyConstString.FreqUnit[2] )
				return res / 1e6;
			else if( unit == MyConstString.FreqUnit[3] )
				return res / 1e9;
			else
				return res;
		}

		/// <summary>
		/// Inverse of ToDerivedFreq: 2.5 with "MHz" gives 2500000 Hz; "Hz" and unknown units reach
		/// the final return.
		/// </summary>
		public static double ToBaseFreq( string unit, double res )
		{
			if( unit == MyConstString.FreqUnit[1] )
				return res * 1000.0;
			else if( unit == MyConstString.FreqUnit[2] )
				return res * 1e6;
			else if( unit == MyConstString.FreqUnit[3] )
				return res * 1e9;
			else
				return res;
		}

		/// <summary>
		/// Takes a level in dBm and converts it to watts, or to an RMS voltage across 50 ohms in
		/// microvolts, millivolts or volts. For 0 dBm, power is 10^-3 = 0.001 W and the voltage is
		/// sqrt(0.05) ≈ 0.2236 V, i.e. 223.6 mV or 223607 microvolts.
		/// </summary>
		public static double ToDerivedPower( string unit, double res )
		{
			//power=10^((dBm-30)/10)
			//voltage=sqrt(50*power)
			double power = Math.Pow( 10, ( res - 30 ) / 10.0 );
			if( unit == MyConstString.PowerUnit[0] )
				return res;
			else if( unit == MyConstString.PowerUnit[1] )
				return power;
			else if( unit == MyConstString.PowerUnit[2] )
				return Math.Sqrt( power * 50 ) * Math.Pow( 10, 6 );
			else if( unit == MyConstString.PowerUnit[3] )
				return Math.Sqrt( power * 50 ) * Math.Pow( 10, 3 );
			else if( unit == MyConstString.PowerUnit[4] )
				return Math.Sqrt( power * 50 );
			else
				return res;
		}

		/// <summary>
		/// Inverse of ToDerivedPower: a voltage is scaled to volts, squared and divided by 50 to
		/// give watts, then turned into dBm, so 223.6 mV becomes 0.2236 V, then 0.001 W, then 0
		/// dBm.
		/// </summary>
		public static double ToBasePower( string unit, double res )
		{
			if( unit == MyConstString.PowerUnit[1] )
				return WattToDbm( res );
			else if( unit == MyConstString.PowerUnit[2] )
				return WattToDbm( Math.Pow( res / Math.Pow( 10, 6 ), 2 ) / 50.0 );
			else if( unit == MyConstString.PowerUnit[3] )
				return WattToDbm( Math.Pow( res / Math.Pow( 10, 3 ), 2 ) / 50.0 );
			else if( unit == MyConstString.PowerUnit[4] )
				return WattToDbm( Math.Pow( res, 2 ) / 50.0 );
			else
				return res;
		}

		/// <summary>
		/// 1 W gives 30 dBm and 0.001 W gives 0 dBm; Math.Log10 returns negative infinity for 0 W
		/// and NaN for negative input.
		/// </summary>
		private static double WattToDbm( double watt )
		{
			//power=10^((dBm-30)/10)
			return ( 10 * Math.Log10( watt ) + 30 );
		}

		/// <summary>
		/// With linear set, res is a ratio: "%" multiplies by 100 (0.5 -&gt; 50), and "dB" takes
		/// 20·log10 when bpower is true and 10·log10 otherwise (0.5 -&gt; -6.02 or -3.01). Without
		/// linear, res is already in dB: "%" gives 100·10^(res/10) (-3 -&gt; about 50.1) and "dB"
		/// returns it unchanged.
		/// </summary>
		public static double ToDerivedRelative( string unit, double res, bool linear, bool bpower )
		{
			if( linear )
			{
				if( unit == MyConstString.RelativeUnit[0] )
					if( bpower )
						return 20 * Math.Log( res, 10 );
					else
						return 10 * Math.Log( res, 10 );
				else if( unit == MyConstString.RelativeUnit[1] )
					return res * 100;
				else
					return res;
			}
			else
			{
				if( unit == MyConstString.RelativeUnit[0] )
					return res;
				else if( unit == MyConstString.RelativeUnit[1] )
					return 100 * Math.Pow( 10, res / 10 );
				else
					return res;
			}
		}

		/// <summary>
		/// Converts a modulation depth in percent to dB as -20·log10(1 - res/100): 50 gives about
		/// 6.02 dB, and 100 makes the log argument 0, giving positive infinity.
		/// </summary>
		public static double ToDerivedAMDep( string unit, double res )
		{
			if( unit == MyConstString.AMUnit[0] )
				return -20 * Math.Log10( 1 - res / 100 );
			else
				return res;
		}

		/// <summary>
		/// Inverse of ToDerivedAMDep: 6.02 dB gives 100 - 100·10^(-0.301) ≈ 50 percent.
		/// </summary>
		public static double ToBaseAMDep( string unit, double db )
		{
			if( unit == MyConstString.AMUnit[0] )
				return 100 - 100 * Math.Pow( 10, db / -20 );
			else
				return db;
		}

		/// <summary>
		/// Radians to degrees: pi gives 180; "rad" and unknown units return res unchanged.
		/// </summary>
		public static double ToDerivedPMDev( string unit, double res )
		{
			if( unit == MyConstString.PMUnit[0] )
				return res;
			else if( unit == MyConstString.PMUnit[1] )
				return res * 180 / Math.PI;
			else
				return res;
		}

		/// <summary>
		/// Only "deg" is converted back: 180 gives pi radians.
		/// </summary>
		public static double ToBasePMDev( string unit, double res )
		{
			if( unit == MyConstString.PMUnit[1] )
				return res * Math.PI / 180;
			else
				return res;
		}

		/// <summary>
		/// Converts distortion in percent to dB as 20·log10(res/100), selected by the "dB" entry of
		/// AMUnit: 1 percent gives -40 dB, and 0 gives negative infinity.
		/// </summary>
		public static double ToDerivedDistortion( string unit, double res )
		{
			if( unit == MyConstString.AMUnit[0] )
				return 20 * Math.Log10( res / 100 );
			else
				return res;
		}

		/// <summary>
		/// Inverse of ToDerivedDistortion: -40 dB gives 100·10^-2 = 1 percent.
		/// </summary>
		public static double ToBaseDistortion( string unit, double res )
		{
			if( unit == MyConstString.AMUnit[0] )
				return 100 * Math.Pow( 10, res / 20 );
			else
				return res;
		}
	}
}
