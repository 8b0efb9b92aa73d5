// Stand-in for the outside messaging library Keysight.CommunicationsFabric (namespace
// Keysight.CommunicationsFabric.Protocol): the argument containers and the value types that
// travel in them, as far as this repository's code calls them.
using System.Collections.Generic;
using System.Numerics;

namespace Keysight.CommunicationsFabric.Protocol
{
    /// <summary>
    /// Named arguments of a message.
    /// </summary>
    public class ArgMap : Dictionary<string, object>
    {
    }

    /// <summary>
    /// An ordered list of arguments.
    /// </summary>
    public class ArgList : List<object>
    {
    }

    public static class ComplexArgExtensions
    {
        public static ArgMap ToArgArray(this Complex value)
        {
            return new ArgMap { { "Real", value.Real }, { "Imaginary", value.Imaginary } };
        }

        public static Complex ToComplex(this ArgMap map)
        {
            return new Complex((double)map["Real"], (double)map["Imaginary"]);
        }
    }
}
