/*
 * Declares the enumerations used by the setup and result types. Four of them carry a TypeConverter
 * whose label array in MyHelpers is indexed by the member's numeric value, so those members must
 * keep their order and count to keep their labels.
 */
using System;
using System.ComponentModel;

namespace Agilent.N5530S
{
	#region Generic Enum
	public enum AcDc
	{
		Dc,
		Ac,
	}

	public enum AccuracyMode
	{
		Low,
		High,
		Manual,
	}

	public enum TallalorHardwareType
	{
		SpectrumAnalyzer,
		PowerMeter,
	}

	public enum AvgStyle
	{
		Off,
		Normal,
		Exponential,
		PeakHold,
	}

	public enum BwMode
	{
		Minimal,
		Auto,
		Manual,
	}

	[ TypeConverter( typeof( DeemphasisConverter ) ) ]
	public enum DeemphasisType
	{
		Off,
		T25us,
		T50us,
		T75us,
		T750us,
	}

	public enum DemodMode
	{
		AM,
		FM,
		PM,
	}

	[ TypeConverter( typeof( DetectorConverter ) ) ]
	public enum DetectorType
	{
		PPeak,
		NPeak,
		PNPeak,
		RMS,
	}

	public enum FreqUnit
	{
		Hz,
		kHz,
		MHz,
		GHz,
	}

	[ TypeConverter( typeof( HPFilterConverter ) ) ]
	public enum HPFilterType
	{
		Off,
		F50Hz,
		F300Hz,
	}

	[ TypeConverter( typeof( LPFilterConverter ) ) ]
	public enum LPFilterType
	{
		F3kHz,
		F15kHz,
		F20kHz,
		F300kHz,
	}

	public enum LinLog
	{
		Lin,
		Log,
	}

	public enum MeasurementMode
	{
		FrequencyCounter,
		AMDepth,
		FMDeviation,
		PMDeviation,
		ModulationRate,
		ModulationDistortion,
		RFPower,
		TunedRFLevel,
	}

	/// <summary>
	/// On is 0, so an OnOff field left at its default value reads as On.
	/// </summary>
	public enum OnOff
	{
		On,
		Off,
	}

	public enum PMUnit
	{
		rad,
		deg,
	}

	public enum PowerUnit
	{
		dBm,
		watts,
		uV,
		mV,
		V,
	}

	public enum ReferenceType
	{
		Internal,
		External,
	}

	/// <summary>
	/// Values are given explicitly, so reordering these members does not change the numbers they
	/// carry.
	/// </summary>
	public enum StatusBits
	{
		MeasDone = 0,
		Measuring = 1,
		Calibrating = 2,
		CalNeeded = 3,
		ExtRefLock = 4,
		IntRefLock = 5,
	}

	public enum TuneMode
	{
		Auto,
		Manual,
	}

	public enum TunedRange
	{
		Range1,
		Range2,
	}
	#endregion
}
