/*
 * Entity for the S016_Sistema_Status table. It holds C003_ID, C006_ID, version and build strings,
 * a message, three optional date-times, a string S016_Tempo_Sincronizacao and an optional stack
 * trace. It also has navigations to C003_EntidadesDeRelacionamentos and
 * C006_SoftwaresComercializados.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S016_Sistema_Status
    {
        public int S016_ID { get; set; }
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public string S016_Versao { get; set; }
        public string S016_Build { get; set; }
        public string S016_Mensagem { get; set; }
        /// <summary>
        /// Nullable&lt;DateTime&gt; lets these three values stay null, which the optional columns
        /// in S016Configuration allow.
        /// </summary>
        public Nullable<System.DateTime> S016_Data_Inicio { get; set; }
        public Nullable<System.DateTime> S016_Ultima_Comunicacao { get; set; }
        public Nullable<System.DateTime> S016_Proxima_Comunicacao { get; set; }
        public string S016_Tempo_Sincronizacao { get; set; }
        public string S016_Stack_Trace { get; set; }

        /// <summary>
        /// These virtual navigations can be lazy-loaded by EF proxies; S016Configuration does not
        /// configure them.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }
    }
}
