/*
 * One sale line whose state is only its auto-properties: codes, meter readings, quantity,
 * surcharge and discount amounts at sale and item level as doubles, and unit prices as decimals.
 * Seven computed members cast the double amounts to decimal and combine them. They are worked out
 * again on each read and kept out of JSON output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Vendas
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Codigo_Cliente { get; set; }
        public int? Codigo_Item { get; set; }
        public string Codigo_Produto { get; set; }
        public string DataHoraMovimento { get; set; }
        public string Descricao { get; set; }
        public bool Desconto { get; set; }
        public double EncerranteInicial { get; set; }
        public double EncerranteFinal { get; set; }
        /// <summary>
        /// Tuple element names aren't kept at run time, so Json.NET writes each pair as Item1 and
        /// Item2.
        /// </summary>
        public List<(string idCodigo, enum_BeltaDex_FormasPgto eEnum)> FormasPagto { get; set; }
        public int? IdAbastecimento { get; set; }
        public string IDIdentFID { get; set; }
        public string IDIdentFID_Cliente { get; set; }
        public string IDProduto { get; set; }
        public bool IsCartaoCoringa { get; set; }
        public double LeituraDoEncerrante { get; set; }
        public double Qtde { get; set; }
        public string Tipo { get; set; }
        public double Valor_Acrescimo { get; set; }
        public double Valor_Acrescimo_Item { get; set; }
        public double Valor_Desconto { get; set; }
        public double Valor_Desconto_Item { get; set; }
        public double Valor_Venda { get; set; }
        public string strAbastecimento { get; set; }
        public string Unidade { get; set; }
        public decimal Valor_Unitario { get; set; }
        public decimal Valor_Unitario_Original { get; set; }
        public decimal ValorUnitarioClienteEspecial { get; set; }
        public decimal PercentualNoTotal { get; set; }
        public double Percentual_Desconto { get; set; }

        [JsonIgnoreAttribute]
        public decimal Valor_Liquido { get { return (decimal)Valor_Venda + Valor_AD_NoItem; } }
        [JsonIgnoreAttribute]
        public decimal Valor_LiquidoTotal { get { return (decimal)Valor_Venda + Valor_AD_Total; } }
        [JsonIgnoreAttribute]
        public decimal Valor_AD { get { return (decimal)Valor_Acrescimo - (decimal)Valor_Desconto; } }
        [JsonIgnoreAttribute]
        public decimal Valor_AD_NoItem { get { return (decimal)Valor_Acrescimo_Item - (decimal)Valor_Desconto_Item; } }
        /// <summary>
        /// Combines the two totals below, so it equals Valor_AD plus Valor_AD_NoItem.
        /// </summary>
        [JsonIgnoreAttribute]
        public decimal Valor_AD_Total { get { return (decimal)Valor_Acrescimo_Total - (decimal)Valor_Desconto_Total; } }
        [JsonIgnoreAttribute]
        public decimal Valor_Acrescimo_Total { get { return (decimal)Valor_Acrescimo + (decimal)Valor_Acrescimo_Item; } }
        [JsonIgnoreAttribute]
        public decimal Valor_Desconto_Total { get { return (decimal)Valor_Desconto + (decimal)Valor_Desconto_Item; } }
        #endregion
    }
}
