// Example for part 002 (Agilent.TMFramework): generates a waveform with the function generator,
// prints it, formats a few values in engineering notation and times a short delay.
using System;
using Agilent.TMFramework;

namespace Examples
{
public static class P002
{
	public static void Run(string[] args)
	{
		// The constructor takes eight positional arguments after the function type, so check each
		// one against FunctionWaveformGenerator's signature before changing it.
		FunctionWaveformGenerator generator = new FunctionWaveformGenerator(FunctionType.Sine, 1000, 0, 2, 0.5, 8, 0, 0.0007);
		Waveform waveform = generator.GenerateWaveform();
		Console.WriteLine(waveform);
		Console.WriteLine("Max {0}, min {1}", waveform.GetMaxValue(), waveform.GetMinValue());

		Spectrum spectrum = new Spectrum(new Complex[] { new Complex(1, 1), new Complex(2, -1), new Complex(0, 3) }, 10, 1000, MapType.Log);
		Console.WriteLine(spectrum);
		Console.WriteLine("Log X data: {0}", string.Join(", ", Array.ConvertAll(spectrum.GetXData(), x => x.ToString("F3"))));

		// EngineeringFormatter.Default is the format provider here, so it interprets the A, S, M
		// and Mt codes with a digit count, not double's own formatting.
		Console.WriteLine(string.Format(EngineeringFormatter.Default, "{0:A4}Hz  {1:S4}V  {2:M4}  {3:Mt4}dB", 1234567.0, 0.0015, 0.000123, -20.0));
		Complex c = Complex.Parse("(1, @ 90 deg)");
		Console.WriteLine("(1, @ 90 deg) = {0}, polar {1}", c.ToString("F3"), c.ToString("PdF3"));

		// The counter is read just before Delay and again inside the call below, so the elapsed
		// time covers Delay plus the second read.
		long start = Timing.CounterValue;
		Timing.Delay(1500);
		Console.WriteLine(string.Format(EngineeringFormatter.Default, "Delay(1500 us) took {0:A4}s at a counter resolution of {1:A4}s",
			Timing.CalculateElapsedSeconds(start, Timing.CounterValue), Timing.CounterResolution));
	}
}
}
