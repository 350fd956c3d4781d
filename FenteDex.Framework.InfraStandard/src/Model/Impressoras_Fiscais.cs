/*
 * Holds one device record as a plain data class: scalar fields carrying validation attributes,
 * then ten collections of related records that point back at it, as L034_ReservaAbastecimento does
 * through its Impressoras_Fiscais property. Nothing here computes a value. The constructor only
 * prepares the collections, so they are usable before any data is loaded or attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model {
    public class Impressoras_Fiscais {
        /// <summary>
        /// Every collection starts as an empty HashSet, so code can call Add or iterate on a new
        /// instance without a null check, and adding the same object twice keeps a single entry.
        /// The public setters below can still replace a set with null.
        /// </summary>
        public Impressoras_Fiscais() {
            this.Codigos_de_Vendas = new HashSet<Codigos_de_Vendas>();
            this.L034_ReservaAbastecimento = new HashSet<L034_ReservaAbastecimento>();
            this.Mapa_Resumo = new HashSet<Mapa_Resumo>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            this.Movimentacoes_CancelamentosNaECF = new HashSet<Movimentacoes_CancelamentosNaECF>();
            this.Movimentacoes_em_Vendas_Automacao = new HashSet<Movimentacoes_em_Vendas_Automacao>();
            this.T002_BufferDaTelaPDV = new HashSet<T002_BufferDaTelaPDV>();
            this.T011_ImagemDosMeiosDePagtoUtilizados = new HashSet<T011_ImagemDosMeiosDePagtoUtilizados>();
            this.T012_ImagemDosMeiosDeTrocoUtilizados = new HashSet<T012_ImagemDosMeiosDeTrocoUtilizados>();
            this.T014_NFSaida_CFReferenciado = new HashSet<T014_NFSaida_CFReferenciado>();
        }

        public int Codigo { get; set; }
        /// <summary>
        /// StringLength only sets a maximum and does not make the value mandatory, so null passes
        /// while a 41-character serial fails validation.
        /// </summary>
        [StringLength(40)]
        public string Número_Série_ECF { get; set; }
        /// <summary>
        /// AllowEmptyStrings=true means validation rejects only null: an empty string passes,
        /// whereas plain [Required] would also reject it. The same pair of attributes repeats on
        /// each field down to MapaBits_AliquotasISS.
        /// </summary>
        [Required(AllowEmptyStrings=true)]
        [StringLength(30)]
        public string Marca { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(30)]
        public string Modelo { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(30)]
        public string Tipo { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(10)]
        public string MFAdicional { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(5)]
        public string NumeroUsuario { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(10)]
        public string VersaoFirmware { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(20)]
        public string DataHoraSB { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(5)]
        public string NumeroSequencial { get; set; }
        [Required(AllowEmptyStrings=true)]
        [StringLength(16)]
        public string MapaBits_AliquotasISS { get; set; }
        public bool IncidenciaDescontoISSQN { get; set; }
        /// <summary>
        /// Strings without StringLength have no length check here; this one, IdPontoCaptura,
        /// MultiCaixa_Turnos and POSJSonCfg are of this kind.
        /// </summary>
        public string PosOuMobile_Mac { get; set; }
        public bool Desativado { get; set; }
        [StringLength(250)]
        public string WorkStation { get; set; }
        public bool IsUtilizaPDV_POS { get; set; }
        public string IdPontoCaptura { get; set; }
        /// <summary>
        /// Nullable, so a record that has never had this timestamp set holds null rather than a
        /// default date.
        /// </summary>
        public Nullable<System.DateTime> DtHrUltCom { get; set; }
        [StringLength(6)]
        public string ModeloNFe { get; set; }
        [StringLength(6)]
        public string ModeloNFeScan { get; set; }
        [StringLength(6)]
        public string ModeloNFCe { get; set; }
        [StringLength(6)]
        public string ModeloNFCeContingencia { get; set; }
        public string MultiCaixa_Turnos { get; set; }
        public string POSJSonCfg { get; set; }
        /// <summary>
        /// A plain int with no range check, so any value passes validation, including 0 on a new
        /// instance.
        /// </summary>
        public int TipoECF { get; set; }
        [StringLength(20)]
        public string BuildPos { get; set; }
    
        /// <summary>
        /// Virtual navigation collections, which lets a lazy-loading proxy override them; the
        /// constructor above fills each one.
        /// </summary>
        public virtual ICollection<Codigos_de_Vendas> Codigos_de_Vendas { get; set; }
        public virtual ICollection<L034_ReservaAbastecimento> L034_ReservaAbastecimento { get; set; }
        public virtual ICollection<Mapa_Resumo> Mapa_Resumo { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        public virtual ICollection<Movimentacoes_CancelamentosNaECF> Movimentacoes_CancelamentosNaECF { get; set; }
        public virtual ICollection<Movimentacoes_em_Vendas_Automacao> Movimentacoes_em_Vendas_Automacao { get; set; }
        public virtual ICollection<T002_BufferDaTelaPDV> T002_BufferDaTelaPDV { get; set; }
        public virtual ICollection<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }
        public virtual ICollection<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }
        public virtual ICollection<T014_NFSaida_CFReferenciado> T014_NFSaida_CFReferenciado { get; set; }
    }
}
