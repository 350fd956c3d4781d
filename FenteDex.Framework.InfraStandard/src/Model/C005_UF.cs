/*
 * Entity for a C005_UF row. It holds a two-character sigla and a required name, NFCe and NFe
 * limits, a rate, several on/off flags and an optional start date. Its navigation collections lead
 * to C002_Municipios and to S057 rows on both the origin and destination sides.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C005_UF
    {
        /// <summary>
        /// All three collections are created so a new instance can take related rows at once.
        /// </summary>
        public C005_UF()
        {
            this.C002_Municipios = new HashSet<C002_Municipios>();
            this.S057_ICMS_AL_OP_Interestaduais_Origem = new HashSet<S057_ICMS_AL_OP_Interestaduais>();
            this.S057_ICMS_AL_OP_Interestaduais_Destino = new HashSet<S057_ICMS_AL_OP_Interestaduais>();
        }

        public int C005_ID { get; set; }

        [StringLength(2)]
        public string C005_Sigla { get; set; }

        [Required]
        [StringLength(60)]
        public string C005_Nome { get; set; }

        public bool C005_IsPermiteNFCeParaPJ { get; set; }

        public bool C005_IsPermiteNFCeContingenciaOffLine { get; set; }

        /// <summary>
        /// Money column; the property is a non-nullable decimal, so an unset value is stored as 0
        /// rather than null.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal C005_NFCe_ValorMaximoSemIDCliente { get; set; }

        [Column(TypeName = "money")]
        public decimal C005_NFCe_ValorMaximoPorNF { get; set; }

        public int C005_NFe_QtdeMaximaCFAssociados { get; set; }

        public double C005_TaxaFCP { get; set; }

        public bool C005_IsConsultaCadastroSefaz { get; set; }

        public bool C005_ContigenciaNFAtivada { get; set; }

        public bool C005_IsForcaSatParaUF { get; set; }

        public bool C005_ContigenciaMDFeAtivada { get; set; }

        public bool C005_ContigenciaCTeAtivada { get; set; }

        public bool C005_ContigenciaNFCeAtivada { get; set; }

        public Nullable<System.DateTime> C005_DtInicioUsoDuasCasasNoVPL { get; set; }

        public virtual ICollection<C002_Municipios> C002_Municipios { get; set; }

        /// <summary>
        /// Two collections of the same entity type stand for two separate relationships; their
        /// names keep the origin and destination sides apart.
        /// </summary>
        public virtual ICollection<S057_ICMS_AL_OP_Interestaduais> S057_ICMS_AL_OP_Interestaduais_Origem { get; set; }

        public virtual ICollection<S057_ICMS_AL_OP_Interestaduais> S057_ICMS_AL_OP_Interestaduais_Destino { get; set; }
    }
}
