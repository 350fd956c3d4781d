/*
 * Builds a fixed list of nine code and name pairs and passes it to the Proxy_ListagemObjetos base
 * constructor, so each new instance receives entries built from the same literals.
 */
using System.Collections.Generic;




namespace FenteDex.Framework.InfraStandard.Proxy
{

    public class Proxy_CarteiraDigitalTipoVoucher : Proxy_ListagemObjetos
    {
        public Proxy_CarteiraDigitalTipoVoucher() : base(RetornarLista())
        {
        }

        /// <summary>
        /// This must be static because it is evaluated in the base initializer, where instance
        /// members cannot be used.
        /// </summary>
        private static List<Proxy_Listagem> RetornarLista()
        {
            // The codes 00 to 07 are consecutive, but 99 stands apart, so lookups must match the
            // code string rather than an index.
            return new List<Proxy_Listagem>{
            new Proxy_Listagem() { Codigo = "00", Nome = "NAO E VOUCHER"},
            new Proxy_Listagem() { Codigo = "01", Nome = "ALIMENTACAO"},
            new Proxy_Listagem() { Codigo = "02", Nome = "REFEICAO"},
            new Proxy_Listagem() { Codigo = "03", Nome = "CULTURA" },
            new Proxy_Listagem() { Codigo = "04", Nome = "PREMIUM" },
            new Proxy_Listagem() { Codigo = "05", Nome = "BENEFICIO" },
            new Proxy_Listagem() { Codigo = "06", Nome = "FARMACIA" },
            new Proxy_Listagem() { Codigo = "07", Nome = "MULTIPLOS" },
            new Proxy_Listagem() { Codigo = "99", Nome = "OUTROS" }
            };
        }

    }
}
