/*
 * Holds one TEF return entry as code, index and text value, set either through properties or the
 * three-argument constructor.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_TefRetorno
    {
        public int Codigo { get; set; }
        public int Indice { get; set; }
        public string Valor { get; set; }

        public Proxy_TefRetorno()
        {
        }

        public Proxy_TefRetorno(int _codigo, int _indice, string _valor)
        {
            Codigo = _codigo;
            Indice = _indice;
            Valor = _valor;
        }
    }
}
