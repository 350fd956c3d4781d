using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_DW_Filtro
    {
        /// <summary>
        /// Values start at 1, so 0 is not a valid filter. Display carries the label shown to the
        /// user.
        /// </summary>
        [Enums(display = "Base Dados")]
        Base_Dados = 1,


        [Enums(display = "Servidores (Disponivel)")]
        Servidores = 2,


        [Enums(display = "Arquivos Gerado (60 dias)")]
        Arquivos = 3,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Enums(display = "Base Dados")]
        Banco_Dados = Base_Dados,
    }
}
