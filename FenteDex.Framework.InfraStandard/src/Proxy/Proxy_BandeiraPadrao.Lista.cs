using System.Collections.Generic;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    /// <summary>
    /// Default card-brand codes (five digits) that the TEF library reports; "00000" is the
    /// fallback for a brand not in the list.
    /// </summary>
    public partial class Proxy_BandeiraPadrao
    {
        private static List<Proxy_Listagem> RetornarLista()
        {
            return new List<Proxy_Listagem>{
            new Proxy_Listagem() { Codigo = "00000", Nome = "OUTROS" },
            new Proxy_Listagem() { Codigo = "00001", Nome = "VISA" },
            new Proxy_Listagem() { Codigo = "00002", Nome = "MASTERCARD" },
            new Proxy_Listagem() { Codigo = "00003", Nome = "DINERS" },
            new Proxy_Listagem() { Codigo = "00004", Nome = "AMERICAN EXPRESS" },
            new Proxy_Listagem() { Codigo = "00011", Nome = "JCB" },
            new Proxy_Listagem() { Codigo = "00012", Nome = "HIPERCARD" }
            };
        }
    }
}
