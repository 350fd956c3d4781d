/*
 * Hands seven fixed code and name pairs to the Proxy_ListagemObjetos base constructor, using the
 * same static-helper pattern as its sibling listing classes.
 */
using System.Collections.Generic;




namespace FenteDex.Framework.InfraStandard.Proxy
{

    public class Proxy_ModalidadePagamentoSubGrupo : Proxy_ListagemObjetos
    {
        public Proxy_ModalidadePagamentoSubGrupo() : base(RetornarLista())
        {
        }

        /// <summary>
        /// This is static because the base initializer runs before the instance exists, and it
        /// allocates a new list each time.
        /// </summary>
        private static List<Proxy_Listagem> RetornarLista()
        {
            // Codes 00 to 05 are consecutive and 99 closes the list, so any lookup must compare
            // the code string, not a position.
            return new List<Proxy_Listagem>{
            new Proxy_Listagem() { Codigo = "00", Nome = "A VISTA"},
            new Proxy_Listagem() { Codigo = "01", Nome = "PRE-DATADO"},
            new Proxy_Listagem() { Codigo = "02", Nome = "PARCELADO COM FINANCIAMENTO PELO ESTABELECIMENTO"},
            new Proxy_Listagem() { Codigo = "03", Nome = "PARCELADO COM FINANCIAMENTO PELA ADMINISTRADORA" },
            new Proxy_Listagem() { Codigo = "04", Nome = "A VISTA COM JUROS" },
            new Proxy_Listagem() { Codigo = "05", Nome = "CREDIARIO"},
            new Proxy_Listagem() { Codigo = "99", Nome = "OUTRO TIPO DE PAGAMENTO"}
            };
        }
    }
}
