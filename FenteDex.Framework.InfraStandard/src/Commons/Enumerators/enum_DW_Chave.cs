/*
 * Key types to register, each labelled through DescriptionAttribute. Values run from 0 to 5, with
 * Nenhuma as the zero default, and only ChaveAleatoria has a label that differs from its name.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Tipos de chaves para Registrar na Integradora/Operadora.
    /// </summary>
    public enum enum_DW_Chave
    {
        [Description("Nenhuma")]
        Nenhuma = 0,

        [Description("Cnpj")]
        Cnpj = 1,

        [Description("Cpf")]
        Cpf = 2,

        [Description("Email")]
        Email = 3,

        [Description("Celular")]
        Celular = 4,

        [Description("Chave Aleatória")]
        ChaveAleatoria = 5
    }
}
