/*
 * Collects the constant names, paths and unit label strings the program shares. CMath picks a
 * conversion by comparing a unit string with entries of these arrays at fixed positions, so
 * changing an entry's order or spelling changes which conversion a caller gets.
 */
namespace Agilent.N5530S
{
	public class MyConstString
	{
		public const string VersionNum = "1.0";
		public const string ApplicationName = "TallalorN5530S";
		public const string DefLicFilePath = @"C:\Program Files\Agilent\License\" ;
		public const string RegisteryPath = @"SOFTWARE\Agilent\N5530S";

		public const string FreqCounter = "Frequency Counter";
		public const string ModLevel = "Modulation Level";
		public const string ModFreq = "Modulation Frequency";
		public const string ModDist = "Modulation Distortion";
		public const string RFPower = "RF Power";
		public const string TuneRFLevel = "Tuned RF Level";
		public const string AMDepth = "AM Depth";
		public const string FMDev = "FM Deviation";
		public const string PMDev = "PM Deviation";

		public static string[] FreqUnit= new string[] { "Hz", "kHz", "MHz", "GHz" };
		public static string[] AMUnit = new string[] { "dB", "%" };
		public static string[] PMUnit = new string[] { "rad", "deg" };
		/// <summary>
		/// Index 2 holds the Greek mu character; a unit string must match it exactly to select the
		/// microvolt conversion in CMath.
		/// </summary>
		public static string[] PowerUnit = new string[] { "dBm", "W", "μV", "mV", "V" };
		public static string[] RelativeUnit = new string[] { "dB", "%" };
	}
}
