/*
 * Holds an MDF-e for display: header identification and dates, the road-modal vehicles, drivers,
 * tolls and contracting parties, the loading and unloading states, totals, the issuer and the
 * linked documents. Vehicles use TransportadoraViewModel, while drivers, tolls and contracting
 * parties reuse EmpresaViewModel. Two nested enums give the modal codes and the event codes
 * readable names.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_MDFe
    {
        #region Propriedades Cabeçalho
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataHoraRecebimento { get; set; }
        public string ChaveAcesso { get; set; }
        public string Observacoes { get; set; }

        /// <summary>
        /// Holds one entry per vehicle, and the list stays empty when the document has no road
        /// data.
        /// </summary>
        public List<TransportadoraViewModel> Modal_Rodoviario_Veiculos { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Condutores { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Pedagios { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Contratantes { get; set; }
        /// <summary>
        /// Insurance data is a single string, not a list like the other road-modal data.
        /// </summary>
        public string Seguros { get; set; }
        #endregion
        
        public string Protocolo { get; set; }
        public Int64 Numero { get; set; }
        public Int64 Serie { get; set; }
        public string Modelo { get; set; }
        public string UrlConsultaChaveAcesso { get; set; }
        public string UrlConsultaQrCode { get; set; }
      
        public string UFCargamento { get; set; }
        public string UFDescargamento { get; set; }

        /// <summary>
        /// Both totals are doubles that start at zero.
        /// </summary>
        public double PesoTotal { get; set; }
        public double ValorTotal { get; set; }

        public string IdModal { get; set; }
        public string Modal { get; set; }
        public EmpresaViewModel Emitente { get; set; }
        public List<DocumentoViewModel> Documentos { get; set; }

        /// <summary>
        /// The lists start empty, not null, so an MDF-e without road data still renders.
        /// </summary>
        /// <summary>modal of the MDF-e.</summary>
        public enum tpModal
        {
            Rodoviario = 1,
            Aereo = 2,
            Aquaviario = 3,
            Ferroviario = 4,
        }

        /// <summary>tpEvento codes of the MDF-e events read here.</summary>
        public enum tpEvento
        {
            Cancelamento = 110111,
            Encerramento = 110112,
        }

        /// <summary>
        /// Besides the lists, the issuer is created here too, while the strings and nullable dates
        /// start null.
        /// </summary>
        public vm_MDFe()
        {
            this.Emitente = new EmpresaViewModel();
            this.Documentos = new List<DocumentoViewModel>();
            this.Modal_Rodoviario_Veiculos = new List<TransportadoraViewModel>();
            this.Modal_Rodoviario_Condutores = new List<EmpresaViewModel>();
            this.Modal_Rodoviario_Pedagios = new List<EmpresaViewModel>();
            this.Modal_Rodoviario_Contratantes = new List<EmpresaViewModel>();
        }

    }
}
