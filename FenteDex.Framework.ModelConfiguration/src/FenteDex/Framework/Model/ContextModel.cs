using Dapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Proxies;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model.Configuration;
using SqlClient = Microsoft.Data.SqlClient;


namespace FenteDex.Framework.Model
{
    /// <summary>
    /// EF Core context for the SQL Server database. Besides the mapped tables it offers stored
    /// procedure and scalar function wrappers, raw SQL helpers, Dapper helpers and change-tracker
    /// utilities. Every raw command joins Database.CurrentTransaction when one exists, so its work
    /// commits or rolls back with the EF changes.
    /// </summary>
    /// <summary>
    /// The model of a ContextModel depends on its TypeLoad, so EF Core keeps one model per TypeLoad
    /// instead of reusing the first one it built for every context.
    /// </summary>
    internal sealed class TypeLoadModelCacheKeyFactory : IModelCacheKeyFactory
    {
        public object Create(DbContext context, bool designTime) =>
            (context.GetType(), (context as ContextModel)?.prop_TypeLoadProperties, designTime);
    }

    public class ContextModel : DbContext
    {
        /// <summary>
        /// Passed to every entity configuration in OnModelCreating. Those configurations receive it
        /// before the model is built, so changing it after construction has no effect on an already
        /// built model.
        /// </summary>
        internal enum_NotMappedEFCore prop_TypeLoadProperties { get; private set; }
        /// <summary>
        /// Read in OnConfiguring. It is not set from the options object, so both constructors need
        /// it even when options are supplied.
        /// </summary>
        internal string? prop_ConnectionString { get; private set; }

        /// <summary>
        /// Stand-alone constructor. The provider, lazy-loading proxies and interceptor all come
        /// from OnConfiguring, using the connection string given here.
        /// </summary>
        public ContextModel(string ConnectionString, enum_NotMappedEFCore TypeLoad = default)
        {
            prop_ConnectionString = ConnectionString;
            prop_TypeLoadProperties = TypeLoad;
        }

        /// <summary>
        /// OnConfiguring still runs on top of the supplied options. UseSqlServer is therefore
        /// applied again with ConnectionString, and that value decides the connection the context
        /// uses.
        /// </summary>
        public ContextModel(DbContextOptions<ContextModel> options, string ConnectionString, enum_NotMappedEFCore TypeLoad = default)
            : base(options)
        {
            prop_ConnectionString = ConnectionString;
            prop_TypeLoadProperties = TypeLoad;
        }

        /// <summary>
        /// DbSets are virtual so test doubles or proxies can override them. Each set needs a
        /// matching ApplyConfiguration call in OnModelCreating to get its table mapping.
        /// </summary>
        public virtual DbSet<Bancos> Bancos { get; set; }
        public virtual DbSet<Boletim_de_Caixa> Boletim_de_Caixa { get; set; }
        public virtual DbSet<Bombas> Bombas { get; set; }
        public virtual DbSet<C001_Clientes_DiasDeFaturamento> C001_Clientes_DiasDeFaturamento { get; set; }
        public virtual DbSet<C002_Municipios> C002_Municipios { get; set; }
        public virtual DbSet<C003_UnidadesDeMedida> C003_UnidadesDeMedida { get; set; }
        public virtual DbSet<C004_CartoesIdentFID> C004_CartoesIdentFID { get; set; }
        public virtual DbSet<C005_UF> C005_UF { get; set; }
        public virtual DbSet<C006_BoletoCobranca_Carteiras> C006_BoletoCobranca_Carteiras { get; set; }
        public virtual DbSet<C009_TabelasEFD_PISCOFINS> C009_TabelasEFD_PISCOFINS { get; set; }
        public virtual DbSet<C011_Clientes_AutorizadosDownloadXML> C011_Clientes_AutorizadosDownloadXML { get; set; }
        public virtual DbSet<C013_CartoesFidelidade> C013_CartoesFidelidade { get; set; }
        public virtual DbSet<C018_PersonalizacaoVectoCliente> C018_PersonalizacaoVectoCliente { get; set; }
        public virtual DbSet<C023_TipoDoc_CtasPagar> C023_TipoDoc_CtasPagar { get; set; }
        public virtual DbSet<C027_Automacoes> C027_Automacoes { get; set; }
        public virtual DbSet<Cargos> Cargos { get; set; }
        public virtual DbSet<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Clientes_Valores_Personalizados> Clientes_Valores_Personalizados { get; set; }
        public virtual DbSet<Codigos_de_Vendas> Codigos_de_Vendas { get; set; }
        public virtual DbSet<Configuracoes_do_PDV> Configuracoes_do_PDV { get; set; }
        public virtual DbSet<Configuracoes_do_PDV_Automacao> Configuracoes_do_PDV_Automacao { get; set; }
        public virtual DbSet<Contas_a_Receber> Contas_a_Receber { get; set; }
        public virtual DbSet<Contas_a_Pagar> Contas_a_Pagar { get; set; }
        public virtual DbSet<Contas_Correntes> Contas_Correntes { get; set; }
        public virtual DbSet<Cupons_Nominais> Cupons_Nominais { get; set; }
        public virtual DbSet<Dependentes> Dependentes { get; set; }
        public virtual DbSet<Descontos_Automaticos_em_Combustiveis_no_PDV> Descontos_Automaticos_em_Combustiveis_no_PDV { get; set; }
        public virtual DbSet<Empresa> Empresa { get; set; }
        /// <summary>
        /// The property name contains an accented letter while the entity type name does not. LINQ
        /// code must use the accented name exactly as written.
        /// </summary>
        public virtual DbSet<Entradas_Combustiveis> Entradas_Combustíveis { get; set; }
        public virtual DbSet<Entradas_Produtos> Entradas_Produtos { get; set; }
        public virtual DbSet<Faturas> Faturas { get; set; }
        public virtual DbSet<Faturas_Itens> Faturas_Itens { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        /// <summary>
        /// The property name keeps the accented letter; the entity type is spelled without it.
        /// </summary>
        public virtual DbSet<Funcionarios> Funcionários { get; set; }
        public virtual DbSet<Grupos> Grupos { get; set; }
        public virtual DbSet<Impressoras_Fiscais> Impressoras_Fiscais { get; set; }
        public virtual DbSet<L015_Inventario_MedidorTanque> L015_Inventario_MedidorTanque { get; set; }
        public virtual DbSet<L021_MC_Leituras> L021_MC_Leituras { get; set; }
        public virtual DbSet<L022_MC_Tanques> L022_MC_Tanques { get; set; }
        public virtual DbSet<L023_Descarga_MedidorTanque> L023_Descarga_MedidorTanque { get; set; }
        public virtual DbSet<L030_MC_LivroCaixa> L030_MC_LivroCaixa { get; set; }
        public virtual DbSet<L035_PersonalizacaoDePrecoNoBico> L035_PersonalizacaoDePrecoNoBico { get; set; }
        public virtual DbSet<L038_CT_ServicoComposicao> L038_CT_ServicoComposicao { get; set; }
        public virtual DbSet<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual DbSet<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual DbSet<Mapa_Resumo> Mapa_Resumo { get; set; }
        public virtual DbSet<Modelo_Boletos_Bancarios> Modelo_Boletos_Bancarios { get; set; }
        public virtual DbSet<Modelo_Notas_Fiscais> Modelo_Notas_Fiscais { get; set; }
        public virtual DbSet<Movimentacoes> Movimentacoes { get; set; }
        public virtual DbSet<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }
        public virtual DbSet<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }
        public virtual DbSet<Movimentacoes_em_Cheques_Acumulado> Movimentacoes_em_Cheques_Acumulado { get; set; }
        public virtual DbSet<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }
        public virtual DbSet<Movimentacoes_em_Vendas_Automacao> Movimentacoes_em_Vendas_Automacao { get; set; }
        public virtual DbSet<Movimentacoes_CancelamentosNaECF> Movimentacoes_CancelamentosNaECF { get; set; }
        public virtual DbSet<NotasFiscais_Clientes> NotasFiscais_Clientes { get; set; }
        public virtual DbSet<NotasFiscais_Itens> NotasFiscais_Itens { get; set; }
        public virtual DbSet<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }
        public virtual DbSet<Plano_de_Contas> Plano_de_Contas { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
        public virtual DbSet<R011_Cartao_TEF> R011_Cartao_TEF { get; set; }
        public virtual DbSet<R024_S001Grupo> R024_S001Grupo { get; set; }
        public virtual DbSet<R028_C027xC004> R028_C027xC004 { get; set; }
        public virtual DbSet<Reajustes> Reajustes { get; set; }
        public virtual DbSet<S001_LoginInfo> S001_LoginInfo { get; set; }
        public virtual DbSet<S003_Modulos> S003_Modulos { get; set; }
        public virtual DbSet<S004_Recursos> S004_Recursos { get; set; }
        public virtual DbSet<S005_PermissoesParaRecursos> S005_PermissoesParaRecursos { get; set; }
        public virtual DbSet<S006_PermissoesParaModulos> S006_PermissoesParaModulos { get; set; }
        public virtual DbSet<S007_Auditoria> S007_Auditoria { get; set; }
        public virtual DbSet<S009_MediaDeConsumoPorPlaca> S009_MediaDeConsumoPorPlaca { get; set; }
        public virtual DbSet<S010_CFOP> S010_CFOP { get; set; }
        public virtual DbSet<S013_Produtos_ControleDeAlteracoes> S013_Produtos_ControleDeAlteracoes { get; set; }
        public virtual DbSet<S017_CST_IBSCBS> S017_CST_IBSCBS { get; set; }
        public virtual DbSet<S018_CT_IBSCBS> S018_CT_IBSCBS { get; set; }
        public virtual DbSet<S019_CartaoTipoDF> S019_CartaoTipoDF { get; set; }
        public virtual DbSet<S041_IBPTAX> S041_IBPTAX { get; set; }
        public virtual DbSet<S043_Servicos> S043_Servicos { get; set; }
        public virtual DbSet<S050_ServicosSefaz> S050_ServicosSefaz { get; set; }
        public virtual DbSet<S051_BandeirasCartaoParaNFCe> S051_BandeirasCartaoParaNFCe { get; set; }
        public virtual DbSet<S057_ICMS_AL_OP_Interestaduais> S057_ICMS_AL_OP_Interestaduais { get; set; }
        public virtual DbSet<S058_SN_Aliq> S058_SN_Aliq { get; set; }
        public virtual DbSet<S065_PrintClientSetup> S065_PrintClientSetup { get; set; }
        public virtual DbSet<S074_ANP_Produtos> S074_ANP_Produtos { get; set; }
        public virtual DbSet<S081_GTS> S081_GTS { get; set; }
        public virtual DbSet<S082_ExcecoesConsCadDFe> S082_ExcecoesConsCadDFe { get; set; }
        public virtual DbSet<S084_SysCfg> S084_SysCfg { get; set; }
        public virtual DbSet<Saldo_dos_Tanques> Saldo_dos_Tanques { get; set; }
        public virtual DbSet<Saldo_em_Estoque_Combustiveis> Saldo_em_Estoque_Combustiveis { get; set; }
        public virtual DbSet<Saldo_em_Estoque_Produtos> Saldo_em_Estoque_Produtos { get; set; }
        public virtual DbSet<SubGrupos> SubGrupos { get; set; }
        public virtual DbSet<T001_NumerosDeBoletoEmitido> T001_NumerosDeBoletoEmitido { get; set; }
        public virtual DbSet<T002_BufferDaTelaPDV> T002_BufferDaTelaPDV { get; set; }
        public virtual DbSet<T004_RemessaDeBoletoEmitido> T004_RemessaDeBoletoEmitido { get; set; }
        public virtual DbSet<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }
        public virtual DbSet<T008_Nfe_Solicitacoes> T008_Nfe_Solicitacoes { get; set; }
        public virtual DbSet<T009_Nfe_Retornos> T009_Nfe_Retornos { get; set; }
        public virtual DbSet<T010_NumerosDeNFEmitidas> T010_NumerosDeNFEmitidas { get; set; }
        public virtual DbSet<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }
        public virtual DbSet<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }
        public virtual DbSet<T013_NFSaida_Transportadores> T013_NFSaida_Transportadores { get; set; }
        public virtual DbSet<T014_NFSaida_CFReferenciado> T014_NFSaida_CFReferenciado { get; set; }
        public virtual DbSet<T015_NFSaida_NFReferenciada> T015_NFSaida_NFReferenciada { get; set; }
        public virtual DbSet<T016_NFeEntradaCAB> T016_NFeEntradaCAB { get; set; }
        public virtual DbSet<T017_NFeEntradaITEMS> T017_NFeEntradaITEMS { get; set; }
        public virtual DbSet<T018_BoletosEmitidos> T018_BoletosEmitidos { get; set; }
        public virtual DbSet<T022_CT_Modal> T022_CT_Modal { get; set; }
        public virtual DbSet<T023_CTe> T023_CTe { get; set; }
        public virtual DbSet<T024_MDFe> T024_MDFe { get; set; }
        public virtual DbSet<T025_Boleto_Solicitacoes> T025_Boleto_Solicitacoes { get; set; }
        public virtual DbSet<T027_EventosNFe> T027_EventosNFe { get; set; }
        public virtual DbSet<T030_IDGestao_FP> T030_IDGestao_FP { get; set; }
        public virtual DbSet<T033_NFeDestinadas> T033_NFeDestinadas { get; set; }
        public virtual DbSet<T035_ContingenciaOffLine_Ocorrencias> T035_ContingenciaOffLine_Ocorrencias { get; set; }
        public virtual DbSet<T036_Ticket> T036_Ticket { get; set; }
        public virtual DbSet<T038_PreVenda> T038_PreVenda { get; set; }
        public virtual DbSet<T039_SolicitacoesGerais> T039_SolicitacoesGerais { get; set; }
        public virtual DbSet<T043_CT_Modal_InfAdicionais> T043_CT_Modal_InfAdicionais { get; set; }
        public virtual DbSet<T044_CT_Passagem> T044_CT_Passagem { get; set; }
        public virtual DbSet<T046_CT_ProdutosPerigosos> T046_CT_ProdutosPerigosos { get; set; }
        public virtual DbSet<T047_CT_QtdeCargas> T047_CT_QtdeCargas { get; set; }
        public virtual DbSet<T048_CT_DocumentosAnterior> T048_CT_DocumentosAnterior { get; set; }
        public virtual DbSet<T049_CT_Unidades> T049_CT_Unidades { get; set; }
        public virtual DbSet<T050_CT_Lacres> T050_CT_Lacres { get; set; }
        public virtual DbSet<T051_CT_Seguro> T051_CT_Seguro { get; set; }
        public virtual DbSet<T052_CT_Veiculos> T052_CT_Veiculos { get; set; }
        public virtual DbSet<Tanques> Tanques { get; set; }
        public virtual DbSet<Turnos> Turnos { get; set; }
        public virtual DbSet<R014_Biometria> R014_Biometria { get; set; }


        #region PROCEDURES

        /// <summary>
        /// Runs dbo._S081_Gerar for one movement date and returns the procedure's RETURN value.
        /// Every wrapper below uses the same pattern: create a command on EF's own connection,
        /// attach the current transaction if any, open the connection only when it is not already
        /// open, execute, then read the output values. A connection opened here is never closed
        /// here; it stays open until the context releases it.
        /// </summary>
        public int f_S081_Gerar(DateTime date)
        {
            int iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            // SQL Server rejects a command on a connection that has a pending local transaction
            // unless the command is enlisted in it. Keeping this check makes the call work both
            // inside and outside BeginTransaction.
            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._S081_Gerar";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtMovimento", SqlDbType.DateTime) { Value = date });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            // A ReturnValue parameter is filled only after ExecuteNonQuery finishes. The direct
            // int cast relies on the procedure always returning an int; a DBNull here would throw
            // InvalidCastException.
            iRetorno = (int)cmd.Parameters["@ReturnValue"].Value;

            return iRetorno;
        }

        /// <summary>
        /// Calls dbo._T001_Insert for the given model code and returns its RETURN value. The table
        /// name suggests this reserves a boleto number, but the meaning of the value is defined by
        /// the procedure.
        /// </summary>
        public int f_T001_Insert(string sCodigo_Modelo)
        {
            int iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._T001_Insert";
            cmd.CommandType = CommandType.StoredProcedure;
            // No size is given, so SqlClient infers the VarChar length from the string value. A
            // null sCodigo_Modelo leaves Value null, and SqlClient reports that as a missing
            // parameter rather than sending SQL NULL.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@Codigo_Modelo", SqlDbType.VarChar) { Value = sCodigo_Modelo });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iRetorno = (int)cmd.Parameters["@ReturnValue"].Value;

            return iRetorno;
        }

        public int f_L034_InsertSP(int iDPDV, int iDAbastecimento, ref bool isSucesso)
        {
            int iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._L034_Insert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDPDV", SqlDbType.Int) { Value = iDPDV });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDAbastecimento", SqlDbType.Int) { Value = iDAbastecimento });
            // The incoming isSucesso is bound but ignored, because Output direction sends no input
            // value. The ref argument is only a result slot.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@isSucesso", SqlDbType.Bit) { Value = isSucesso, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iRetorno = (int)cmd.Parameters["@ReturnValue"].Value;
            // The cast requires the procedure to assign @isSucesso on every path. A NULL output
            // becomes DBNull and makes the cast throw after the procedure has already run.
            isSucesso = (bool)cmd.Parameters["@isSucesso"].Value;

            return iRetorno;
        }

        /// <summary>
        /// Runs the DRE report procedure for a period and company. It hands back the report id
        /// string and three totals through the ref arguments. The initial values of the ref
        /// arguments are not sent, since the parameters are Output only.
        /// </summary>
        public void f_DRE_Gerar_Relatorio(DateTime dtInicial, DateTime dtFinal, Guid iDEmpresa, ref string iDRetorno, ref float totReceitaBruta, ref float totCustoVendsa, ref float totOutros)
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._DRE_Gerar_Relatorio";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtInicial", SqlDbType.DateTime) { Value = dtInicial });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtFinal", SqlDbType.DateTime) { Value = dtFinal });
            // The size of 200 is required for a VarChar output. Without a size, SqlClient cannot
            // allocate the buffer and throws before the call. The returned id is truncated to 200
            // characters.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDRetorno", SqlDbType.VarChar, 200) { Value = iDRetorno, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@TotalReceitaBruta", SqlDbType.Float) { Value = totReceitaBruta, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@TotalCustoVendas", SqlDbType.Float) { Value = totCustoVendsa, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@TotalOutros", SqlDbType.Float) { Value = totOutros, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDEmpresa", SqlDbType.UniqueIdentifier) { Value = iDEmpresa });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iDRetorno = (string)cmd.Parameters["@IDRetorno"].Value;
            // SQL float maps to .NET double, so the value is unboxed as double first and then
            // narrowed to float. Narrowing keeps only about 7 significant digits; for example,
            // 12345678.9 comes back as 12345679. Unboxing straight to float would throw. A NULL
            // total makes the double unbox throw.
            totReceitaBruta = (float)((double)cmd.Parameters["@TotalReceitaBruta"].Value);
            totCustoVendsa = (float)((double)cmd.Parameters["@TotalCustoVendas"].Value);
            totOutros = (float)((double)cmd.Parameters["@TotalOutros"].Value);
        }

        /// <summary>
        /// Calls dbo._PE for a period, an optional expense value and a company. It returns the
        /// report id and a date that may be null.
        /// </summary>
        public void f_PE(DateTime dtInicial, DateTime dtFinal, decimal? vlDespesa, Guid iDEmpresa, ref string iDRetorno, ref DateTime? DtPE)
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._PE";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtInicial", SqlDbType.DateTime) { Value = dtInicial });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtFinal", SqlDbType.DateTime) { Value = dtFinal });
            // A null vlDespesa leaves Value null. SqlClient treats a null Value as "parameter not
            // supplied", not as SQL NULL, so the procedure default, if any, applies.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@vlDespesa", SqlDbType.Decimal) { Value = vlDespesa });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDRetorno", SqlDbType.VarChar, 200) { Value = iDRetorno, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@DtPE", SqlDbType.DateTime) { Value = DtPE, Direction = ParameterDirection.Output });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDEmpresa", SqlDbType.UniqueIdentifier) { Value = iDEmpresa });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iDRetorno = (string)cmd.Parameters["@IDRetorno"].Value;
            // The DBNull check is what lets the procedure report "no date". Unlike the other
            // outputs, a NULL here does not throw.
            DtPE = (cmd.Parameters["@DtPE"].Value is DBNull) ? null : Convert.ToDateTime(cmd.Parameters["@DtPE"].Value);
        }

        public void f_MovimentoDeCaixaPDV_ConsultaABAutomacao(DateTime dtInicial, DateTime dtFinal, ref string iDRetorno)
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._MovimentoDeCaixaPDV_ConsultaABAutomacao";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtInicial", SqlDbType.DateTime) { Value = dtInicial });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtFinal", SqlDbType.DateTime) { Value = dtFinal });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDRetorno", SqlDbType.VarChar, 200) { Value = iDRetorno, Direction = ParameterDirection.Output });
            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iDRetorno = (string)cmd.Parameters["@IDRetorno"].Value;
        }

        public void f_VendasPorGrupoDeProdutosPorFormaDePagto(bool isIgnorarDescontoCC, bool isCombustiveis, bool isOutrosProdutos, string iDProdutos, DateTime dtInicial, DateTime dtFinal, bool isIgnorarDescontoOT, ref string iDRetorno)
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._VendasPorGrupoDeProdutosPorFormaDePagto";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IsIgnorarDescontoCC", SqlDbType.Bit) { Value = isIgnorarDescontoCC });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IsCombustiveis", SqlDbType.Bit) { Value = isCombustiveis });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IsOutrosProdutos", SqlDbType.Bit) { Value = isOutrosProdutos });
            // A null product list is sent as an empty string rather than being left unset. This
            // keeps the parameter supplied, so the procedure receives '' and not a
            // missing-parameter error.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDProdutos", SqlDbType.VarChar) { Value = iDProdutos ?? string.Empty });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtInicial", SqlDbType.DateTime) { Value = dtInicial });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@dtFinal", SqlDbType.DateTime) { Value = dtFinal });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IsIgnorarDescontoOT", SqlDbType.Bit) { Value = isIgnorarDescontoOT });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDRetorno", SqlDbType.VarChar, 200) { Value = iDRetorno, Direction = ParameterDirection.Output });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iDRetorno = (string)cmd.Parameters["@IDRetorno"].Value;
        }

        /// <summary>
        /// Undoes a sale through the procedure. The procedure does all the work; nothing is read
        /// back, so failures surface only as SQL exceptions.
        /// </summary>
        public void f_MovimentoDeCaixaPDV_DesfazerVendaNF(int iDCV, bool isEstornar, Guid IDEmpresa)
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._MovimentoDeCaixaPDV_DesfazerVendaNF";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDCV", SqlDbType.Int) { Value = iDCV });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IsEstornar", SqlDbType.Bit) { Value = isEstornar });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDEmpresa", SqlDbType.UniqueIdentifier) { Value = IDEmpresa });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the duplicate-prevention procedure for automation sales. It takes no parameters and
        /// returns nothing.
        /// </summary>
        public void f_VendasAutomacao_EvitarDuplicidadeNoPDV()
        {
            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._VendasAutomacao_EvitarDuplicidadeNoPDV";
            cmd.CommandType = CommandType.StoredProcedure;

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same shape as f_T001_Insert but calls dbo._T010_Insert; it returns that procedure's
        /// RETURN value for the given model code.
        /// </summary>
        public int f_T010_Insert(string sCodigo_Modelo)
        {
            int iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._T010_Insert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@Codigo_Modelo", SqlDbType.VarChar) { Value = sCodigo_Modelo });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iRetorno = (int)cmd.Parameters["@ReturnValue"].Value;

            return iRetorno;
        }

        #endregion

        #region FUNCTIONS
        /// <summary>
        /// Calls the scalar function fn_GetDateOutOfHolidays through a SELECT that assigns an
        /// output variable, because a scalar UDF has no RETURN value that a StoredProcedure command
        /// could read.
        /// </summary>
        public DateTime f_GetDateOutOHolidays(DateTime date)
        {
            DateTime iRetorno;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "SELECT @ReturnValue = dbo.fn_GetDateOutOfHolidays(@data)";
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@data", SqlDbType.DateTime) { Value = date });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.DateTime) { Direction = ParameterDirection.Output });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            // Convert.ToDateTime turns a DBNull result into DateTime.MinValue instead of throwing.
            // A NULL from the function therefore arrives as 0001-01-01.
            iRetorno = Convert.ToDateTime(cmd.Parameters["@ReturnValue"].Value);

            return iRetorno;
        }

        /// <summary>
        /// Despite sitting in the functions region, this calls the procedure dbo._CV_Insert and
        /// returns its RETURN value.
        /// </summary>
        public Int32 f_CV_Insert(int iIDECF, int iIDCaixa, string? sIDFuncionario = null)
        {
            Int32 iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._CV_Insert";
            cmd.CommandType = CommandType.StoredProcedure;
            // The int arguments are sent as VarChar; SqlClient converts them to their decimal
            // text, so 12 is sent as '12'.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDECF", SqlDbType.VarChar) { Value = iIDECF });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDCaixa", SqlDbType.VarChar) { Value = iIDCaixa });
            // IsNullable does not turn a null Value into SQL NULL. If sIDFuncionario is null, the
            // parameter is treated as not supplied.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDFuncionario", SqlDbType.VarChar) { Value = sIDFuncionario, IsNullable = true });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iRetorno = (Int32)(cmd.Parameters["@ReturnValue"].Value);

            return iRetorno;
        }

        /// <summary>
        /// Calls dbo._T040_Insert and returns true only when its RETURN value is 0. Any other code
        /// is reported as false, with no detail.
        /// </summary>
        public bool f_T040_Insert(string sIDCliente, DateTime dtHrOperacao, string sHistorico, string sResumo, decimal dValor, int? iIDGestao = null, int? iIDVenda = null, int? iIDUsuario = null)
        {
            int iRetorno = 0;

            var conn = Database.GetDbConnection();
            DbCommand cmd = conn.CreateCommand();

            if (Database.CurrentTransaction != null)
            {
                cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
            }

            cmd.CommandText = "dbo._T040_Insert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDCliente", SqlDbType.VarChar) { Value = sIDCliente });
            // The two-argument SqlParameter constructor infers the type from the value. The DBNull
            // substitution makes a null id reach the procedure as SQL NULL; a plain null would be
            // treated as "not supplied".
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDGestao", NullHandler(iIDGestao)));
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDVenda", NullHandler(iIDVenda)));
            cmd.Parameters.Add(new SqlClient.SqlParameter("@IDUsuario", NullHandler(iIDUsuario)));
            cmd.Parameters.Add(new SqlClient.SqlParameter("@DataHora_Operacao", SqlDbType.DateTime) { Value = dtHrOperacao });
            // FormatText comes from the project's extensions. The 1000 here and the 100 for Resumo
            // are the lengths it is given; a null sHistorico or sResumo reaches that extension
            // as-is.
            cmd.Parameters.Add(new SqlClient.SqlParameter("@Historico", SqlDbType.VarChar) { Value = sHistorico.FormatText(1000) });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@Resumo", SqlDbType.VarChar) { Value = sResumo.FormatText(100) });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@Valor", SqlDbType.Decimal) { Value = dValor });
            cmd.Parameters.Add(new SqlClient.SqlParameter("@ReturnValue", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });

            var conState = conn.State;
            if (conState != ConnectionState.Open)
                conn.Open();

            cmd.ExecuteNonQuery();

            iRetorno = (int)cmd.Parameters["@ReturnValue"].Value;

            return iRetorno == 0;
        }

        /// <summary>
        /// Maps a null argument to DBNull.Value so SqlClient sends SQL NULL. Nullable ints box to
        /// null when they have no value, so they take this branch.
        /// </summary>
        private object NullHandler(object instance)
        {
            if (instance != null)
                return instance;
            else
                return DBNull.Value;
        }
        #endregion

        #region SQLDBCONTEXT
        /// <summary>
        /// Returns the SQL Server ProductVersion string, or an empty string on any error.
        /// </summary>
        public string GetSqlServer_Version()
        {
            try
            {
                var conn = Database.GetDbConnection();
                DbCommand cmd = conn.CreateCommand();

                if (Database.CurrentTransaction != null)
                {
                    cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
                }

                cmd.CommandText = "SELECT SERVERPROPERTY ('ProductVersion')";
                cmd.CommandType = CommandType.Text;

                var conState = conn.State;
                if (conState != ConnectionState.Open)
                    conn.Open();

                // Running ExecuteNonQuery first makes the SELECT run twice. The value comes only
                // from the reader that follows. The same pattern repeats in the methods below.
                cmd.ExecuteNonQuery();
                string? iRetorno = string.Empty;

                using (var reader = cmd.ExecuteReader())
                {
                    // When there is more than one row, the last one wins. With no rows, the
                    // initial empty string is returned.
                    while (reader.Read())
                    {
                        iRetorno = reader[0].ToString();
                    }
                    reader.Close();
                }
                return iRetorno;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns SERVERPROPERTY('edition'), or an empty string on error.
        /// </summary>
        public string GetSqlServer_Edition()
        {
            try
            {
                var conn = Database.GetDbConnection();
                DbCommand cmd = conn.CreateCommand();

                if (Database.CurrentTransaction != null)
                {
                    cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
                }

                cmd.CommandText = "SELECT SERVERPROPERTY ('edition')";
                cmd.CommandType = CommandType.Text;

                var conState = conn.State;
                if (conState != ConnectionState.Open)
                    conn.Open();

                cmd.ExecuteNonQuery();
                string? iRetorno = string.Empty;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        iRetorno = reader[0].ToString();
                    }
                    reader.Close();
                }
                return iRetorno;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the database server's clock, so timestamps do not depend on the workstation's
        /// clock. If no row is read, or on any error, it falls back to local DateTime.Now, and
        /// callers cannot tell which clock they got.
        /// </summary>
        public DateTime GetDateTimeDataBase()
        {
            try
            {
                var conn = Database.GetDbConnection();
                DbCommand cmd = conn.CreateCommand();

                if (Database.CurrentTransaction != null)
                {
                    cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
                }

                cmd.CommandText = "SELECT GETDATE()";
                cmd.CommandType = CommandType.Text;

                var conState = conn.State;
                if (conState != ConnectionState.Open)
                    conn.Open();

                cmd.ExecuteNonQuery();
                DateTime iRetorno = DateTime.Now;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Convert.ToDateTime maps DBNull to DateTime.MinValue. GETDATE never
                        // returns NULL, so the value read here is always the server time.
                        iRetorno = Convert.ToDateTime(reader[0]);
                    }
                    reader.Close();
                }
                return iRetorno;
            }
            catch (Exception ex)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Reads WebService_CargaTP from the first configuration row. TOP(1) without ORDER BY gives
        /// no defined row when the table holds more than one. A NULL column becomes an empty string
        /// through ToString.
        /// </summary>
        public string? GetUrlCargas()
        {
            try
            {
                var conn = Database.GetDbConnection();
                DbCommand cmd = conn.CreateCommand();

                if (Database.CurrentTransaction != null)
                {
                    cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
                }

                cmd.CommandText = "SELECT TOP(1) a.WebService_CargaTP FROM dbo.[Configurações do BeltaDex] a";
                cmd.CommandType = CommandType.Text;

                var conState = conn.State;
                if (conState != ConnectionState.Open)
                    conn.Open();

                cmd.ExecuteNonQuery();
                string? iRetorno = string.Empty;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        iRetorno = reader[0].ToString();
                    }
                    reader.Close();
                }
                return iRetorno;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads Ativacao_Provedor from the first configuration row, under the same TOP(1) and
        /// empty-string rules as GetUrlCargas.
        /// </summary>
        public string? GetUrlLicense()
        {
            try
            {
                var conn = Database.GetDbConnection();
                DbCommand cmd = conn.CreateCommand();

                if (Database.CurrentTransaction != null)
                {
                    cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();
                }

                cmd.CommandText = "SELECT TOP(1) a.Ativacao_Provedor FROM dbo.[Configurações do BeltaDex] a";
                cmd.CommandType = CommandType.Text;

                var conState = conn.State;
                if (conState != ConnectionState.Open)
                    conn.Open();

                cmd.ExecuteNonQuery();
                string? iRetorno = string.Empty;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        iRetorno = reader[0].ToString();
                    }
                    reader.Close();
                }
                return iRetorno;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs arbitrary SQL text with no parameters. It returns true when the statement finishes
        /// and false on any exception, which is written to the console. The text runs exactly as
        /// given, so any values inside it must already be escaped by the caller.
        /// </summary>
        public bool ExecuteSqlCommand(string query)
        {
            try
            {
                using (var cmd = Database.GetDbConnection().CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.CommandType = CommandType.Text;
                    // Here the connection is opened before the transaction is attached. That is
                    // fine because both steps come before ExecuteNonQuery.
                    if (cmd.Connection.State != ConnectionState.Open)
                        cmd.Connection.Open();

                    if (Database.CurrentTransaction != null)
                        cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();

                    cmd.ExecuteNonQuery();

                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns every column of every row flattened into one list, row after row, so a 3-column,
        /// 2-row result yields 6 items. T is not used. DBNull becomes null, and null is returned on
        /// error.
        /// </summary>
        public IList<object>? SqlQuery<T>(string query)
        {
            try
            {
                using (var cmd = Database.GetDbConnection().CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.CommandType = CommandType.Text;
                    if (cmd.Connection.State != ConnectionState.Open)
                        cmd.Connection.Open();

                    if (Database.CurrentTransaction != null)
                        cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();

                    using (var reader = cmd.ExecuteReader())
                    {
                        var values = new List<object>();

                        while (reader.Read())
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                                values.Add((reader.IsDBNull(i)) ? null : reader[i]);
                        }
                        reader.Close();
                        return values;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                return null;
            }
        }

        /// <summary>
        /// Maps each row onto a new T by matching column names to public property names, ignoring
        /// case. Columns with no matching property are skipped; properties with no column keep
        /// their default values. T needs a public parameterless constructor.
        /// </summary>
        public IList<T>? SqlQueryObject<T>(string query)
        {
            try
            {
                using (var cmd = Database.GetDbConnection().CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.CommandType = CommandType.Text;
                    if (cmd.Connection.State != ConnectionState.Open)
                        cmd.Connection.Open();

                    if (Database.CurrentTransaction != null)
                        cmd.Transaction = Database.CurrentTransaction.GetDbTransaction();

                    using (var reader = cmd.ExecuteReader())
                    {
                        List<T> result = new List<T>();
                        PropertyInfo[] properties = typeof(T).GetProperties();

                        while (reader.Read())
                        {
                            T row = Activator.CreateInstance<T>();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string columName = reader.GetName(i);

                                // When two properties differ only by case, the first one returned
                                // by reflection is used. Column aliases in the query must match
                                // property names for values to arrive.
                                PropertyInfo? prop = properties.FirstOrDefault(a => a.Name.ToLower().Equals(columName.ToLower()));
                                if (prop != null)
                                {
                                    object value = reader.IsDBNull(i) ? null : reader[i];
                                    // SetValue performs no conversion, so the column's CLR type
                                    // must be assignable to the property type. For example, a SQL
                                    // int cannot go into a long property. A mismatch throws, and
                                    // the whole call returns null.
                                    prop.SetValue(row, value, null);
                                }
                            }
                            result.Add(row);
                        }
                        reader.Close();

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Rolls the tracked entities back to their state before pending changes. Modified entries
        /// get their original values back, Added entries are detached, and Deleted entries return
        /// to Unchanged. The database is never touched.
        /// </summary>
        public void DiscardChanges()
        {
            // ToList takes a snapshot first, because changing entry states while enumerating
            // ChangeTracker.Entries would alter the sequence being iterated.
            foreach (var entry in ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged).ToList())
                switch (entry.State)
                {
                    case EntityState.Modified:
                        {
                            // The values must be restored before the state is set to Unchanged.
                            // Setting Unchanged alone only stops the update; the entity would keep
                            // showing the edited values.
                            entry.CurrentValues.SetValues(entry.OriginalValues);
                            entry.State = EntityState.Unchanged;
                            break;
                        }
                    case EntityState.Added:
                        {
                            entry.State = EntityState.Detached;
                            break;
                        }
                    case EntityState.Deleted:
                        {
                            entry.State = EntityState.Unchanged;
                            break;
                        }
                }
        }

        /// <summary>
        /// Writes the ToString text of every Added entity to the console, one per line. Only Added
        /// entries are listed; Modified and Deleted ones are not. Nothing is written when there are
        /// none.
        /// </summary>
        public void CheckChanges()
        {
            var changes = ChangeTracker.Entries().Where(p => p.State == EntityState.Added).Select(s => s.Entity).ToList<object>();

            var result = new StringBuilder();

            foreach (var item in changes)
            {
                result.AppendLine(item.ToString());
            }

            if (!string.IsNullOrEmpty(result.ToString()))
                Console.Write(result.ToString());
        }

        #region DAPPER

        /// <summary>
        /// Dapper helpers on EF's own connection, so they see the current EF transaction. Dapper
        /// opens a closed connection for the call and closes it afterwards, but it leaves an
        /// already open connection open.
        /// </summary>
        public void Dapper_Execute(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
            {
                connection.Execute(sql, param, Database.CurrentTransaction.GetDbTransaction());
                return;
            }

            connection.Execute(sql, param);
        }

        /// <summary>
        /// Dapper's Query buffers by default, so the rows are fully read before this returns, and
        /// the connection can be used again right away.
        /// </summary>
        public IEnumerable<T> Dapper_Query<T>(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
                return connection.Query<T>(sql, param, Database.CurrentTransaction.GetDbTransaction());

            return connection.Query<T>(sql, param);
        }

        /// <summary>
        /// Returns default(T) when no row matches. Only the first row is mapped, but the SQL still
        /// runs in full.
        /// </summary>
        public T Dapper_FirstOrDefault<T>(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
                return connection.QueryFirstOrDefault<T>(sql, param, Database.CurrentTransaction.GetDbTransaction());

            return connection.QueryFirstOrDefault<T>(sql, param);
        }

        /// <summary>
        /// The async variants follow the same transaction rule. ConfigureAwait(false) avoids
        /// resuming on the caller's synchronization context, which keeps a blocking caller from
        /// deadlocking. A DbContext is still not safe for concurrent use, so callers must not
        /// overlap these calls on one context.
        /// </summary>
        public async Task Dapper_Async_Execute(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
                await connection.ExecuteAsync(sql, param, Database.CurrentTransaction.GetDbTransaction()).ConfigureAwait(false);
            else
                await connection.ExecuteAsync(sql, param).ConfigureAwait(false);
        }

        public async Task<IEnumerable<T>> Dapper_Async_Query<T>(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
                return await connection.QueryAsync<T>(sql, param, Database.CurrentTransaction.GetDbTransaction()).ConfigureAwait(false);

            return await connection.QueryAsync<T>(sql, param).ConfigureAwait(false);
        }

        public async Task<T> Dapper_Async_FirstOrDefault<T>(string sql, object param = null)
        {
            var connection = Database.GetDbConnection();
            if (Database.CurrentTransaction != null)
                return await connection.QueryFirstOrDefaultAsync<T>(sql, param, Database.CurrentTransaction.GetDbTransaction()).ConfigureAwait(false);

            return await connection.QueryFirstOrDefaultAsync<T>(sql, param).ConfigureAwait(false);
        }
        #endregion

        //Evitar mtos leituras conflitantes e travamento de leituras    
        private static readonly WithNoLockSqlInterceptor WithNoLockSqlInterceptor = new();

        /// <summary>
        /// Runs for both constructors, so the provider, the lazy-loading proxies and the NOLOCK
        /// interceptor are always present. Lazy loading needs the virtual navigations that the
        /// proxies override.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);

            optionsBuilder
                .UseLazyLoadingProxies()
                // Compatibility level 120: lists in queries (Contains) go as IN (...), as EF Core 7
                // sent them, not as OPENJSON, which the NOLOCK interceptor would tag with a hint.
                .UseSqlServer(prop_ConnectionString, a => { a.CommandTimeout(30); a.UseCompatibilityLevel(120); })
                .AddInterceptors(WithNoLockSqlInterceptor)
                .ReplaceService<IModelCacheKeyFactory, TypeLoadModelCacheKeyFactory>();

            // In debug builds, sensitive data logging puts parameter values, such as customer
            // data and amounts, into EF logs and exception messages.
#if DEBUG
            optionsBuilder.EnableSensitiveDataLogging();
#endif
        }

        /// <summary>
        /// Adds the BlankTriggerAddingConvention to the model conventions before the model is
        /// built. With SQL Server, a table that EF knows has triggers is saved without an OUTPUT
        /// clause, because SQL Server rejects OUTPUT on tables that have triggers.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            configurationBuilder.Conventions.Add(_ => new BlankTriggerAddingConvention());
        }

        //Register Full Text Functions DB
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The database functions must be registered before the entity configurations, so EF
            // can translate the calls shown in the examples.
            base.OnModelCreating(modelBuilder);

            //COMO USAR
            // DbSet.Where(a => EF.Functions.SoundEx(a.Campo1) <= EF.Functions.SoundEx(Valor PesquisaConvertido))
            Functions.EFCoreFunctions.Register_Functions_DB(modelBuilder);

            //COMO USAR
            // DbSet.Where(a => EF.Functions.FreeText("NomeColuna1", "TELHA CIMENTO 1,0MT X 0,50 BRAND")
            Functions.EFCoreFunctions.Register_Functions_Language(modelBuilder);


            #region ModelBuilder

            // Each configuration receives the load mode so it can decide how properties are
            // mapped. L034 and R013 are configured here without a DbSet, so they can only be
            // reached through Set<T>() or navigations.
            modelBuilder.ApplyConfiguration(new BancosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Boletim_de_CaixaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new BombasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C001_Clientes_DiasDeFaturamentoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C002_MunicipiosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C003_UnidadesDeMedidaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C004_CartoesIdentFIDConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C005_UFConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C006_BoletoCobranca_CarteirasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C009_TabelasEFD_PISCOFINSConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C011_Clientes_AutorizadosDownloadXMLConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C013_CartoesFidelidadeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C018_PersonalizacaoVectoClienteConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C023_TipoDoc_CtasPagarConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new C027_AutomacoesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new CargosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Cartoes_de_CreditoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new ClientesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Clientes_Valores_PersonalizadosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Codigos_de_VendasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Configuracoes_do_PDVConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Configuracoes_do_PDV_AutomacaoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Contas_a_ReceberConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Contas_a_PagarConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Contas_CorrentesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Cupons_NominaisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new DependentesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Descontos_Automaticos_em_Combustiveis_no_PDVConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new EmpresaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Entradas_CombustiveisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Entradas_ProdutosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new FaturasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Faturas_ItensConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new FornecedoresConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new FuncionariosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new GruposConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Impressoras_FiscaisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L015_Inventario_MedidorTanqueConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L021_MC_LeiturasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L022_MC_TanquesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L023_Descarga_MedidorTanqueConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L030_MC_LivroCaixaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L034_ReservaAbastecimentoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L035_PersonalizacaoDePrecoNoBicoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new L038_CT_ServicoComposicaoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Lista_Entradas_CombustiveisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Lista_Entradas_ProdutosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Mapa_ResumoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Modelo_Boletos_BancariosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Modelo_Notas_FiscaisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new MovimentacoesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_CancelamentosNaECFConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_em_Cartoes_de_CreditoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_em_ChequesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_em_Cheques_AcumuladoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_em_VendasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Movimentacoes_em_Vendas_AutomacaoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new NotasFiscais_ClientesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new NotasFiscais_ItensConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new NotasFiscais_MovimentosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Plano_de_ContasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new ProdutosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R001_ProdutosComercializados_CFOPConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R011_Cartao_TEFConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R013_ControleTurnoPorFuncionarioConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R014_BiometriaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R024_S001GrupoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new R028_C027xC004Configuration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new ReajustesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S001_LoginInfoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S003_ModulosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S004_RecursosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S005_PermissoesParaRecursosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S006_PermissoesParaModulosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S007_AuditoriaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S009_MediaDeConsumoPorPlacaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S010_CFOPConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S013_Produtos_ControleDeAlteracoesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S017_CST_IBSCBSConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S018_CT_IBSCBSConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S019_CartaoTipoDFConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S041_IBPTAXConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S043_ServicosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S050_ServicosSefazConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S051_BandeirasCartaoParaNFCeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S057_ICMS_AL_OP_InterestaduaisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S058_SN_AliqConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S065_PrintClientSetupConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S074_ANP_ProdutosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S081_GTSConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S082_ExcecoesConsCadDFeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new S084_SysCfgConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Saldo_dos_TanquesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Saldo_em_Estoque_CombustiveisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new Saldo_em_Estoque_ProdutosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new SubGruposConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T001_NumerosDeBoletoEmitidoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T002_BufferDaTelaPDVConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T004_RemessaDeBoletoEmitidoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T006_CupomNominalPorMovimentoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T008_Nfe_SolicitacoesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T009_Nfe_RetornosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T010_NumerosDeNFEmitidasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T011_ImagemDosMeiosDePagtoUtilizadosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T012_ImagemDosMeiosDeTrocoUtilizadosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T013_NFSaida_TransportadoresConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T014_NFSaida_CFReferenciadoConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T015_NFSaida_NFReferenciadaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T016_NFeEntradaCABConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T017_NFeEntradaITEMSConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T018_BoletosEmitidosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T022_CT_ModalConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T023_CTeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T024_MDFeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T025_Boleto_SolicitacoesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T027_EventosNFeConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T030_IDGestao_FPConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T033_NFeDestinadasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T035_ContingenciaOffLine_OcorrenciasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T038_PreVendaConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T036_TicketConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T039_SolicitacoesGeraisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T043_CT_Modal_InfAdicionaisConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T044_CT_PassagemConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T046_CT_ProdutosPerigososConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T047_CT_QtdeCargasConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T048_CT_DocumentosAnteriorConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T049_CT_UnidadesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T050_CT_LacresConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T051_CT_SeguroConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new T052_CT_VeiculosConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new TanquesConfiguration(prop_TypeLoadProperties));
            modelBuilder.ApplyConfiguration(new TurnosConfiguration(prop_TypeLoadProperties));

            #endregion
        }
    }
}
