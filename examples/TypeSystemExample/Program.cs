/*
 * Prints both sums and the saved XML, then feeds that same text into a fresh AppPreference, so the
 * last line shows what came through the round trip.
 */
using System;
using System.IO;
using System.Xml;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.CommunicationsFabric.Protocol;

// Arithmetic on two kinds of values through GenericParameterArithmetic, then a preference saved
// to XML and loaded back.
class Program
{
    static void Main()
    {
        Console.WriteLine("1.5 + 2.25 = {0}", GenericParameterArithmetic<double>.Add(1.5, 2.25));
        var sum = GenericParameterArithmetic<IndexedLong>.Add(new IndexedLong(3, 100), new IndexedLong(4, 20));
        Console.WriteLine("(3, 100) + (4, 20) = ({0}, {1})", sum.Indexer, sum.Value);

        var preference = new AppPreference { DataLogFileName_TestName = "Bench run", DataLogStartTime = DateTime.Now };
        var xml = new StringWriter();
        // Disposing the writer at the end of this block flushes it into the StringWriter, so the
        // XML printed below is complete and starts at the element, with no declaration.
        using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            preference.SaveState(writer);
        }
        Console.WriteLine("Saved: {0}", xml);

        var loaded = new AppPreference();
        using (var reader = XmlReader.Create(new StringReader(xml.ToString())))
        {
            // A new XmlReader sits before the first node, so this moves it onto the root element
            // that LoadState reads.
            reader.MoveToContent();
            loaded.LoadState(reader);
        }
        Console.WriteLine("Loaded: test name '{0}', started {1}", loaded.DataLogFileName_TestName, loaded.DataLogStartTime);
    }
}
