using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using Agilent.TMFramework;
using Agilent.TMFramework.VeeInterop;
using AgilentCallableVEELib;
using Xunit;

namespace Tests.P022
{
    // A VeeLibrary subclass as generated wrapper code would be.
    public class TestLibrary : VeeLibrary
    {
        public TestLibrary(string path) : base(path) { }
        public UserFunctions Functions { get { return (UserFunctions)UserFunctions; } }
        public object ToVee(object value) { return ConvertToVeeType(value); }
        public object FromVee(object value) { return ConvertToClrType(value); }
        public Exception Convert(COMException e) { return ConvertCOMExceptionToVeeException(e); }

        // Writes a program file naming the given user functions into folder and loads it.
        public static TestLibrary Load(string folder, params string[] functions)
        {
            string path = System.IO.Path.Combine(folder, "p022_" + Guid.NewGuid().ToString("N") + ".vee");
            File.WriteAllLines(path, new[] { "# test program" }.Concat(functions));
            return new TestLibrary(path);
        }
    }

    public class VeeLibraryTests
    {
        static readonly string Temp = Path.GetTempPath();

        [Fact]
        public void LoadsProgramAndListsUserFunctionsUntilDisposed()
        {
            TestLibrary library = TestLibrary.Load(Temp, "Scale", "Filter");
            Assert.Equal(Path.GetFileNameWithoutExtension(library.Path), library.Name);
            Assert.Equal(2, library.Functions.Count);
            Assert.Equal("Filter", library.Functions.Item(1).Name);
            Assert.Equal("Scale", library.Functions.Item("Scale").Name);
            library.Dispose();
            library.Dispose();
            Assert.Throws<ObjectDisposedException>(() => library.Path);
            Assert.Throws<ObjectDisposedException>(() => library.VeeCallServer);
        }

        [Fact]
        public void RelativeProgramNotFoundIsLookedForBesideTheAssembly()
        {
            string folder = Path.GetDirectoryName(typeof(TestLibrary).Assembly.Location);
            string name = "p022_" + Guid.NewGuid().ToString("N") + ".vee";
            File.WriteAllText(Path.Combine(folder, name), "Scale\n");
            string cwd = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(Temp);
                using (TestLibrary library = new TestLibrary(name))
                    Assert.Equal(Path.Combine(folder, name), library.Path);
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                File.Delete(Path.Combine(folder, name));
            }
        }

        [Fact]
        public void MissingProgramFailsWithVeeError700()
        {
            VeeException rooted = Assert.Throws<VeeException>(() => new TestLibrary(Path.Combine(Temp, "p022_missing.vee")));
            Assert.Equal(700, rooted.ErrorNumber);
            Assert.IsType<COMException>(rooted.InnerException);
            VeeException relative = Assert.Throws<VeeException>(() => new TestLibrary("p022_missing.vee"));
            Assert.Equal(700, relative.ErrorNumber);
        }

        [Fact]
        public void OnlyHostFacilityErrorsBecomeVeeExceptions()
        {
            using (TestLibrary library = TestLibrary.Load(Temp))
            {
                COMException other = new COMException("access denied", unchecked((int)0x80070005));
                Assert.Same(other, library.Convert(other));
                VeeException vee = (VeeException)library.Convert(new COMException("x", unchecked((int)0x800404BC)));
                Assert.Equal(700, vee.ErrorNumber);
            }
        }

        [Fact]
        public void VeeExceptionKeepsItsNumberWhenSerialized()
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new VeeException(42, "failed"));
            stream.Position = 0;
            VeeException back = (VeeException)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(42, back.ErrorNumber);
            Assert.Equal("failed", back.Message);
        }

        [Fact]
        public void CallServerPropertiesAreSetAndRead()
        {
            using (TestLibrary library = TestLibrary.Load(Temp))
            {
                VeeCallServer server = library.VeeCallServer;
                server.Width = 321; server.Height = 123; server.Left = 7; server.Top = 9; server.DebugEnabled = true;
                server = library.VeeCallServer;
                Assert.Equal(new object[] { 321, 123, 7, 9, true },
                    new object[] { server.Width, server.Height, server.Left, server.Top, server.DebugEnabled });
                Assert.Equal(Path.GetDirectoryName(library.Path), server.Path);
                Assert.False(string.IsNullOrEmpty(server.Version));
                Assert.StartsWith(server.InstallDir, server.IOConfigPath);
            }
        }
    }

    public class ConversionTests : IDisposable
    {
        readonly TestLibrary library = TestLibrary.Load(Path.GetTempPath());
        public void Dispose() { library.Dispose(); }

        [Fact]
        public void ComplexScalarBothWays()
        {
            object vee = library.ToVee(new Complex(1.5, -2));
            Assert.Equal(AgilentCallableVEELib.VeeDataType.Complex, ((AgilentCallableVEELib.VeeDataContainer)vee).DataType);
            Assert.Equal(new Complex(1.5, -2), library.FromVee(vee));
        }

        [Fact]
        public void ComplexArrayBothWays()
        {
            Complex[] values = { new Complex(1, 2), new Complex(-3, 4), new Complex(0, -5) };
            AgilentCallableVEELib.VeeDataContainer vee = (AgilentCallableVEELib.VeeDataContainer)library.ToVee(values);
            Assert.Equal(AgilentCallableVEELib.VeeDataShape.Array1D, vee.DataShape);
            Assert.Equal(values, (Complex[])library.FromVee(vee));
        }

        [Fact]
        public void WaveformBothWays()
        {
            Waveform back = (Waveform)library.FromVee(library.ToVee(new Waveform(new double[] { 1, 2, 3, 4, 5 }, 0, 0.25)));
            Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, back.GetYData());
            Assert.Equal(0, back.StartTime);
            Assert.Equal(0.25, back.TimeBetweenPoints, 12);
        }

        [Fact]
        public void SpectrumBothWays()
        {
            Complex[] values = { new Complex(1, 1), new Complex(0, -2), new Complex(-3, 0.5) };
            Spectrum back = (Spectrum)library.FromVee(library.ToVee(new Spectrum(values, 10, 1000, MapType.Log)));
            Assert.Equal(new[] { 10.0, 1000.0 }, new[] { back.StartFrequency, back.StopFrequency });
            Assert.Equal(MapType.Log, back.GetMapType);
            AssertClose(values, back.GetYData());
        }

        // The container facade and the library's conversion must lay out spectrum points alike.
        [Fact]
        public void SpectrumLayoutAgreesBetweenContainerAndConversion()
        {
            Complex[] values = { new Complex(3, 4), new Complex(-1, 0), new Complex(0, 2) };
            using (Agilent.TMFramework.VeeInterop.VeeDataContainer container = library.VeeCallServer.CreateVeeDataContainer())
            {
                container.CreateSpectrum(1, 3, Agilent.TMFramework.VeeInterop.VeeMapType.Linear, values);
                AssertClose(values, ((Spectrum)library.FromVee(library.ToVee(container))).GetYData());
            }
            AgilentCallableVEELib.VeeDataContainer vee = (AgilentCallableVEELib.VeeDataContainer)library.ToVee(new Spectrum(values, 1, 3));
            object from = 0.0, thru = 0.0, map = null, data = null;
            vee.GetSpectrum(ref from, ref thru, ref map, ref data);
            Assert.Equal(5, ((double[,])data)[0, 0], 12);
            double f = 0, t = 0;
            Agilent.TMFramework.VeeInterop.VeeMapType m = 0;
            using (Agilent.TMFramework.VeeInterop.VeeDataContainer container = library.VeeCallServer.CreateVeeDataContainer())
            {
                container.ReadContainer(vee.WriteContainer());
                AssertClose(values, container.GetSpectrum(ref f, ref t, ref m));
            }
        }

        [Fact]
        public void UnsupportedValuesAreRejected()
        {
            var e = Assert.Throws<UnsupportedValueConversionException>(() => library.ToVee(new Waveform(new double[] { 1, 2 }, 0.5, 1)));
            Assert.False(string.IsNullOrEmpty(e.Message));
            AgilentCallableVEELib.VeeDataContainer one = new CallServerClass().CreateVeeDataContainer();
            one.CreateWaveform(0, 1, AgilentCallableVEELib.VeeMapType.Linear, new double[] { 7 });
            Assert.Throws<UnsupportedValueConversionException>(() => library.FromVee(one));
            one.CreateSpectrum(0, 1, AgilentCallableVEELib.VeeMapType.Linear, new double[1, 2]);
            Assert.Throws<UnsupportedValueConversionException>(() => library.FromVee(one));
        }

        [Fact]
        public void OtherValuesPassThroughOrStayWrapped()
        {
            Assert.Equal(3.5, library.FromVee(3.5));
            Assert.Equal("text", library.ToVee("text"));
            AgilentCallableVEELib.VeeDataContainer coord = new CallServerClass().CreateVeeDataContainer();
            coord.Create2DCoordScalar(1, 2);
            var wrapped = Assert.IsType<Agilent.TMFramework.VeeInterop.VeeDataContainer>(library.FromVee(coord));
            Assert.Same(coord, library.ToVee(wrapped));
        }

        internal static void AssertClose(Complex[] expected, Complex[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Real, actual[i].Real, 9);
                Assert.Equal(expected[i].Imaginary, actual[i].Imaginary, 9);
            }
        }
    }
}
