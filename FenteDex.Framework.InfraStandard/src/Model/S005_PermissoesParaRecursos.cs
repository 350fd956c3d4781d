/*
 * Join record granting one S004_Recursos row to one S001_LoginInfo row. favorite is a nullable
 * bool, so null acts as a third state beside true and false.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    public class S005_PermissoesParaRecursos
    {
        public int S001_ID { get; set; }
        public int S004_ID { get; set; }
        public bool? favorite { get; set; }

        public virtual S001_LoginInfo S001_LoginInfo { get; set; }
        public virtual S004_Recursos S004_Recursos { get; set; }
    }
}
