/*
 * Fills Syncfusion multi-column combo boxes with ID/description rows, taken from fixed in-code
 * arrays, from number ranges, or from tables read through the TechAdmin Entity Framework context.
 * Each fill method first calls SetValuesPadronize, so the combo uses "ID" as its value member and
 * "Descricao" as its display member. It then assigns a materialized List of anonymous objects as
 * DataSource, and some methods then call SetHideColumn to hide one drop-down column by its
 * property name. Database-backed methods open a fresh context per call and finish every query with
 * ToList inside the using block. Any exception is caught and shown through ErrorManager instead of
 * reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;

namespace FenteDex.Admin.Bases
{
    /// <summary>
    /// Static holder of the fill methods and their two formatting helpers. It keeps no fields, so
    /// each call changes only the combo box passed in, and calling a fill again rebinds that combo
    /// with freshly built rows.
    /// </summary>
    public static class FillCombo
    {
        #region Fill

        /// <summary>
        /// Lists every year from 1983 through the year after the current one. With current year Y,
        /// the range count is Y - 1983 + 2, so the last value is 1983 + count - 1 = Y + 1. The year
        /// is read from DateTime.Now at each call, so the list moves forward on its own as the
        /// calendar changes.
        /// </summary>
        public static void Anos(MultiColumnComboBox cbo)
        {
            try
            {
                // Value and display members are set before DataSource is assigned, so the binding
                // already knows to read ID and Descricao when the rows arrive. All projections in
                // this class expose both properties with exactly these names.
                SetValuesPadronize(cbo);
                // Enumerable.Range already yields ascending integers, so the inner orderby keeps
                // that order. ID stays an int, and Descricao is the same year as text.
                cbo.DataSource =
                    (from a in
                        (from a in Enumerable.Range(1983, (DateTime.Now.Year - 1983) + 2)
                         orderby a ascending
                         select a).ToList()
                     select new
                     {
                         ID = a,
                         Descricao = a.ToString()
                     }).ToList();
                // ID and Descricao hold the same year, so the integer column is hidden and only
                // the text column shows in the drop-down grid. The call comes after DataSource is
                // assigned, so the column named "ID" is present when SetHideColumn looks it up.
                SetHideColumn(cbo, "ID");
            }
            catch (Exception erro)
            {
                // Any exception from building or binding the rows ends here and is not rethrown.
                // If the failure happens before the DataSource assignment, the combo keeps its
                // previous data source while its members are already set. ErrorManager sits in a
                // using block, so it is disposed right after ShowError returns.
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists the distinct years of T003_Data_Vencimento found in T003_Titulos. An optional
        /// predicate narrows which titles are read. Each year is both the value and the text of its
        /// row.
        /// </summary>
        public static void Anos_Titulos(MultiColumnComboBox cbo, Expression<Func<T003_Titulos, bool>> predicate = null)
        {
            try
            {
                // A new context is created for each call and disposed at the end of the block. All
                // reads must therefore finish inside it, which the ToList calls ensure before the
                // list is handed to the combo.
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<T003_Titulos> titulos;
                    // A predicate is passed as an Expression to the EF query, so the filter
                    // becomes part of the database query. Without one, the whole table is read. In
                    // both cases full entities are loaded into memory before ordering and
                    // projection.
                    if (predicate != null) titulos = db.T003_Titulos.Where(predicate).ToList();
                    else titulos = db.T003_Titulos.ToList();
                    // Ordering and projection run in memory over the loaded list. Distinct removes
                    // repeats because anonymous-type instances compare by their property values.
                    // For example, three titles due in the same year produce a single row with
                    // that year as both ID and text.
                    cbo.DataSource =
                    (
                        from c in
                            (
                                from c in titulos
                                orderby c.T003_Data_Vencimento.Year
                                select c
                            )
                        select new
                        {
                            ID = c.T003_Data_Vencimento.Year,
                            Descricao = c.T003_Data_Vencimento.Year.ToString()
                        }
                    ).Distinct().ToList();
                    // As in Anos, the integer ID duplicates the year shown in Descricao, so the ID
                    // column is hidden from the drop-down grid.
                    SetHideColumn(cbo, "ID");
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed list of one-letter status codes; the code is the value member. Rows are sorted by
        /// description with the default string comparer, which follows the current culture. A
        /// prefix sorts before its longer form, giving OK, Pendência, Pendência solucionada,
        /// Retorno, Retorno realizado.
        /// </summary>
        public static void Atendimentos_Status(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "O", Descricao = "OK"},
                                        new {Id = "P", Descricao = "Pendência"},
                                        new {Id = "R", Descricao = "Retorno"},
                                        new {Id = "S", Descricao = "Pendência solucionada"},
                                        new {Id = "L", Descricao = "Retorno realizado"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    // The source array uses Id, so the outer select renames it to
                                    // ID to match the "ID" value member set by SetValuesPadronize.
                                    // No column is hidden here, so both the code and the text
                                    // appear in the drop-down grid.
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists banks ordered by C034_Descricao, with C034_ID as the value.
        /// </summary>
        public static void Banco(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    // Unlike the other fills, this one sets DropDown style, which lets the user
                    // type into the edit portion. Together with the AutoComplete flag set just
                    // before, this supports finding a bank by typing part of its name.
                    cbo.DropDownStyle = ComboBoxStyle.DropDown;
                    // The inner query is ordered by the database and executed by its ToList while
                    // the context is open. The outer select then projects the loaded entities in
                    // memory. AsNoTracking keeps the read entities out of the context's change
                    // tracker, since they are only displayed.
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C034_Bancos.AsNoTracking().OrderBy(a => a.C034_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C034_ID,
                            Descricao = a.C034_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C027_BandeirasPostos ordered by C027_Nome, with C027_ID as the value and the name
        /// as the text. This query has no AsNoTracking, so its entities are tracked by a context
        /// that is discarded when the block ends.
        /// </summary>
        public static void BandeiraPosto(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C027_BandeirasPostos.OrderBy(c => c.C027_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C027_ID,
                            Descricao = a.C027_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed priority codes A, M and B. Sorting by text gives Alta, Baixa, Media, which is
        /// alphabetical rather than by level, so callers must map choices by the ID code, not by
        /// list position.
        /// </summary>
        public static void BaseConhecimento_Prioridade(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "A", Descricao = "Alta"},
                                        new {Id = "M", Descricao = "Media"},
                                        new {Id = "B", Descricao = "Baixa"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed knowledge-base status codes D and P. Sorted by text, Descontinuado comes before
        /// Publicado. The one-letter code is the stored value.
        /// </summary>
        public static void BaseConhecimento_Status(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "D", Descricao = "Descontinuado"},
                                        new {Id = "P", Descricao = "Publicado"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed knowledge-base type codes A and P. Artigo sorts before Problema Conhecido, so the
        /// list order matches the array order here.
        /// </summary>
        public static void BaseConhecimento_Tipo(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "A", Descricao = "Artigo"},
                                        new {Id = "P", Descricao = "Problema Conhecido"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C017_Cargos ordered by C017_Nome in the database query. C017_ID is the value, and
        /// both columns stay visible in the drop-down grid.
        /// </summary>
        public static void Cargo(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C017_Cargos.AsNoTracking().OrderBy(a => a.C017_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C017_ID,
                            Descricao = a.C017_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists the C036_CarteirasBanco rows whose C034_IDBanco equals the banco argument, ordered
        /// by C036_Carteira. If no row matches, the combo is bound to an empty list. C034_IDBanco
        /// is the same column that ContaBancaria joins to the bank table's C034_ID.
        /// </summary>
        public static void Carteira(MultiColumnComboBox cbo, String banco)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    // Filter and order are both part of the query run by the inner ToList. Only
                    // C036_ID and the carteira text are kept for display.
                    cbo.DataSource =
                      (from a in
                           (
                           from a in db.C036_CarteirasBanco.AsNoTracking().Where(a => a.C034_IDBanco == banco).OrderBy(a => a.C036_Carteira)
                           select a
                           ).ToList()
                       select new
                       {
                           ID = a.C036_ID,
                           Descricao = a.C036_Carteira
                       }).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists the municipalities whose S001_Sigla equals the sigla argument, ordered by name.
        /// This pairs with Uf, whose value member is that same sigla, so a selected state can be
        /// passed straight in here.
        /// </summary>
        public static void Cidade(MultiColumnComboBox cbo, string sigla)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C001_Municipios.AsNoTracking().Where(a => a.S001_Sigla == sigla).OrderBy(a => a.C001_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            // The extra properties become extra grid columns, so the drop-down
                            // shows sigla, name and CEP separately. Descricao is concatenated in
                            // memory after ToList, where a null part becomes an empty string. A
                            // name "A" with sigla "B" gives "A - B".
                            ID = a.C001_ID,
                            S001_Sigla = a.S001_Sigla,
                            Nome = a.C001_Nome,
                            CEP = a.C001_CEP,
                            Descricao = a.C001_Nome + " - " + a.S001_Sigla
                        }
                    ).ToList();
                    // The combined Descricao column is hidden because its parts already appear as
                    // the Nome and S001_Sigla columns. DisplayMember still names Descricao, so the
                    // edit text keeps showing the combined form.
                    SetHideColumn(cbo, "Descricao");
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Two fixed CNAB layout strings, used as both value and text. They have equal length, so
        /// string ordering matches numeric order: "240" before "400".
        /// </summary>
        public static void Cnab(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] {"240", "400"}
                                orderby a
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a,
                                    Descricao = a
                                }
                    ).ToList();
                // ID and Descricao are identical strings, so the ID column is hidden to avoid
                // showing the same value twice.
                SetHideColumn(cbo, "ID");
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists active bank accounts together with the description of their bank. The account's
        /// C035_ID is the value.
        /// </summary>
        public static void ContaBancaria(MultiColumnComboBox cbo)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    // The inner join keeps only accounts whose C034_IDBanco matches a C034_ID in
                    // C034_Bancos, so an account without a matching bank row is left out. Rows
                    // with C035_Desativado set are filtered out, and the rest are ordered by bank
                    // id, all in one query at ToList. Each row pairs the account entity with its
                    // bank's description.
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C035_ContasBancarias.AsNoTracking().Join(db.C034_Bancos.AsNoTracking(), a => a.C034_IDBanco, f => f.C034_ID, (a, f) => new { a, f.C034_Descricao }).Where(w => w.a.C035_Desativado == false).OrderBy(o => o.a.C034_IDBanco)
                                select a
                            ).ToList()
                        select new
                        {
                            // Descricao uses only the bank id and bank description, so two
                            // accounts at the same bank show the same edit text. The visible
                            // Agencia, Conta and CNAB columns are what tell them apart in the
                            // drop-down.
                            ID = a.a.C035_ID,
                            C035_Agencia = a.a.C035_Agencia,
                            C034_Descricao = a.C034_Descricao,
                            C035_Conta = a.a.C035_Conta,
                            C035_CNAB = a.a.C035_CNAB,
                            Descricao = a.a.C034_IDBanco + " - " + a.C034_Descricao
                        }
                    ).ToList();
                    // Descricao is hidden from the grid because the bank description already has
                    // its own column, while it remains the display text.
                    SetHideColumn(cbo, "Descricao");
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C003_EntidadesDeRelacionamentos, optionally narrowed by a predicate that is
        /// applied in the database query. The loaded rows are sorted in memory by C003_RazaoSocial.
        /// </summary>
        public static void Entidade(MultiColumnComboBox cbo, Expression<Func<C003_EntidadesDeRelacionamentos, bool>> predicate = null)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C003_EntidadesDeRelacionamentos> entidades;
                    if (predicate != null) entidades = db.C003_EntidadesDeRelacionamentos.Where(predicate).ToList();
                    else entidades = db.C003_EntidadesDeRelacionamentos.ToList();
                    cbo.DataSource =
                    (
                        from a in
                            (
                            from a in entidades.OrderBy(a => a.C003_RazaoSocial).ToList()
                            select a
                            ).ToList()
                        select new
                        {
                            // Descricao joins the document, name and razão social. A CNPJ/CPF "1",
                            // name "A" and razão "B" give "1 - A [ B ]". The three parts also
                            // appear as separate columns.
                            ID = a.C003_ID,
                            C003_CNPJ_CPF = a.C003_CNPJ_CPF,
                            C003_Nome = a.C003_Nome,
                            C003_RazaoSocial = a.C003_RazaoSocial,
                            Descricao = a.C003_CNPJ_CPF + " - " + a.C003_Nome + " [ " + a.C003_RazaoSocial + " ]"
                        }
                    ).ToList();
                    // With no column name, SetHideColumn uses its default "Descricao". The
                    // combined text is hidden from the grid but still shown as the selection text.
                    SetHideColumn(cbo);
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C004_GruposDeRelacionamento, optionally filtered in the database query by the
        /// predicate. The loaded rows are then ordered by C004_Descricao in memory, with C004_ID as
        /// the value.
        /// </summary>
        public static void Entidade_Tipo(MultiColumnComboBox cbo, Expression<Func<C004_GruposDeRelacionamento, bool>> predicate = null)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C004_GruposDeRelacionamento> entidades;
                    if (predicate != null) entidades = db.C004_GruposDeRelacionamento.Where(predicate).ToList();
                    else entidades = db.C004_GruposDeRelacionamento.ToList();
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in entidades.OrderBy(a => a.C004_Descricao).ToList()
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C004_ID,
                            Descricao = a.C004_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {

                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Yes/no choice with int values 0 for "Não" and 1 for "Sim". Sorting by text puts "Não"
        /// first, so list order matches value order here.
        /// </summary>
        public static void Escolha_SimNao(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "Não" }, new { Id = 1, Descricao = "Sim" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed deferral codes N, D, F and E, sorted by text with the current culture's comparer.
        /// In that comparer accented letters weigh like their base letter, so the relative order of
        /// "Negado" and "Não Encontrado" comes from culture rules, not raw character codes.
        /// </summary>
        public static void Desenvolvimento_Deferimento(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "N", Descricao = "Negado"},
                                        new {Id = "D", Descricao = "Em Desenvolvimento"},
                                        new {Id = "F", Descricao = "Finalizado"},
                                        new {Id = "E", Descricao = "Não Encontrado"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed priority codes B, M, A and U. Sorting by text gives Alta, Baixa, Media, Urgente,
        /// which is not ascending urgency. Select by the ID code rather than by index.
        /// </summary>
        public static void Desenvolvimento_Prioridade(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "B", Descricao = "Baixa"},
                                        new {Id = "M", Descricao = "Media"},
                                        new {Id = "A", Descricao = "Alta"},
                                        new {Id = "U", Descricao = "Urgente"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed request-type codes. The letters are not always the initials of the text: "N" maps
        /// to Implementação and "I" to Ideia. Code that sets a selection must therefore use these
        /// exact IDs.
        /// </summary>
        public static void Desenvolvimento_Tipo(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "B", Descricao = "Bug"},
                                        new {Id = "C", Descricao = "Correção"},
                                        new {Id = "N", Descricao = "Implementação"},
                                        new {Id = "S", Descricao = "Sugestão"},
                                        new {Id = "I", Descricao = "Ideia"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed device authorization codes A, R and B. Sorted by text, they appear as Autorizado,
        /// Bloqueado, Revogado.
        /// </summary>
        public static void Dispositivo_Deferimento(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "A", Descricao = "Autorizado"},
                                        new {Id = "R", Descricao = "Revogado"},
                                        new {Id = "B", Descricao = "Bloqueado"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed fuel codes E, G and D, shown as Diesel, Etanol, Gasolina after sorting. This list
        /// is separate from Veiculo_Combustivel, which reads fuel types from a table with its own
        /// IDs.
        /// </summary>
        public static void Frota_Combustivel(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "E", Descricao = "Etanol"},
                                        new {Id = "G", Descricao = "Gasolina"},
                                        new {Id = "D", Descricao = "Diesel"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed fuel-level codes, where "3" and "1" stand for the fractions and letters stand for
        /// the named levels. Digits sort before letters, so the list reads 1/4, 3/4, Cheio, Meio,
        /// Reserva, Vazio, which is not the order of tank levels.
        /// </summary>
        public static void Frota_Combustivel_Qtde(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "C", Descricao = "Cheio"},
                                        new {Id = "3", Descricao = "3/4"},
                                        new {Id = "M", Descricao = "Meio"},
                                        new {Id = "1", Descricao = "1/4"},
                                        new {Id = "R", Descricao = "Reserva"},
                                        new {Id = "V", Descricao = "Vazio"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed vehicle-use codes C and P, shown as Comercial then Particular.
        /// </summary>
        public static void Frota_Tipo(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "C", Descricao = "Comercial"},
                                        new {Id = "P", Descricao = "Particular"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed inspection-moment codes C and S, shown as Chegada then Saída.
        /// </summary>
        public static void Frota_Vistoria(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[]
                                    {
                                        new {Id = "C", Descricao = "Chegada"},
                                        new {Id = "S", Descricao = "Saída"}
                                    }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C015_Holding ordered by name in the query. The key property is spelled C015_Id on
        /// the entity, but it is exposed as ID for binding.
        /// </summary>
        public static void Holding(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C015_Holding.OrderBy(a => a.C015_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C015_Id,
                            Descricao = a.C015_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C028_CampanhasMarketing ordered by C028_Nome, with C028_ID as the value. It
        /// follows the same load, project and bind steps as the other table-backed fills.
        /// </summary>
        public static void Marketing_Campanha(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C028_CampanhasMarketing.OrderBy(a => a.C028_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C028_ID,
                            Descricao = a.C028_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C029_ListasMarketing ordered by C029_Nome, with C029_ID as the value.
        /// </summary>
        public static void Marketing_Lista(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C029_ListasMarketing.OrderBy(a => a.C029_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C029_ID,
                            Descricao = a.C029_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists months 1 to 12, with the month number as the value.
        /// </summary>
        public static void Meses(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in Enumerable.Range(1, 12)
                                orderby a ascending
                                select a
                            ).ToList()
                        select new
                        {
                            // GetMonthName uses the current thread culture's calendar names, so
                            // the text changes with culture while ID stays 1 to 12. For example,
                            // ID 1 is shown as that culture's first month name. Rows keep numeric
                            // order, not name order.
                            ID = a,
                            Descricao = DateTimeFormatInfo.CurrentInfo.GetMonthName(a)
                        }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C012_PlanosDeContas, optionally filtered in the database query. The loaded rows
        /// are sorted in memory by C012_PC, and each row shows as "C012_PC - C012_Descricao" with
        /// C012_ID as the value.
        /// </summary>
        public static void PlanoConta(MultiColumnComboBox cbo, Expression<Func<C012_PlanosDeContas, bool>> predicate = null)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C012_PlanosDeContas> contas;
                    if (predicate != null) contas = db.C012_PlanosDeContas.Where(predicate).ToList();
                    else contas = db.C012_PlanosDeContas.ToList();
                    cbo.DataSource =
                    (
                        from a in
                            (
                            from a in contas.OrderBy(a => a.C012_PC).ToList()
                            select a
                            ).ToList()
                        select new
                        {
                            ID = a.C012_ID,
                            Descricao = a.C012_PC + " - " + a.C012_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {

                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C019_Produtos, optionally filtered in the database query, then sorted in memory by
        /// C019_Descricao.
        /// </summary>
        public static void Produtos(MultiColumnComboBox cbo, Expression<Func<C019_Produtos, bool>> predicate = null)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C019_Produtos> produtos;
                    if (predicate != null) produtos = db.C019_Produtos.Where(predicate).ToList();
                    else produtos = db.C019_Produtos.ToList();
                    cbo.DataSource =
                    (
                        from a in
                            (
                            from a in produtos.OrderBy(a => a.C019_Descricao).ToList()
                            select a
                            ).ToList()
                        select new
                        {
                            // A null or empty C019_CodigoBarra is replaced with the text "SEM
                            // GTIN", so the barcode column never shows blank. The raw value is
                            // still only on the entity, not in the bound row.
                            ID = a.C019_ID,
                            CodigoBarra = String.IsNullOrEmpty(a.C019_CodigoBarra) ? "SEM GTIN" : a.C019_CodigoBarra,
                            Descricao = a.C019_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed resource kinds: 0 for Menu and 1 for Ação. Sorting by text puts Ação (1) before
        /// Menu (0), so list position and value differ.
        /// </summary>
        public static void RecursoTpPlus_Tipo(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "Menu" }, new { Id = 1, Descricao = "Ação" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed report field choices with int IDs 0 to 5. After sorting by text with the culture
        /// comparer, the IDs are no longer in numeric order, so selection must go by ID.
        /// </summary>
        public static void Relatorio_Campos_Listagem(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "CNPJ" }, new { Id = 1, Descricao = "Razão Social" }, new { Id = 2, Descricao = "Fantasia" }, new { Id = 3, Descricao = "Cidade" }, new { Id = 4, Descricao = "UF" }, new { Id = 5, Descricao = "Data Contrato" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed payment report fields with letter IDs R, P and V. The letters do not follow the
        /// text (CNPJ is "R"), so callers must map by ID.
        /// </summary>
        public static void Relatorio_Campos_Pagamentos(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = "R", Descricao = "CNPJ" }, new { Id = "P", Descricao = "Data Pagamento" }, new { Id = "V", Descricao = "Valor" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        public static void Relatorio_Status(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "<Todos>" }, new { Id = 1, Descricao = "Ativados" }, new { Id = 2, Descricao = "Desativados" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        public static void Relatorio_StatusFinanceiro(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "<Todos>" }, new { Id = 1, Descricao = "Adimplentes" }, new { Id = 2, Descricao = "Inadimplentes" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed sort direction with codes C and D, shown as Crescente then Decrescente.
        /// </summary>
        public static void Relatorio_Ordenacao(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = "C", Descricao = "Crescente" }, new { Id = "D", Descricao = "Decrescente" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C020_ServidoresBackupCloud ordered by C020_Nome, with C020_ID as the value.
        /// </summary>
        public static void ServidorCloud(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C020_ServidoresBackupCloud.OrderBy(a => a.C020_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C020_ID,
                            Descricao = a.C020_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C006_SoftwaresComercializados, optionally filtered in the database query. The
        /// loaded rows are sorted in memory by C006_Descricao, with C006_ID as the value.
        /// </summary>
        public static void Software(MultiColumnComboBox cbo, Expression<Func<C006_SoftwaresComercializados, bool>> predicate = null)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C006_SoftwaresComercializados> software;
                    if (predicate != null) software = db.C006_SoftwaresComercializados.Where(predicate).ToList();
                    else software = db.C006_SoftwaresComercializados.ToList();
                    cbo.DataSource =
                    (
                        from a in
                        (
                            from a in software.OrderBy(a => a.C006_Descricao).ToList()
                            select a
                        ).ToList()
                        select new
                        {
                            ID = a.C006_ID,
                            Descricao = a.C006_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed rate type: 0 for Moeda and 1 for Percentual. Text order matches value order.
        /// </summary>
        public static void TipoTaxa(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 0, Descricao = "Moeda" }, new { Id = 1, Descricao = "Percentual" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed day counts as strings "05" and "30", so the value member is a string, not a
        /// number. The leading zero keeps text order equal to numeric order.
        /// </summary>
        public static void Transacao_QtdeDias(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = "05", Descricao = "05" }, new { Id = "30", Descricao = "30" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Fixed installment counts with int IDs 1 to 6 and text "n x". Every count is a single
        /// digit, so text order matches numeric order. An entry like "10 x" would sort before "2
        /// x".
        /// </summary>
        public static void Transacao_Parcelas(MultiColumnComboBox cbo)
        {
            try
            {
                SetValuesPadronize(cbo);
                cbo.DataSource =
                    (
                        from a in
                            (
                                from a in new[] { new { Id = 1, Descricao = "1 x" }, new { Id = 2, Descricao = "2 x" }, new { Id = 3, Descricao = "3 x" }, new { Id = 4, Descricao = "4 x" }, new { Id = 5, Descricao = "5 x" }, new { Id = 6, Descricao = "6 x" } }
                                orderby a.Descricao
                                select a
                            ).ToList()
                        select
                            new
                                {
                                    ID = a.Id,
                                    Descricao = a.Descricao
                                }
                    ).ToList();
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists states ordered by sigla. The sigla is the value member, which is the form Cidade
        /// expects for its sigla argument.
        /// </summary>
        public static void Uf(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.S001_UnidadesFederativas.AsNoTracking().OrderBy(a => a.S001_Sigla)
                                select a
                            ).ToList()
                        select new
                        {
                            // Sigla is exposed both as ID for binding and as a visible column.
                            // Descricao is "Nome - Sigla", built in memory.
                            ID = a.S001_Sigla,
                            Sigla = a.S001_Sigla,
                            Nome = a.S001_Nome,
                            Descricao = a.S001_Nome + " - " + a.S001_Sigla
                        }
                    ).ToList();
                    // The combined text is hidden from the grid because Sigla and Nome already
                    // show its parts, but it remains the selection text.
                    SetHideColumn(cbo, "Descricao");
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C018_UnidadeMedida ordered by description, with C018_ID as the value. Descricao
        /// reads "description - unit", and the unit abbreviation also has its own column.
        /// </summary>
        public static void Unidade(MultiColumnComboBox cbo)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C018_UnidadeMedida.AsNoTracking().OrderBy(a => a.C018_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C018_ID,
                            Unidade = a.C018_Unidade,
                            Descricao = a.C018_Descricao + " - " + a.C018_Unidade
                        }
                    ).ToList();
                    // The default argument hides Descricao, leaving the ID and Unidade columns
                    // visible in the drop-down while the combined text is still displayed.
                    SetHideColumn(cbo);
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C046_PerfisDeUsuarios ordered by C046_Nome, read without change tracking, with
        /// C046_ID as the value.
        /// </summary>
        public static void Usuario_Perfil(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C046_PerfisDeUsuarios.AsNoTracking().OrderBy(a => a.C046_Nome)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C046_ID,
                            Descricao = a.C046_Nome
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists C021_Veiculos, optionally filtered in the database query, sorted in memory by
        /// plate. The plate is the display text and C021_ID is the value.
        /// </summary>
        public static void Veiculo(MultiColumnComboBox cbo, Expression<Func<C021_Veiculos, bool>> predicate = null)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    List<C021_Veiculos> veiculos;
                    if (predicate != null) veiculos = db.C021_Veiculos.Where(predicate).ToList();
                    else veiculos = db.C021_Veiculos.ToList();
                    cbo.DataSource =
                    (
                        from a in
                            (
                            from a in veiculos.OrderBy(a => a.C021_Placa).ToList()
                            select a
                            ).ToList()
                        select new
                        {
                            ID = a.C021_ID,
                            Descricao = a.C021_Placa
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {

                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists fuel types from S015_TiposDeCombustiveisVeiculos, so its IDs are table keys,
        /// unlike the letter codes of Frota_Combustivel.
        /// </summary>
        public static void Veiculo_Combustivel(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.S015_TiposDeCombustiveisVeiculos.OrderBy(a => a.S015_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.S015_ID,
                            Descricao = a.S015_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists S014_CoresVeiculos ordered by S014_Descricao, with S014_ID as the value.
        /// </summary>
        public static void Veiculo_Cores(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.S014_CoresVeiculos.OrderBy(a => a.S014_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.S014_ID,
                            Descricao = a.S014_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists S026_FabricantesDeVeiculos ordered by description. The S026_ID value is the key
        /// Veiculo_Modelos filters on, so the selected value can feed that method.
        /// </summary>
        public static void Veiculo_Fabricante(MultiColumnComboBox cbo)
        {
            try
            {
                using (DBModel_TechAdmin db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.S026_FabricantesDeVeiculos.OrderBy(a => a.S026_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.S026_ID,
                            Descricao = a.S026_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists the C039_ModelosDeVeiculos whose S026_ID equals the fabricante argument, ordered
        /// by description. A manufacturer with no models binds an empty list.
        /// </summary>
        public static void Veiculo_Modelos(MultiColumnComboBox cbo, int fabricante)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.C039_ModelosDeVeiculos.Where(a => a.S026_ID == fabricante).OrderBy(a => a.C039_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.C039_ID,
                            Descricao = a.C039_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }

        /// <summary>
        /// Lists S025_TiposDeMultas ordered by S025_Descricao, with S025_ID as the value.
        /// </summary>
        public static void Veiculo_TipoMulta(MultiColumnComboBox cbo)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    SetValuesPadronize(cbo);
                    cbo.DataSource =
                    (
                        from a in
                            (
                                from a in db.S025_TiposDeMultas.OrderBy(a => a.S025_Descricao)
                                select a
                            ).ToList()
                        select new
                        {
                            ID = a.S025_ID,
                            Descricao = a.S025_Descricao
                        }
                    ).ToList();
                }
            }
            catch (Exception erro)
            {
                using (var tool = new ErrorManager(erro))
                {
                    tool.ShowError();
                }
            }
        }
        #endregion

        #region Regras

        /// <summary>
        /// Método para setar as colunas que serão exibidas na listagem dos Combos
        /// </summary>
        /// <param name="cbo">Combobox que esta sendo manipulado</param>
        /// <param name="display">Dispaly que será utilizado para coluna valor</param>
        private static void SetHideColumn(this MultiColumnComboBox cbo, string display = "Descricao")
        {
            // Finds the grid column index by name. The names come from the bound anonymous type's
            // property names, which is why callers pass "ID" or "Descricao" and call this only
            // after DataSource is set.
            int cod = cbo.ListBox.Grid.Model.NameToColIndex(display);

            // The hidden-column entry hides the column only in the drop-down grid. DisplayMember
            // and ValueMember still read that property, so a hidden Descricao still supplies the
            // selection text.
            GridColHidden hide = new GridColHidden(cod);
            cbo.ListBox.Grid.ColHiddenEntries.Add(hide);
        }

        /// <summary>
        /// Método para formatar ComboBox Padrão
        /// </summary>
        /// <param name="cbo">Combobox que esta sendo manipulado</param>
        /// <param name="value">Value que será utilizado para coluna valor</param>
        /// <param name="display">Dispaly que será utilizado para coluna valor</param>
        private static void SetValuesPadronize(this MultiColumnComboBox cbo, string value = "ID", string display = "Descricao")
        {
            // Every projection in this class defines ID and Descricao, so these defaults fit all
            // callers, none of which passes other names.
            cbo.ValueMember = value;
            cbo.DisplayMember = display;
            // AutoComplete is turned on for every combo filled here, so typing matches against the
            // display text.
            cbo.AutoComplete = true;
        }
        #endregion

    }
}
