/*
 * Tests the calibration table: parsing comma lists, interpolating inside the frequency range,
 * round trips through text and XML, cloning, and parsing the table catalog. One helper builds a
 * table from a frequency list and a factor list, the other from XML fed through FileLoad.
 */
using System;
using System.IO;
using System.Text;
using Agilent.N5530S;
using Xunit;

public class CalTableTests {
	static CCalTable Parsed() {
		CCalTable t = new CCalTable();
		// The factor list holds one more value than the frequency list. The first, 97, becomes the
		// reference factor, and 98, 100 and 99 pair with 1, 2 and 3 GHz.
		t.Parse("1e9, 2e9, 3e9", "97, 98, 100, 99");
		return t;
	}

	static CCalTable Load(string xml) {
		CCalTable t = new CCalTable();
		t.FileLoad(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
		return t;
	}

	[Fact]
	public void TunedLevelCacheKeepsOffsetsPerBucket() {
		CCalData d = new CCalData();
		d.RBW = 100;
		d.Frequency = 1002600;
		// The test expects 1002600 to read back as 1005000 once RBW is set.
		Assert.Equal(1005000, d.Frequency);
		d.PwrOffset = 1.5;
		d.RangeOffset = 2;
		// Moving to 1004000 and changing RBW slightly keeps both offsets, and Range2's correction
		// is their sum, 1.5 + 2 = 3.5.
		d.Frequency = 1004000;
		d.RBW = 100.7;
		Assert.Equal(1.5, d.Correction(TunedRange.Range1));
		Assert.Equal(3.5, d.Correction(TunedRange.Range2));
		// At 1010000 the stored offsets no longer apply, so the correction drops to 0.
		d.Frequency = 1010000;
		Assert.Equal(0, d.Correction(TunedRange.Range2));
		d.PwrOffset = 1.5;
		d.RBW = 300;
		Assert.False(d.PwrOffsetValid);
		Assert.Equal(0, d.Loss());

		CLevelCalTable table = new CLevelCalTable();
		table[1000000.0] = d;
		Assert.Same(d, table[1002000.0]);
		Assert.False(table.Contains(1010000.0));
	}

	[Fact]
	public void CalFactorInterpolatesWithinTheTableOnly() {
		CCalTable t = Parsed();
		Assert.Equal(97, t.ReferenceCalFactor);
		Assert.Equal(new[] { 1e9, 2e9, 3e9 }, t.Keys);
		// Interpolation is linear: 1.5 GHz lies halfway between 98 and 100, giving 99, and 2.75
		// GHz lies three quarters of the way from 100 to 99, giving 99.25.
		Assert.Equal(99, t.CalcCalFactor(1.5e9));
		Assert.Equal(99.25, t.CalcCalFactor(2.75e9));
		// An empty table, and frequencies below 1 GHz or above 3 GHz, throw instead of
		// extrapolating.
		Assert.Throws<ArgumentOutOfRangeException>(() => new CCalTable().CalcCalFactor(1e9));
		Assert.Throws<ArgumentOutOfRangeException>(() => t.CalcCalFactor(5e8));
		Assert.Throws<ArgumentOutOfRangeException>(() => t.CalcCalFactor(4e9));
	}

	[Fact]
	public void ToStringsReadsBackThroughParse() {
		CCalTable t = Parsed();
		string[] s = t.ToStrings();
		CCalTable back = new CCalTable();
		back.Parse(s[0], s[1]);
		Assert.Equal(t.GetCalibrationFactors(), back.GetCalibrationFactors());
		Assert.Equal(97, back.ReferenceCalFactor);
	}

	[Fact]
	public void CalFileWrittenLoadsBack() {
		CCalTable t = Parsed();
		t.Model = "M1";
		t.Option = "O1";
		t.SerialNumber = "SN42";
		t.CalDate = new DateTime(2026, 3, 4);
		MemoryStream s = new MemoryStream();
		t.FileWrite(s);
		CCalTable back = new CCalTable();
		Assert.True(back.FileLoad(new MemoryStream(s.ToArray())));
		Assert.Equal(t.GetCalibrationFactors(), back.GetCalibrationFactors());
		Assert.Equal(("SN42", new DateTime(2026, 3, 4), 97.0), (back.SerialNumber, back.CalDate, back.ReferenceCalFactor));
		// Loading the same bytes again into the same table is expected to leave the same factors,
		// with no duplicate entries.
		Assert.True(back.FileLoad(new MemoryStream(s.ToArray())));
		Assert.Equal(t.GetCalibrationFactors(), back.GetCalibrationFactors());

		// A Frequency without a Unit attribute is scaled by 1e6, so 1000 becomes 1e9. Unknown
		// elements such as Note are skipped.
		CCalTable compact = Load("<Calibration><Version>1.0</Version><Note>by hand</Note><SerialNumber>S</SerialNumber>"
			+ "<CalFactor><Frequency>1000</Frequency><CalFactor>98</CalFactor></CalFactor>"
			+ "<CalFactor><Frequency>2000</Frequency><CalFactor>99</CalFactor></CalFactor><ReferenceCF>97</ReferenceCF></Calibration>");
		Assert.Equal(("S", 97.0), (compact.SerialNumber, compact.ReferenceCalFactor));
		Assert.Equal(new[] { 1e9, 2e9 }, compact.Keys);
		Assert.Equal(new[] { 98.0, 99.0 }, compact.Values);
	}

	[Fact]
	public void CalFileLoadRejectsOtherFilesAndVersions() {
		// Only a Calibration root with Version 1.0 is accepted; anything else throws
		// ApplicationException.
		Assert.Throws<ApplicationException>(() => Load("<Table>\n  <Version>1.0</Version>\n</Table>"));
		Assert.Throws<ApplicationException>(() => Load("<Calibration>\n  <Version>2.0</Version>\n</Calibration>"));
	}

	[Fact]
	public void CloneAndFactorArraysCopyTheEntries() {
		CCalTable t = Load("<Calibration>\n <Version>1.0</Version>\n <ModelNumber>M</ModelNumber>\n <Options>O</Options>\n <SerialNumber>S</SerialNumber>\n"
			+ " <CalFactor>\n  <Frequency Unit=\"GHz\">1</Frequency>\n  <CalFactor>98</CalFactor>\n </CalFactor>\n</Calibration>");
		CCalTable clone = (CCalTable)t.Clone();
		clone[2e9] = 100.0;
		Assert.Equal(new[] { 1e9 }, t.Keys);
		Assert.Equal(2, clone.Count);
		Assert.Equal("S", clone.SerialNumber);

		CCalTable copy = new CCalTable();
		copy.SetCalibrationFactors(clone.GetCalibrationFactors());
		Assert.Equal(new[] { 1e9, 2e9 }, copy.Keys);
		Assert.Equal(new[] { 98.0, 100.0 }, copy.Values);
	}

	[Fact]
	public void TableCatalogParsesUsageAndEntries() {
		CCalTableList list = new CCalTableList();
		// The catalog text starts with bytes used and bytes available, followed by quoted name,
		// type and size triples.
		list.Parse("1200,64000,\"SENSOR_A,CSV,800\",\"B,CSV,400\"");
		Assert.Equal((1200, 64000, 2), (list.BytesUsed, list.BytesAvailable, list.Length));
		Assert.Equal(("SENSOR_A", 800), (list[0].Name, list[0].Bytes));
		Assert.Equal(("B", 400), (list[1].Name, list[1].Bytes));
	}
}
