/*
 * Loads a calibration table from the file named by the first argument and prints its header
 * fields. It then prints the factor at the frequency given by the second argument, and finally the
 * default demodulation setup as text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Agilent.N5530S;

class Program {
	static int Main(string[] args) {
		if (args.Length != 2) {
			Console.Error.WriteLine("usage: dotnet run --project example -- FILE FREQ");
			return 2;
		}

		CCalTable table = new CCalTable();
		using (FileStream s = File.OpenRead(args[0]))
			table.FileLoad(s);
		Console.WriteLine("Serial number: " + table.SerialNumber);
		Console.WriteLine("Reference factor: " + table.ReferenceCalFactor);
		Console.WriteLine("Entries: " + table.Count);

		// Invariant culture keeps a dot as the decimal point whatever the machine's locale.
		double freq = double.Parse(args[1], CultureInfo.InvariantCulture);
		try {
			Console.WriteLine("Factor at " + freq + " Hz: " + table.CalcCalFactor(freq));
		}
		catch (ArgumentOutOfRangeException e) {
			// CalcCalFactor throws for frequencies outside the table, so the message is printed
			// instead of a factor.
			Console.WriteLine(e.Message);
		}

		Console.WriteLine("Default demodulation setup: "
			+ TypeDescriptor.GetConverter(typeof(CDemodMeasSetup)).ConvertToString(new CDemodMeasSetup()));
		return 0;
	}
}
