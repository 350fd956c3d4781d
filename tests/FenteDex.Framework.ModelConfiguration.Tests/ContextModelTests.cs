/*
 * Checks ContextModel without a database server. The tests build the EF Core model and compare its
 * mappings and its create script with the shipped Schema/BeltaDex.sql. They also render queries
 * that use EFCoreFunctions to SQL text with ToQueryString and run SqlDateDiff in memory. Finally
 * they apply WithNoLockSqlInterceptor to a rendered command to see where it adds WITH(NOLOCK).
 */
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Functions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Framework.ModelConfiguration.Tests
{
    public class ContextModelTests
    {
        // Nothing connects: building the model and writing SQL text need no server.
        private const string ConnectionString = "Server=127.0.0.1,1;Database=BeltaDex;User ID=sa;Password=x;TrustServerCertificate=True";

        [Fact]
        public void Model_BuildsAndMapsTheEntitiesToTheStationTables()
        {
            using var context = new ContextModel(ConnectionString);
            var model = context.Model;

            // The expected count is the number of entity types the model must hold, so adding or
            // removing an entity changes it.
            Assert.Equal(133, model.GetEntityTypes().Count());
            var cartoes = model.FindEntityType(typeof(Cartoes_de_Credito));
            // Table and column names keep the station's accented names with spaces, so the entity
            // has to map them explicitly.
            Assert.Equal("Cartões de Crédito", cartoes.GetTableName());
            Assert.Equal("Código", cartoes.FindProperty(nameof(Cartoes_de_Credito.Codigo)).GetColumnName());
            // The key of T017_NFeEntradaITEMS is composite, ordered as the NF id first and then
            // the item number.
            Assert.Equal(new[] { "T016_IDNF", "T017_nItem" }, model.FindEntityType(typeof(T017_NFeEntradaITEMS)).FindPrimaryKey().Properties.Select(p => p.Name));
        }

        [Fact]
        public void ShippedSchemaScript_IsTheCreateScriptOfTheModel()
        {
            using var context = new ContextModel(ConnectionString);
            // Carriage returns are removed on both sides so the comparison ignores line endings;
            // Contains lets the shipped file hold more text than the generated script.
            var shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", "BeltaDex.sql")).Replace("\r", "");

            Assert.Contains(context.Database.GenerateCreateScript().Replace("\r", ""), shipped);
        }

        [Theory]
        [InlineData("DateDiff", "DATEDIFF(SECOND, [t].[T008_DataHora], GETDATE()) > 30")]
        [InlineData("DatePart", "DATEPART(HOUR, [t].[T008_DataHora]) = 5")]
        [InlineData("FormatInt", "FORMAT([t].[T008_IDNF], N'D8')")]
        [InlineData("FormatDate", "FORMAT([t].[T008_DataHora], N'yyyyMMdd')")]
        [InlineData("Replicate", "REPLICATE(N'0', 2 - CAST(LEN([b].[Código_Automação]) AS int)) + COALESCE([b].[Código_Automação], N'')")]
        public void EFCoreFunctions_TranslateToSqlServerFunctions(string function, string expectedSql)
        {
            using var context = new ContextModel(ConnectionString);
            var solicitacoes = context.T008_Nfe_Solicitacoes;
            // Each case builds a query without running it, and ToQueryString renders its SQL so
            // each function's translation can be matched.
            IQueryable query = function switch
            {
                "DateDiff" => solicitacoes.Where(t => EFCoreFunctions.SqlDateDiff("SECOND", t.T008_DataHora, DateTime.Now) > 30),
                "DatePart" => solicitacoes.Where(t => EFCoreFunctions.SqlDatePart("HOUR", t.T008_DataHora) == 5),
                "FormatInt" => solicitacoes.Select(t => EFCoreFunctions.SqlFormatInt(t.T008_IDNF, "D8")),
                "FormatDate" => solicitacoes.Select(t => EFCoreFunctions.SqlFormatDate(t.T008_DataHora, "yyyyMMdd")),
                _ => context.Bombas.Select(b => EFCoreFunctions.SqlReplicate("0", 2 - b.Código_Automação.Length) + b.Código_Automação),
            };

            // In the Replicate case, a one-character code gets REPLICATE(N'0', 1) in front of it,
            // padding it to two characters. The COALESCE comes from concatenating with a column
            // that may be null.
            Assert.Contains(expectedSql, query.ToQueryString());
        }

        [Theory]
        [InlineData("SECOND", 90)]
        [InlineData("minute", 2)]
        [InlineData("Hour", 1)]
        [InlineData("day", 0)]
        [InlineData("quarter", 0)]
        public void SqlDateDiff_OutsideAQuery_CountsBoundariesCrossedLikeSqlServer(string part, int expected)
        {
            // From 10:59:30 to 11:01:00 the results are: 90 seconds, two minute boundaries (11:00
            // and 11:01), one hour boundary, and no day or quarter boundary. Part names match
            // regardless of case.
            var start = new DateTime(2024, 5, 10, 10, 59, 30);

            Assert.Equal(expected, EFCoreFunctions.SqlDateDiff(part, start, start.AddSeconds(90)));
        }

        [Fact]
        public void WithNoLockInterceptor_MarksEveryTableOfAnEfReaderQuery_ButNotDerivedTables()
        {
            using var context = new ContextModel(ConnectionString);
            var sql = context.Bombas.Include(b => b.C027_Automacoes).OrderBy(b => b.Codigo).Take(5)
                .Select(b => new { b.Codigo, b.C027_Automacoes.C027_Descricao, Vendas = b.Movimentacoes_em_Vendas_Automacao.Count() }).ToQueryString();
            using var command = new SqlCommand(sql);

            // The interceptor is called directly with no event data, and it rewrites
            // command.CommandText in place.
            new WithNoLockSqlInterceptor().ReaderExecuting(command, null, default);

            Assert.Contains("FROM [Bombas] AS [b] WITH(NOLOCK)", command.CommandText);
            Assert.Contains("JOIN [C027_Automacoes] AS [c] WITH(NOLOCK) ON", command.CommandText);
            Assert.Contains("FROM [Movimentações em Vendas - Automação] AS [m] WITH(NOLOCK)", command.CommandText);
            // The Take(5) subquery becomes the derived table [t], which must be followed by a line
            // break rather than a hint.
            Assert.Contains(") AS [t]\n", command.CommandText.Replace("\r", ""));
        }
    }
}
