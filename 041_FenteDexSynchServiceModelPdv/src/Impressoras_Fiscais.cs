namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Impressoras Fiscais")]
    public partial class Impressoras_Fiscais
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)] public int Código { get; set; }
        public string Número_Série_ECF { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string Tipo { get; set; }
        public string MFAdicional { get; set; }
        public string NumeroUsuario { get; set; }
        public string VersaoFirmware { get; set; }
        public string DataHoraSB { get; set; }
        public string NumeroSequencial { get; set; }
        public string MapaBits_AliquotasISS { get; set; }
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
        public string POSJSonCfg { get; set; }
        public int TipoECF { get; set; }
        public string BuildPos { get; set; }
            public DateTime? SynchExport_Stamp { get; set; }
        public string TP_01 { get; set; }
        public string TP_02 { get; set; }
        public string TP_03 { get; set; }
        public string TP_04 { get; set; }
        public string TP_05 { get; set; }
        public string TP_06 { get; set; }
        public string TP_07 { get; set; }
        public string TP_08 { get; set; }
        public string TP_09 { get; set; }
        public string TP_10 { get; set; }
        public string TP_11 { get; set; }
        public string TP_12 { get; set; }
        public string TP_13 { get; set; }
        public string TP_14 { get; set; }
        public string TP_15 { get; set; }
        public string TP_16 { get; set; }
    }
}
