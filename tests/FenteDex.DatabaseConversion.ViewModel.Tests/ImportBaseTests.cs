/*
 * Runs the Seller-to-BeltaDex conversion end to end against the class fixture's SQL Server and
 * checks the BeltaDex rows it leaves; it also runs the SelteDor and Petros source queries directly
 * through SqlDataAdapter. xUnit builds a new instance of the class for each test but shares one
 * SqlServerStub across the class. The constructor therefore creates and seeds BeltaDex only when
 * it is missing, and every Seller test reads and writes that same database. Each Seller test
 * builds its own source database through SellerJob, which returns a job already pointed at it. The
 * caller may reshape that database before calling ImportaBase, and then reads the outcome from
 * Info_Linha1.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FenteDex.DatabaseConversion.Model;
using FenteDex.DatabaseConversion.View.Properties;
using FenteDex.Framework.Infra;
using FenteDex.Tests;
using Xunit;
using static FenteDex.DatabaseConversion.Library.Resources;

namespace FenteDex.DatabaseConversion.ViewModel.Tests
{
    /// <summary>
    /// The conversion job (ImportBase.ImportaBase) from a Seller database (SQL Server) into a
    /// BeltaDex database, both on the stand-in SQL Server.
    /// </summary>
    public class ImportBaseTests : IClassFixture<SqlServerStub>
    {
        /// <summary>
        /// The suite's settings provider names its file after the entry assembly, which a test
        /// domain lacks.
        /// </summary>
        class TestSettingsManager : SettingsManager
        {
            /// <summary>
            /// Returns a fixed name and ignores assignments, so nothing that sets the name can
            /// change the settings file between tests.
            /// </summary>
            public override string ApplicationName { get => "FenteDex.Tests"; set { } }
        }

        /// <summary>
        /// The class fixture: one server for every test in this class, so source database names
        /// must differ between tests.
        /// </summary>
        readonly SqlServerStub server;

        public ImportBaseTests(SqlServerStub server)
        {
            this.server = server;
            // The settings provider keeps its file under %CommonProgramFiles%\FenteDex.
            Environment.SetEnvironmentVariable("CommonProgramFiles", server.DataFolder);
            // Swaps the provider on every property of Settings.Default; each property gets its own
            // TestSettingsManager instance.
            foreach (SettingsProperty property in Settings.Default.Properties)
                property.Provider = new TestSettingsManager();
            server.PointConnectionString("DBEntities");
            // A null initializer stops Entity Framework from creating or checking the database
            // itself; the schema comes only from the script run below.
            Database.SetInitializer<DBEntities>(null);
            // The station database as shipped: created from 009's schema script.
            using (var db = new DBEntities())
                if (!db.Database.Exists())
                {
                    // Runs against master because the BeltaDex catalog does not exist yet;
                    // connections to BeltaDex open only for the batches that follow.
                    Execute("master", "CREATE DATABASE BeltaDex");
                    // GO is a batch separator of SQL tools, not T-SQL, so the script is cut at
                    // every line holding only GO (optionally ending in \r) and each non-blank
                    // piece runs as its own command; for example 'CREATE TABLE A ...\nGO\r\nCREATE
                    // TABLE B ...' runs as two commands.
                    foreach (var batch in Regex.Split(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeltaDex.sql")), @"^GO\r?$", RegexOptions.Multiline))
                        if (batch.Trim().Length > 0) Execute("BeltaDex", batch);
                    // The rows every station has and the conversion points at: its accounts and the seller role.
                    Execute("BeltaDex", @"INSERT INTO [Plano de Contas] (Código, Básico, Descrição, Supervisor, SemPartida, Desativado) VALUES
                        ('110.001.0009', 0, 'Estoque', 0, 0, 0), ('210.001.0002', 0, 'Fornecedores', 0, 0, 0), ('300.001.0009', 0, 'Custo', 0, 0, 0),
                        ('310.001.0002', 0, 'Salarios', 0, 0, 0), ('400.001.0009', 0, 'Vendas', 0, 0, 0);
                        INSERT INTO Cargos (Descrição, Vendedor, IsCobrador) VALUES ('VENDEDOR', 1, 0)");
                }
        }

        /// <summary>
        /// Opens a new connection to the named catalog on each call and runs the SQL without
        /// reading results; AddWithValue takes each parameter's SQL type from its .NET value, and a
        /// SQL error surfaces as a SqlException that fails the test.
        /// </summary>
        void Execute(string database, string sql, params (string Name, object Value)[] parameters)
        {
            using (var conn = new SqlConnection($"data source=127.0.0.1,{server.Port};initial catalog={database};user id=sa;password=stub"))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    foreach (var p in parameters)
                        cmd.Parameters.AddWithValue(p.Name, p.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A small Seller database: two groups, a supplier, a customer, two units and one product
        /// (barcode <paramref name="productCode"/>) of group <paramref name="productGroup"/>.
        /// </summary>
        ImportBase SellerJob(string database, string groupName, string productCode, string productGroup)
        {
            // CREATE DATABASE fails if the name already exists on the shared server, so each
            // caller passes a database name no other test uses.
            Execute("master", "CREATE DATABASE " + database);
            // One batch creates and fills every table the Seller job reads: group 1 takes the
            // caller's name, group 2 is fixed, and the product's Grupo column takes productGroup,
            // which may be a group code such as '1' or any other text.
            Execute(database, @"CREATE TABLE Grupo (Codigo nvarchar(6), Nome nvarchar(40));
                INSERT INTO Grupo VALUES ('1', @grupo), ('2', 'Conveniencia');
                CREATE TABLE Fornecedor (Codigo int, Bairro nvarchar(30), CEP nvarchar(9), Cidade nvarchar(30), CPF nvarchar(14), CNPJ nvarchar(18),
                    DataInclusao datetime, Contato nvarchar(30), Email nvarchar(60), InscricaoEstadual nvarchar(18), Endereco_Complemento nvarchar(30),
                    Endereco nvarchar(60), Endereco_Numero nvarchar(10), Nome nvarchar(60), Obs nvarchar(60), Telefone1 nvarchar(15), Fax nvarchar(15),
                    Telefone2 nvarchar(15), Estado nvarchar(2));
                INSERT INTO Fornecedor VALUES (12, 'Centro', '01310-100', 'Sao Paulo', NULL, '12.345.678/0001-99', '2020-05-04', 'Ana', 'ana@example.com',
                    '110042490114', '', 'Rua A', '10', 'Distribuidora Ltda', '', '(11)3333-4444', '', '', 'SP');
                CREATE TABLE Cliente (Codigo nvarchar(6), Bairro nvarchar(30), CEP nvarchar(9), Cidade nvarchar(30), CNPJ_CPF nvarchar(18),
                    Data_do_Cadastro datetime, Contato nvarchar(30), IE nvarchar(18), Ativo bit, Endereco nvarchar(60), Endereco_Numero nvarchar(10),
                    Nome nvarchar(60), Nome_Fantasia nvarchar(60), Observacao nvarchar(60), RG nvarchar(18), Telefone1 nvarchar(15), Fax nvarchar(15),
                    Telefone2 nvarchar(15), Estado nvarchar(2), Endereco_Complemento nvarchar(30));
                INSERT INTO Cliente VALUES ('C-7', 'Centro', '', 'Sao Paulo', '12345678901', '2021-01-02', '', '', 1, 'Rua B', '20',
                    'Joao', '', '', '12345', '11987654321', '', '', 'SP', '');
                CREATE TABLE UnidadesSPED (Sigla nvarchar(6), Descricao nvarchar(30));
                INSERT INTO UnidadesSPED VALUES ('UN', 'Unidade'), ('KG', NULL);
                CREATE TABLE Situacao_Tributaria_ICMS (Cod_Situacao_Tributaria_ICMS nvarchar(3), Descricao_CST_ICMS nvarchar(80));
                INSERT INTO Situacao_Tributaria_ICMS VALUES ('060', 'ICMS cobrado anteriormente por substituição tributária');
                CREATE TABLE Produtos (Codigo nvarchar(14), Tributacao float, Descricao nvarchar(60), Grupo nvarchar(10), Unidade nvarchar(6), Preco money,
                    Cod_Situacao_Tributaria_ICMS nvarchar(3), Cod_NCM nvarchar(10), CFOP_Entrada int, CFOP_Saida int);
                INSERT INTO Produtos VALUES (@produto, 18, 'Produto ' + @produto, @produtoGrupo, 'CX', 8.5, '060', '22021000', 5102, 6102);", ("@grupo", groupName), ("@produto", productCode), ("@produtoGrupo", productGroup));

            // Configures the job for a Seller source on SQL Server, pointing it at the database
            // just built, with the fixture's port and login.
            var job = new ImportBase();
            job.FileCommon.Sistema_Origem = (int)Enum_Program.Seller;
            job.FileCommon.Tipo_BancoDados = (int)Enumeradores.BancoDados.SqlServer;
            job.FileCommon.Sqlserver_Servidor = $"127.0.0.1,{server.Port}";
            job.FileCommon.Sqlserver_BancoDados = database;
            job.FileCommon.Sqlserver_Usuario = "sa";
            job.FileCommon.Sqlserver_Senha = "stub";
            // _dbCnn is reached through the Base type, so it is shared by every job in the
            // process; it is cleared before each new job is returned.
            Base._dbCnn = null;
            return job;
        }

        [Fact]
        public void Seller_registers_are_copied_into_BeltaDex()
        {
            // Group 1 is named Bebidas, and the product with barcode 7891234567895 belongs to
            // group code '1'.
            var job = SellerJob("Seller", "Bebidas", "7891234567895", "1");
            using (var db = new DBEntities())
            {
                // Written before the job runs and left in BeltaDex afterwards; the product carries
                // CFOP 5102 and 6102, and only 5.102 exists here.
                db.S010_CFOP.Add(new S010_CFOP { S010_ID = "5.102" });
                db.SaveChanges();
            }

            // Runs the whole conversion synchronously; a failing step is reported through
            // Info_Linha1 and not thrown, which the rollback test below relies on.
            job.ImportaBase();

            Assert.Equal("Processo concluído com sucesso...", job.Info_Linha1);
            using (var db = new DBEntities())
            {
                // Group names come out upper-cased ('Bebidas' becomes 'BEBIDAS'); AsEnumerable
                // moves the code-and-name concatenation into memory after the ordered query.
                Assert.Equal(new[] { "1 BEBIDAS", "2 CONVENIENCIA" }, db.Grupos.OrderBy(g => g.Código).AsEnumerable().Select(g => g.Código + " " + g.Descrição));
                // Each group also gets a subgroup, whose Grupo points back at group 1 and group 2
                // in turn.
                Assert.Equal(new int?[] { 1, 2 }, db.SubGrupos.OrderBy(s => s.Código).Select(s => s.Grupo));

                var fornecedor = db.Fornecedores.Single();
                // Supplier code 12 is padded to six digits as '000012', CEP '01310-100' is
                // reformatted as '01.310-100', and the CNPJ and first phone pass through
                // unchanged.
                Assert.Equal(("000012", "12.345.678/0001-99", "01.310-100", "(11)3333-4444"), (fornecedor.Código, fornecedor.CGC, fornecedor.CEP, fornecedor.Telefone1));

                var cliente = db.Clientes.Single();
                // Customer code 'C-7' becomes '000007', CPF '12345678901' gets its mask as
                // '123.456.789-01', the empty IE becomes 'ISENTO', and Ativo = 1 maps to Bloqueado
                // = false.
                Assert.Equal(("000007", "123.456.789-01", "ISENTO", false), (cliente.Código, cliente.CPF, cliente.IE, cliente.Bloqueado));

                // Unit KG had a NULL description and takes its own code as its description; UN
                // keeps 'Unidade'. The product's unit CX is not among these.
                Assert.Equal(new[] { "KG KG", "UN Unidade" }, db.C003_UnidadesDeMedida.OrderBy(u => u.C003_Unidade).AsEnumerable().Select(u => u.C003_Unidade + " " + u.C003_Descricao));

                // A 13-digit barcode gives way to the product code padded to 14 digits; the unknown
                // unit becomes UN; only the CFOP known in S010_CFOP is linked.
                var produto = db.Produtos.Include(p => p.R001_ProdutosComercializados_CFOP).Single();
                // Besides code and unit: Tributacao 18 with CST '060' yields situation 'FF' and
                // output CST '60', and group code '1' resolves to group 1 and subgroup 1.
                Assert.Equal(("07891234567895", "UN", "FF", "60", 1, 1), (produto.Código, produto.Unidade, produto.Situação_Tributária, produto.CST_Saida, produto.Grupo, produto.SubGrupo));
                var cfop = produto.R001_ProdutosComercializados_CFOP.Single();
                // The linked CFOP 5.102 is flagged as being inside the state.
                Assert.Equal(("5.102", true), (cfop.S010_ID, cfop.R001_IsDentroUF));
            }
        }

        [Fact]
        public void A_failing_step_rolls_back_the_whole_conversion()
        {
            // The product's group is neither a code nor a known group name: Produtos fails after
            // groups, suppliers and customers were written.
            var job = SellerJob("SellerSemGrupo", "Lanches", "7890000000017", "SEM GRUPO");

            job.ImportaBase();

            // ImportaBase returns normally with this message when a step fails.
            Assert.Equal("Ocorreram erros no processo de importação...", job.Info_Linha1);
            using (var db = new DBEntities())
                Assert.False(db.Grupos.Any(g => g.Descrição == "LANCHES"));
        }

        [Fact]
        public void A_supplier_with_two_mobile_numbers_and_a_numeric_customer_CEP_are_converted()
        {
            var job = SellerJob("SellerCampos", "Bebidas", "7891234567895", "1");
            // The supplier code becomes 13 so it doesn't clash with the 000012 supplier the first
            // test leaves. Telefone2 is widened to 40 characters to hold two numbers split by '/'.
            // The customer CEP becomes an int, which drops its leading zero (1310100). Products
            // are deleted so no product is imported.
            Execute("SellerCampos", @"ALTER TABLE Fornecedor DROP COLUMN Telefone2; ALTER TABLE Fornecedor ADD Telefone2 nvarchar(40);
                UPDATE Fornecedor SET Codigo = 13, Telefone2 = '(11)98888-7777/(11)97777-6666';
                ALTER TABLE Cliente DROP COLUMN CEP; ALTER TABLE Cliente ADD CEP int; UPDATE Cliente SET CEP = 1310100; DELETE FROM Produtos");

            job.ImportaBase();

            // Only the outcome message is checked; the converted phone and CEP fields are not read
            // back.
            Assert.Equal("Processo concluído com sucesso...", job.Info_Linha1);
            // The supplier goes again (and no product came): the other cases read a BeltaDex with one of each.
            using (var db = new DBEntities())
            {
                // Found by the code 000013 set above; Single throws if that supplier was not
                // imported.
                db.Fornecedores.Remove(db.Fornecedores.Single(f => f.Código == "000013"));
                db.SaveChanges();
            }
        }

        [Fact]
        public void SelteDor_products_are_read_when_one_has_no_description()
        {
            // SelteDor is read directly: the test fills a DataTable from the Produtos query the
            // model exposes, without running a conversion job.
            Execute("master", "CREATE DATABASE SelteDor");
            // Product 2 has a NULL Descricao and an empty NCM; ProdutoCodBarras is created empty;
            // Tributacao and ProdutoNatureza give both products 'FF' and 'BEBIDAS'.
            Execute("SelteDor", @"CREATE TABLE Produto (CodProduto int, Descricao nvarchar(60), CodUnidade int, PrecoCusto money, PrecoTabela money,
                    CodSituacaoTributaria nvarchar(4), NCM nvarchar(10), CFOPEntradaUF nvarchar(4), CFOPEntradaFora nvarchar(4), CodTributacao int, CodNatureza int, CodTanque int);
                INSERT INTO Produto VALUES (1, 'AGUA', 0, 1, 2, '060', '22021000', '5102', '6102', 1, 1, 0), (2, NULL, 0, 1, 2, '060', '', '5102', '6102', 1, 1, 0);
                CREATE TABLE ProdutoCodBarras (CodProduto int, CodBarras nvarchar(14));
                CREATE TABLE Tributacao (CodTributacao int, Tributacao nvarchar(4));
                INSERT INTO Tributacao VALUES (1, 'FF');
                CREATE TABLE ProdutoNatureza (CodNatureza int, Natureza nvarchar(30));
                INSERT INTO ProdutoNatureza VALUES (1, 'BEBIDAS')");
            var rows = new System.Data.DataTable();
            // Produtos is SQL text, run as it stands by the adapter against the SelteDor catalog.
            using (var adapter = new SqlDataAdapter(new IModel_SelteDor().Produtos, $"data source=127.0.0.1,{server.Port};initial catalog=SelteDor;user id=sa;password=stub"))
                adapter.Fill(rows);

            // Exactly one row comes back, under the column alias 'nome': the product with no
            // description is left out.
            Assert.Equal("AGUA", Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["nome"]);
        }

        [Fact]
        public void Petros_products_get_the_code_Grupos_gives_their_category()
        {
            Execute("master", "CREATE DATABASE Petros");
            // Two items in categories BEBIDAS and LIMPEZA, both on tax type 1; the tables and
            // columns are the ones the Petros queries read.
            Execute("Petros", @"CREATE TABLE tipo_tributacao_ecf (id_tipo_tributacao_ecf int, aliquota nvarchar(5), registrador_fiscal nvarchar(2));
                INSERT INTO tipo_tributacao_ecf VALUES (1, 'FF', 'FF');
                CREATE TABLE item (codigo nvarchar(14), codigo_original nvarchar(14), descricao nvarchar(60), sigla_unidade nvarchar(6), preco money,
                    denominacao_categoria nvarchar(30), id_tipo_tributacao_ecf int);
                INSERT INTO item VALUES ('1', '7891234567895', 'AGUA', 'UN', 2, 'BEBIDAS', 1), ('2', '7890000000017', 'DETERGENTE', 'UN', 3, 'LIMPEZA', 1)");
            var grupos = new System.Data.DataTable();
            var produtos = new System.Data.DataTable();
            // Grupos and Produtos are separate queries, each run on its own adapter and
            // connection.
            using (var adapter = new SqlDataAdapter(new IModel_Petros().Grupos, $"data source=127.0.0.1,{server.Port};initial catalog=Petros;user id=sa;password=stub"))
                adapter.Fill(grupos);
            using (var adapter = new SqlDataAdapter(new IModel_Petros().Produtos, $"data source=127.0.0.1,{server.Port};initial catalog=Petros;user id=sa;password=stub"))
                adapter.Fill(produtos);

            // Finds the code the Grupos query gives category BEBIDAS; ToString on both sides lets
            // the codes compare whatever column type the queries return.
            var bebidas = grupos.Rows.Cast<System.Data.DataRow>().Single(g => (string)g["nome"] == "BEBIDAS")["codigo"].ToString();
            // AGUA's grupo column must hold that same code, so products link to their category
            // through the numbering Grupos produces.
            Assert.Equal(bebidas, produtos.Rows.Cast<System.Data.DataRow>().Single(p => (string)p["nome"] == "AGUA")["grupo"].ToString());
        }

        [Fact]
        public void Petros_customers_with_no_city_or_an_unknown_one_are_read()
        {
            Execute("master", "CREATE DATABASE PetrosClientes");
            // Only codigo, nome and id_municipio are filled: ANA points at city 1, JOAO at NULL,
            // and RITA at 9, which municipio does not have.
            Execute("PetrosClientes", @"CREATE TABLE municipio (id_municipio int, nome nvarchar(40), sigla_uf nvarchar(2));
                INSERT INTO municipio VALUES (1, 'SAO PAULO', 'SP');
                CREATE TABLE cliente (codigo int, nome nvarchar(60), cnpj_cpf nvarchar(18), num_rg nvarchar(18), nascimento datetime, celular nvarchar(15),
                    data_cadastro datetime, bairro nvarchar(30), cep nvarchar(9), complemento nvarchar(30), logradouro nvarchar(60), numero nvarchar(10),
                    telefone nvarchar(15), inscricao_estadual nvarchar(18), fantasia_codinome nvarchar(60), observacao nvarchar(60), id_municipio int);
                INSERT INTO cliente (codigo, nome, id_municipio) VALUES (1, 'ANA', 1), (2, 'JOAO', NULL), (3, 'RITA', 9)");
            var clientes = new System.Data.DataTable();
            using (var adapter = new SqlDataAdapter(new IModel_Petros().Clientes, $"data source=127.0.0.1,{server.Port};initial catalog=PetrosClientes;user id=sa;password=stub"))
                adapter.Fill(clientes);

            // All three customers must come back. A DBNull cidade turns into an empty string in
            // the concatenation, so 'JOAO ' and 'RITA ' match whether the column is NULL or empty.
            // The results are sorted, so the query's row order doesn't matter.
            Assert.Equal(new[] { "ANA SAO PAULO", "JOAO ", "RITA " }, clientes.Rows.Cast<System.Data.DataRow>().Select(c => c["nome"] + " " + c["cidade"]).OrderBy(c => c));
        }
    }
}
