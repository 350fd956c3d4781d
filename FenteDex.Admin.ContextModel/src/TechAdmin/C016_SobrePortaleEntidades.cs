/*
 * Holds one C016_SobrePortaleEntidades row keyed by C003_ID, with three portal strings, a bool
 * flag and a navigation property to the related C003_EntidadesDeRelacionamentos.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C016_SobrePortaleEntidades
    {
        public C016_SobrePortaleEntidades()
        {

        }

        public int C003_ID { get; set; }
        public string C016_Portal_DB { get; set; }
        public string C016_Portal_Servidor { get; set; }
        public string C016_Portal_WsUrl { get; set; }
        public bool C016_SincronizacaoInicial { get; set; }
    
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }
}
