/*
 * Entity for a vehicle row as mapped by C021Configuration. It holds scalar columns, the C039 and
 * S014 key columns with their navigations, and six collections of dependent rows, each bound to
 * the vehicle through C021_ID.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C021_Veiculos
    {
        public C021_Veiculos()
        {
            // Empty sets let child rows be added to a new vehicle before it is first saved.
            C022_Abastecimentos = new HashSet<C022_Abastecimentos>();
            C023_Vistorias = new HashSet<C023_Vistorias>();
            C024_Revisoes = new HashSet<C024_Revisoes>();
            C025_Multas = new HashSet<C025_Multas>();
            C026_ControleVeiculos = new HashSet<C026_ControleVeiculos>();
        }
        /// <summary>
        /// Years are stored as short, which holds values up to 32767.
        /// </summary>
        public short C021_AnoFabricacao { get; set; }
        public short C021_AnoModelo { get; set; }
        public string C021_Chassi { get; set; }
        public DateTime C021_DataVectoGarantia { get; set; }
        public int C021_ID { get; set; }
        public bool C021_IsDesativado { get; set; }
        public bool C021_IsNaGarantia { get; set; }
        public bool C021_IsQuitado { get; set; }
        public bool C021_IsRastreador { get; set; }
        public string C021_Motor { get; set; }
        public string C021_Observacoes { get; set; }
        public string C021_Placa { get; set; }
        public string C021_Renavam { get; set; }
        /// <summary>
        /// Both keys are required columns in the mapping, so every vehicle row carries a C039 and
        /// an S014 value.
        /// </summary>
        public int C039_ID { get; set; }
        public int S014_ID { get; set; }

        public virtual C039_ModelosDeVeiculos C039_ModelosDeVeiculos { get; set; }
        public virtual S014_CoresVeiculos S014_CoresVeiculos { get; set; }
        public virtual ICollection<C022_Abastecimentos> C022_Abastecimentos { get; set; }
        public virtual ICollection<C023_Vistorias> C023_Vistorias { get; set; }
        public virtual ICollection<C024_Revisoes> C024_Revisoes { get; set; }
        public virtual ICollection<C025_Multas> C025_Multas { get; set; }
        public virtual ICollection<C026_ControleVeiculos> C026_ControleVeiculos { get; set; }
        public virtual ICollection<R010_C021_A001> R010_C021_A001 { get; set; }
        /// <summary>
        /// Shows the plate, which is optional in the mapping and so can be null.
        /// </summary>
        public override string ToString() => C021_Placa;
    }
}
