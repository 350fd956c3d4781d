/*
 * Holds fixed integer and account-code string values, plus read-only properties that look up
 * account-plan rows and software rows through DBModel_TechAdmin. The code strings drive the
 * lookups: C012_Servicos, C012_Implantacoes and C012_OutrasEntradas each match one exact C012_PC
 * value, while C012_Mensalidades also accepts a pattern. Every property read opens its own
 * context, runs a fresh query and disposes the context before returning, so nothing is cached
 * between reads. The single-row lookups return null when no row matches.
 */
using FenteDex.Admin.ContextModel.TechAdmin;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.Admin.FrameworkAdmin
{
    public static class AdminDefault
    {
        public static int SF_BeltaDex
            => 1;

        public static int SF_TechConveniencia
            => 2;

        public static int SF_TpPlus
            => 17;

        public static string PC_Nivel_0_Basic
            => ".000.0000";

        public static string PC_Nivel_1_Basic
            => ".0000";

        public static string PC_Mensalidade_Nivel_0_Basic
            => "300.";

        public static string PC_Mensalidade_Nivel_1_Basic
            => "300.001.";

        public static string PC_Mensalidade_Cliente
            => "300.001.0001";

        public static string PC_Mensalidade_Servicos
            => "300.001.0007";

        public static string PC_Mensalidade_Implantacoes
            => "300.001.0003";

        public static string PC_Mensalidade_OutrasEntradas
            => "300.001.0005";

        public static C012_PlanosDeContas C012_Mensalidades
        {
            get
            {
                // A row matches if its code equals 300.001.0001, or if all three of these hold:
                // its upper-cased description starts with CLIENT, its code starts with 300.001.
                // and its code does not end with .0000. For example, code 300.001.0002 described
                // as Clientes qualifies. FirstOrDefault is applied without an ordering, so when
                // several rows qualify, this query does not fix which one comes back.
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == PC_Mensalidade_Cliente || (a.C012_Descricao.ToUpper().StartsWith("CLIENT") && a.C012_PC.StartsWith(PC_Mensalidade_Nivel_1_Basic) && !a.C012_PC.EndsWith(PC_Nivel_1_Basic)));
            }
        }

        public static C012_PlanosDeContas C012_Servicos
        {
            get
            {
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == PC_Mensalidade_Servicos);
            }
        }

        public static C012_PlanosDeContas C012_Implantacoes
        {
            get
            {
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == PC_Mensalidade_Implantacoes);
            }
        }

        public static C012_PlanosDeContas C012_OutrasEntradas
        {
            get
            {
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == PC_Mensalidade_OutrasEntradas);
            }
        }

        public static List<C006_SoftwaresComercializados> C006_SoftwaresSistema
        {
            get
            {
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C006_SoftwaresComercializados.Where(a => a.C006_Descricao.StartsWith("Sistema - ")).ToList();
            }
        }

        public static List<C006_SoftwaresComercializados> C006_SoftwaresAll
        {
            get
            {
                // Loads the whole table into memory on every read.
                using (var dbTechAdmin = new DBModel_TechAdmin())
                    return dbTechAdmin.C006_SoftwaresComercializados.ToList();
            }
        }
    }
}
