using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Agilent.N5530S {
	/// <summary>
	/// A table for storing calibration factors (stored as frequency/cal_factor).  
	/// </summary>
	public partial class CCalTable : SortedList {
		double _referenceCalFactor;
		//calTable elements
		private string _model;
		private string _option;
		private string _serialNumber;
		private DateTime _calDate;

		public string Model {
			get { return _model; }
			set { _model = value; }
		}

		public string Option {
			get { return _option; }
			set { _option = value; }
		}

		public string SerialNumber {
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		public string DateString {
			get { return _calDate.ToString("d"); }
		}

		public DateTime CalDate {
			get { return _calDate; }
			set { 
				// Dates before 1900-01-01, including the default DateTime, are clamped to
				// 1900-01-01.
				_calDate = value;
				DateTime earliestDate = new DateTime(1900,1,1);
				if (_calDate < earliestDate)
					_calDate = earliestDate;
			}	
		}
		
		public double ReferenceCalFactor {
			get { return _referenceCalFactor; }
			set { _referenceCalFactor = value; }
		}

		public CCalTable() {
		}

		public CCalTable(IDictionary d) : base(d) {
		}

		/// <summary>
		/// Parses a string that contains the frequencies of the cal factors (ex. "59e6, 5000000000, 13e9, 18e9")
		/// and a string that contains the cal factors (ex. 96.34, 97.5, 98.3, 98.9)
		/// </summary>
		/// <param name="frequency">string containing the frequency values, comma seperated</param>
		/// <param name="calFactor">string containing the cal factor values, comma seperated</param>
		public void Parse(string frequency, string calFactor) {
			// frequency and calFactor contain the frequencies
			//   and their associated cal factors, ex:
			//   59e6, 1e8, ... 18e9
			//   98.7, 99.1, ... 98.01
			// split both strings into fields
			// separated by commas
			Clear();
			char[] seperators = new char[]{','};
			string[] frequencies = frequency.Split(seperators);
			string[] calFactors = calFactor.Split(seperators);

			int calFactorIndex = 0;
			// One extra cal factor means the first entry is the reference factor. The pairs then
			// start one position later.
			if (frequencies.Length + 1 == calFactors.Length)
				ReferenceCalFactor = Double.Parse(calFactors[calFactorIndex++]);

			// interpret fields into the numeric data
			// table we will return
			for (int index = 0; index < frequencies.Length; index++, calFactorIndex++)
				Add(Double.Parse(frequencies[index]),Double.Parse(calFactors[calFactorIndex]));
		}

		/// <summary>
		/// Returns the frequencies and calibration factors of the table into a string array of size two.
		/// The first string contains the frequencies (comma seperated), the second string contains the 
		/// calibration factors (comma seperated).
		/// </summary>
		/// <returns>Returns an string array of size two: [0] = freqencies; [1] = cal factors</returns>
		public string[] ToStrings() {
			StringBuilder[] s = {new StringBuilder(), new StringBuilder()};
			// The reference factor comes first, so the second string has the layout Parse expects
			// when it gets one more value than frequencies.
			s[1].AppendFormat("{0} ," , ReferenceCalFactor);

			IEnumerator keys = Keys.GetEnumerator();
			IEnumerator values = Values.GetEnumerator();
		
			if (keys.MoveNext() && values.MoveNext()) {
				s[0].Append((double)keys.Current);
				s[1].Append((double)values.Current);
			}

			for(; keys.MoveNext() && values.MoveNext() ; ) {
				s[0].AppendFormat(", {0}", keys.Current);
				s[1].AppendFormat(", {0}", values.Current);
			}

			string[] ret = {s[0].ToString(), s[1].ToString()};
			return ret;

		}
   
		/// <summary>
		/// Calculates a calibration factor at the given frequency.
		/// </summary>
		/// <param name="freq">The frequency which to calculate the cal factor at.</param>
		public double CalcCalFactor(double freq) {
			// An empty table, or a frequency below the first key, throws rather than
			// extrapolating.
			if (Count < 1)
				throw new ArgumentOutOfRangeException("Frequency", freq, "Calibration Table does not contain any points.");

			if (freq < (double)GetKey(0)) 
				throw new ArgumentOutOfRangeException("Frequency", freq, 
					String.Format("Out of range in the calibration table. The lowest value is {0}", GetKey(0)));
			if (freq == (double)GetKey(0))
				return (double)GetByIndex(0);
			
			double calFactorPercentage;
			bool frStop = false;
			int i = 1;
			// Finds the first key at or above freq, starting at index 1 so that i-1 is always
			// valid.
			for(; i < Count; i++) {
				if((double)GetKey(i) >= freq) {
					frStop = true;
					break;
				}
			}

			if (frStop) {
				double c0 = (double)GetByIndex(i-1);
				double c1 = (double)GetByIndex(i);
				
				double f0 = (double)GetKey(i-1);
				double f1 = (double)GetKey(i);

				// Linear interpolation. For points at 1e9 → 98 and 2e9 → 100, a freq of 1.5e9
				// gives 99.
				calFactorPercentage = c0 + (c1-c0)*(freq-f0)/(f1-f0);
			}
			else
				throw new ArgumentOutOfRangeException("Frequency", freq,
					String.Format("Out of range in the calibration table.  The highest value is {0}", GetKey(i-1))); 

			return calFactorPercentage;
		}
		
		/// <summary>
		/// Returns a deep copy of the table.
		/// </summary>
		public override object Clone() {
			// Model, Option and SerialNumber must be non-null here, because Clone is called on
			// each of them.
			CCalTable cTable = new CCalTable(this);
			cTable.ReferenceCalFactor = ReferenceCalFactor;
			cTable.CalDate = CalDate;
			cTable.Model = (string)Model.Clone();
			cTable.Option = (string)Option.Clone();
			cTable.SerialNumber = (string)SerialNumber.Clone();
			return cTable;
		}
		
		/// <summary>
		/// Writes the contents of the table to a stream in XML format.
		/// </summary>
		/// <param name="s">A stream to write the contents of the table to.</param>
		public void FileWrite(Stream s) {
			XmlTextWriter writer = new XmlTextWriter(s, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteComment("This file is used with the Agilent N5532A power sensor module.");
			writer.WriteStartElement("Calibration");
			writer.WriteElementString("Version", "1.0");
			writer.WriteElementString("ModelNumber", _model);
			writer.WriteElementString("Options", _option);
			writer.WriteElementString("SerialNumber", _serialNumber);
			// The date and numbers are written in the current culture. A file saved under one
			// culture may not parse under another.
			writer.WriteElementString("DateCalibrated", _calDate.ToString("d"));
			writer.WriteElementString("ReferenceCF", _referenceCalFactor.ToString());

			for(IDictionaryEnumerator ide = GetEnumerator(); ide.MoveNext();) {
				writer.WriteStartElement("CalFactor");
				writer.WriteStartElement("Frequency");
				writer.WriteAttributeString("Unit", "MHz");
				// Frequencies are stored in MHz. FileLoad uses MHz when no unit attribute is
				// given.
				writer.WriteString(((double)ide.Key/1000000).ToString());
				writer.WriteEndElement();
				writer.WriteStartElement("CalFactor");
				writer.WriteAttributeString("Unit", "Percent");
				writer.WriteString(((double)ide.Value).ToString());
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();

			writer.Close();
		}

		/// <summary>
		/// Replaces the existing contents of the calibration table with the contents of a stream.  If the
		/// stream content appears incorrect an application exception is thrown.
		/// </summary>
		/// <param name="s">A stream containting the contents of a calibration table in XML format.</param>
		public bool FileLoad(Stream s) {
			XmlTextReader reader = new XmlTextReader(s);
			// External entities and DTDs are not resolved while reading the file.
			reader.XmlResolver = null;
			bool cal = false;
			while(reader.Read()) {
				// Skips everything up to the root Calibration element. The comparison ignores
				// case.
				if (reader.Name.ToUpper() == ("CALIBRATION")) {
					cal = true;
					break;
				}
			}

			if (!cal)
				throw new ApplicationException(String.Format("The file {0} is not a calibration file.", reader.Name));
			Clear();

			// Only non-empty elements are handed to ParseElement. Unknown elements are still read
			// so the reader stays in step.
			while(reader.Read()) {
				XmlNodeType type = reader.NodeType;
				if (type != XmlNodeType.Element)
					continue;

				// if we have empty element there is no need to parse it 
				if (reader.IsEmptyElement == false)
					if(!ParseElement(reader))
						return false;
			}
			reader.Close();
			return true;
		
		}

		private bool ParseElement(XmlTextReader r) {
			string name = r.LocalName;

			if (name.ToUpper() == "VERSION") {
				if (r.ReadString() != "1.0")
					throw new ApplicationException("This calibration data has an unsupported version number.");
			}
			else if (name.ToUpper() == "MODELNUMBER")
				_model = r.ReadString();
			else if (name.ToUpper() == "OPTIONS")
				_option = r.ReadString();
			else if (name.ToUpper() == "SERIALNUMBER")
				_serialNumber = r.ReadString();
			else if (name.ToUpper() == "DATECALIBRATED")
				CalDate = DateTime.Parse(r.ReadString());
			else if (name.ToUpper() == "REFERENCECF")
				_referenceCalFactor = double.Parse(r.ReadString());
			else if (name.ToUpper() == "CALFACTOR")
				ParseCalFactor(r);
			else
				r.ReadSubtree().Close();

			// Each branch leaves the reader on the element's end tag, so the next Read moves to the
			// next sibling.
			return true;
		}

		private void ParseCalFactor(XmlTextReader r) {
			double frequency = 0;
			double calFactor = 0;
			bool freqRead = false, cfRead = false;
			bool parseDone = false;
			
			// Reads the child elements of one CalFactor group until its end tag. A pair is added
			// only if both a frequency and a factor were seen.
			while(!parseDone) {
				r.Read();
				switch(r.NodeType) {
					case XmlNodeType.Element:
						string attName, attValue;
						string name = r.Name;

						if(r.HasAttributes) {
							// Only the first attribute is read. A Unit attribute is therefore
							// honoured only when it comes first.
							r.MoveToFirstAttribute();
							attName = r.Name;
							attValue = r.Value;
							r.MoveToElement();
						}
						else {
							attName = "";
							attValue = "";
						}

						string fVal = r.ReadString();
						if (name.ToUpper() == "FREQUENCY") {
							frequency = Double.Parse(fVal) * GetAttMultiplier(attName, attValue);
							freqRead = true;
						}
						else if (name.ToUpper() == "CALFACTOR") {
							calFactor = Double.Parse(fVal);
							cfRead = true;
						}

						break;
					case XmlNodeType.None:
					case XmlNodeType.EndElement:
						parseDone = true;
						break;				
				}
			}

			if (freqRead) {
				if (cfRead)
					Add(frequency, calFactor);
			}
		}

		private double GetAttMultiplier(string name, string val) {
			// An unknown or missing unit falls back to MHz, matching what FileWrite produces.
			double ret = 1E+6;

			if (name.ToUpper() == "UNIT") {
				switch(val.ToUpper()) {
					case "HZ": ret = 1; break;
					case "KHZ": ret = 1E+3; break;
					case "MHZ": ret = 1E+6; break;
					case "GHZ": ret = 1E+9; break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns the contents of the calibration table as an two dimensional array. <para/>
		/// The first index contains the frequency in Hz and the second index contains
		/// the calibratoin factor in percent.
		/// </summary>
		public double[,] GetCalibrationFactors() {
			double[,] ret = new double[Count, 2];
			for (int i = 0; i < Count; i++) {
				ret[i,0] = (double)GetKey(i);
				ret[i,1] = (double)GetByIndex(i);
			}
			return ret;
		}

		/// <summary>
		/// Builds a calibration table from a two dimensional array.
		/// </summary>
		/// <param name="arr">An two dimensional array</param>
		public void SetCalibrationFactors(double[,] arr) {
			Clear();
			// arr.Length counts every element, so dividing by 2 gives the row count for an N×2
			// array.
			for(int i = 0; i < arr.Length/2; i++)
				Add(arr[i,0], arr[i,1]);
		
		}
	}
}
