/*
 * Data record with no behavior: identifiers, a timestamp, two flags, a list of payment-form pairs,
 * and quantity and value figures, all held in settable auto-properties.
 */
using System;
using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Abastecimentos
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Bico { get; set; }
        public DateTime DataHora { get; set;
        }

        public string Descricao { get; set; } 
        public string IDCliente { get; set; }
        public string IDFuncionario { get; set; }
        public string IdProduto { get; set; }

        public bool IsCartaoCoringa { get; set; }
        public bool IsUtilizado { get; set; }
        public string IDIdentFID_Cliente { get; set; }
        /// <summary>
        /// Each entry pairs a code string with a payment-form enum value. Tuple element names exist
        /// only at compile time, so Json.NET writes entries as Item1 and Item2. The list stays null
        /// until a caller assigns one.
        /// </summary>
        public List<(string idCodigo, enum_BeltaDex_FormasPgto eEnum)> FormasPagto { get; set; }

        public double Qtde { get; set; } 
        public double QtdeEstoqueAtual { get; set; }
        public decimal Valor { get; set; }

        #endregion
    }
}
