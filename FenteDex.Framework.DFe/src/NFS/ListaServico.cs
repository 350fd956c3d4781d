/*
 * Holds a service list entry. ServicoCompleto joins IdServico, a dash and Servico; for example,
 * "1.01" and "Análise" give "1.01 - Análise".
 */
namespace FenteDex.Framework.DFe.NFS
{
    public class ListaServico
    {
        public int IdIndex { get; set; }

        public bool IsPai { get; set; }

        public string ServicoCompleto { get { return this.IdServico + " - " + this.Servico; } }

        public string Servico { get; set; }

        public string IdServico { get; set; }
    }
}
