using System.ComponentModel;

namespace FenteDex.Framework.Security
{
    /// <summary>
    /// Enum dispositivo web service mobile
    /// </summary>
    public enum WsMobileEnum
    {
        /// <summary>
        /// Autorizado
        /// </summary>
        [Description("Autorizado")]
        Authorized = 0,

        /// <summary>
        /// Não autorizado
        /// </summary>
        [Description("Não Autorizado")]
        NotAuthorized = 1,

        /// <summary>
        /// Dispositivo negado
        /// </summary>
        [Description("Dispositivo Negado")]
        DeniedDevice = 2,

        /// <summary>
        /// Cliente não encontrado
        /// </summary>
        [Description("Cliente Não Encontrado")]
        CustomerNotFound = 3,

        /// <summary>
        /// Cliente inadimplente
        /// </summary>
        [Description("Cliente Inadimplente")]
        CustomerDefaulting = 4,

        /// <summary>
        /// Cliente bloqueado
        /// </summary>
        [Description("Cliente Bloqueado")]
        CustomerLocked = 5,

        /// <summary>
        /// Produto não contratado
        /// </summary>
        [Description("Produto Não Contratado")]
        ProductNotEngaged = 6,

        /// <summary>
        /// Cnpj inválido
        /// </summary>
        [Description("CNPJ Inválido")]
        InvalidCnpj = 7,

        /// <summary>
        /// Dados incompletos
        /// </summary>
        [Description("Dados Incompletos")]
        IncompleteData = 8
    }
}
