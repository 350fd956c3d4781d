/*
 * Attribute that tags a member with a prompt text, a flag and an answer kind, and turns that kind
 * into a short terminal command string. Reading Command calls PrintCmd with the current
 * TypeAnsher. PrintCmd joins codes obtained through GetStringValue on the private command and
 * format enums with fixed lengths and masks. An unset TypeAnsher defaults to 0, which is
 * ChoiceNumber.
 */
using System;
using System.ComponentModel;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.Infra
{
    [AttributeUsage(AttributeTargets.All)]
    public class TwcAtt : Attribute
    {
        /// <summary>
        /// Answer kinds run from 0 to 13; the aliases below reuse those values, so once stored an
        /// alias cannot be told apart from its target and PrintCmd emits the target's command. For
        /// example, Menu, Int, Number and ComboBox all print the ChoiceNumber string.
        /// </summary>
        public enum Enum_Ansher : int
        {
            ChoiceNumber = 0,
            KM = 1,
            Placa = 2,
            Bico = 3,
            Valor = 4,
            ValorComCasa = 5,
            LerCodigoBarra = 6,
            CodigoBarraDigitado = 7,
            CpfCnpj = 8,
            LerIdentifid = 9,
            Senha = 10,
            PressetValor = 11,
            PressetQtde = 12,
            CodigoCliente = 13,

            // Names used by the terminal scripts (012): aliases of the kinds above.
            Menu = ChoiceNumber,
            Int = ChoiceNumber,
            Number = ChoiceNumber,
            ComboBox = ChoiceNumber,
            Numeric = Bico,
            Km = KM,
            Alphanumeric = CodigoBarraDigitado,
            Free_TYPE = CodigoBarraDigitado,
            CodBarra = LerCodigoBarra,
            Enter = LerCodigoBarra,
            CPF_CNPJ = CpfCnpj,
            Funcionario = LerIdentifid,
            Ident = LerIdentifid,
            CargaInterna = LerIdentifid,
            CodigoIntegrador = CodigoCliente,
            Decimal = PressetValor,
            Float = PressetQtde,
        }

        /// <summary>
        /// Each member carries a short code in a Description attribute, repeated in the trailing
        /// comment; PrintCmd uses these members only through GetStringValue, never through their
        /// integer values.
        /// </summary>
        private enum Enum_Command : int
        {
            [Description("E")]
            Escreve = 0,//E
            [Description("C|KN")]
            LerIdentifid = 1,//C|KN
            [Description("B")]
            LerCodigoBarra = 2,//B
        }
        private enum Enum_Format : int
        {
            [Description("C")]
            CpfCnpj = 0,//C
            [Description("M")]
            Mascarado = 1,//M
            [Description("N")]
            Numerico = 2,//N
            [Description("S")]
            Alfa = 3,//S
            [Description("A")]
            AlfaNumerico = 4,//A
            [Description("$")]
            PressetValor = 5,//$
            [Description("V")]
            PressetQtde = 6,//V
        }

        public string Display { get; set; }
        public bool IsObg { get; set; }

        public Enum_Ansher TypeAnsher { get; set; }

        /// <summary>
        /// Computed on every read, so changing TypeAnsher changes Command at once; nothing is
        /// cached.
        /// </summary>
        public string Command { get { return PrintCmd(TypeAnsher); } }


        public string PrintCmd(Enum_Ansher ansher)
        {
            switch (ansher)
            {
                // Inside these interpolated strings a braced number is an expression, so {0}
                // inserts the digit 0 and {2} inserts 2: "06{0}" becomes "060" and "06{2}" becomes
                // "062".
                case Enum_Ansher.ChoiceNumber:
                    {
                        return $"R|T1    Escolha a opcao: |{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}01{0}";
                    }
                case Enum_Ansher.KM:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}08{0}";
                    }
                case Enum_Ansher.Placa:
                    {
                        // Masked entries end with a literal pattern instead of an inserted digit;
                        // Senha below has the same shape, with six K characters.
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Mascarado.GetStringValue()}08SSS-NNNN";
                    }
                case Enum_Ansher.Bico:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}02{0}";
                    }
                case Enum_Ansher.Valor:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}06{0}";
                    }
                case Enum_Ansher.ValorComCasa:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}06{2}";
                    }
                case Enum_Ansher.LerCodigoBarra:
                    {
                        return $"{Enum_Command.LerCodigoBarra.GetStringValue()}";
                    }
                case Enum_Ansher.CodigoBarraDigitado:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}14{0}";
                    }
                case Enum_Ansher.CpfCnpj:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.CpfCnpj.GetStringValue()}";
                    }
                case Enum_Ansher.LerIdentifid:
                    {
                        return $"{Enum_Command.LerIdentifid.GetStringValue()}";
                    }
                case Enum_Ansher.Senha:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Mascarado.GetStringValue()}06KKKKKK";
                    }
                case Enum_Ansher.PressetValor:
                    {
                        // Preset kinds start with the literal 20 instead of a command code,
                        // followed by the format code and five zeros.
                        return $"20{Enum_Format.PressetValor.GetStringValue()}00000";
                    }
                case Enum_Ansher.PressetQtde:
                    {
                        return $"20{Enum_Format.PressetQtde.GetStringValue()}00000";
                    }
                case Enum_Ansher.CodigoCliente:
                    {
                        return $"{Enum_Command.Escreve.GetStringValue()}{Enum_Format.Numerico.GetStringValue()}06{0}";
                    }
                // Values outside 0 to 13, such as an out-of-range integer cast to the enum, yield
                // an empty command.
                default:
                    return "";
            }
        }

    }
}
