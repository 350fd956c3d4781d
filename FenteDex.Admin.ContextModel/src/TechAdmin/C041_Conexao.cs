/*
 * Plain entity that, for one C003 record, holds a numeric type code and server, user and password
 * strings, with a virtual navigation to that C003 row.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C041_Conexao
    {
        public int C041_ID { get; set; }
        public int C003_ID { get; set; }
        public int C041_Tipo { get; set; }
        public string C041_Servidor { get; set; }
        public string C041_Usuario { get; set; }
        public string C041_Senha { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }
}
