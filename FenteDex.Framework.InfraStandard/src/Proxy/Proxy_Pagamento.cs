/*
 * Records one payment within a sale: form, card, acquirer, integrator, operator and bank
 * identifiers, request and response JSON, amounts, receipt texts, authorization data and status
 * flags. The one computed member adds the adjustment to the amount due and is left out of JSON
 * output. Clone returns a shallow copy.
 */
using System;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Pagamento : ICloneable
    {
        #region Propriedades

        public int ID { get; set; }
        public int? IDCartaoBD { get; set; }
        public int ContaId { get; set; }
        public string OrderID { get; set; }
        public string OrderIDAdq { get; set; }

        public enum_BeltaDex_FormasPgto IdFormaPgto { get; set; }
        public int IdFormaPgtoAdq { get; set; }
        public int IdIntegradora { get; set; }
        public int IdOperadora { get; set; }
        public int IdBanco { get; set; }

        public string JsonReq { get; set; }
        public string JsonResp { get; set; }

        /// <summary>
        /// Signed adjustment: Valor_PagarLiquido adds it to Valor_Pagar, so a negative value lowers
        /// the net amount.
        /// </summary>
        public decimal Valor_AD { get; set; }
        public decimal Valor_Pagar { get; set; }
        public decimal Valor_Recebido { get; set; }
        public decimal PercentualNoTotal { get; set; }

        public string ViaCliente { get; set; }
        public string ViaEstabelecimento { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string NSU { get; set; }
        public string NSUCancelamento { get; set; }
        /// <summary>
        /// Held as text rather than DateTime, so its format is whatever the producer wrote.
        /// </summary>
        public string DataHora { get; set; }
        public string TipoCartao { get; set; }
        public string NumeroParcelas { get; set; }
        public string NomeCartaoCompleto { get; set; }
        public string NomeCartao { get; set; }
        public string HistoricoT011 { get; set; }
        public string Adquirinte { get; set; }
        public string MensagemOperacao { get; set; }

        public bool IsPrintOpen { get; set; }
        public bool IsCancelado { get; set; }
        public bool IsAutorizado { get; set; }

        public int IdFuncionario { get; set; }
        public int IdCaixa { get; set; }
        public int IdStatus { get; set; }
        public string NomeEstacao { get; set; }
        public string NomeFuncionario { get; set; }
        public string Turno { get; set; }

        public decimal QtdItens { get; set; }

        #endregion

        #region Funcoes

        [JsonIgnoreAttribute]
        public decimal Valor_PagarLiquido
        {
            // Worked out again on every read, so it always follows both fields. For example,
            // Valor_Pagar 100.00 and Valor_AD -5.00 give 95.00.
            get { return (Valor_Pagar + Valor_AD); }
        }

        public object Clone()
        {
            // MemberwiseClone copies each field. All members here are value types, enums or
            // immutable strings, so changing the copy's properties leaves the source unchanged.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
