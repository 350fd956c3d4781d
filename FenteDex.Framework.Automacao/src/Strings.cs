/*
 * Static string extensions for three jobs: a two-hex-digit checksum that fills a "KK" placeholder
 * in outgoing frames, conversions between integers, BCD and byte lists written as space-separated
 * decimal values, and padding or truncation of text to a width. The methods keep no state.
 * Hexa_ToByte and BCD_ToByte both hand the byte split to ToStringByte, and Centralize builds its
 * result from two Space calls.
 */
namespace FenteDex.Framework.Automacao;

/// <summary>
/// Classe estendida de funcoes auxiliares para Strings
/// </summary>
public static class Strings
{
    public static string AddCheckSumToSend(this string str)
    {
        // Frames without the placeholder are returned unchanged.
        if (str.Contains("KK"))
        {
            // The checksum covers only the text before the first "KK", but Replace then puts it in
            // place of every "KK" in the string.
            string checkSum = GetCheckSum(str.Substring(0, str.IndexOf("KK")));
            str = str.Replace("KK", checkSum);
        }
        return str;
    }

    /// <summary>
    /// Método para verificar o CheckSum de uma determinada string
    /// </summary>
    /// <param name="str">String a ser verificada</param>
    public static string GetCheckSum(this string str)
    {
        int soma = 0;
        string sHex = string.Empty;

        for (int i = 0; i < str.Length; i++)
        {
            // Adds up each character's code, so "AB" gives 65 + 66 = 131.
            soma += Convert.ToChar(str.Substring(i, 1));
        }

        // Only the last two hex digits are kept: 131 becomes "83" and 0x1A3 becomes "A3". The sum
        // must be at least 16 so that two digits exist.
        sHex = soma.ToString("X");
        return sHex.Substring(sHex.Length - 2);
    }

    internal static bool IsNumeric(this string valor)
    {
        return decimal.TryParse(valor, out _);
    }

    public static string ToString_ForBCD(this byte Value, int Width)
    {
        int Value1 = Convert.ToInt32(Value);
        int Value2;
        // Writes the high and low nibbles as decimal digits side by side, so 0x37 (55) gives "37",
        // left-padded to Width.
        int lBCDH = Value1 / 16;
        int lBCDL = Value1 % 16;

        Value2 = int.Parse(string.Format("{0}{1}", lBCDH, lBCDL));
        return Value2.ToString().PadLeft(Width, '0');
    }

    public static string ToChar(this byte Value)
    {
        return Convert.ToChar(Value).ToString();
    }

    public static string ToByte_ForInt(this byte Value)
    {
        return Convert.ToInt32(Value).ToString();
    }

    public static string ToByte4Hexa_ForString(this string Val)
    {
        // Each character's code is turned into a hex string and parsed back, which leaves the code
        // itself. The four codes combine big-endian, with the first character as the highest byte,
        // so Val needs at least four characters.
        uint Valor1 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[0]))), 16);
        uint Valor2 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[1]))), 16);
        uint Valor3 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[2]))), 16);
        uint Valor4 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[3]))), 16);

        return ((Valor1 * 16777216) + (Valor2 * 65536) + (Valor3 * 256) + Valor4).ToString();
    }

    public static string ToByte2Hexa_ForString(this string Val)
    {
        uint Valor1 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[0]))), 16);
        uint Valor2 = Convert.ToUInt32(string.Format("{0:X}", Convert.ToInt32(Convert.ToChar(Val[1]))), 16);

        // Combines two codes big-endian, so "AB" gives 65 * 256 + 66 = 16706.
        return ((Valor1 * 256) + Valor2).ToString();
    }

    public static string Hexa_ToByte(this string Value, int bytes)
    {
        // Separators are removed before parsing. For example, "1.000" becomes 1000, which is hex
        // "3E8"; with bytes 2 it pads to "03E8" and gives "3 232".
        Value = Convert.ToInt32(Value.Replace(".", string.Empty).Replace(",", string.Empty)).ToString("X").PadLeft(bytes * 2, '0');
        return ToStringByte(Value, bytes);
    }

    public static string BCD_ToByte(this string Value, int bytes)
    {
        Value = Value.Replace(".", string.Empty).Replace(",", string.Empty);

        int Value1 = Convert.ToInt32(Value);

        // Each decimal digit becomes one BCD nibble: ToStringByte reads the digits as hex, so 37
        // gives the byte 0x37.
        return ToStringByte(Value1.ToString(), bytes);
    }

    /// <summary>
    /// Retorna um valor inteiro armazenados em Bytes
    /// </summary>
    /// <param name="Value">Valor</param>
    /// <param name="bytes">Quantidade de bytes utilizados</param>
    public static string ToStringByte(this string Value, int bytes)
    {
        StringBuilder sb = new StringBuilder();
        Value = Value.Replace(".", string.Empty).Replace(",", string.Empty);   // Apenas por precaução ;)
        // Pads on the left to two hex digits per byte. A longer Value is not cut, so more byte
        // values come out.
        Value = Value.PadLeft(bytes * 2, '0');

        for (int i = 0; i < Value.Length; i += 2)
        {
            // Each hex pair is written back as its decimal byte value.
            sb.AppendFormat("{0} ", byte.Parse(Value.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
        }

        return sb.ToString().TrimEnd();
    }

    public static string IntToBcd(this string intValor, int bytes)
    {
        int dezena = 0;
        int unidade = 0;
        dezena = int.Parse(intValor) / 10;
        unidade = int.Parse(intValor) % 10;
        // Puts the tens in the high nibble and the units in the low one, so "37" gives 3 * 16 + 7
        // = 55. From 160 upward the result exceeds 255, and Convert.ToByte throws
        // OverflowException.
        dezena = (dezena * 16) + unidade;
        return Convert.ToByte(dezena.ToString()).ToString();
    }

    /// <summary>
    /// Reads the enum member's field and returns the CustomDataType of its DataTypeAttribute if it
    /// has one, and the member name otherwise.
    /// </summary>
    public static string GetTypeAttribute(this Enum value)
    {
        //retornar a descrição do enumerator
        if (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DataAnnotations.DataTypeAttribute)) is System.ComponentModel.DataAnnotations.DataTypeAttribute attr)
            return attr.CustomDataType;
        else
            return value.ToString();
    }

    public static string SubstringLenght(this string value, int lenght)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        // Truncates to at most lenght characters.
        if (value.Length <= lenght)
            return value;
        else
            return value[..lenght];
    }

    public static string Centralize(this string value, int lenght)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        int lenD = 0;
        int lenE = 0;
        if (value.Length > lenght)
            value = value[..lenght];
        int calculeLenght = lenght - value.Length;
        // Padding is added only when at least four spaces are missing. With lenght 10, "abc"
        // leaves 7, so it gets 3 spaces before and 4 after. "abcdefgh" leaves 2 and is returned
        // unpadded.
        if (calculeLenght / 2 > 1)
        {
            lenD = calculeLenght / 2;
            lenE = calculeLenght - lenD;
        }

        return value.Space(lenD, " ", true).Space(lenE, " ", false);
    }

    public static string LenghtSpace(this string value, int len, string chr = " ", bool isLeft = false)
    {
        string str = string.Empty;
        // Values longer than len are returned whole, not truncated. When isLeft is true the fill
        // goes before the value, which right-aligns it.
        if (value.Length > len)
            len = 0;
        else
            len = len - value.Length;
        // chr is repeated len times, so a chr longer than one character makes the result longer
        // than len.
        for (int i = 1; i <= len; i++)
        {
            str += chr;
        }

        if (isLeft)
            str += value;
        else
            str = value + str;

        return str;
    }

    public static string Space(this string value, int len, string chr, bool isLeft)
    {
        string str = string.Empty;

        for (int i = 1; i <= len; i++)
        {
            str += chr;
        }

        if (isLeft)
            str += value;
        else
            str = value + str;

        return str;
    }
}
