/*
 * Holds demodulation settings for the measurements, and converts the distortion setup to and from
 * one line of text for property editors. CDemodMeasSetup pairs a demodulation mode with a
 * CFMDemodSetup, and CDemodDistSetup wraps a CDemodMeasSetup with a distortion frequency and a
 * detect switch. On the outer object, Default() resets its own fields and then calls Default() on
 * the nested object. Clone() copies memberwise and then replaces the nested reference with a
 * clone, so a copy can be edited without touching its source. The converter writes "Frequency:
 * value, rest" and splits it back at the first colon and the first comma.
 */
using System;
using System.ComponentModel;

namespace Agilent.N5530S
{
	[ TypeConverter( typeof( CDemodMeasSetupConverter ) ),
	Description( "Expand to see various demodulation parameters." ),
	Serializable ]
	public class CDemodMeasSetup : ICloneable
	{
		/// <summary>
		/// Owned nested setup; Default() and Clone() both dereference it, so it must stay non-null.
		/// </summary>
		private CFMDemodSetup _demodSetup;
		private DemodMode _mode;

		public CDemodMeasSetup()
		{
			_demodSetup = new CFMDemodSetup();
			Initialize();
		}

		/// <summary>
		/// Resets only the mode; the nested filter setup is reset separately by Default().
		/// </summary>
		private void Initialize()
		{
			_mode = DemodMode.AM;
		}

		[ Category( "Demodulation Setup" ) ]
		public CFMDemodSetup DetectorFilterSetup
		{
			get
			{
				return _demodSetup;
			}

			set
			{
				_demodSetup = value;
			}
		}

		[ Category( "Mode" ),
		Description( "Analog demodulation type." ) ]
		public DemodMode Mode
		{
			get
			{
				return _mode;
			}

			set
			{
				_mode = value;
			}
		}

		public void Default()
		{
			Initialize();
			_demodSetup.Default();
		}

		public object Clone()
		{
			// MemberwiseClone copies Mode and the reference to the filter setup; the next line
			// swaps in a separate copy so the two objects stop sharing it.
			CDemodMeasSetup newObj = (CDemodMeasSetup)this.MemberwiseClone();
			newObj.DetectorFilterSetup = (CFMDemodSetup)this.DetectorFilterSetup.Clone();
			return newObj;
		}
	}

	public class CDemodDistSetupConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			if( destinationType == typeof( CDemodDistSetup ) )
				return true;
			return base.CanConvertTo( context, destinationType );
		}

		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			if( sourceType == typeof( string ) )
				return true;

			return base.CanConvertFrom( context, sourceType );
		}

		/// <summary>
		/// Produces text such as "Frequency: &lt;number&gt;, &lt;demodulation setup text&gt;",
		/// whose first colon and first comma are what ConvertFrom splits on.
		/// </summary>
		public override object ConvertTo( ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value,
			Type destinationType )
		{
			if( destinationType == typeof( string ) && value is CDemodDistSetup )
			{
				CDemodDistSetup set = ( CDemodDistSetup ) value;
				// Frequency is a double, so the DeemphasisType converter hands it on to
				// StringConverter, which writes the number that ConvertFrom reads back.
				return "Frequency: " +
					( string ) TypeDescriptor.GetConverter( typeof( DeemphasisType ) ).ConvertTo( context, culture, set.Frequency, typeof( string ) ) +
					", " +
					( string ) TypeDescriptor.GetConverter( typeof( CDemodMeasSetup ) ).ConvertTo( context, culture, set.DemodulationSetup, typeof( string ) );
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}

		public override object ConvertFrom( ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture,
			object value )
		{
			if( value is string )
			{
				// * Parsing the values separated by commas.
				// * Data is expected to be in the format "Frequency: Value, <DemodulationSetup-formated-string>", e.g. Frequency: XXXX, DetectorSetup: XXXX;
				try
				{
					string str = ( string ) value;
					int start;
					int end;
					// For "Frequency: 1000, ..." the first ':' is at 9 and the first ',' at 15, so
					// the segment " 1000" parses to 1000 and everything after the comma goes to
					// the CDemodMeasSetup converter.
					start = str.IndexOf( ':' );
					end = str.IndexOf( ',' );
					// Text without a colon before its first comma skips parsing and falls through
					// to base.ConvertFrom, which by default throws NotSupportedException.
					if( start != -1 && end != -1 && start < end )
					{
						string segment = str.Substring( start + 1, end - start - 1 );
						start = str.IndexOf( ':' );
						end = str.IndexOf( ',' );

						CDemodDistSetup setup = new CDemodDistSetup();
						setup.Frequency = double.Parse( segment );
						setup.DemodulationSetup = ( CDemodMeasSetup )TypeDescriptor.GetConverter(
							typeof( CDemodMeasSetup ) ).ConvertFrom( context, culture, str.Substring( end + 1 ) );
						return setup;
					}
				}
				catch
				{
					// Any failure in either part, from double.Parse or from the nested converter,
					// is reported as one ArgumentException carrying the input text.
					throw new ArgumentException( "Can not convert '" + ( string ) value + "'to type CDemodSetup" );
				}
			}
			return base.ConvertFrom( context, culture, value );
		}
	}

	[ TypeConverter( typeof( CDemodDistSetupConverter ) ) ]
	public class CDemodDistSetup : ICloneable
	{
		private CDemodMeasSetup _measSetup;
		private double _frequency;
		private OnOff _detectFrequency;

		public CDemodDistSetup()
		{
			_measSetup = new CDemodMeasSetup();
			Initialize();
		}

		/// <summary>
		/// Resets only this object's own fields; unlike Default() it leaves DemodulationSetup
		/// untouched.
		/// </summary>
		public void Initialize()
		{
			_frequency = 1000.0;
			_detectFrequency = OnOff.Off;
		}

		[ Category( "Demodulation Measurement Setup" ) ]
		public CDemodMeasSetup DemodulationSetup
		{
			get
			{
				return _measSetup;
			}

			set
			{
				_measSetup = value;
			}
		}

		[ Category( "Distortion" ),
		Description( "The frequency to perform the distortion measurement. This parameter is only used when FrequencyDetect is set to Off." ) ]
		public double Frequency
		{
			get
			{
				return _frequency;
			}

			set
			{
				_frequency = value;
			}
		}

		[ Category( "Distortion" ),
		Description( "Controls if the frequency of the modulation signal should be automatically determined." ) ]
		public OnOff FrequencyDetect
		{
			get
			{
				return _detectFrequency;
			}

			set
			{
				_detectFrequency = value;
			}
		}

		public void Default()
		{
			Initialize();
			_measSetup.Default();
		}

		public object Clone()
		{
			// The copy gets its own CDemodMeasSetup, whose Clone in turn gives it its own filter
			// setup.
			CDemodDistSetup newObj = (CDemodDistSetup)this.MemberwiseClone();
			newObj.DemodulationSetup = (CDemodMeasSetup)this.DemodulationSetup.Clone();
			return newObj;
		}
	}
}
