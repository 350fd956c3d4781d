/*
 * Holds one set of transport-mode data that CT-e, MDF-e, additional-information and vehicle rows
 * point to. Those rows come back through the four collections, so one modal row can serve several
 * documents. The string fields are grouped by mode prefix (Rodoviario, Aereo, Aquaviario,
 * Ferroviario), each with its own length limit.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Transport mode data of a CT-e or MDF-e. T022_IDModal: 1 road, 2 air, 3 water, 4 rail; only
    /// the group of that mode is filled.
    /// </summary>
    public class T022_CT_Modal
    {
        /// <summary>
        /// Starting all four collections as empty HashSets lets callers Add children to a new
        /// instance without null checks before it is saved.
        /// </summary>
        public T022_CT_Modal()
        {
            this.T023_CTe = new HashSet<T023_CTe>();
            this.T024_MDFe = new HashSet<T024_MDFe>();
            this.T043_CT_Modal_InfAdicionais = new HashSet<T043_CT_Modal_InfAdicionais>();
            this.T052_CT_Veiculos = new HashSet<T052_CT_Veiculos>();
        }

        public int T022_ID { get; set; }

        /// <summary>
        /// Because this is nullable, a row can exist before any mode is chosen, so code branching
        /// on it must handle null as well as 1 to 4.
        /// </summary>
        public Nullable<int> T022_IDModal { get; set; }

        /// <summary>
        /// Flight date (air) or train departure (rail).
        /// </summary>
        public System.DateTime T022_Data { get; set; }

        /// <summary>
        /// StringLength only takes effect through validation; for example an air flight number of
        /// 10 characters is rejected, not cut to 9.
        /// </summary>
        [StringLength(8)]
        public string T022_Rodoviario_Rntc { get; set; }

        [StringLength(4)]
        public string T022_Aereo_AerodromoEmb { get; set; }

        [StringLength(4)]
        public string T022_Aereo_AerodromoDest { get; set; }

        [StringLength(4)]
        public string T022_Aereo_MarcaNacionalidade { get; set; }

        [StringLength(6)]
        public string T022_Aereo_Matricula { get; set; }

        [StringLength(9)]
        public string T022_Aereo_NumeroVoo { get; set; }

        [StringLength(10)]
        public string T022_Aquaviario_Irin { get; set; }

        /// <summary>
        /// Unlike the strings, this and the wagon count below are numbers. This one may be null,
        /// while the wagon count is 0 on rows of other modes.
        /// </summary>
        public Nullable<int> T022_Aquaviario_TipoEmbarcacao { get; set; }

        [StringLength(10)]
        public string T022_Aquaviario_CodigoEmbarcacao { get; set; }

        [StringLength(60)]
        public string T022_Aquaviario_NomeEmbarcacao { get; set; }

        [StringLength(10)]
        public string T022_Aquaviario_NumeroViagem { get; set; }

        [StringLength(5)]
        public string T022_Aquaviario_PortoDest { get; set; }

        [StringLength(60)]
        public string T022_Aquaviario_PortoTransbordo { get; set; }

        [StringLength(1)]
        public string T022_Aquaviario_TipoNavegacao { get; set; }

        [StringLength(10)]
        public string T022_Ferroviario_PrefixoTrem { get; set; }

        [StringLength(3)]
        public string T022_Ferroviario_UF_Orig { get; set; }

        [StringLength(3)]
        public string T022_Ferroviario_UF_Dest { get; set; }

        public int T022_Ferroviario_QtdeVagoes { get; set; }

        public virtual ICollection<T023_CTe> T023_CTe { get; set; }

        public virtual ICollection<T024_MDFe> T024_MDFe { get; set; }

        public virtual ICollection<T043_CT_Modal_InfAdicionais> T043_CT_Modal_InfAdicionais { get; set; }

        public virtual ICollection<T052_CT_Veiculos> T052_CT_Veiculos { get; set; }
    }
}
