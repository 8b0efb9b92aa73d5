/*
 * Moves values of a type parameter into and out of ArgMap payloads, and does arithmetic,
 * comparison and conversion on them by testing the runtime type. Each setter writes a companion
 * key, the parameter name plus "Type", holding the full type name. The getters read that key to
 * choose how to rebuild the value. Complex, IndexedDouble, IndexedLong and decimal arrays travel
 * as ArgList entries, while other types are stored and cast back directly. Each arithmetic and
 * comparison method checks typeof(T) against a fixed set of types, unboxes through object, applies
 * the operator, and throws BenchVueException for any other type.
 */
using System;
using System.Numerics;
using Keysight.CommunicationsFabric.Protocol;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Static helpers parameterized by X. The payload accessors and the NullValue, MinValue and
    /// MaxValue sentinels depend on X. The arithmetic, comparison and conversion methods declare
    /// their own T, and Sizeof takes a Type argument, so neither of those depends on X.
    /// </summary>
    public class GenericParameterArithmetic<X>
    {
        /// <summary>
        /// Reads one value stored by SetGenericParameterValue. When the companion type key is
        /// present and names Complex, the stored entry is rebuilt into a Complex. In every other
        /// case, including a missing type key, the stored object is cast straight to X, so it must
        /// already be an X for the cast to succeed.
        /// </summary>
        public static X GetGenericParameterValue(ArgMap payload, string parameter)
        {
            X rval;
            // The companion key is the parameter name with "Type" appended. For example, "freq"
            // becomes "freqType".
            string s = parameter + "Type";
            if (payload.ContainsKey(s))
            {
                string type = (string)payload[s];
                // CompareTo returns 0 only for an exact, case-sensitive match with
                // "System.Numerics.Complex". This is the name the setter writes through
                // typeof(X).FullName. The array getter compares case-insensitively instead.
                if (typeof (Complex).FullName.CompareTo(type) == 0)
                {
                    // A Complex is held in the payload as an ArgMap and converted back with
                    // ToComplex. The cast goes through object because the compiler has no direct
                    // conversion from Complex to an open type parameter.
                    rval = (X)(object)((ArgMap)payload[parameter]).ToComplex();
                }
                else
                {
                    rval = (X)payload[parameter];
                }
            }
            else
            {
                // Without a type key there is no way to tell a Complex apart, so the value is cast
                // as is.
                rval = (X)payload[parameter];
            }
            return rval;
        }
        /// <summary>
        /// Stores one value under the parameter name and records typeof(X).FullName under the
        /// companion key. The getter uses that recorded name to decide how to rebuild the value.
        /// </summary>
        public static void SetGenericParameterValue(ArgMap payload, string parameter, X value)
        {
            string s = parameter + "Type";
            // The type key is written for every X, before the value, so the getter's ContainsKey
            // test always succeeds for payloads filled by this method.
            payload[s] = typeof (X).FullName;

            if (typeof(Complex) == typeof(X))
            {
                Complex c = (Complex) (object) value;
                // GetGenericParameterValue reads this back by casting it to ArgMap and calling
                // ToComplex, so ToArgArray and ToComplex have to stay matched.
                payload[parameter] = c.ToArgArray();
                return;
            }

            // Every type other than Complex is stored as the value itself, and the getter's
            // fallback cast retrieves it.
            payload[parameter] = value;
        }
        /// <summary>
        /// Rebuilds an array written by SetGenericArrayValue. For Complex, IndexedDouble,
        /// IndexedLong and decimal, the stored entry is an ArgList and each element is converted
        /// back individually. Any other type name means the whole X[] was stored and is cast back
        /// in one step. An empty ArgList in the four special branches leaves the result null rather
        /// than a zero-length array.
        /// </summary>
        public static X[] GetGenericArrayValue(ArgMap payload, string parameter)
        {
            X [] rval = null;
            string s = parameter + "Type";
            // Unlike the scalar getter, this reads the type key without first checking
            // ContainsKey.
            string type = (string) payload[s];
            // The third argument makes this match case-insensitive. "system.numerics.complex"
            // would therefore match here, although the scalar getter would reject it.
            if (String.Compare(typeof(Complex).FullName, type, true) == 0)
            {
                var temp = (ArgList)payload[parameter];
                if (temp.Count > 0)
                {
                    // The array is allocated only for a non-empty list. Whenever the loop body
                    // runs, rval is therefore non-null, and the null checks inside the loops never
                    // skip an element.
                    rval = new X[temp.Count];
                }
                for (int i=0; i<temp.Count; ++i)
                {
                    // Each element is an ArgMap produced by ToArgArray in SetGenericArrayValue,
                    // and it is turned back into a Complex here.
                    var temp2 = ((ArgMap)temp[i]).ToComplex();
                    if (rval != null)
                        rval[i] = (X) (object) temp2;
                }
                
            }
            else if (String.Compare(typeof(IndexedDouble).FullName, type, true) == 0)
            {
                var temp = (ArgList)payload[parameter];
                if (temp.Count > 0)
                {
                    rval = new X[temp.Count];
                }
                for (int i = 0; i < temp.Count; ++i)
                {
                    // IndexedDouble is rebuilt through its ArgMap constructor, which is the
                    // reverse of the ToArgArray call made per element by the setter.
                    IndexedDouble obj = new IndexedDouble((ArgMap)temp[i]);
                    if (rval != null)
                        rval[i] = (X)(object)obj;
                }
            }
            else if (String.Compare(typeof(IndexedLong).FullName, type, true) == 0)
            {
                var temp = (ArgList)payload[parameter];
                if (temp.Count > 0)
                {
                    rval = new X[temp.Count];
                }
                for (int i = 0; i < temp.Count; ++i)
                {
                    // Same element-by-element rebuild as the IndexedDouble branch, using
                    // IndexedLong's ArgMap constructor.
                    IndexedLong obj = new IndexedLong((ArgMap)temp[i]);
                    if (rval != null)
                        rval[i] = (X)(object)obj;
                }
            }
            else if (String.Compare(typeof(decimal).FullName, type, true) == 0)
            {
                var temp = (ArgList)payload[parameter];
                if (temp.Count > 0)
                {
                    rval = new X[temp.Count];
                }
                for (int i=0; i<temp.Count; ++i)
                {
                    // The setter adds decimals to the list as they are, so each element is unboxed
                    // directly.
                    decimal tempDec = (decimal) temp[i];
                    if (rval != null)
                        rval[i] = (X) (object) tempDec;
                }
            }
            else
            {
                // Covers Double, Int32 and every other type the setter stores as a plain X[].
                rval = (X[]) payload[parameter];
            }
            return rval;
        }
        /// <summary>
        /// Writes an array plus its type key. Each of Complex, IndexedDouble, IndexedLong and
        /// decimal is turned into an ArgList, one entry per element, in index order, and
        /// GetGenericArrayValue depends on that order. A null array makes the special branches
        /// throw NullReferenceException at value.Length, while other types store the null as is.
        /// </summary>
        public static void SetGenericArrayValue(ArgMap payload, string parameter, X[] value)
        {
            string s = parameter + "Type";
            // The type key is written before any branch, so the getter's type test sees
            // typeof(X).FullName for every X, including types with no special branch.
            payload[s] = typeof(X).FullName;

            if (typeof(Complex) == typeof(X))
            {
                ArgList list = new ArgList();
                for (int i=0; i<value.Length; ++i)
                {
                    var temp = (Complex)(object) value[i];
                    // Each element is converted with ToArgArray. The getter expects to cast every
                    // list entry back to ArgMap.
                    list.Add(temp.ToArgArray());
                }
                payload[parameter] = list;
                return;
            }
            if (typeof(IndexedDouble) == typeof(X))
            {
                ArgList list = new ArgList();
                for (int i = 0; i < value.Length; ++i)
                {
                    var temp = (IndexedDouble)(object)value[i];
                    list.Add(temp.ToArgArray());
                }
                payload[parameter] = list;
                return;
            }
            if (typeof(IndexedLong) == typeof(X))
            {
                ArgList list = new ArgList();
                for (int i = 0; i < value.Length; ++i)
                {
                    var temp = (IndexedLong)(object)value[i];
                    list.Add(temp.ToArgArray());
                }
                payload[parameter] = list;
                return;
            }
            // Decimals go into the list boxed, with no conversion, which matches the plain
            // (decimal) unbox in the getter.
            if (typeof(decimal) == typeof(X))
            {
                ArgList list = new ArgList();
                for (int i=0; i<value.Length; ++i)
                {
                    var temp = (decimal) (object) value[i];
                    list.Add(temp);
                }
                payload[parameter] = list;
                return;
            }

            // The array is placed in the payload as one object, and the getter's final branch
            // casts it back to X[].
            payload[parameter] = value;
        }
        /// <summary>
        /// The "empty" value for X. It is zero for the six numeric types. Complex, IndexedDouble
        /// and IndexedLong share the default branch (zero for Complex, null for the indexed
        /// types), and any other type throws. IsEqualToNull tests for the same split.
        /// </summary>
        public static X NullValue
        {
            get
            {
                X retValue;
                var t = typeof(X);
                // Type.GetTypeCode gives the six numeric types their own codes. Complex and both
                // indexed types report TypeCode.Object and fall through to default. Byte also
                // reaches default and throws here, even though Sizeof has an entry for it.
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.Double:
                        retValue = (X) (object) (Double) 0.0;
                        break;
                    case TypeCode.Single:
                        retValue = (X)(object)(Single)0.0;
                        break;
                    case TypeCode.Decimal:
                        // The double literal 0.0 is converted explicitly to decimal zero before
                        // boxing.
                        retValue = (X)(object)(Decimal)0.0;
                        break;
                    case TypeCode.Int32:
                        retValue = (X)(object)(Int32)0;
                        break;
                    case TypeCode.Int16:
                        retValue = (X)(object)(Int16)0;
                        break;
                    case TypeCode.Int64:
                        retValue = (X)(object)(Int64)0;
                        break;
                    default:
                        if (typeof(Complex) == t ||
                            typeof(IndexedDouble) == t ||
                            typeof(IndexedLong) == t)
                        {
                            retValue = default(X);
                        }
                        else
                        {
                            // The message starts with the type's name. For Byte it reads
                            // "System.Byte Data Type is not supported !".
                            throw new BenchVueException(t + " Data Type is not supported !");
                        }
                        break;
                }
                return retValue;
            }
        }


        /// <summary>
        /// Lowest sentinel for X. The numeric types use their framework MinValue. Note that
        /// Double.MinValue and Single.MinValue are the most negative finite values, not the
        /// smallest positive ones. The indexed types are built from the Int32 minimum and the
        /// minimum of their own value type.
        /// </summary>
        public static X MinValue
        {
            get
            {
                X retValue;
                var t = typeof(X);
                // Same TypeCode dispatch as NullValue, so the same types are supported and the
                // same unsupported types, such as Byte, throw.
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.Double:
                        retValue = (X)(object) Double.MinValue;
                        break;
                    case TypeCode.Single:
                        retValue = (X)(object)Single.MinValue;
                        break;
                    case TypeCode.Decimal:
                        retValue = (X)(object)Decimal.MinValue;
                        break;
                    case TypeCode.Int32:
                        retValue = (X)(object)Int32.MinValue;
                        break;
                    case TypeCode.Int16:
                        retValue = (X)(object)Int16.MinValue;
                        break;
                    case TypeCode.Int64:
                        retValue = (X)(object)Int64.MinValue;
                        break;
                    default:
                        if (typeof(Complex) == t)
                        {
                            // Complex has no ordering, so it gets its default, zero, here
                            // instead of a minimum.
                            retValue = default(X);
                        }
                        else if (typeof(IndexedDouble) == t)
                        {
                            // The first constructor argument is Int32.MinValue and the second is
                            // Double.MinValue. MaxValue builds the matching upper sentinel from
                            // the corresponding MaxValue fields.
                            retValue = (X)(object)(new IndexedDouble(Int32.MinValue, Double.MinValue));
                        }
                        else if (typeof(IndexedLong) == t)
                        {
                            retValue = (X)(object)(new IndexedLong(Int32.MinValue, Int64.MinValue));
                        }
                        else
                        {
                            throw new BenchVueException(t + " Data Type is not supported !");
                        }
                        break;
                }
                return retValue;
            }
        }


        /// <summary>
        /// Highest sentinel for X, covering the same nine types as MinValue. It uses a chain of
        /// exact typeof comparisons instead of a TypeCode switch.
        /// </summary>
        public static X MaxValue
        {
            get
            {
                X retValue;
                var t = typeof(X);
                if (t == typeof(Double))
                {
                    retValue = (X)(object)Double.MaxValue;
                }
                else if (t == typeof(Single))
                {
                    retValue = (X)(object)Single.MaxValue;
                }
                else if (t == typeof(Decimal))
                {
                    retValue = (X)(object)Decimal.MaxValue;
                }
                else if (t == typeof(Int32))
                {
                    retValue = (X)(object)Int32.MaxValue;
                }
                else if (t == typeof(Int16))
                {
                    retValue = (X)(object)Int16.MaxValue;
                }
                else if (t == typeof(Int64))
                {
                    retValue = (X)(object)Int64.MaxValue;
                }
                else if (typeof(Complex) == t)
                {
                    // Unlike MinValue, which gives Complex its default of zero, this fills both
                    // the real and imaginary parts with Double.MaxValue.
                    retValue = (X)(object)(new Complex(Double.MaxValue, Double.MaxValue));
                }
                else if (typeof(IndexedDouble) == t)
                {
                    retValue = (X)(object)(new IndexedDouble(Int32.MaxValue, Double.MaxValue));
                }
                else if (typeof(IndexedLong) == t)
                {
                    retValue = (X)(object)(new IndexedLong(Int32.MaxValue, Int64.MaxValue));
                }
                else
                {
                    throw new BenchVueException(t + " Data Type is not supported !");
                }
                return retValue;
            }
        }

        /// <summary>
        /// Adds two values of the same supported type. Complex is rejected here, although the
        /// overloads that take an int or Int64 second operand accept it. Integer additions run
        /// without overflow checks unless the project compiles in a checked context.
        /// </summary>
        public static T Add<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                // Going through object is what lets a value of open type T be unboxed to a
                // concrete type, and back. The unboxing cast throws InvalidCastException only if a
                // does not hold a Double, which cannot happen when T is Double.
                var ta = (Double) (object) a; var tb = (Double) (object) b; return (T) (object) (ta + tb);
            }

            if (t == typeof(Single))
            {
                var ta = (Single)(object)a; var tb = (Single)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(Decimal))
            {
                var ta = (Decimal)(object)a; var tb = (Decimal)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(Int32))
            {
                var ta = (Int32)(object)a; var tb = (Int32)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(Int16))
            {
                // Int16 operands are promoted to int before adding, so the sum is cast back to
                // Int16. In an unchecked context this wraps: 30000 + 30000 = 60000, which becomes
                // -5536.
                var ta = (Int16)(object)a; var tb = (Int16)(object)b; return (T)(object)(Int16)(ta + tb);
            }
            if (t == typeof(Int64))
            {
                var ta = (Int64)(object)a; var tb = (Int64)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(IndexedDouble))
            {
                // The addition uses IndexedDouble's own + operator.
                var ta = (IndexedDouble)(object)a; var tb = (IndexedDouble)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (IndexedLong)(object)b; return (T)(object)(ta + tb);
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Adds a plain int to a value of T. For Complex, b becomes the real part of Complex(b, 0),
        /// so (1, 2) + 3 gives (4, 2). For the numeric types, b is promoted to the left operand's
        /// type, so a Single plus 3 stays Single.
        /// </summary>
        public static T Add<T>(T a, int b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tb = new Complex(b, 0.0);
                return (T) (object) ((Complex) (object) a + tb);
            }

            if (t == typeof(Double))
                return (T)(object)((Double)(object)a + b);

            if (t == typeof(Single))
                return (T)(object)((Single)(object)a + b);

            if (t == typeof(Decimal))
                return (T)(object)((Decimal)(object)a + b);

            if (t == typeof(Int32))
                return (T)(object)((Int32)(object)a + b);

            // The int sum is narrowed back to Int16 and wraps in an unchecked context. For
            // example, 32767 + 1 becomes -32768.
            if (t == typeof(Int16))
                return (T)(object)(Int16)((Int16)(object)a + b);

            if (t == typeof(Int64))
                return (T) (object) ((Int64)(object)a + b);

            if (t == typeof(IndexedDouble))
            {
                // b is already an int, so boxing and unboxing it yields the same value. The
                // addition uses the IndexedDouble operator that takes an Int32 right operand.
                var ta = (IndexedDouble)(object)a; var tb = (Int32)(object)b; return (T)(object)(ta + tb);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (Int32)(object)b; return (T)(object)(ta + tb);
            }

            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Subtracts b from a for the same types as Add. Complex is rejected.
        /// </summary>
        public static T Subtract<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var ta = (Double)(object)a; var tb = (Double)(object)b; return (T)(object)(ta - tb);
            }

            if (t == typeof(Single))
            {
                var ta = (Single)(object)a; var tb = (Single)(object)b; return (T)(object)(ta - tb);
            }
            if (t == typeof(Decimal))
            {
                var ta = (Decimal)(object)a; var tb = (Decimal)(object)b; return (T)(object)(ta - tb);
            }
            if (t == typeof(Int32))
            {
                var ta = (Int32)(object)a; var tb = (Int32)(object)b; return (T)(object)(ta - tb);
            }
            if (t == typeof(Int16))
            {
                // The int difference is narrowed to Int16. In an unchecked context, -30000 - 10000
                // = -40000 wraps to 25536.
                var ta = (Int16)(object)a; var tb = (Int16)(object)b; return (T)(object)(Int16)(ta - tb);
            }
            if (t == typeof(Int64))
            {
                var ta = (Int64)(object)a; var tb = (Int64)(object)b; return (T)(object)(ta - tb);
            }
            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; var tb = (IndexedDouble)(object)b; return (T)(object)(ta - tb);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (IndexedLong)(object)b; return (T)(object)(ta - tb);
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Returns a - b as an Int64. Floating differences are truncated toward zero, so 5.9 - 1.2
        /// = 4.7 gives 4 and -4.7 gives -4. A decimal difference outside the Int64 range throws
        /// OverflowException. For the indexed types, only the Indexer of the difference is
        /// returned.
        /// </summary>
        public static Int64 SubtractToLong<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var ta = (Double)(object)a; var tb = (Double)(object)b; return (Int64)(ta - tb);
            }

            if (t == typeof(Single))
            {
                var ta = (Single)(object)a; var tb = (Single)(object)b; return (Int64)(ta - tb);
            }
            if (t == typeof(Decimal))
            {
                var ta = (Decimal)(object)a; var tb = (Decimal)(object)b; return (Int64)(ta - tb);
            }
            if (t == typeof(Int32))
            {
                // The subtraction happens in Int32 before widening. Int32.MaxValue - (-1)
                // therefore wraps to Int32.MinValue in an unchecked context before it reaches
                // Int64.
                var ta = (Int32)(object)a; var tb = (Int32)(object)b; return (Int64) (ta - tb);
            }
            if (t == typeof(Int16))
            {
                var ta = (Int16)(object)a; var tb = (Int16)(object)b; return (Int64) (ta - tb);
            }
            if (t == typeof(Int64))
            {
                var ta = (Int64)(object)a; var tb = (Int64)(object)b; return (Int64) (ta - tb);
            }
            if (t == typeof(IndexedDouble))
            {
                // Uses IndexedDouble's - operator and keeps only the Indexer of the result, so any
                // difference in the value part is dropped.
                var ta = (IndexedDouble)(object)a; var tb = (IndexedDouble)(object)b; var tempValue = (ta - tb); return tempValue.Indexer;
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (IndexedLong)(object)b; var tempValue = (ta - tb); return tempValue.Indexer;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Multiplies two values of the same supported type. Complex is rejected.
        /// </summary>
        public static T Multiply<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var ta = (Double)(object)a; var tb = (Double)(object)b; return (T)(object)(ta * tb);
            }

            if (t == typeof(Single))
            {
                var ta = (Single)(object)a; var tb = (Single)(object)b; return (T)(object)(ta * tb);
            }
            if (t == typeof(Decimal))
            {
                var ta = (Decimal)(object)a; var tb = (Decimal)(object)b; return (T)(object)(ta * tb);
            }
            if (t == typeof(Int32))
            {
                var ta = (Int32)(object)a; var tb = (Int32)(object)b; return (T)(object)(ta * tb);
            }
            if (t == typeof(Int16))
            {
                // The int product is narrowed to Int16. In an unchecked context, 200 * 200 = 40000
                // wraps to -25536.
                var ta = (Int16)(object)a; var tb = (Int16)(object)b; return (T)(object)(Int16)(ta * tb);
            }
            if (t == typeof(Int64))
            {
                var ta = (Int64)(object)a; var tb = (Int64)(object)b; return (T)(object)(ta * tb);
            }
            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; var tb = (IndexedDouble)(object)b; return (T)(object)(ta * tb);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (IndexedLong)(object)b; return (T)(object)(ta * tb);
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Multiplies a value of T by an int. Complex scales by Complex(b, 0), so (1, 2) * 3 gives
        /// (3, 6). For the numeric types, b is promoted to the type of a.
        /// </summary>
        public static T Multiply<T>(T a, int b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tb = new Complex(b, 0.0);
                return (T)(object)((Complex)(object)a * tb);
            }

            if (t == typeof(Double))
                return (T)(object)((Double)(object)a * b);

            if (t == typeof(Single))
                return (T)(object)((Single)(object)a * b);

            if (t == typeof(Decimal))
                return (T)(object)((Decimal)(object)a * b);

            if (t == typeof(Int32))
                return (T)(object)((Int32)(object)a * b);

            if (t == typeof(Int16))
                return (T)(object)(Int16)((Int16)(object)a * b);

            if (t == typeof(Int64))
                return (T)(object)((Int64)(object)a * b);

            if (t == typeof(IndexedDouble))
            {
                // Uses IndexedDouble's * operator with an int right operand.
                var ta = (IndexedDouble)(object)a; return (T)(object)(ta * b);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; return (T)(object)(ta * b);
            }

            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Multiplies a value of T by an Int64. Double, Single, Decimal and Int64 promote b. The
        /// Int16 product is computed as Int64 and then narrowed to Int16.
        /// </summary>
        public static T Multiply<T>(T a, Int64 b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tb = new Complex(b, 0.0);
                return (T) (object) ((Complex) (object) a * tb);
            }

            if (t == typeof(Double))
                return (T)(object)((Double)(object)a * b);

            if (t == typeof(Single))
                return (T)(object)((Single)(object)a * b);

            if (t == typeof(Decimal))
                return (T)(object)((Decimal)(object)a * b);

            // The Int32 branch narrows b to Int32 before multiplying. In an unchecked context only
            // its low 32 bits survive, so b = 4294967298 acts as 2.
            if (t == typeof(Int32))
                return (T)(object)((Int32)(object)a * (Int32)b);

            // Int16 times Int64 yields Int64, and the cast back to Int16 keeps only the low 16
            // bits in an unchecked context.
            if (t == typeof(Int16))
                return (T)(object)(Int16)((Int16)(object)a * b);

            if (t == typeof(Int64))
                return (T)(object)((Int64)(object)a * b);

            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; return (T)(object)(ta * b);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; return (T)(object)(ta * b);
            }

            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Divides a by b for the same types as Add. Integer branches truncate toward zero, so 7 /
        /// 2 = 3 and -7 / 2 = -3. Integer and decimal division by zero throws
        /// DivideByZeroException. Double and Single division by zero gives an infinity or NaN
        /// instead.
        /// </summary>
        public static T Divide<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var ta = (Double) (object) a; var tb = (Double) (object) b;
                return (T) (object) (ta/tb);
            }

            if (t == typeof (Single))
            {
                var ta = (Single)(object)a; var tb = (Single)(object)b;
                return (T)(object)(ta / tb);
            }
            if (t == typeof(Decimal))
            {
                var ta = (Decimal)(object)a; var tb = (Decimal)(object)b;
                return (T)(object)(ta / tb);
            }
            if (t == typeof(Int32))
            {
                var ta = (Int32)(object)a; var tb = (Int32)(object)b;
                return (T)(object)(ta / tb);
            }
            if (t == typeof(Int16))
            {
                var ta = (Int16)(object)a; var tb = (Int16)(object)b;
                // Int16 operands are divided as ints and narrowed back. Int16.MinValue / -1 gives
                // 32768, which wraps to -32768 in an unchecked context.
                return (T)(object)(Int16)(ta / tb);
            }
            if (t == typeof(Int64))
            {
                var ta = (Int64)(object)a; var tb = (Int64)(object)b;
                return (T)(object)(ta / tb);
            }
            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; var tb = (IndexedDouble)(object)b;
                // Uses IndexedDouble's / operator. Its behavior on a zero divisor depends on that
                // operator.
                return (T)(object)(ta / tb);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; var tb = (IndexedLong)(object)b;
                return (T)(object)(ta / tb);
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Divides a value of T by an int. Complex divides by Complex(b, 0), so (6, 4) / 2 gives
        /// (3, 2). Double and Single give fractional results, so 7.0 / 2 = 3.5, while Int32 gives 7
        /// / 2 = 3.
        /// </summary>
        public static T Divide<T>(T a, int b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tb = new Complex(b, 0.0);
                return (T) (object) ((Complex) (object) a/tb);
            }

            if (t == typeof(Double))
                return (T)(object)((Double)(object)a / b);

            if (t == typeof (Single))
                return (T)(object)((Single)(object)a / b);

            if (t == typeof(Decimal))
                return (T)(object)((Decimal)(object)a / b);

            if (t == typeof(Int32))
                return (T)(object)((Int32)(object)a / b);

            // The quotient is computed as int and narrowed back to Int16.
            if (t == typeof(Int16))
                return (T)(object)(Int16)((Int16)(object)a / b);

            if (t == typeof(Int64))
                return (T)(object)((Int64)(object)a / b);

            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; return (T)(object)(ta / b);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; return (T)(object)(ta / b);
            }

            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Divides a value of T by an Int64, following the same rules as the int overload. Here the
        /// Int16 quotient is computed as Int64 before it is narrowed.
        /// </summary>
        public static T Divide<T>(T a, Int64 b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tb = new Complex(b, 0.0);
                return (T) (object) ((Complex) (object) a/tb);
            }

            if (t == typeof(Double))
                return (T)(object)((Double)(object)a / b);

            if (t == typeof (Single))
                return (T)(object)((Single)(object)a / b);

            if (t == typeof(Decimal))
                return (T)(object)((Decimal)(object)a / b);

            // b is narrowed to Int32 before dividing, so a divisor outside the Int32 range keeps
            // only its low 32 bits in an unchecked context. For example, 4294967296 narrows to 0
            // and the division then throws DivideByZeroException.
            if (t == typeof(Int32))
                return (T)(object) ((Int32)(object) a/ (Int32)b);

            if (t == typeof(Int16))
                return (T)(object)(Int16)((Int16)(object)a / b);

            if (t == typeof(Int64))
                return (T)(object) ((Int64)(object) a/ b);

            if (t == typeof(IndexedDouble))
            {
                var ta = (IndexedDouble)(object)a; return (T)(object)(ta / b);
            }
            if (t == typeof(IndexedLong))
            {
                var ta = (IndexedLong)(object)a; return (T)(object)(ta / b);
            }

            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Equality for every supported type. Complex is accepted here, and Complex == compares
        /// both the real and imaginary parts. The branches are ordered differently from the
        /// arithmetic methods, but each type appears once, so the order does not change any result.
        /// </summary>
        public static bool EqualTo<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
            {
                var tempA = (Complex) (object) a;
                var tempB = (Complex)(object)b;
                return tempA == tempB;
            }

            if (t == typeof(Double))
            {
                var tempA = (Double)(object)a;
                var tempB = (Double)(object)b;
                // IEEE equality applies, so a NaN never equals anything, itself included, and 0.0
                // equals -0.0.
                return tempA == tempB;
            }

            if (t == typeof(IndexedDouble))
            {
                var tempA = (IndexedDouble)(object)a;
                var tempB = (IndexedDouble)(object)b;
                // The indexed types compare through their own == operators.
                return tempA == tempB;
            }

            if (t == typeof(IndexedLong))
            {
                var tempA = (IndexedLong)(object)a;
                var tempB = (IndexedLong)(object)b;
                return tempA == tempB;
            }

            if (t == typeof (Single))
            {
                var tempA = (Single)(object)a;
                var tempB = (Single)(object)b;
                return tempA == tempB;
            }
            if (t == typeof(Decimal))
            {
                var tempA = (Decimal)(object)a;
                var tempB = (Decimal)(object)b;
                return tempA == tempB;
            }
            if (t == typeof(Int32))
            {
                var tempA = (Int32)(object)a;
                var tempB = (Int32)(object)b;
                return tempA == tempB;
            }
            if (t == typeof(Int16))
            {
                var tempA = (Int16)(object)a;
                var tempB = (Int16)(object)b;
                return tempA == tempB;
            }
            if (t == typeof(Int64))
            {
                var tempA = (Int64)(object)a;
                var tempB = (Int64)(object)b;
                return tempA == tempB;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Tests against the value that NullValue produces. The indexed types are tested by
        /// reference against null; Complex and the numeric types are tested against zero.
        /// </summary>
        public static bool IsEqualToNull<T>(T a)
        {
            Type t = typeof(T);
            if (t == typeof(Complex) ||
                t == typeof(IndexedDouble) ||
                t == typeof(IndexedLong))
            {
                // Boxing a and comparing the result to null decides this case; Complex, a value
                // type, is never null and counts as null at its default, zero.
                if (null == (Object) a || a.Equals(default(T)))
                    return true;
                return false;
            }

            if (t == typeof(Double))
            {
                // A negative zero also compares equal to 0.0, so -0.0 counts as the null value.
                if ((Double)(object)a == 0.0)
                    return true;
                return false;
            }

            if (t == typeof(Single))
            {
                // The Single is widened to double for the comparison with the 0.0 literal. This
                // gives the same answer as comparing with 0f.
                if ((Single)(object)a == 0.0)
                    return true;
                return false;
            }
            if (t == typeof(Decimal))
            {
                if ((Decimal)(object)a == 0.0m)
                    return true;
                return false;
            }
            if (t == typeof(Int32))
            {
                if ((Int32)(object)a == 0)
                    return true;
                return false;
            }
            if (t == typeof(Int16))
            {
                if ((Int16)(object)a == 0)
                    return true;
                return false;
            }
            if (t == typeof(Int64))
            {
                if ((Int64)(object)a == 0)
                    return true;
                return false;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }

        /// <summary>
        /// Zero test per type. The indexed types are judged by Indexer alone, so a value with
        /// Indexer 0 counts as zero whatever its value part holds.
        /// </summary>
        public static bool IsEqualToZERO<T>(T a)
        {
            Type t = typeof(T);
            if (t == typeof(IndexedDouble))
            {
                if (((IndexedDouble)(object)a).Indexer == 0)
                    return true;
                return false;
            }

            if (t == typeof(IndexedLong))
            {
                if (((IndexedLong)(object)a).Indexer == 0)
                    return true;
                return false;
            }

            // Complex always returns false here, even for (0, 0). IsEqualToNull, by contrast,
            // returns true for the same value.
            if (t == typeof(Complex))
            {
                return false;
            }

            if (t == typeof(Double))
            {
                if ((Double)(object)a == 0.0)
                    return true;
                return false;
            }

            if (t == typeof(Single))
            {
                if ((Single)(object)a == 0.0)
                    return true;
                return false;
            }
            if (t == typeof(Decimal))
            {
                if ((Decimal)(object)a == 0.0m)
                    return true;
                return false;
            }
            if (t == typeof(Int32))
            {
                if ((Int32)(object)a == 0)
                    return true;
                return false;
            }
            if (t == typeof(Int16))
            {
                if ((Int16)(object)a == 0)
                    return true;
                return false;
            }
            if (t == typeof(Int64))
            {
                if ((Int64)(object)a == 0)
                    return true;
                return false;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }

        /// <summary>
        /// Strict ordering. Complex has no ordering and throws. The indexed types use their own
        /// &lt; operators. For Double and Single, any comparison involving NaN returns false.
        /// </summary>
        public static bool LessThan<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var tempA = (Double)(object)a;
                var tempB = (Double)(object)b;
                return tempA < tempB;
            }

            if (t == typeof(IndexedDouble))
            {
                var tempA = (IndexedDouble)(object)a;
                var tempB = (IndexedDouble)(object)b;
                return tempA < tempB;
            }

            if (t == typeof(IndexedLong))
            {
                var tempA = (IndexedLong)(object)a;
                var tempB = (IndexedLong)(object)b;
                return tempA < tempB;
            }

            if (t == typeof(Single))
            {
                var tempA = (Single)(object)a;
                var tempB = (Single)(object)b;
                return tempA < tempB;
            }
            if (t == typeof(Decimal))
            {
                var tempA = (Decimal)(object)a;
                var tempB = (Decimal)(object)b;
                return tempA < tempB;
            }
            if (t == typeof(Int32))
            {
                var tempA = (Int32)(object)a;
                var tempB = (Int32)(object)b;
                return tempA < tempB;
            }
            if (t == typeof(Int16))
            {
                var tempA = (Int16)(object)a;
                var tempB = (Int16)(object)b;
                return tempA < tempB;
            }
            if (t == typeof(Int64))
            {
                var tempA = (Int64)(object)a;
                var tempB = (Int64)(object)b;
                return tempA < tempB;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Same dispatch as LessThan, using &lt;=.
        /// </summary>
        public static bool LessThanEqualTo<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var tempA = (Double)(object)a;
                var tempB = (Double)(object)b;
                return tempA <= tempB;
            }

            if (t == typeof(IndexedDouble))
            {
                var tempA = (IndexedDouble)(object)a;
                var tempB = (IndexedDouble)(object)b;
                return tempA <= tempB;
            }

            if (t == typeof(IndexedLong))
            {
                var tempA = (IndexedLong)(object)a;
                var tempB = (IndexedLong)(object)b;
                return tempA <= tempB;
            }

            if (t == typeof(Single))
            {
                var tempA = (Single)(object)a;
                var tempB = (Single)(object)b;
                return tempA <= tempB;
            }
            if (t == typeof(Decimal))
            {
                var tempA = (Decimal)(object)a;
                var tempB = (Decimal)(object)b;
                return tempA <= tempB;
            }
            if (t == typeof(Int32))
            {
                var tempA = (Int32)(object)a;
                var tempB = (Int32)(object)b;
                return tempA <= tempB;
            }
            if (t == typeof(Int16))
            {
                var tempA = (Int16)(object)a;
                var tempB = (Int16)(object)b;
                return tempA <= tempB;
            }
            if (t == typeof(Int64))
            {
                var tempA = (Int64)(object)a;
                var tempB = (Int64)(object)b;
                return tempA <= tempB;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }

        /// <summary>
        /// Same dispatch as LessThan, using &gt;.
        /// </summary>
        public static bool GreaterThan<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var tempA = (Double)(object)a;
                var tempB = (Double)(object)b;
                return tempA > tempB;
            }

            if (t == typeof(IndexedDouble))
            {
                var tempA = (IndexedDouble)(object)a;
                var tempB = (IndexedDouble)(object)b;
                return tempA > tempB;
            }

            if (t == typeof(IndexedLong))
            {
                var tempA = (IndexedLong)(object)a;
                var tempB = (IndexedLong)(object)b;
                return tempA > tempB;
            }

            if (t == typeof(Single))
            {
                var tempA = (Single)(object)a;
                var tempB = (Single)(object)b;
                return tempA > tempB;
            }
            if (t == typeof(Decimal))
            {
                var tempA = (Decimal)(object)a;
                var tempB = (Decimal)(object)b;
                return tempA > tempB;
            }
            if (t == typeof(Int32))
            {
                var tempA = (Int32)(object)a;
                var tempB = (Int32)(object)b;
                return tempA > tempB;
            }
            if (t == typeof(Int16))
            {
                var tempA = (Int16)(object)a;
                var tempB = (Int16)(object)b;
                return tempA > tempB;
            }
            if (t == typeof(Int64))
            {
                var tempA = (Int64)(object)a;
                var tempB = (Int64)(object)b;
                return tempA > tempB;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }

        /// <summary>
        /// Same dispatch as LessThan, using &gt;=. Because NaN comparisons return false,
        /// GreaterThanEqualTo(NaN, 1.0) and LessThan(NaN, 1.0) are both false. This method
        /// therefore cannot be replaced by negating LessThan for Double or Single.
        /// </summary>
        public static bool GreaterThanEqualTo<T>(T a, T b)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                var tempA = (Double)(object)a;
                var tempB = (Double)(object)b;
                return tempA >= tempB;
            }

            if (t == typeof(IndexedDouble))
            {
                var tempA = (IndexedDouble)(object)a;
                var tempB = (IndexedDouble)(object)b;
                return tempA >= tempB;
            }

            if (t == typeof(IndexedLong))
            {
                var tempA = (IndexedLong)(object)a;
                var tempB = (IndexedLong)(object)b;
                return tempA >= tempB;
            }

            if (t == typeof(Single))
            {
                var tempA = (Single)(object) a;
                var tempB = (Single)(object) b;
                return tempA >= tempB;
            }
            if (t == typeof(Decimal))
            {
                var tempA = (Decimal)(object) a;
                var tempB = (Decimal)(object) b;
                return tempA >= tempB;
            }
            if (t == typeof(Int32))
            {
                var tempA = (Int32)(object) a;
                var tempB = (Int32)(object) b;
                return tempA >= tempB;
            }
            if (t == typeof(Int16))
            {
                var tempA = (Int16)(object) a;
                var tempB = (Int16)(object) b;
                return tempA >= tempB;
            }
            if (t == typeof(Int64))
            {
                var tempA = (Int64)(object) a;
                var tempB = (Int64)(object) b;
                return tempA >= tempB;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
        /// <summary>
        /// Looks up a fixed byte count for a Type passed in, independent of X. Byte is listed here
        /// although the sentinel properties reject it. Any type not listed returns 0 instead of
        /// throwing, so a 0 result has to be treated as unsupported. For example,
        /// Sizeof(typeof(Complex)) returns 16.
        /// </summary>
        public static int Sizeof(Type XType)
        {
            int rval = 0;
            if (XType == typeof(Double))
            {
                rval = 8;
            }
            else if (XType == typeof(Int64))
            {
                rval = 8;
            }
            else if (XType == typeof(Int32))
            {
                rval = 4;
            }
            else if (XType == typeof(Int16))
            {
                rval = 2;
            }
            else if (XType == typeof(byte))
            {
                rval = 1;
            }
            else if (XType == typeof(Single))
            {
                rval = 4;
            }
            else if (XType == typeof(Decimal))
            {
                rval = 16;
            }
            else if (XType == typeof(Complex))
            {
                rval = 16;
            }
            else if (XType == typeof(IndexedDouble))
            {
                rval = 12;
            }
            else if (XType == typeof(IndexedLong))
            {
                rval = 12;
            }
            return rval;
        }
        /// <summary>
        /// Converts a value of T to Int64. Double, Single and Decimal truncate toward zero, so 2.9
        /// becomes 2 and -2.9 becomes -2. A Decimal outside the Int64 range throws
        /// OverflowException. Int32 and Int16 widen implicitly on return. The indexed types yield
        /// only their Indexer.
        /// </summary>
        public static Int64 ConvertToLong<T>(T a)
        {
            Type t = typeof(T);
            if (t == typeof(Complex))
                throw new BenchVueException(t + " Data Type is not supported !");

            if (t == typeof(Double))
            {
                // Casting a Double that is NaN or outside the Int64 range does not throw in an
                // unchecked context, and the resulting value is not specified by the language.
                return (Int64)((Double)(object)a);
            }

            if (t == typeof(Single))
            {
                return (Int64)((Single)(object)a);
            }
            if (t == typeof(Decimal))
            {
                return (Int64)((Decimal)(object)a);
            }
            if (t == typeof(Int32))
            {
                return (Int32)(object)a;
            }
            if (t == typeof(Int16))
            {
                return (Int16)(object)a;
            }
            if (t == typeof(Int64))
            {
                return (Int64)(object)a;
            }
            if (t == typeof(IndexedDouble))
            {
                // Only the Indexer is returned, the same part that SubtractToLong reports for the
                // indexed types.
                return ((IndexedDouble)(object)a).Indexer;
            }
            if (t == typeof (IndexedLong))
            {
                return ((IndexedLong)(object)a).Indexer;
            }
            throw new BenchVueException(t + " Data Type is not supported !");
        }
    }
}
