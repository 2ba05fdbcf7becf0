namespace Agilent.TMFramework.DataAnalysis
{
	/// <summary>
	/// Ties this assembly to its native DSP library (Agilent.TMFramework.DataAnalysis.Dsp): the
	/// call loads the library, so a missing one shows at once.
	/// </summary>
	internal sealed class Stub
	{
		private Stub()
		{
		}

		internal static void CreateDependency()
		{
			DspInput none = new DspInput();
			DspApi.dsp_destroy(ref none);
		}
	}
}
