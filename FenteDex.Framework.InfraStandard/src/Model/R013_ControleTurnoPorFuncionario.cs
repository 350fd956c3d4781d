/*
 * Entity record holding the required string keys IDFuncionario and IDCaixa, with navigations to
 * Funcionarios and Turnos. Neither key has a length limit.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class R013_ControleTurnoPorFuncionario
    {
        [Required]
        public string IDFuncionario { get; set; }
        [Required]
        public string IDCaixa { get; set; }

        public virtual Turnos Turnos { get; set; }
        public virtual Funcionarios Funcionarios { get; set; }
    }
}
