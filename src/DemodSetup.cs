using System;

namespace Agilent.N5530S {
	//converter to prevent exceptions at design time with our custom editors
	public class CDemodSetupConverter : System.ComponentModel.ExpandableObjectConverter{
		//determines if the conversion is supported
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType){ 
			//if the destination type is the classtype that the editor is used for
			if(destinationType == typeof(CDemodSetup))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		
		//does the conversion from the input string to the classtype
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
			//if the source type is a string...that is all we support
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
        
		//does the convertion from the class to the string
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			//if they are converting to string
			if (destinationType == typeof(string) && value is CDemodSetup) {
				CDemodSetup ds = (CDemodSetup)value;
				return "HighPassFilter: " + (string)
					System.ComponentModel.TypeDescriptor.GetConverter(typeof(HPFilterType)).ConvertTo(context, culture, ds.HighPassFilter, typeof(string))
					+ ", LowPassFilter: " + 
					System.ComponentModel.TypeDescriptor.GetConverter(typeof(LPFilterType)).ConvertTo(context, culture, ds.LowPassFilter, typeof(string))
					+ ", " +
					(string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CAverage)).ConvertTo(context, culture, ds.Average, typeof(string));
					
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		//does the conversion from the input string to the class
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value is string) 
			{
				try 
				{
					//our string is in the format "HighPassFilter: myHighPassFilterTypeEnum, LowPassFilter:myLowPassFilterTypeEnum, myCaverageTypeEnum"
					
					//so using our format above is "HighPassFilter: foo" - we get foo
					int start = ((string)value).IndexOf(':');
					int end = ((string)value).IndexOf(',');

					if(start != -1 && end != -1 && start < end) {
						//get the first parameter
						string dp = ((string)value).Substring(start+1, end - start - 1);
					
						//start with end and get everything up to the next index of a ,
						start = ((string)value).IndexOf(':', end);
						// Searching from just past the first comma finds the second comma, so the
						// substring ends before it.
						end = ((string)value).IndexOf(',', end + 1);
					
						//so this gets bar from "LowPassFilter: bar"
						string lp = ((string)value).Substring (start+1, end - start - 1);
					
						CDemodSetup ret = new CDemodSetup();
						ret.HighPassFilter = 
							(HPFilterType)System.ComponentModel.TypeDescriptor.GetConverter(typeof(HPFilterType)).ConvertFrom(context, culture, dp);
						ret.LowPassFilter= 
							(LPFilterType)System.ComponentModel.TypeDescriptor.GetConverter(typeof(LPFilterType)).ConvertFrom(context, culture, lp);
						ret.Average = 
							(CAverage)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CAverage)).ConvertFrom(context, culture, 
							((string)value).Substring(end+1));
								
						return ret;
					}
				}
				catch
				{
					// Any parse or conversion failure is reported as one ArgumentException. Text
					// with no colon before a comma falls through to the base converter instead.
					throw new ArgumentException("Can not convert '" + (string)value + "'to type CDemodSetup");
				}
			}

			return base.ConvertFrom (context, culture, value);
		}
	}

	//contains the detected and filter set up for each modulation type
	[Serializable]
	[System.ComponentModel.TypeConverterAttribute(typeof(CDemodSetupConverter))]
	[System.ComponentModel.Description("Expand to see demodulation options.")]
	public class CDemodSetup : ICloneable {
		CAverage average;
		HPFilterType hpFilter;
		LPFilterType lpFilter;
		double ifBW;
		BwMode bwMode;

		#region Constructors
		public CDemodSetup() {
			average = new CAverage();
			Initialize();
		}
		#endregion
		
		#region Methods
		void Initialize() {
			hpFilter = HPFilterType.Off;
			lpFilter = LPFilterType.F300kHz;
			ifBW = 2e6;
			bwMode = BwMode.Auto;
		}

		#region ICloneable Members
		public virtual object Clone() {
			// MemberwiseClone copies the enums and doubles. The average is cloned separately so
			// the copy does not share it.
			CDemodSetup clone = (CDemodSetup)MemberwiseClone();
			clone.average = (CAverage)average.Clone();
			return clone;		
		}
		#endregion
		#endregion

		#region Properties
		[System.ComponentModel.Category("Average")]
		public CAverage Average {
			get { return average; }
			set { average = value; }
		}

		[System.ComponentModel.Category("Filter")]
		[System.ComponentModel.Description("The high pass filter cutoff frequency.")]
		public virtual HPFilterType HighPassFilter {
			get { return hpFilter; }
			set { hpFilter = value; }
		}

		[System.ComponentModel.Description("The low pass filter cutoff frequency.")]
		[System.ComponentModel.Category("Filter")]
		public virtual LPFilterType LowPassFilter {
			get { return lpFilter; }
			set { lpFilter = value; }
		}

		[System.ComponentModel.Description("Suggestion of the signal's IF bandwidth.  This parameter is used if BandWidthMode is set to manual.")]
		[System.ComponentModel.Category("Bandwidth")]
		public virtual double IFBandwidth {
			get { return ifBW; }
			set { ifBW = value; }
		}

		[System.ComponentModel.Description("The mode of the determining IF bandwidth of a modulated signal.  In manual the IFBandwidth parameter is used as a suggestion to set the bandwidth.  In automatic, the bandwidth will be automatically determined by an occupied bandwidth measurement.  Minimal uses the minimum required bandwidth.")]
		[System.ComponentModel.Category("Bandwidth")]
		public virtual BwMode BandwidthMode {
			get { return bwMode; }
			set { bwMode = value; }
		}
		#endregion

		/// <summary>
		/// Resets the average in place, so anyone holding a reference to it sees the reset.
		/// </summary>
		public virtual void Default() {
			average.Default();
			Initialize();
		}
	}

	public class CDemodLevelSetupConverter : System.ComponentModel.ExpandableObjectConverter{
		//determines if the conversion is supported
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType){ 
			//if the destination type is the classtype that the editor is used for
			if(destinationType == typeof(CDemodLevelSetup))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		
		//does the conversion from the input string to the classtype
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
        
		//does the convertion from the class to the string
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			//if they are converting to string
			if (destinationType == typeof(string) && value is CDemodLevelSetup) {
				CDemodLevelSetup osc = (CDemodLevelSetup)value;
				return "Detector: " + (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DetectorType)).ConvertTo
					(context, culture, osc.Detector, typeof(string)) + ", "
					+ (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CDemodSetup)).ConvertTo(context, culture, osc.FilterSetup, typeof(string)); 
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		//does the conversion from the input string to the class
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
		{
			if (value is string) 
			{
				try 
				{
					//our string is in the format "Detector: foo, ..." - we get foo
					int start = ((string)value).IndexOf(':');
					// Only the first comma matters: the rest of the text, from there on, is parsed
					// as a CDemodSetup.
					int end = ((string)value).IndexOf(',');

					if(start != -1 && end != -1 && start < end) {
						//get the first parameter
						string d = ((string)value).Substring(start+1, end - start - 1);
					
						// These two lines find the same first colon and comma again, so end still
						// marks the first comma.
						start = ((string)value).IndexOf(':');
						end = ((string)value).IndexOf(',');
					
						CDemodLevelSetup ret = new CDemodLevelSetup();
						ret.Detector = (DetectorType)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DetectorType)).ConvertFrom
							(context, culture, d);
						ret.FilterSetup = (CDemodSetup)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CDemodSetup)).ConvertFrom
							(context, culture, ((string)value).Substring(end+1));
						return ret;
					}
				}
				catch
				{
					throw new ArgumentException("Can not convert '" + (string)value + "'to type CDemodSetup");
				}
			}

			return base.ConvertFrom (context, culture, value);
		}
	}

	[Serializable]
	[System.ComponentModel.Description("Expand to see detector options.")]
	[System.ComponentModel.TypeConverterAttribute(typeof(CDemodLevelSetupConverter))]
	public class CDemodLevelSetup : ICloneable {
		DetectorType detector;
		CDemodSetup demodSetup;

		#region Contructors
		public CDemodLevelSetup() {
			demodSetup = new CDemodSetup();
			Initialize();
		}
		#endregion

		#region Methods
		void Initialize() {
			detector = DetectorType.PPeak;
		}
		#endregion

		#region Properties
		[System.ComponentModel.Category("Filter")]
		public CDemodSetup FilterSetup {
			get { return demodSetup; }
			set { demodSetup = value; }
		}

		[System.ComponentModel.Category("Detector")]
		[System.ComponentModel.Description("Specifies the detection mode.")]
		public DetectorType Detector {
			get { return detector; }
			set { detector = value; }
		}
		#endregion

		public void Default() {
			Initialize();
			demodSetup.Default();
		}

		#region ICloneable Members
		public object Clone() {
			CDemodLevelSetup clone = (CDemodLevelSetup)MemberwiseClone();
			// The filter setup is deep-copied so the clone can be edited on its own.
			clone.FilterSetup = (CDemodSetup)FilterSetup.Clone();
			return clone;
		}
		#endregion
	}
	
	public class CFMDemodSetupConverter : System.ComponentModel.ExpandableObjectConverter{
		//determines if the conversion is supported
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType){ 
			//if the destination type is the classtype that the editor is used for
			if(destinationType == typeof(CFMDemodSetup))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		
		//does the conversion from the input string to the classtype
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
        
		//does the convertion from the class to the string
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			//if they are converting to string
			if (destinationType == typeof(string) && value is CFMDemodSetup) {
				CFMDemodSetup fmd = (CFMDemodSetup)value;
				return "Deemphasis: " + (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DeemphasisType)).ConvertTo(context, culture, fmd.Deemphasis, typeof(string))
					+ ", " + (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CDemodLevelSetup)).ConvertTo(context, culture, fmd.DetectorSetup, typeof(string)); 
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		//does the conversion from the input string to the class
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is string)  {
				try  {
					//our string is in the format "Deemphasis: foo, ..." - we get foo
					int start = ((string)value).IndexOf(':');
					int end = ((string)value).IndexOf(',');

					if(start != -1 && end != -1 && start < end) {
						//get the first parameter
						string d = ((string)value).Substring(start+1, end - start - 1);
					
						start = ((string)value).IndexOf(':');
						end = ((string)value).IndexOf(',');
					
						CFMDemodSetup ret = new CFMDemodSetup();
						ret.Deemphasis= (DeemphasisType)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DeemphasisType)).ConvertFrom(context, culture, d);
						// Everything after the first comma is the nested detector setup string.
						ret.DetectorSetup = (CDemodLevelSetup)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CDemodLevelSetup)).ConvertFrom(context, culture, ((string)value).Substring(end+1));
						return ret;
					}
				}
				catch
				{
					throw new ArgumentException("Can not convert '" + (string)value + "'to type CDemodSetup");
				}
			}

			return base.ConvertFrom (context, culture, value);
		}
	}

	[Serializable]
	[System.ComponentModel.TypeConverterAttribute(typeof(CFMDemodSetupConverter))]
	[System.ComponentModel.Description("Expand to see detector and filter parameters.")]
	public class CFMDemodSetup : ICloneable {
		DeemphasisType deemphasis;
		CDemodLevelSetup demodLevelSetup;

		#region Constructors
		public CFMDemodSetup() {
			demodLevelSetup = new CDemodLevelSetup();
			Initialize();
		}
		#endregion

		#region Methods
		void Initialize() {
			deemphasis = DeemphasisType.Off;
		}
		#endregion

		#region Properties
		[System.ComponentModel.Category("Detector")]
		public CDemodLevelSetup DetectorSetup {
			get { return demodLevelSetup; }
			set { demodLevelSetup = value; }
		}

		[System.ComponentModel.Category("FM De-Emphasis Filter")]
		[System.ComponentModel.Description("The de-emphasis filter is only available for FM.")]
		public virtual DeemphasisType Deemphasis {
			get { return deemphasis; }
			set { deemphasis = value; }
		}
		#endregion

		public void Default() {
			Initialize();
			demodLevelSetup.Default();
		}

		#region ICloneable Members
		public object Clone() {
			CFMDemodSetup clone = (CFMDemodSetup)MemberwiseClone();
			// The detector setup is deep-copied so the copy does not share the nested filter and
			// average objects.
			clone.DetectorSetup = (CDemodLevelSetup)DetectorSetup.Clone();
			return clone;
		}	
		#endregion
	}

	public class CDemodMeasSetupConverter : System.ComponentModel.ExpandableObjectConverter{
		//determines if the conversion is supported
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType){ 
			//if the destination type is the classtype that the editor is used for
			if(destinationType == typeof(CDemodMeasSetup))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		
		//does the conversion from the input string to the classtype
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
        
		//does the convertion from the class to the string
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			//if they are converting to string
			if (destinationType == typeof(string) && value is CDemodMeasSetup) {
				CDemodMeasSetup dms = (CDemodMeasSetup)value;
				return "Mode: " + (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DemodMode)).ConvertTo(context, culture, dms.Mode, typeof(string))
					+ ", " + (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CFMDemodSetup)).ConvertTo(context, culture, dms.DetectorFilterSetup, typeof(string)); 
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		//does the conversion from the input string to the class
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is string)  {
				try  {
					//our string is in the format "Mode: foo, ..." - we get foo
					int start = ((string)value).IndexOf(':');
					int end = ((string)value).IndexOf(',');

					if(start != -1 && end != -1 && start < end) {
						//get the first parameter
						string d = ((string)value).Substring(start+1, end - start - 1);
					
						start = ((string)value).IndexOf(':');
						end = ((string)value).IndexOf(',');
					
						CDemodMeasSetup ret = new CDemodMeasSetup();
						ret.Mode = (DemodMode)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DemodMode)).ConvertFrom(context, culture, d);
						// Everything after the first comma is the whole FM setup string, parsed by
						// its own converter.
						ret.DetectorFilterSetup = (CFMDemodSetup)System.ComponentModel.TypeDescriptor.GetConverter(typeof(CFMDemodSetup)).ConvertFrom(context, culture, ((string)value).Substring(end+1));
						return ret;
					}
				}
				catch
				{
					throw new ArgumentException("Can not convert '" + (string)value + "'to type CDemodSetup");
				}
			}

			return base.ConvertFrom (context, culture, value);
		}
	}
}
