// Stand-in for the indexed value types of the outside library Keysight.CommunicationsFabric: a
// value with the index (for example a sample number) it belongs to. Arithmetic works on both parts
// (a scalar applies to both); ordering is by index, then value.
using System;

namespace Keysight.CommunicationsFabric.Protocol
{
    /// <summary>
    /// What IndexedDouble and IndexedLong share: the two parts, their argument form, ordering and
    /// equality.
    /// </summary>
    public abstract class IndexedValue<T> where T : IComparable<T>
    {
        protected IndexedValue(int index, T value)
        {
            Indexer = index;
            Value = value;
        }

        public int Indexer { get; private set; }
        public T Value { get; private set; }

        public ArgMap ToArgArray()
        {
            return new ArgMap { { "Indexer", Indexer }, { "Value", Value } };
        }

        static int Compare(IndexedValue<T> a, IndexedValue<T> b) { return a.Indexer != b.Indexer ? a.Indexer.CompareTo(b.Indexer) : a.Value.CompareTo(b.Value); }
        public static bool operator <(IndexedValue<T> a, IndexedValue<T> b) { return Compare(a, b) < 0; }
        public static bool operator <=(IndexedValue<T> a, IndexedValue<T> b) { return Compare(a, b) <= 0; }
        public static bool operator >(IndexedValue<T> a, IndexedValue<T> b) { return Compare(a, b) > 0; }
        public static bool operator >=(IndexedValue<T> a, IndexedValue<T> b) { return Compare(a, b) >= 0; }
        public static bool operator ==(IndexedValue<T> a, IndexedValue<T> b) { return Equals(a, b); }
        public static bool operator !=(IndexedValue<T> a, IndexedValue<T> b) { return !Equals(a, b); }

        public override bool Equals(object obj)
        {
            var other = obj as IndexedValue<T>;
            return other != null && other.Indexer == Indexer && other.Value.CompareTo(Value) == 0;
        }

        public override int GetHashCode() { return Indexer ^ Value.GetHashCode(); }
    }

    public class IndexedDouble : IndexedValue<double>
    {
        public IndexedDouble(int index, double value) : base(index, value)
        {
        }

        public IndexedDouble(ArgMap map) : this((int)map["Indexer"], (double)map["Value"])
        {
        }

        public static IndexedDouble operator +(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer + b.Indexer, a.Value + b.Value); }
        public static IndexedDouble operator +(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer + b), a.Value + b); }
        public static IndexedDouble operator -(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer - b.Indexer, a.Value - b.Value); }
        public static IndexedDouble operator *(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer * b.Indexer, a.Value * b.Value); }
        public static IndexedDouble operator *(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer * b), a.Value * b); }
        public static IndexedDouble operator /(IndexedDouble a, IndexedDouble b) { return new IndexedDouble(a.Indexer / b.Indexer, a.Value / b.Value); }
        public static IndexedDouble operator /(IndexedDouble a, long b) { return new IndexedDouble((int)(a.Indexer / b), a.Value / b); }
    }

    public class IndexedLong : IndexedValue<long>
    {
        public IndexedLong(int index, long value) : base(index, value)
        {
        }

        public IndexedLong(ArgMap map) : this((int)map["Indexer"], (long)map["Value"])
        {
        }

        public static IndexedLong operator +(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer + b.Indexer, a.Value + b.Value); }
        public static IndexedLong operator +(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer + b), a.Value + b); }
        public static IndexedLong operator -(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer - b.Indexer, a.Value - b.Value); }
        public static IndexedLong operator *(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer * b.Indexer, a.Value * b.Value); }
        public static IndexedLong operator *(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer * b), a.Value * b); }
        public static IndexedLong operator /(IndexedLong a, IndexedLong b) { return new IndexedLong(a.Indexer / b.Indexer, a.Value / b.Value); }
        public static IndexedLong operator /(IndexedLong a, long b) { return new IndexedLong((int)(a.Indexer / b), a.Value / b); }
    }
}
