using System;
using System.Text;

namespace FenteDex.DatabaseConversion.Library
{
    public static class Resources
    {
        /// <summary>
        /// Remove os caracters codigos, limpando todas as letras e cacteres de pontuação
        /// </summary>
        public static string RemoveCaracterCodigo(this string value)
        {
            StringBuilder builder = new StringBuilder();
            // A null value throws here; an empty or digit-free string returns an empty string.
            foreach (char item in value)
            {
                // Char.IsNumber also accepts non-ASCII numerals such as superscripts and
                // fractions, so the result may hold more than 0-9; "12.345-6" becomes "123456".
                if (Char.IsNumber(item)) builder.Append(item);
            }
            return builder.ToString();
        }

        public enum EnumPosition
        {
            /// <summary>
            /// Explicit numbers give the wizard step order; keep them stable if stored or compared.
            /// </summary>
            Origem = 0,
            OrigemFind = 1,
            Destino = 2,
            Resume = 3,
            Execution = 4,
            // The same five wizard steps under the names the conversion view model uses.
            Inicial = Origem,
            CampoOrigem = OrigemFind,
            CampoOrigemCredenciais = Destino,
            CampoDestinoCredenciais = Resume,
            Conversao = Execution,
        }

        public enum Enum_BD
        {
            FireBird = 0,
            Oracle = 1,
            PostGree = 2,
            SQLServer = 3,
        }

        public enum Enum_Program
        {
            /// <summary>
            /// Values are implicit from 0 in declaration order, so inserting members renumbers the
            /// rest.
            /// </summary>
            AutoSystem,
            ClippStore,
            Opcao,
            Petros,
            Seller,
            SelteDor,
            BeltaDex,
            Ionics,
            ResendePdv,
            ResendeRetaguarda
        }
    }
}
