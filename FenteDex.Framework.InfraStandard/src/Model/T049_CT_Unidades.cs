/*
 * Unit row owned by one T015_NFSaida_NFReferenciada and optionally nested under another
 * T049_CT_Unidades row through the nullable T049_ID_Pai, which gives a tree of the same type.
 * Seals in T050_CT_Lacres are reached through two separate collections, which line up by type with
 * the two unit navigations on that class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T049_CT_Unidades
    {
        /// <summary>
        /// All three collections start empty, so a new unit can take nested units and seals at
        /// once.
        /// </summary>
        public T049_CT_Unidades()
        {
            T049_CT_Unidades_Colecao_Pai = new HashSet<T049_CT_Unidades>();
            this.T050_CT_Lacres = new HashSet<T050_CT_Lacres>();
            T050_CT_Lacres_Transp = new HashSet<T050_CT_Lacres>();
        }

        public int T049_ID { get; set; }
        public int T015_ID { get; set; }
        [Required]
        [StringLength(100)]
        public string T049_TipoUnidade { get; set; }
        [Required]
        [StringLength(100)]
        public string T049_Tipo { get; set; }
        [Required]
        [StringLength(20)]
        public string T049_Identificacao { get; set; }
        public double T049_Qtde { get; set; }
        /// <summary>
        /// Null marks a unit with no parent, and a non-null value points at another row of this
        /// same table.
        /// </summary>
        public Nullable<int> T049_ID_Pai { get; set; }

        // navigation properties
        public virtual T015_NFSaida_NFReferenciada T015_NFSaida_NFReferenciada { get; set; }
        public virtual T049_CT_Unidades T049_CT_Unidade_Pai { get; set; }
        public virtual ICollection<T049_CT_Unidades> T049_CT_Unidades_Colecao_Pai { get; set; }
        public virtual ICollection<T050_CT_Lacres> T050_CT_Lacres { get; set; }
        public virtual ICollection<T050_CT_Lacres> T050_CT_Lacres_Transp { get; set; }
    }
}
