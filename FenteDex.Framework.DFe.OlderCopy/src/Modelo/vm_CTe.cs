/*
 * Holds the data of one CTe: identification, route, cargo and service values, ICMS figures, notes,
 * timestamps and six party records, plus lists of events, cargo quantities, service composition
 * and referenced documents. The constructor creates every nested object and list, so callers can
 * fill them or append to them without null checks. Strings and nullable dates start null, and
 * numeric fields start at zero.
 */
using System;
using System.Collections.Generic;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_CTe
    {
        #region Variáveis

        private int _tipoCTe;
        private int _tipoServico;
        private int _tomadorServico;
        private int _modal;

        #endregion

        #region Propriedades

        public string ChaveAcesso { get; set; }
        public string Protocolo { get; set; }
        public long Numero { get; set; }
        public long Serie { get; set; }
        public string Modelo { get; set; }
        public string UrlConsultaChaveAcesso { get; set; }
        public string UrlConsultaQrCode { get; set; }
        public string NaturezaOperacao { get; set; }
        public string TipoServico { get; set; }
        public string TomadorServico { get; set; }
        public string IdModal { get; set; }
        public string Modal { get; set; }
        public string RNTC { get; set; }
        public string TipoCTe { get; set; }
        public string Prestacao_Origem { get; set; }
        public string Prestacao_Destino { get; set; }
        public string ProdutoPredominante { get; set; }
        public string OutrasCaractDaCarga { get; set; }
        public double ValorDaCarga { get; set; }
        public double ValorDoServico { get; set; }
        public double ValorReceber { get; set; }
        public string SubstituicaoTributaria { get; set; }

        public double BC_Icms { get; set; }
        public double Aliq_Icms { get; set; }
        public double Valor_Icms { get; set; }
        public double Reducao_BC_Icms { get; set; }
        public double ST_Icms { get; set; }

        public bool IsIndicadorCteGlobalizado { get; set; }

        public string UsoExclusivoEmissor { get; set; }
        public string ReservadoAoFisco { get; set; }

        public string Observacoes { get; set; }
        /// <summary>
        /// Nullable, so a date absent from the source stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataHoraContingencia { get; set; }
        public DateTime? DataHoraRecebimento { get; set; }

        /// <summary>
        /// The constructor gives each party its own EmpresaViewModel instance, so editing Remetente
        /// does not change Destinatario or Tomador unless one of them is reassigned to share an
        /// instance.
        /// </summary>
        public EmpresaViewModel Emitente { get; set; }
        public EmpresaViewModel Remetente { get; set; }
        public EmpresaViewModel Destinatario { get; set; }
        public EmpresaViewModel Expedidor { get; set; }
        public EmpresaViewModel Recebedor { get; set; }
        public EmpresaViewModel Tomador { get; set; }

        public CalculoImpostoViewModel CalculoImposto { get; set; }
        public List<EventosViewModel> Eventos { get; set; }
        /// <summary>
        /// CargaQtdes and ComposicaoServico use the same QuantidadeValorViewModel type but are
        /// separate lists.
        /// </summary>
        public List<QuantidadeValorViewModel> CargaQtdes { get; set; }
        public List<QuantidadeValorViewModel> ComposicaoServico { get; set; }

        public List<DocumentoViewModel> Documentos { get; set; }

        #endregion

        #region Construtores

        public vm_CTe()
        {
            CalculoImposto = new CalculoImpostoViewModel();
            Eventos = new List<EventosViewModel>();
            Emitente = new EmpresaViewModel();
            Remetente = new EmpresaViewModel();
            Destinatario = new EmpresaViewModel();
            Expedidor = new EmpresaViewModel();
            Recebedor = new EmpresaViewModel();
            Tomador = new EmpresaViewModel();
            CargaQtdes = new List<QuantidadeValorViewModel>();
            ComposicaoServico = new List<QuantidadeValorViewModel>();
            // A CTe with no referenced documents keeps an empty Documentos list, not null.
            Documentos = new List<DocumentoViewModel>();
        }

        #endregion
    }
}
