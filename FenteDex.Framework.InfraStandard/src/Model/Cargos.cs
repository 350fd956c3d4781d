/*
 * Entity for a job role: a code, a description of up to 30 characters, a nullable seller flag, a
 * collector flag and the employees that hold the role.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Job role; Funcionarios.Cargo holds its Codigo (column Código).
    /// </summary>
    public class Cargos
    {
        /// <summary>
        /// Funcionarios starts as an empty HashSet, so employees can be added to a new instance
        /// without a null check.
        /// </summary>
        public Cargos()
        {
            this.Funcionarios = new HashSet<Funcionarios>();
        }

        public int Codigo { get; set; }

        [StringLength(30)]
        public string Descrição { get; set; }

        /// <summary>
        /// Vendedor can be null, while IsCobrador is always true or false.
        /// </summary>
        public Nullable<bool> Vendedor { get; set; }

        public bool IsCobrador { get; set; }

        public virtual ICollection<Funcionarios> Funcionarios { get; set; }
    }
}
