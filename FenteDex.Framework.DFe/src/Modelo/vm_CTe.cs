/*
 * Holds a CT-e in a flat, display-oriented form: header identification, service and cargo values,
 * ICMS figures, complementary texts, the parties involved and the cargo, service and document
 * lists. The constructor creates an empty instance for every party, for the tax calculation and
 * for each list, so a reader can set fields on them or add items directly. Strings and the
 * nullable dates stay null until assigned.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_CTe
    {
        #region Propriedades Cabeçalho
        public string ChaveAcesso { get; set; }
        public string Protocolo { get; set; }
        public Int64 Numero { get; set; }
        public Int64 Serie { get; set; }
        public string Modelo { get; set; }
        public string UrlConsultaChaveAcesso { get; set; }
        public string UrlConsultaQrCode { get; set; }
        #endregion

        #region Propriedades CTe
        public string NaturezaOperacao { get; set; }
        public string TipoServico { get; set; } //0-Normal 1-Substituido 2-Complemento 3-Ajuste
        public string TomadorServico { get; set; }//0 - Remetente; 1 - Expedidor ; 2 - Recebedor; 3 - Destinatario
        public string IdModal { get; set; }
        public string Modal { get; set; }
        public string RNTC { get; set; }
        public string TipoCTe { get; set; }
        public string Prestacao_Origem { get; set; }
        public string Prestacao_Destino { get; set; }
        public string ProdutoPredominante { get; set; }
        public string OutrasCaractDaCarga { get; set; }
        /// <summary>
        /// Monetary amounts are kept as double and start at zero until a reader sets them.
        /// </summary>
        public double ValorDaCarga { get; set; }
        public double ValorDoServico { get; set; }
        public double ValorReceber { get; set; }
        public string SubstituicaoTributaria { get; set; }
        public double BC_Icms { get; set; }
        public double Aliq_Icms { get; set; }
        public double Valor_Icms { get; set; }
        public double Reducao_BC_Icms { get; set; }
        public double ST_Icms { get; set; }
        #endregion

        #region Propriedades Auxiliares
        public bool IsIndicadorCteGlobalizado { get; set; }
        #endregion

        #region Informações Complementares
        public string UsoExclusivoEmissor { get; set; }
        public string ReservadoAoFisco { get; set; }
        public string Observacoes { get; set; }
        #endregion

        /// <summary>
        /// These dates are nullable, so an absent date stays null instead of taking a default
        /// value.
        /// </summary>
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataHoraContingencia { get; set; }
        public DateTime? DataHoraRecebimento { get; set; }

        /// <summary>
        /// Each party is created as its own EmpresaViewModel in the constructor, so filling one
        /// never changes another.
        /// </summary>
        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Remetente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        public EmpresaViewModel Expedidor { get; set; }
        public EmpresaViewModel Recebedor { get; set; }
        public EmpresaViewModel Tomador { get; set; }
        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<EventosViewModel> Eventos { get; set; }

        #region Rodoviario
        /// <summary>
        /// Each cargo quantity is one QuantidadeValorViewModel entry, and the list may hold any
        /// number of them, including none.
        /// </summary>
        public List<QuantidadeValorViewModel> CargaQtdes { get; set; }
        #endregion

        /// <summary>
        /// Uses the same item type as CargaQtdes but is kept outside the Rodoviario region.
        /// </summary>
        public List<QuantidadeValorViewModel> ComposicaoServico { get; set; }
        public List<DocumentoViewModel> Documentos { get; set; }

        /// <summary>
        /// Replacing any of these with null after construction removes that guarantee, so callers
        /// that assign them should pass empty instances instead.
        /// </summary>
        public vm_CTe()
        {
            this.CalculoImposto = new CalculoImpostoViewModel();
            this.Eventos = new List<EventosViewModel>();
            this.Emitente = new EmpresaViewModel();
            this.Remetente = new EmpresaViewModel();
            this.Destinatario = new EmpresaViewModel();
            this.Expedidor = new EmpresaViewModel();
            this.Recebedor = new EmpresaViewModel();
            this.Tomador = new EmpresaViewModel();
            this.CargaQtdes = new List<QuantidadeValorViewModel>();
            this.ComposicaoServico = new List<QuantidadeValorViewModel>();
            this.Documentos = new List<DocumentoViewModel>();
        }
    }
}
