/*
 * Sequential struct handed by ref to native DSP calls; Statistics pins arrays into Data and sets
 * Points.
 */
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.DataAnalysis
{
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct DspInput
	{
		internal double Delta;
		internal double* Data;
		internal int Alloc;
		internal int Points;
		internal int Complex;
		internal void* Extra;
	}
}
