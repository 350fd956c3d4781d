using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Authorizing networks by the five-digit code the TEF library reports (field 131); "00000"
    /// is the fallback for a network not in the list, as in Proxy_BandeiraPadrao.
    /// </summary>
    public class Proxy_RedeAutorizadora : Proxy_ListagemObjetos
    {
        public Proxy_RedeAutorizadora() : base(new List<Proxy_Listagem>
        {
            new Proxy_Listagem() { Codigo = "00000", Nome = "OUTROS" },
        })
        {
        }
    }
}
