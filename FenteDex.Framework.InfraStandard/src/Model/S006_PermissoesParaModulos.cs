/*
 * Join record granting one S003_Modulos row to one S001_LoginInfo row by their two integer IDs.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    public class S006_PermissoesParaModulos
    {
        public int S001_ID { get; set; }
        public int S003_ID { get; set; }

        public virtual S001_LoginInfo S001_LoginInfo { get; set; }
        public virtual S003_Modulos S003_Modulos { get; set; }
    }
}
