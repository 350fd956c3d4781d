/*
 * Holds the data shown for a transport document: issue and receipt times, access key and query
 * URLs, number, series, loading and unloading states, weight and value totals, issuer, documents,
 * and road-transport lists of vehicles, drivers, tolls and contractors. The constructor creates
 * the issuer and every list, so callers can add items at once; the other strings and dates start
 * null and the numbers start at zero.
 */
using System;
using System.Collections.Generic;
namespace FenteDex.Framework.DFe.Modelo
{
    public class vm_MDFe
    {
        public DateTime? DataHoraEmissao { get; set; }
        public DateTime? DataHoraRecebimento { get; set; }
        public string ChaveAcesso { get; set; }
        public string Observacoes { get; set; }
        /// <summary>
        /// Vehicles are held as TransportadoraViewModel, while drivers, tolls and contractors use
        /// EmpresaViewModel.
        /// </summary>
        public List<TransportadoraViewModel> Modal_Rodoviario_Veiculos { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Condutores { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Pedagios { get; set; }
        public List<EmpresaViewModel> Modal_Rodoviario_Contratantes { get; set; }

        public string Seguros { get; set; }
        public string Protocolo { get; set; }
        public long Numero { get; set; }
        public long Serie { get; set; }
        public string Modelo { get; set; }
        public string UrlConsultaChaveAcesso { get; set; }
        public string UrlConsultaQrCode { get; set; }
        public string UFCargamento { get; set; }
        public string UFDescargamento { get; set; }
        public double PesoTotal { get; set; }
        public double ValorTotal { get; set; }
        public string IdModal { get; set; }
        public string Modal { get; set; }
        public EmpresaViewModel Emitente { get; set; }
        public List<DocumentoViewModel> Documentos { get; set; }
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
