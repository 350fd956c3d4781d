using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Ordinals from 0. Validacao is the default value.
    /// </summary>
    public enum enum_ProgramaFidelidade_Evento
    {
        [Display(Name = "Validacao")]
        Validacao = 0,

        [Display(Name = "Contingencia")]
        Contingencia = 1,

        [Display(Name = "Confirmacao")]
        Confirmacao = 2,

        [Display(Name = "Cancelamento")]
        Cancelamento = 3
    }
}
