/*
 * Maps one fiscal printer or point-of-sale row, keyed by a database-generated Código. It holds
 * device identification, fiscal document models, TEF_ columns, printing options, the last
 * receipt's values and register state.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Impressoras Fiscais")]
    public partial class Impressoras_Fiscais
    {
        /// <summary>
        /// Identity key, so inserts leave its value to the database.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        /// <summary>
        /// A plain string column; this model sets no uniqueness on it.
        /// </summary>
        public string Número_Série_ECF { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string Tipo { get; set; }
        public string MFAdicional { get; set; }
        public string NumeroUsuario { get; set; }
        public string VersaoFirmware { get; set; }
        /// <summary>
        /// Stored as a string, not a DateTime, unlike DtHrUltCom below.
        /// </summary>
        public string DataHoraSB { get; set; }
        public string NumeroSequencial { get; set; }
        public string MapaBits_AliquotasISS { get; set; }
        /// <summary>
        /// This flag, Desativado, IsUtilizaPDV_POS and TipoECF are not nullable, unlike most of the
        /// class, so a null in any of their columns fails materialization.
        /// </summary>
        public bool IncidenciaDescontoISSQN { get; set; }
        public string PosOuMobile_Mac { get; set; }
        public bool Desativado { get; set; }
        public string WorkStation { get; set; }
        public bool IsUtilizaPDV_POS { get; set; }
        public string IdPontoCaptura { get; set; }
        public DateTime? DtHrUltCom { get; set; }
        public string ModeloNFe { get; set; }
        public string ModeloNFeScan { get; set; }
        public string ModeloNFCe { get; set; }
        public string ModeloNFCeContingencia { get; set; }
        public string MultiCaixa_Turnos { get; set; }
        /// <summary>
        /// A plain string column; the model neither parses nor checks its contents.
        /// </summary>
        public string POSJSonCfg { get; set; }
        public int TipoECF { get; set; }
        public string BuildPos { get; set; }
        /// <summary>
        /// Kept under DBModel, which drops only SynchPS_Stamp; a context whose OtherStampColumn
        /// returns this name drops it instead.
        /// </summary>
        public DateTime? SynchExport_Stamp { get; set; }
        /// <summary>
        /// Sixteen nullable doubles with numbered names, each mapped to its own column. Nothing
        /// here ties them together, so a change to the group must touch each one.
        /// </summary>
        public double? TP_01 { get; set; }
        public double? TP_02 { get; set; }
        public double? TP_03 { get; set; }
        public double? TP_04 { get; set; }
        public double? TP_05 { get; set; }
        public double? TP_06 { get; set; }
        public double? TP_07 { get; set; }
        public double? TP_08 { get; set; }
        public double? TP_09 { get; set; }
        public double? TP_10 { get; set; }
        public double? TP_11 { get; set; }
        public double? TP_12 { get; set; }
        public double? TP_13 { get; set; }
        public double? TP_14 { get; set; }
        public double? TP_15 { get; set; }
        public double? TP_16 { get; set; }
        /// <summary>
        /// From here most flags are nullable bools, so null, false and true are three distinct
        /// stored states, and a reader has to decide what null means.
        /// </summary>
        public bool? Arredonda { get; set; }
        public bool? Bloqueado { get; set; }
        public string Caixa { get; set; }
        public string CartaoFidelidade_PortaSerial { get; set; }
        public bool? Cheque_TECBAN { get; set; }
        public string CodigoModeloFiscal { get; set; }
        public DateTime? DataECF { get; set; }
        public DateTime? DataHoraUltimaReducaoZPorComando { get; set; }
        public DateTime? Data_Abertura { get; set; }
        public string Departamento { get; set; }
        public bool? ECF_SemArredondamento { get; set; }
        public bool? Gaveta { get; set; }
        /// <summary>
        /// A nullable decimal, so a missing total stays null rather than 0.
        /// </summary>
        public decimal? GrandeTotal_Atual { get; set; }
        public DateTime? Horario_Reducao_Z { get; set; }
        public bool? Horário_Verão { get; set; }
        public bool? Impressao_FechamentoDeCaixa_ResumoDetalhado { get; set; }
        public bool? Impressao_Outros { get; set; }
        public bool? Impressao_OutrosRelatorios_Is80mm { get; set; }
        public bool? Impressao_ReciboParaClientes { get; set; }
        public bool? Impressao_ReciboParaClientes_Is80mm { get; set; }
        public bool? Impressão_Cheques { get; set; }
        public bool? Impressão_NF { get; set; }
        public bool? Imprimir_NF { get; set; }
        public bool? IsConvenioICMS_5000_8501 { get; set; }
        public bool? IsECFEmUso { get; set; }
        public bool? IsImprimirComprovanteControleEntrega80mm { get; set; }
        public bool? LeitorDeCheques { get; set; }
        public string Loja { get; set; }
        public bool? PDVPrincipal { get; set; }
        public string ParametroIncidenciaDescontoISSQN { get; set; }
        public bool? Permitir_ConsultaViaREDECARD { get; set; }
        public string Porta { get; set; }
        public bool? Reducao_Z_Automatica { get; set; }
        /// <summary>
        /// Not the key and not nullable, so every row must hold a Guid here.
        /// </summary>
        public Guid Synch_ID { get; set; }
        public bool? TEF_Dedicado { get; set; }
        public string TEF_Descricao { get; set; }
        public string TEF_GP { get; set; }
        public string TEF_Req { get; set; }
        public string TEF_Resp { get; set; }
        /// <summary>
        /// The UltimoCupomFiscal_ columns describe a single receipt, but they are separate nullable
        /// columns, so nothing in this class keeps them consistent with each other.
        /// </summary>
        public int? UltimoCupomFiscal_CodigoVenda { get; set; }
        public DateTime? UltimoCupomFiscal_DataHoraMovimento { get; set; }
        public bool? UltimoCupomFiscal_IsPodeCancelar { get; set; }
        public int? UltimoCupomFiscal_NumeroCF { get; set; }
        public decimal? UltimoCupomFiscal_ValorAcrescimoClienteEspecial { get; set; }
        public decimal? UltimoCupomFiscal_ValorAcrescimoNaVenda { get; set; }
        public decimal? UltimoCupomFiscal_ValorDescontoAutomatico { get; set; }
        public decimal? UltimoCupomFiscal_ValorDescontoClienteEspecial { get; set; }
        public decimal? UltimoCupomFiscal_ValorDescontoNaVenda { get; set; }
        public decimal? UltimoCupomFiscal_ValorTicketAbastecimento { get; set; }
        public decimal? UltimoCupomFiscal_ValorTicketAlimentacao { get; set; }
        public decimal? UltimoCupomFiscal_ValorTotal { get; set; }
        public bool? Utilizar_TEF { get; set; }
        /// <summary>
        /// Nullable like the value columns above, so null and 0 stay distinct.
        /// </summary>
        public decimal? ValorDoSuprimento { get; set; }
    }
}
