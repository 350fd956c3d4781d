/*
 * Builds a Proxy_ListagemObjetos whose entries come from RetornarLista at construction.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public partial class Proxy_BandeiraPadrao : Proxy_ListagemObjetos
    {
        /// <summary>
        /// RetornarLista must be static, since it runs before the instance exists.
        /// </summary>
        public Proxy_BandeiraPadrao() : base(RetornarLista())
        {
        }
    }
}
