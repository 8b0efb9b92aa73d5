// Stand-in for the indexed value types of the outside library Keysight.CommunicationsFabric: a
// value with the index (for example a sample number) it belongs to. Arithmetic works on both parts
// (a scalar applies to both); ordering is by index, then value.
namespace Keysight.CommunicationsFabric.Protocol
{
    public class IndexedDouble
    {
        public IndexedDouble(int index, double value)
        {
            Indexer = index;
            Value = value;
        }

        public IndexedDouble(ArgMap map) : this((int)map["Indexer"], (double)map["Value"])
        {
        }

        public int Indexer { get; private set; }
        public double Value { get; private set; }

        public ArgMap ToArgArray()
        {
            return new ArgMap { { "Indexer", Indexer }, { "Value", Value } };
        }

        public static IndexedDouble operator +(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer + b.Indexer, a.Value + b.Value); }
        public static IndexedDouble operator +(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer + b), a.Value + b); }
        public static IndexedDouble operator -(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer - b.Indexer, a.Value - b.Value); }
        public static IndexedDouble operator *(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer * b.Indexer, a.Value * b.Value); }
        public static IndexedDouble operator *(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer * b), a.Value * b); }
        public static IndexedDouble operator /(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer / b.Indexer, a.Value / b.Value); }
        public static IndexedDouble operator /(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer / b), a.Value / b); }

        static int Compare(IndexedDouble a, IndexedDouble b) { return a.Indexer != b.Indexer ? a.Indexer.CompareTo(b.Indexer) : a.Value.CompareTo(b.Value); }
        public static bool operator <(IndexedDouble a, IndexedDouble b) { return Compare(a, b) < 0; }
        public static bool operator <=(IndexedDouble a, IndexedDouble b) { return Compare(a, b) <= 0; }
        public static bool operator >(IndexedDouble a, IndexedDouble b) { return Compare(a, b) > 0; }
        public static bool operator >=(IndexedDouble a, IndexedDouble b) { return Compare(a, b) >= 0; }
        public static bool operator ==(IndexedDouble a, IndexedDouble b) { return Equals(a, b); }
        public static bool operator !=(IndexedDouble a, IndexedDouble b) { return !Equals(a, b); }

        public override bool Equals(object obj)
        {
            var other = obj as IndexedDouble;
            return other != null && other.Indexer == Indexer && other.Value == Value;
        }

        public override int GetHashCode() { return Indexer ^ Value.GetHashCode(); }
    }

    public class IndexedLong
    {
        public IndexedLong(int index, long value)
        {
            Indexer = index;
            Value = value;
        }

        public IndexedLong(ArgMap map) : this((int)map["Indexer"], (long)map["Value"])
        {
        }

        public int Indexer { get; private set; }
        public long Value { get; private set; }

        public ArgMap ToArgArray()
        {
            return new ArgMap { { "Indexer", Indexer }, { "Value", Value } };
        }

        public static IndexedLong operator +(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer + b.Indexer, a.Value + b.Value); }
        public static IndexedLong operator +(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer + b), a.Value + b); }
        public static IndexedLong operator -(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer - b.Indexer, a.Value - b.Value); }
        public static IndexedLong operator *(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer * b.Indexer, a.Value * b.Value); }
        public static IndexedLong operator *(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer * b), a.Value * b); }
        public static IndexedLong operator /(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer / b.Indexer, a.Value / b.Value); }
        public static IndexedLong operator /(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer / b), a.Value / b); }

        static int Compare(IndexedLong a, IndexedLong b) { return a.Indexer != b.Indexer ? a.Indexer.CompareTo(b.Indexer) : a.Value.CompareTo(b.Value); }
        public static bool operator <(IndexedLong a, IndexedLong b) { return Compare(a, b) < 0; }
        public static bool operator <=(IndexedLong a, IndexedLong b) { return Compare(a, b) <= 0; }
        public static bool operator >(IndexedLong a, IndexedLong b) { return Compare(a, b) > 0; }
        public static bool operator >=(IndexedLong a, IndexedLong b) { return Compare(a, b) >= 0; }
        public static bool operator ==(IndexedLong a, IndexedLong b) { return Equals(a, b); }
        public static bool operator !=(IndexedLong a, IndexedLong b) { return !Equals(a, b); }

        public override bool Equals(object obj)
        {
            var other = obj as IndexedLong;
            return other != null && other.Indexer == Indexer && other.Value == Value;
        }

        public override int GetHashCode() { return Indexer ^ Value.GetHashCode(); }
    }
}
