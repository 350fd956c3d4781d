/*
 * Concatenates any number of byte arrays, in argument order, into one new array by appending each
 * to a ByteArrayBuilder.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    using System;

    public static class ByteSplicer
    {
        public static byte[] Combine(params object[] byteArrays)
        {
            var builder = new ByteArrayBuilder();
            foreach (object byteArray in byteArrays)
            {
                // Any argument that is not a byte array, null included, throws ArgumentException
                // and no result is returned.
                if (!(byteArray is byte[]))
                {
                    throw new ArgumentException("All passed in objects must be byte arrays.");
                }

                builder.Append((byte[])byteArray);
            }
            return builder.ToArray();
        }
    }
}
