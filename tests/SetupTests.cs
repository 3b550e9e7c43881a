/*
 * Tests the setup classes through their type converters, defaults and clones. Converters turn a
 * setup into a comma list of Name: value pairs and back, and nested setups flatten into one list.
 * Enum converters use display labels matched by position. Default is expected to restore
 * constructor values, and Clone to copy nested objects.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Agilent.N5530S;
using Xunit;

public class SetupTests {
	[Fact]
	public void AverageTextReadsBack() {
		TypeConverter c = TypeDescriptor.GetConverter(typeof(CAverage));
		CAverage avg = new CAverage();
		avg.Style = AvgStyle.Exponential;
		avg.Count = 12;
		string text = c.ConvertToString(avg);
		Assert.Equal("Style: Exponential, Count: 12", text);
		CAverage back = (CAverage)c.ConvertFromString(text);
		Assert.Equal(AvgStyle.Exponential, back.Style);
		Assert.Equal(12, back.Count);
		// An unknown style name is rejected with ArgumentException rather than ignored.
		Assert.Throws<ArgumentException>(() => c.ConvertFromString("Style: Sometimes, Count: 3"));
	}

	[Theory]
	[InlineData(typeof(HPFilterType), "<20 Hz|50 Hz|300 Hz")]
	[InlineData(typeof(LPFilterType), "3 kHz|15 kHz|>20 kHz|>200 kHz")]
	[InlineData(typeof(DeemphasisType), "Off|25us|50us|75us|750us")]
	[InlineData(typeof(DetectorType), "Peak+|Peak-|Peak+- /2|RMS")]
	public void LabelConvertersMapEnumsByIndex(Type type, string labels) {
		TypeConverter c = TypeDescriptor.GetConverter(type);
		string[] expected = labels.Split('|');
		Assert.Equal(expected, c.GetStandardValues().Cast<string>());
		for (int i = 0; i < expected.Length; i++) {
			// Label i maps to the enum member whose underlying value is i, so the label order must
			// match the declaration order.
			Assert.Equal(expected[i], c.ConvertToString(Enum.ToObject(type, i)));
			Assert.Equal(Enum.ToObject(type, i), c.ConvertFromString(expected[i]));
		}
		// An unknown label is expected to fall back to the last label, for example ">200 kHz" for
		// the low-pass filter.
		Assert.Equal(expected[expected.Length - 1], c.ConvertToString(c.ConvertFromString("no such label")));
	}

	[Fact]
	public void SetupsResetToDefaultsAndCloneIndependently() {
		CDirectFreqSetup freq = new CDirectFreqSetup();
		CDirectFreqSetup freqClone = (CDirectFreqSetup)freq.Clone();
		freqClone.Average.Count = 3;
		// The clone owns its own Average object, so changing it leaves the original at 25.
		Assert.Equal(25, freq.Average.Count);
		freq.Time = 2; freq.Auto = OnOff.Off; freq.Rbw = 10; freq.Average.Style = AvgStyle.Normal;
		freq.Default();
		// Default resets every changed field, including the nested averaging style.
		Assert.Equal((0.1, OnOff.On, 1000.0, AvgStyle.Off), (freq.Time, freq.Auto, freq.Rbw, freq.Average.Style));

		CRFLevelSetup level = new CRFLevelSetup();
		level.Rbw = 10; level.Averages = 3; level.Accuracy = AccuracyMode.Manual; level.RangeHold = true;
		CRFLevelSetup levelClone = (CRFLevelSetup)level.Clone();
		level.Default();
		Assert.Equal((75.0, 25, AccuracyMode.Low, false), (level.Rbw, level.Averages, level.Accuracy, level.RangeHold));
		// The clone was taken before Default, so it keeps Manual accuracy.
		Assert.Equal(AccuracyMode.Manual, levelClone.Accuracy);

		CRFPowerSetup power = new CRFPowerSetup();
		power.Auto = OnOff.Off; power.Count = 9;
		power.Default();
		Assert.Equal((OnOff.On, 4), (power.Auto, power.Count));
	}

	static CDemodMeasSetup ChangedDemodSetup() {
		CDemodMeasSetup m = new CDemodMeasSetup();
		m.Mode = DemodMode.FM;
		m.DetectorFilterSetup.Deemphasis = DeemphasisType.T75us;
		m.DetectorFilterSetup.DetectorSetup.Detector = DetectorType.NPeak;
		CDemodSetup filter = m.DetectorFilterSetup.DetectorSetup.FilterSetup;
		filter.HighPassFilter = HPFilterType.F50Hz;
		filter.LowPassFilter = LPFilterType.F15kHz;
		filter.Average.Style = AvgStyle.PeakHold;
		filter.Average.Count = 7;
		return m;
	}

	[Fact]
	public void DemodSetupTextReadsBack() {
		TypeConverter c = TypeDescriptor.GetConverter(typeof(CDemodMeasSetup));
		string text = c.ConvertToString(ChangedDemodSetup());
		// Enum values print as their labels, such as 75us and Peak-, and nested setups print flat
		// in outer-to-inner order.
		Assert.Equal("Mode: FM, Deemphasis: 75us, Detector: Peak-, HighPassFilter: 50 Hz, LowPassFilter: 15 kHz, Style: PeakHold, Count: 7", text);
		// Parsing the text and printing it again must give the same text.
		Assert.Equal(text, c.ConvertToString(c.ConvertFromString(text)));
	}

	[Fact]
	public void DemodSetupClonesDeepAndResetsEveryPart() {
		TypeConverter c = TypeDescriptor.GetConverter(typeof(CDemodMeasSetup));
		CDemodMeasSetup m = ChangedDemodSetup();
		CDemodMeasSetup clone = (CDemodMeasSetup)m.Clone();
		clone.DetectorFilterSetup.DetectorSetup.FilterSetup.Average.Count = 3;
		Assert.Equal(7, m.DetectorFilterSetup.DetectorSetup.FilterSetup.Average.Count);
		m.Default();
		// Comparing converter text covers every nested part that Default resets.
		Assert.Equal(c.ConvertToString(new CDemodMeasSetup()), c.ConvertToString(m));
	}

	[Fact]
	public void DistortionSetupTextReadsBack() {
		TypeConverter c = TypeDescriptor.GetConverter(typeof(CDemodDistSetup));
		CDemodDistSetup d = new CDemodDistSetup();
		d.Frequency = 1234.5;
		d.DemodulationSetup = ChangedDemodSetup();
		string text = c.ConvertToString(d);
		// Frequency survives the round trip alongside the nested demodulation setup.
		CDemodDistSetup back = (CDemodDistSetup)c.ConvertFromString(text);
		Assert.Equal(1234.5, back.Frequency);
		Assert.Equal(text, c.ConvertToString(back));
	}

	[Fact]
	public void ResultTextListsNameValueAndUnit() {
		CGenericResult r = new CGenericResult();
		r.Name = "RF Power";
		r.Result = -12;
		r.Unit = "dBm";
		r.DerivedResult = 5;
		// The result text is a heading line, then name, value and unit, with each line ended by
		// CRLF.
		Assert.Equal("Measure Results\r\nRF Power = -12 dBm\r\n", r.ToString());
	}
}
