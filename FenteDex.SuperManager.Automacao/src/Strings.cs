using System.Text;

namespace FenteDex.SuperManager.Automacao
{
    public static class Strings
    {
        /// <summary>
        /// Replaces every "KK" with the checksum of the text before the first one, e.g.
        /// "&amp;T03LKK" gets the checksum of "&amp;T03L".
        /// </summary>
        public static string AddCheckSumToSend(this string str)
        {
            string check_sum;
            if (str.Contains("KK"))
            {
                check_sum = str.Substring(0, str.IndexOf("KK")).GetCheckSum();
                str = str.Replace("KK", check_sum);
            }

            return str;
        }

        public static string GetCheckSum(this string str)
        {
            int soma = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // Adds up the character codes and keeps the last two hex digits, e.g. "AB" is 65 +
                // 66 = 131 = "83". If the sum is below 16, hexadecimal has only one digit and
                // Substring throws; an empty string also throws.
                soma = soma + System.Convert.ToChar(str.Substring(i, 1));
            }

            string hexadecimal = soma.ToString("X");
            return hexadecimal.Substring(hexadecimal.Length - 2);
        }

        /// <summary>
        /// Verifica se uma string é numerica
        /// </summary>
        /// <param name="valor">String a ser avaliada</param>
        /// <returns>Resposta da avaliação</returns>
        public static bool IsNumeric(this string valor)
        {
            decimal decimalValue;
            // Uses the current culture, so whether "," or "." counts as the decimal point depends
            // on the machine.
            if (decimal.TryParse(valor, out decimalValue))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Transforma um valor vindo em BCD em int
        /// </summary>
        /// <param name="Value">Valor em byte vindo do gerenciador</param>
        /// <param name="Width">define o tamanho maximo do numero</param>
        /// <returns></returns>
        public static string ToString_ForBCD(this byte Value, int Width)
        {

            int valor1 = System.Convert.ToInt32(Value);
            int valor2;
            // Reads the two nibbles as decimal digits, e.g. 0x25 gives "25". A nibble above 9
            // produces two digits, e.g. 0x1A gives "110".
            int Hi_Nibble = valor1 / 16;
            int Lo_Nibble = valor1 % 16;
            valor2 = int.Parse(string.Format("{0}{1}", Hi_Nibble, Lo_Nibble)); 
            return valor2.ToString().PadLeft(Width, '0');
        }
        /// <summary>
        /// Converte um byte em char
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string ToChar(this byte Value)
        {
            return System.Convert.ToChar(Value).ToString();
        }

        /// <summary>
        /// Converte um byte em inteiro
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string ToByte_ForInt(this byte Value)
        {
            return System.Convert.ToInt32(Value).ToString();
        }

        /// <summary>
        /// Converte uma sting formada por 4 bytes de caracteres em um dado tipo int
        /// </summary>
        /// <param name="Val"></param>
        /// <returns></returns>
        public static string ToByte4Hexa_ForString(this string Val)
        {
            uint dig0 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[0]))), 16);
            uint dig1 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[1]))), 16);
            uint dig2 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[2]))), 16);
            uint dig3 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[3]))), 16);
            uint dig = dig0 * 256 * 256 * 256 + dig1 * 256 * 256 + dig2 * 256 + dig3;

            return dig.ToString();
        }
          /// <summary>
        /// Converte uma sting formada por 2 bytes de caracteres em um dado tipo int
        /// </summary>
        /// <param name="Val"></param>
        /// <returns></returns>
        public static string ToByte2Hexa_ForString(this string Val)
        {
            uint dig0 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[0]))), 16);
            uint dig1 = System.Convert.ToUInt32(string.Format("{0:X}", System.Convert.ToInt32(System.Convert.ToChar(Val[1]))), 16);

            uint dig = dig0 * 256 + dig1;

            return dig.ToString();
        }

        /// <summary>
        /// Converte um numero hexa em bytes formatado da forma 43 3C 
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string Hexa_ToByte(this string Value, int bytes)
        {
            // Removes separators, converts to hex and pads it to bytes*2 digits, e.g. "3,00" with
            // 2 bytes gives 300, then "012C", then "1 44". Each pair is printed as a decimal byte
            // value.
            return ToStringByte(System.Convert.ToInt32(Value.Replace(".", string.Empty).Replace(",", string.Empty)).ToString("X").PadLeft(bytes * 2, '0'), bytes);
        }

        /// <summary>
        /// Converte um numero BCD em bytes formatado da forma 43 3C 
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string BCD_ToByte(this string Value, int bytes)
        {
            Value = Value.Replace(".", string.Empty).Replace(",", string.Empty);
            int valor1 = System.Convert.ToInt32(Value);
            // Each decimal digit becomes one BCD nibble, e.g. "37" is written as the byte 0x37.
            return ToStringByte(valor1.ToString(), bytes);


        }

        /// <summary>
        /// Converte uma string e bytes formatado da forma 43 3C 
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string ToStringByte(this string Value, int bytes)
        {

            StringBuilder builder = new StringBuilder();
            Value = Value.Replace(".", string.Empty).Replace(",", string.Empty);
            Value = Value.PadLeft(bytes * 2, '0');

            for (int i = 0; i < Value.Length; i += 2)
            {
                // Each hex pair is written as its decimal value with spaces between them, e.g.
                // "433C" gives "67 60".
                builder.AppendFormat("{0} ", byte.Parse(Value.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            return builder.ToString().TrimEnd();
        }


        public static string IntToBcd(this string intValor, int bytes)
        {
            int dez = 0;
            int uni = 0;

            // Packs a two-digit number into BCD, e.g. "42" gives 0x42 = "66". Values of 160 or
            // more exceed a byte and make ToByte throw. The bytes parameter is ignored.
            dez = int.Parse(intValor) / 10;
                uni = int.Parse(intValor) % 10;
            dez = (dez * 16) + uni;
                return System.Convert.ToByte(dez.ToString()).ToString();
        }

        /// <summary>
        /// Retorna o atributo DataTypeAttribute da enum
        /// </summary>
        /// <param name="value">Enum</param>
        /// <returns></returns>
        public static string GetTypeAttribute(this System.Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());
            System.ComponentModel.DataAnnotations.DataTypeAttribute[] attributes = (System.ComponentModel.DataAnnotations.DataTypeAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DataTypeAttribute), false);
            // Returns the enum name when the member has no DataType attribute.
            if (attributes != null &&
                attributes.Length > 0)
                return attributes[0].CustomDataType;
            else
                return value.ToString();
        }

        /// <summary>
        /// Retorna parte de uma string com determinado tamanho
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght"></param>
        /// <returns></returns>
        public static string SubstringLenght(this string value, int lenght)
        {
            if (string.IsNullOrEmpty(value)) 
                return string.Empty;
            else if (value.Length <= lenght) 
                return value;

            return value.Substring(0, lenght);
        }

       /// <summary>
        /// Retorna parte das ultimas posiçoes de uma string  com determinado tamanho
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght"></param>
        /// <returns></returns>
        public static string Right(this string value, int lenght)
        {
            string computa = string.Empty;
            // Walks the string backwards, so the result is the last lenght characters, or the
            // whole string when it is shorter.
            for (int inicio = value.Length - 1; inicio >= 0; inicio--)
                if (computa.Length < lenght)
                    computa = value.Substring(inicio, 1) + computa;
            return computa;
        }

        /// <summary>
        /// Centraliza um texto em na string com tamanho da variavel lenght
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght"></param>
        /// <returns></returns>
        public static string Centralize(this string value, int lenght)
        {
            if (string.IsNullOrEmpty(value)) 
                return string.Empty;

            int esquerda = 0, direita = 0, sobra = 0;

            if (value.Length > lenght) 
                value = value.Substring(0, lenght);

            sobra = lenght - value.Length;

            // Padding is added only when the space left over is 4 or more; with 0 to 3 spare
            // characters the text is returned unpadded. An odd spare character goes to the right.
            if (sobra / 2 > 1)
            { 
                esquerda = sobra / 2; 
                direita = sobra - esquerda; 
            }

            return
                Space(Space(value, esquerda, " ", true), direita, " ", false);
        }

        /// <summary>
        /// Move as posições de um texto na string com tamanho da variavel len
        /// </summary>
        /// <param name="value"></param>
        /// <param name="len"></param>
        /// <param name="chr"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        public static string LenghtSpace(this string value, int len, string chr, bool isLeft)
        {
            string spaces = string.Empty;

            // Text longer than len is returned unchanged, not cut.
            if (value.Length > len) 
                len = 0;
            else 
                len -= value.Length;

            for (int i = 1; i <= len; i++) 
                spaces += chr;

            if (isLeft) 
                spaces += value;
            else 
                spaces = value + spaces;

            return spaces;
        }

        /// <summary>
        /// Coloca espaços em um texto na string com tamanho da variavel len
        /// </summary>
        /// <param name="value"></param>
        /// <param name="len"></param>
        /// <param name="chr"></param>
        /// <param name="isLeft"></param>
        /// <returns></returns>
        public static string Space(this string value, int len, string chr, bool isLeft)
        {
            string spaces = string.Empty;

            for (int i = 1; i <= len; i++) 
                spaces += chr;

            if (isLeft)
                spaces += value;
            else 
                spaces = value + spaces;

            return spaces;
        }
    }
}
