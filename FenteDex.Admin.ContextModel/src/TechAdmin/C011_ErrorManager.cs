/*
 * Holds one error record: when it was reported, the message, stack trace and origin, the URL, the
 * computer, user, OS and system name and version, a C003_ID reference, and optional solution
 * fields.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;

    public class C011_ErrorManager
    {
        public int C003_ID { get; set; }

        public System.DateTime C011_DataHora_Reportado { get; set; }

        /// <summary>
        /// Nullable, so a record can be stored before any solution time exists.
        /// </summary>
        public Nullable<System.DateTime> C011_DataHora_Solucao { get; set; }

        public int C011_ID { get; set; }

        public string C011_IP { get; set; }

        public string C011_Mensagem { get; set; }

        public string C011_NomeComputador { get; set; }

        public string C011_NomeDoSistema { get; set; }

        public string C011_NomeUsuario { get; set; }

        public string C011_SO { get; set; }

        public string C011_Solucao { get; set; }

        public string C011_StackTrace { get; set; }

        public string C011_Origem { get; set; }

        public string C011_URL { get; set; }

        public string C011_VersaoDoSistema { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }
}
