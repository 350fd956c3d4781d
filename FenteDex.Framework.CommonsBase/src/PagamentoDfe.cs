/*
 * Holds one payment entry as a plain property bag: an identifier, an optional card record key, the
 * payment form, the amount and card authorization details as text.
 */
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.CommonsBase
{
    internal class PagamentoDfe
    {

        public int ID { get; set; }
        public int? IDCartaoBD { get; set; }
        public enum_BeltaDex_FormasPgto IdFormaPgto { get; set; }
        public decimal Valor { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string NSU { get; set; }
        public string NumeroParcelas { get; set; }
        public string NomeCartao { get; set; }
    }
}
