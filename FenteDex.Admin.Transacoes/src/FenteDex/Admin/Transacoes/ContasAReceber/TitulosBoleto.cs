/*
 * Holds T003_Titulos records as a list of GrupoTitulos groups, each with its own inner list, plus
 * one C014_Empresa and one C035_ContasBancarias; no logic or checks.
 */
using System.Collections.Generic;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public class TitulosBoleto
    {
        public List<GrupoTitulos> Titulo { get; set; }

        public C014_Empresa Empresa { get; set; }

        public C035_ContasBancarias Conta { get; set; }
    }

    public class GrupoTitulos
    {
        public List<T003_Titulos> grupo { get; set; }
    }
}
