/*
 * Checks GenericParameterArithmetic<T>, which picks its arithmetic, comparisons, null values and
 * ArgMap transport by the type argument. It also checks the AppPreference XML round trip, DAQ
 * event argument maps and the DAQ state file paths. A shared helper runs one set of asserts per
 * numeric type. Complex supports only the forms that take an integer operand, and the unsupported
 * types tested throw BenchVueException.
 */
using System;
using System.IO;
using System.Numerics;
using System.Xml;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.CommunicationsFabric.Protocol;
using Xunit;

namespace Keysight.BenchVue.Common.TypeSystem.Tests
{
    public class TypeSystemTests
    {
        /// <summary>
        /// The operands 6 and 2 keep every result exact for every numeric type: 6+2=8, 6−2=4,
        /// 6×2=12 and 6÷2=3.
        /// </summary>
        static void Arithmetic<T>(T a, T b, T sum, T difference, T product, T quotient)
        {
            Assert.Equal(sum, GenericParameterArithmetic<T>.Add(a, b));
            Assert.Equal(difference, GenericParameterArithmetic<T>.Subtract(a, b));
            Assert.Equal(product, GenericParameterArithmetic<T>.Multiply(a, b));
            Assert.Equal(quotient, GenericParameterArithmetic<T>.Divide(a, b));
            Assert.True(GenericParameterArithmetic<T>.GreaterThan(a, b));
            Assert.True(GenericParameterArithmetic<T>.LessThanEqualTo(b, a));
            Assert.False(GenericParameterArithmetic<T>.EqualTo(a, b));
            // This form takes an int operand, and b+6 = 2+6 = 8 reuses the expected sum.
            Assert.Equal(sum, GenericParameterArithmetic<T>.Add(b, 6));
            // This form takes a long operand, and a×2 = 6×2 = 12 reuses the expected product.
            Assert.Equal(product, GenericParameterArithmetic<T>.Multiply(a, 2L));
        }

        [Fact]
        public void ArithmeticForEachSupportedType()
        {
            Arithmetic(6.0, 2.0, 8.0, 4.0, 12.0, 3.0);
            Arithmetic(6f, 2f, 8f, 4f, 12f, 3f);
            Arithmetic(6m, 2m, 8m, 4m, 12m, 3m);
            Arithmetic(6, 2, 8, 4, 12, 3);
            // The casts are needed because integer literals are int, and T must be inferred as
            // short.
            Arithmetic((short)6, (short)2, (short)8, (short)4, (short)12, (short)3);
            Arithmetic(6L, 2L, 8L, 4L, 12L, 3L);
            Arithmetic(new IndexedDouble(6, 6), new IndexedDouble(2, 2), new IndexedDouble(8, 8),
                new IndexedDouble(4, 4), new IndexedDouble(12, 12), new IndexedDouble(3, 3));
            Arithmetic(new IndexedLong(6, 6), new IndexedLong(2, 2), new IndexedLong(8, 8),
                new IndexedLong(4, 4), new IndexedLong(12, 12), new IndexedLong(3, 3));
            // The second arguments are equal (1) and the first differ by 6−2 = 4, which is the
            // asserted result.
            Assert.Equal(4, GenericParameterArithmetic<IndexedLong>.SubtractToLong(new IndexedLong(6, 1), new IndexedLong(2, 1)));

            // Complex has only the forms with an integer operand, and no ordering.
            var c = new Complex(3, 4);
            // The integer operand is added to the real part: (3+4i)+2 = 5+4i.
            Assert.Equal(new Complex(5, 4), GenericParameterArithmetic<Complex>.Add(c, 2));
            Assert.Equal(new Complex(6, 8), GenericParameterArithmetic<Complex>.Multiply(c, 2L));
            // Both parts are divided: (3+4i)/2 = 1.5+2i.
            Assert.Equal(new Complex(1.5, 2), GenericParameterArithmetic<Complex>.Divide(c, 2));
            Assert.True(GenericParameterArithmetic<Complex>.EqualTo(c, new Complex(3, 4)));
            // Two Complex operands are refused even for addition, as is any ordering comparison
            // such as LessThan.
            Assert.Throws<BenchVueException>(() => GenericParameterArithmetic<Complex>.Add(c, c));
            Assert.Throws<BenchVueException>(() => GenericParameterArithmetic<Complex>.LessThan(c, c));
            // For Complex, both NullValue and MinValue are Complex.Zero.
            Assert.Equal(Complex.Zero, GenericParameterArithmetic<Complex>.NullValue);
            Assert.True(GenericParameterArithmetic<Complex>.IsEqualToNull(GenericParameterArithmetic<Complex>.NullValue));
            Assert.Equal(Complex.Zero, GenericParameterArithmetic<Complex>.MinValue);
        }

        [Fact]
        public void UnsupportedTypeIsRefused()
        {
            var e = Assert.Throws<BenchVueException>(() => GenericParameterArithmetic<byte>.Add((byte)1, (byte)2));
            // The message names the type by its full name, System.Byte.
            Assert.Contains("System.Byte Data Type is not supported", e.Message);
            Assert.Throws<BenchVueException>(() => GenericParameterArithmetic<string>.ConvertToLong("1"));
            // For string, even reading the NullValue property throws.
            Assert.Throws<BenchVueException>(() => GenericParameterArithmetic<string>.NullValue);
        }

        [Fact]
        public void ValuesAndArraysTravelThroughAnArgMap()
        {
            var payload = new ArgMap();
            // Each value is stored under its own key and read back below with the same type
            // argument.
            GenericParameterArithmetic<Complex>.SetGenericParameterValue(payload, "c", new Complex(1, -2));
            GenericParameterArithmetic<double>.SetGenericParameterValue(payload, "d", 2.5);
            GenericParameterArithmetic<IndexedDouble>.SetGenericArrayValue(payload, "i", new[] { new IndexedDouble(1, 0.5), new IndexedDouble(2, 1.5) });
            GenericParameterArithmetic<decimal>.SetGenericArrayValue(payload, "m", new[] { 1.25m });
            GenericParameterArithmetic<Complex>.SetGenericArrayValue(payload, "e", new Complex[0]);

            Assert.Equal(new Complex(1, -2), GenericParameterArithmetic<Complex>.GetGenericParameterValue(payload, "c"));
            Assert.Equal(2.5, GenericParameterArithmetic<double>.GetGenericParameterValue(payload, "d"));
            Assert.Equal(new[] { new IndexedDouble(1, 0.5), new IndexedDouble(2, 1.5) }, GenericParameterArithmetic<IndexedDouble>.GetGenericArrayValue(payload, "i"));
            Assert.Equal(new[] { 1.25m }, GenericParameterArithmetic<decimal>.GetGenericArrayValue(payload, "m"));
            // An empty Complex array reads back as null, not as an empty array.
            Assert.Null(GenericParameterArithmetic<Complex>.GetGenericArrayValue(payload, "e"));
        }

        [Fact]
        public void PreferencesSaveAndLoadThroughXml()
        {
            // A new AppPreference starts with the test number included, the date excluded and an
            // empty test name.
            var saved = new AppPreference();
            Assert.True(saved.DataLogFileName_IncludeTestNumber);
            Assert.False(saved.DataLogFileName_IncludeDate);
            Assert.Equal(string.Empty, saved.DataLogFileName_TestName);
            saved.LoadDefaultPreference();
            // After LoadDefaultPreference the export directory exists on disk.
            Assert.True(Directory.Exists(saved.ExportDirPath));

            saved.DataLogFileName_IncludeDate = true;
            saved.DataLogFileName_IncludeTestNumber = false;
            saved.DataLogFileName_TestName = "run";
            saved.DataLogStartTime = new DateTime(2024, 5, 6, 7, 8, 9);
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                saved.SaveState(writer);
            }

            var loaded = new AppPreference();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                // MoveToContent positions the reader on the root element before LoadState reads
                // it.
                reader.MoveToContent();
                loaded.LoadState(reader);
            }
            Assert.True(loaded.DataLogFileName_IncludeDate);
            // IncludeTime was never set, so it keeps its default of false through the round trip.
            Assert.False(loaded.DataLogFileName_IncludeTime);
            Assert.False(loaded.DataLogFileName_IncludeTestNumber);
            Assert.Equal("run", loaded.DataLogFileName_TestName);
            Assert.Equal(saved.DataLogStartTime, loaded.DataLogStartTime);

            // A value that is not a boolean stops the load there; what came before it is kept.
            var bad = new AppPreference();
            using (var reader = XmlReader.Create(new StringReader("<p DataLogFileName_IncludeDate='True' DataLogFileName_IncludeTime='maybe' DataLogFileName_TestName='x'/>")))
            {
                reader.MoveToContent();
                bad.LoadState(reader);
            }
            Assert.True(bad.DataLogFileName_IncludeDate);
            // The test name stays empty although the XML gives "x".
            Assert.Equal(string.Empty, bad.DataLogFileName_TestName);
        }

        [Fact]
        public void EventArgumentsAndStateFilePaths()
        {
            var map = new DAQAppEventArg(enumDAQAppStatus.eModuleSettingChanged, this).ToArgMap();
            // ToArgMap stores the status as its int value under the key "enumSaAppStatus".
            Assert.Equal((int)enumDAQAppStatus.eModuleSettingChanged, map["enumSaAppStatus"]);
            var status = new HWStatusEventArgs(HWStatus.ConfigurationChanged);
            Assert.Equal(HWStatus.ConfigurationChanged, status.HWStatus);
            // When only a status is given, EventObj is null.
            Assert.Null(status.EventObj);

            // Each state path is the app data folder for "DAQ", a backslash and a fixed file or
            // folder name.
            string folder = Constant.LocalApplicationDataForApp("DAQ") + "\\";
            Assert.Equal(folder + "DAQ_Last_Used_Configuration.state", DAQConstants.LastUsedConfigFileName);
            Assert.Equal(folder + "DAQ_Current_Configuration_Demo.state", DAQConstants.CurrentConfigFileName_Demo);
            Assert.Equal(folder + "DAQ_ScreenCapture", DAQConstants.ScreenCaptureFolder);
        }
    }
}
