/*
 * Static properties that look up fixed rows in the TechAdmin database: four account-plan entries
 * matched by code, and two lists of sold software. Every read opens and disposes its own
 * DBModel_TechAdmin context, so nothing is cached and each access runs a new query.
 */
using System.Collections.Generic;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Admin.Framework
{
    public static class AdminDefault
    {
        public static C012_PlanosDeContas C012_Mensalidades
        {
            get
            {
                using(var tech = new DBModel_TechAdmin())
                {
                    // Matches the exact code, or else any entry whose upper-cased description
                    // starts with "CLIENT" and whose code is under "300.001." without ending in
                    // ".000". There is no ordering, so when several rows match, the database picks
                    // the one returned; with no match the result is null.
                    return tech.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == "300.001.001" || (a.C012_Descricao.ToUpper().StartsWith("CLIENT") && a.C012_PC.StartsWith("300.001.") && !a.C012_PC.EndsWith(".000")));
                }
            }
        }

        /// <summary>
        /// This property and the next two return null when no entry has the exact code.
        /// </summary>
        public static C012_PlanosDeContas C012_Servicos
        {
            get
            {
                using (var tech = new DBModel_TechAdmin())
                {
                    return tech.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == "300.001.007");
                }
            }
        }

        public static C012_PlanosDeContas C012_Implantacoes
        {
            get
            {
                using (var tech = new DBModel_TechAdmin())
                {
                    return tech.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == "300.001.003");
                }
            }
        }

        public static C012_PlanosDeContas C012_OutrasEntradas
        {
            get
            {
                using (var tech = new DBModel_TechAdmin())
                {
                    return tech.C012_PlanosDeContas.FirstOrDefault(a => a.C012_PC == "300.001.005");
                }
            }
        }

        public static List<C006_SoftwaresComercializados> C006_SoftwaresSistema
        {
            get
            {
                using (var tech = new DBModel_TechAdmin())
                {
                    // Keeps only entries whose description begins with one of two fixed prefixes;
                    // C006_SoftwaresAll returns the same table unfiltered.
                    return tech.C006_SoftwaresComercializados
                        .Where(a => a.C006_Descricao.StartsWith("BeltaDex") || a.C006_Descricao.StartsWith("Tech Conven"))
                        .ToList();
                }
            }
        }

        public static List<C006_SoftwaresComercializados> C006_SoftwaresAll
        {
            get
            {
                using (var tech = new DBModel_TechAdmin())
                {
                    return tech.C006_SoftwaresComercializados
                        .ToList();
                }
            }
        }
    }
}
