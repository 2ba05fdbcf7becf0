using System;
using System.IO;
using Agilent.TMFramework;
using Agilent.TMFramework.VeeInterop;
using Xunit;

namespace Tests.P022
{
    public class ContainerTests : IDisposable
    {
        readonly TestLibrary library = TestLibrary.Load(Path.GetTempPath());
        public void Dispose() { library.Dispose(); }
        VeeDataContainer New() { return library.VeeCallServer.CreateVeeDataContainer(); }

        [Fact]
        public void CreateFillAndRead()
        {
            VeeDataContainer c = New();
            c.Create3DCoordScalar(1, 2, 3);
            c.Set3DCoordScalar(4, 5, 6);
            double x = 0, y = 0, z = 0;
            c.Get3DCoordScalar(ref x, ref y, ref z);
            Assert.Equal(new[] { 4.0, 5, 6 }, new[] { x, y, z });
            Assert.Equal(3, c.NumCoordDims);

            c.CreateCoord1DArray(2, new double[] { 1, 2, 3, 4, 5, 6 });
            Assert.Equal(new object[] { VeeDataType.Coord, VeeDataShape.Array1D, 3, 3 },
                new object[] { c.DataType, c.DataShape, c.NumElements, c.GetDimSize(0) });
            Assert.Equal(new double[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } }, c.Get2DCoord1DArray());

            c.CreateEnumScalar(2);
            c.AddEnumPair("Low", 1);
            c.AddEnumPair("High", 9);
            c.SetEnumScalar(9);
            string name = null; int value = 0;
            c.GetEnumScalar(ref name, ref value);
            Assert.Equal("High", name);
            Assert.Equal(9, value);
        }

        [Fact]
        public void HostErrorsBecomeVeeExceptions()
        {
            VeeDataContainer c = New();
            c.CreateEnumScalar(2);
            c.AddEnumPair("Low", 1);
            Assert.Throws<VeeException>(() => c.AddEnumPair("Low", 2));
            c.DeleteEnumPair("Low");
            string name = null; int value = 0;
            Assert.Throws<VeeException>(() => c.GetEnumScalar(ref name, ref value));
            Assert.Throws<VeeException>(() => c.GetComplexScalar());
            Assert.Throws<VeeException>(() => c.ReadContainer("not a container"));
            c.Dispose();
            Assert.Throws<ObjectDisposedException>(() => c.DataType);
        }

        [Fact]
        public void MapsArrays()
        {
            VeeDataContainer c = New(), source = New();
            c.CreateWaveform(0, 1, VeeMapType.Linear, new double[] { 1, 2, 3 });
            source.CreateWaveform(10, 100, VeeMapType.Log, new double[] { 4, 5, 6 });
            double from = 0, thru = 0;
            VeeMapType map = VeeMapType.None;

            c.SetArrayBounds(0, 2, 4);
            c.GetWaveform(ref from, ref thru, ref map);
            Assert.Equal(new object[] { 2.0, 4.0, VeeMapType.None }, new object[] { from, thru, map });
            c.SetArrayMapping(0, VeeMapType.Log);
            c.GetWaveform(ref from, ref thru, ref map);
            Assert.Equal(VeeMapType.Log, map);

            c.MakeMappingsSame(source);
            c.GetWaveform(ref from, ref thru, ref map);
            Assert.Equal(new object[] { 10.0, 100.0, VeeMapType.Log }, new object[] { from, thru, map });
            c.UnMap();
            c.GetWaveform(ref from, ref thru, ref map);
            Assert.Equal(VeeMapType.None, map);

            c.SetArrayBounds(0, 5, 5);
            Assert.Throws<VeeException>(() => c.SetArrayMapping(0, VeeMapType.Linear));
            source.CreateComplex1DArray(new[] { new Complex(1, 1) });
            Assert.Throws<VeeException>(() => c.MakeMappingsSame(source));
        }

        [Fact]
        public void CopiesAreIndependentAndTextRoundTrips()
        {
            VeeDataContainer c = New();
            c.CreateComplexScalar(1, 2);
            VeeDataContainer copy = (VeeDataContainer)c.Clone();
            c.SetComplexScalar(new Complex(3, 4));
            Assert.Equal(new Complex(1, 2), copy.GetComplexScalar());
            c.Dispose();
            Assert.Equal(new Complex(1, 2), copy.GetComplexScalar());

            VeeDataContainer enums = New(), read = New();
            enums.CreateEnumScalar(2);
            enums.AddEnumPair("Two words", 3);
            read.ReadContainer(enums.WriteContainer());
            string name = null; int value = 0;
            read.GetEnumScalar(ref name, ref value);
            Assert.Equal("Two words", name);
            Assert.Equal(3, value);
        }
    }
}
