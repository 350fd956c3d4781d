/*
 * Small helpers for bytes and byte arrays: testing one bit, joining arrays into a new one, and
 * loading an Image from raw bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace FenteDex.Framework.Infra.Extensions
{
  public static class Byte
  {
    /// <summary>
    /// Offset 0 is the least significant bit; IsBitNotSet below is the exact negation.
    /// </summary>
    public static bool IsBitSet(this byte b, int offset)
    {
      return (b & (1 << offset)) != 0;
    }

    public static bool IsBitNotSet(this byte b, int offset)
    {
      return (b & (1 << offset)) == 0;
    }

    public static byte[] AddBytes(this byte[] bArray, string Value)
    {
      // ASCII encoding turns any character above 127 into '?'.
      return AddBytes(bArray, Encoding.ASCII.GetBytes(Value));
    }

    public static byte[] AddBytes(this byte[] bArray, byte[] newByte)
    {
      MemoryStream stream = new MemoryStream();
      stream.Write(bArray, 0, bArray.Length);
      stream.Write(newByte, 0, newByte.Length);
      return stream.ToArray();
    }

    public static byte[] AddByte(this byte[] bArray, byte newByte)
    {
      byte[] newArray = new byte[bArray.Length + 1];
      // Copying at index 1 puts the new byte first, so this prepends: {5, 6} with 9 gives {9, 5,
      // 6}.
      bArray.CopyTo(newArray, 1);
      newArray[0] = newByte;
      return newArray;
    }

    /// <summary>
    /// The image is created from a stream that stays open for the image's lifetime.
    /// </summary>
    public static Image ToImage(this byte[] byteArrayIn)
    {
      MemoryStream ms = new MemoryStream(byteArrayIn);
      return Image.FromStream(ms);
    }
  }
}
