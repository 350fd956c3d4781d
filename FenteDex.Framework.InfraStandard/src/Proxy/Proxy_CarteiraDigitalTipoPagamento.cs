/*
 * Supplies a fixed list of code and name pairs to the Proxy_ListagemObjetos base when an instance
 * is constructed.
 */
using System.Collections.Generic;

namespace FenteDex.Framework.InfraStandard.Proxy
{

    public class Proxy_CarteiraDigitalTipoPagamento : Proxy_ListagemObjetos
    {
        public Proxy_CarteiraDigitalTipoPagamento() : base(RetornarLista())
        {
        }

        /// <summary>
        /// This is static because it runs inside the base constructor call, before the instance
        /// exists, and each call builds a new list.
        /// </summary>
        private static List<Proxy_Listagem> RetornarLista()
        {
            // The codes are two-digit strings that run 01 to 05 and then jump to 09, so they
            // cannot serve as list positions.
            return new List<Proxy_Listagem>{
            new Proxy_Listagem() { Codigo = "01", Nome = "CREDITO"},
            new Proxy_Listagem() { Codigo = "02", Nome = "DEBITO"},
            new Proxy_Listagem() { Codigo = "03", Nome = "PRE-PAGO"},
            new Proxy_Listagem() { Codigo = "04", Nome = "FROTA" },
            new Proxy_Listagem() { Codigo = "05", Nome = "CREDIARIO" },
            new Proxy_Listagem() { Codigo = "09", Nome = "NAO DEFINIDO" }
            };
        }

    }
}
