using System;
using System.ComponentModel;

namespace Agilent.N5530S {
	public class CAverageConverter : System.ComponentModel.ExpandableObjectConverter	{
		//determines if the conversion is supported
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType){ 
			//if the destination type is the classtype that the editor is used for
			if(destinationType == typeof(CAverage))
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
			if (destinationType == typeof(string) && value is CAverage) {
				CAverage avg = (CAverage)value;
				// Gives "Style: X, Count: N", which ConvertFrom reads back.
				return "Style: " + avg.Style + ", Count: " + avg.Count;
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		//does the conversion from the input string to the class
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is string) {
				try {
					//our string is in the format "Style: foo, Count:bar"
					int start = ((string)value).IndexOf(':');
					int end = ((string)value).IndexOf(',');

					if(start != -1 && end != -1 && start < end) {
						//get the first parameter
						string s = ((string)value).Substring(start+1, end - start - 1);

						// Looks for the colon after the comma, so "Count: 25" yields " 25".
						// Int32.Parse accepts the leading space.
						start = ((string)value).IndexOf(':', end);
						string c = ((string)value).Substring(start+1);

						CAverage avg = new CAverage();
						// The style name is matched without regard to case. Enum.Parse also
						// ignores the surrounding spaces.
						avg.Style = (AvgStyle)Enum.Parse(typeof(AvgStyle), s, true);
						avg.Count = Int32.Parse(c);
						return avg;
					}
				}
				catch {
					throw new ArgumentException("Can not convert '" + (string)value + "'to type CAverage");
				}
			}
			return base.ConvertFrom (context, culture, value);
		}
	}

	[Serializable]
	[Description("Expand to see the average options.")]
	[TypeConverter(typeof(CAverageConverter))]
	public class CAverage : ICloneable {
		AvgStyle style;
		int count;

		#region Constructors
		public CAverage() {
			// Each new instance starts with averaging off and a count of 25.
			Default();
		}
		#endregion

		#region Properties
		public AvgStyle Style {
			get { return style; }
			set { style = value; }
		}

		public int Count {
			get { return count; }
			set { count = value; }
		}
		#endregion

		#region Methods
		public void Default() {
			Style = AvgStyle.Off;
			Count = 25;
		}

		#region ICloneable Members
		public object Clone() {
			// A shallow copy is enough because both fields are value types.
			return MemberwiseClone();
		}
		#endregion
		#endregion
	}
}
