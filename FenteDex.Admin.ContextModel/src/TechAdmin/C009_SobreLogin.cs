/*
 * Holds one C009 row keyed by C003_ID: seven C009_Horario strings, account flags, a level, user
 * name and password values, optional C015 and C046 references, a last-login time, and the T020
 * rows that refer to it.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.Collections.Generic;

    public class C009_SobreLogin
    {
        public C009_SobreLogin()
        {
            // Starts empty so T020 rows can be attached to a new instance before saving.
            T020_Ligacoeses = new HashSet<T020_Ligacoes>();
	    }

        public int C003_ID { get; set; }

        /// <summary>
        /// Nullable to match the optional column, so a row can exist with no last-login time
        /// stored.
        /// </summary>
        public Nullable<System.DateTime> C009_DataHoraUltimoLogin { get; set; }

        public string C009_Horario_D1 { get; set; }

        public string C009_Horario_D2 { get; set; }

        public string C009_Horario_D3 { get; set; }

        public string C009_Horario_D4 { get; set; }

        public string C009_Horario_D5 { get; set; }

        public string C009_Horario_D6 { get; set; }

        public string C009_Horario_D7 { get; set; }

        public int C009_ID { get; set; }

        public bool C009_IsDesativado { get; set; }

        public bool C009_IsDeveUsuarioAlterarSenhaProximoLogon { get; set; }

        public bool C009_IsNaoPodeAlterarSenha { get; set; }

        public bool C009_IsPodeConferir { get; set; }

        /// <summary>
        /// Declared as short, so EF maps the level to a 16-bit smallint column.
        /// </summary>
        public short C009_Nivel { get; set; }

        public string C009_Senha { get; set; }

        public string C009_SenhaLembrete { get; set; }

        public string C009_Usuario { get; set; }

        public Nullable<System.Guid> C015_Id { get; set; }

        public Nullable<int> C046_ID { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }

        public virtual C015_Holding C015_Holding { get; set; }

        public virtual C046_PerfisDeUsuarios C046_PerfisDeUsuarios { get; set; }

        public virtual ICollection<T020_Ligacoes> T020_Ligacoeses { get; set; }
    }
}
