/*
 * Lists notification kinds numbered 1 to 4, each with a Description equal to its name.
 */
namespace FenteDex.Admin.ContextModel.Backup
{
    using System.ComponentModel;

    /// <summary>
    /// No member has the value 0, so a default value matches none of them.
    /// </summary>
    public enum S004_Tipo_Notificacao_ENUM
    {
        [Description("Dica")] Dica = 1,
        [Description("Alerta")] Alerta = 2,
        [Description("Erro")] Erro = 3,
        [Description("Novidade")] Novidade = 4
    }
}
