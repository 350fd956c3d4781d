/*
 * Builds the cash-bulletin (Boletim_de_Caixa) batch for the portal export and declares the enums
 * for document types, document sources, supply statuses and synchronized tables. Balancete filters
 * and joins the cash rows, caps the batch at TakeMax and projects each row into an anonymous
 * record. Through its ref parameter it also returns a delimited string of the batch's primary
 * keys. The EnumSynch and EnumSynchAux members attach SynchAtt metadata to each table: a display
 * label, table name, key column, trigger name and a T-SQL column filter, and for EnumSynch members
 * a web-service path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using FenteDex.Framework.Infra;
using FenteDex.Framework.ServicesInfo;
using Newtonsoft.Json;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data;
using FenteDex.SynchService.ModelPdv;
using FenteDex.SynchService.ModelPortal;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportPortal : IExport
    {
        #region "Métodos Privados Não Tipados"

        /// <summary>
        /// Returns up to TakeMax qualifying cash rows as untyped objects, and writes their keys
        /// into id. Qualifying rows are on or after DateInitial, have a non-null Data_Movimento, a
        /// null SynchPS_Stamp and a Valor above zero, so zero or negative amounts never appear. The
        /// join to Plano_de_Contas is an inner join: a row whose Plano_Conta matches no Código
        /// there is dropped.
        /// </summary>
        IList<object> Balancete(FenteDex.SynchService.ModelPortal.DBModel model, ref string id, DateTime DateInitial)
        {
            var qr = from m in model.Boletim_de_Caixa
                     where m.Data_Movimento >= DateInitial && m.SynchPS_Stamp == null && m.Data_Movimento != null && m.Valor > 0
                     join q in model.Plano_de_Contas on m.Plano_Conta equals q.Código
                     select new
                     {
                         // The whole entity is kept alongside the account description so the later
                         // projection can read every column without a second join.
                         M = m,
                         q.Descrição
                     };
            // Sorting descending before Take keeps the rows with the highest Código. With 250
            // pending rows and TakeMax of 100, the 100 highest codes are kept and the rest wait
            // for a later call.
            qr = qr.OrderByDescending(a => a.M.Código).Take(TakeMax);

            StringBuilder ids = new StringBuilder();
            // The projection restores ascending key order. Rows flagged Anterior get Type "S".
            // Their sign follows Tipo: "C" gives a negative value and any other Tipo a positive
            // one. Example: Anterior true, Tipo "C", Valor 150.25 gives Type "S" and Value
            // -150.25. Anterior false, Tipo "D" gives Type "D" and Value 150.25. Values are
            // rounded to three decimal places.
            var rows = qr.Select(o => new
            {
                IDPK = o.M.Código,
                ID = o.M.Synch_ID,
                CompanyID = Cnpj,
                AccountPlanID = o.M.Plano_Conta,
                DateBalanceSheet = o.M.Data_Movimento,
                Description = o.Descrição,
                Type = o.M.Anterior == true ? "S" : o.M.Tipo,
                Value = Math.Round((double)((o.M.Anterior == true ? (o.M.Tipo == "C" ? -1 : 1) : 1) * o.M.Valor), 3)
            }).OrderBy(o => o.IDPK);

            // Enumerating rows here and again in ToList runs the query twice. If data changes in
            // between, the key list and the returned rows can differ.
            foreach (var x in rows)
            {
                // Each key is followed by the delimiter, including the last, so keys 7 and 9
                // produce "7", delimiter, "9", delimiter.
                ids.AppendFormat("{0}{1}", x.IDPK, Base.ConstDelSynch);
            }

            // When no row qualifies, id becomes an empty string and an empty list is returned.
            id = ids.ToString();

            // ToList<object> boxes the anonymous records so they fit the untyped IList<object>
            // return type.
            return rows.ToList<object>();
        }
        #endregion

        #region "Tipos"
        /// <summary>
        /// Numbered from 1 to 10. Each Description holds the Portuguese label for the document
        /// type, and Uninformed (10) is the "not informed" value.
        /// </summary>
        enum AX004_DocumentType
        {
            [Description("Adiantamento")] CachAdvance = 1,
            [Description("Carta Frete")] LetterShipping = 2,
            [Description("Estadia")] Stay = 3,
            [Description("Requisição")] Request = 4,
            [Description("Vale Cliente")] CustomerAllowance = 5,
            [Description("Cheque")] Check = 6,
            [Description("Cartão")] Card = 7,
            [Description("Classificação")] Classification = 8,
            [Description("Duplicata")] Duplicate = 9,
            [Description("Não Informado")] Uninformed = 10,
        }

        /// <summary>
        /// Sources of a financial document, numbered from 1 to 6, with Portuguese labels in
        /// Description.
        /// </summary>
        enum AX005_SourceDocument
        {
            [Description("Contas à receber")] ToReceive = 1,
            [Description("Contas à pagar")] ToPay = 2,
            [Description("Cheques")] Check = 3,
            [Description("Cartão Crédito")] Card = 4,
            [Description("Dinheiro")] Money = 5,
            [Description("Convênio")] Agreement = 6,
        }

        /// <summary>
        /// Supply record statuses, numbered from 1 to 4: measurement, supply, exclusion and sale.
        /// </summary>
        enum DM011_Supply_Status_Enum
        {
            [Description("Aferição")] Measurement = 1,
            [Description("Abastecimento")] Supply = 2,
            [Description("Exclusão")] Exclusion = 3,
            [Description("Venda")] Sale = 4,
        }

        /// <summary>
        /// Synchronized tables, numbered from 0 to 16. TgFilterUpdt holds an IF (UPDATE(...))
        /// clause naming the columns whose change matters for that table. Members from Funcionarios
        /// onward set IsCreateID to true, while Empresas, Planos, Grupos and Clientes do not.
        /// </summary>
        enum EnumSynch
        {
            [SynchAtt(Display = "Empresa", Table = "Empresa", ColPk = "Id", Trigger = "_Empresa_SSPortal", WS = "api/Entities/Company", TgFilterUpdt = "IF (UPDATE(CNPJ) OR UPDATE(RazaoSocial) OR UPDATE(Fantasia) OR UPDATE(Cidade) OR UPDATE(UF))")]
            Empresas = 0,
            [SynchAtt(Display = "Plano de Conta", Table = "Plano de Contas", ColPk = "Código", Trigger = "_PlanoConta_SSPortal", WS = "api/Auxiliary/AccountPlan", TgFilterUpdt = "IF (UPDATE(Descrição))")]
            Planos = 1,
            [SynchAtt(Display = "Grupo", Table = "Grupos", ColPk = "Código", Trigger = "_Grupo_SSPortal", WS = "api/Product/Group", TgFilterUpdt = "IF (UPDATE(Descrição))")]
            Grupos = 2,
            [SynchAtt(Display = "Cliente", Table = "Clientes", ColPk = "Código", Trigger = "_Cliente_SSPortal", WS = "api/Entities/Client", TgFilterUpdt = "IF (UPDATE(CPF) OR UPDATE(CGC) OR UPDATE(Nome) OR UPDATE(Cidade) OR UPDATE(UF))")]
            Clientes = 3,
            [SynchAtt(Display = "Funcionario", Table = "Funcionários", ColPk = "Código", Trigger = "_Funcionarios_SSPortal", WS = "api/Entities/Functionary", IsCreateID = true, TgFilterUpdt = "IF (UPDATE(Nome) OR UPDATE(Cidade) OR UPDATE(UF))")]
            Funcionarios = 4,
            [SynchAtt(Display = "Produto", Table = "Produtos", ColPk = "Código", Trigger = "_Produtos_SSPortal", WS = "api/Product/Product", IsCreateID = true, TgFilterUpdt = "IF (UPDATE(Código) OR UPDATE(IDANP) OR UPDATE(Descrição) OR UPDATE(Grupo) OR UPDATE(IsCombustivel))")]
            Produtos = 5,
            /// <summary>
            /// Tanques is the only EnumSynch member with neither a Trigger nor a TgFilterUpdt
            /// value.
            /// </summary>
            [SynchAtt(Display = "Tanque", Table = "Tanques", ColPk = "Código", IsCreateID = true, WS = "api/Stock/FuelTank")]
            Tanques = 6,
            [SynchAtt(Display = "Mov. Vendas", Table = "Movimentações em Vendas", ColPk = "Código", Trigger = "_Vendas_SSPortal", IsCreateID = true, WS = "api/Transaction/ItemSale", TgFilterUpdt = "IF (UPDATE(IsEstornado) OR UPDATE(IDProduto) OR UPDATE(Data_Movimento) OR UPDATE(Hora_Movimento) OR UPDATE(Qtde) OR UPDATE(Valor_Venda) OR UPDATE(Valor_Custo) OR UPDATE(Valor_Desconto) OR UPDATE(Tipo) OR UPDATE(Código_Produto) OR UPDATE(Tanque))")]
            Vendas = 7,
            /// <summary>
            /// AReceber, APagar, Cheques, Cartoes and Dinheiro all share the
            /// api/Financial/FinancialMovement path, so they differ only in table, key column and
            /// trigger.
            /// </summary>
            [SynchAtt(Display = "Contas a Receber", Table = "Contas a Receber", ColPk = "Código", Trigger = "_Receber_SSPortal", IsCreateID = true, WS = "api/Financial/FinancialMovement", TgFilterUpdt = "IF (UPDATE(Data_Pagamento) OR UPDATE(Data_Vencimento) OR UPDATE(Valor) OR UPDATE(Tipo_Documento))")]
            AReceber = 8,
            [SynchAtt(Display = "Contas a Pagar", Table = "Contas a Pagar", ColPk = "Código", Trigger = "_Pagar_SSPortal", IsCreateID = true, WS = "api/Financial/FinancialMovement", TgFilterUpdt = "IF (UPDATE(Data_Pagamento) OR UPDATE(Data_Vencimento) OR UPDATE(Valor) OR UPDATE(Tipo_Documento))")]
            APagar = 9,
            [SynchAtt(Display = "Mov. Cheque", Table = "Movimentações em Cheques", ColPk = "Código", Trigger = "_Cheque_SSPortal", IsCreateID = true, WS = "api/Financial/FinancialMovement", TgFilterUpdt = "IF (UPDATE(Data_Compensado) OR UPDATE(Data_Vencimento) OR UPDATE(Valor) OR UPDATE(Banco))")]
            Cheques = 10,
            [SynchAtt(Display = "Mov. Cartão", Table = "Movimentações em Cartões de Crédito", ColPk = "Código", Trigger = "_Cartao_SSPortal", IsCreateID = true, WS = "api/Financial/FinancialMovement", TgFilterUpdt = "IF (UPDATE(Data_Compensado) OR UPDATE(Data_Vencimento) OR UPDATE(Valor) OR UPDATE(Cartão))")]
            Cartoes = 11,
            /// <summary>
            /// Describes the same Boletim de Caixa table that the Balancete method reads, and pairs
            /// it with the api/Financial/BalanceSheet path.
            /// </summary>
            [SynchAtt(Display = "Mov. Balancete", Table = "Boletim de Caixa", ColPk = "Código", Trigger = "_BoletimDeCaixa_SSPortal", IsCreateID = true, WS = "api/Financial/BalanceSheet", TgFilterUpdt = "IF (UPDATE(Data_Movimento) OR UPDATE(Anterior) OR UPDATE(Plano_Conta) OR UPDATE(Tipo) OR UPDATE(Valor))")]
            Balancete = 12,
            [SynchAtt(Display = "Mov. Automacao", Table = "Movimentações em Vendas - Automação", ColPk = "Código", Trigger = "_Automacao_SSPortal", IsCreateID = true, WS = "api/Transaction/Supply", TgFilterUpdt = "IF (UPDATE(IDVenda) OR UPDATE(IDFuncionario) OR UPDATE(Venda) OR UPDATE(TipoDeUso) OR UPDATE(IDECF) OR UPDATE(COO))")]
            Automacao = 13,
            [SynchAtt(Display = "Mov. Descargas", Table = "L023_Descarga_MedidorTanque", ColPk = "L023_ID", Trigger = "_L023_Descarga_SSPortal", IsCreateID = true, WS = "api/Stock/UnloadingFuel", TgFilterUpdt = "IF (UPDATE(L023_IDTanque) OR UPDATE(L023_Data_Inicial) OR UPDATE(L023_Volume_Inicial) OR UPDATE(L023_Data_Final) OR UPDATE(L023_Volume_Final))")]
            Descargas = 14,
            [SynchAtt(Display = "Mov. Compras", Table = "Lista Entradas Combustíveis", ColPk = "Codigo", Trigger = "_EntradasCombustiveis_SSPortal", IsCreateID = true, WS = "api/Financial/PurchaseFuel", TgFilterUpdt = "IF (UPDATE(IDProduto) OR UPDATE(Tanque) OR UPDATE(Qtde) OR UPDATE(Estoque_Inicial) OR UPDATE(Estoque_Final) OR UPDATE(Valor_Pago))")]
            ComprasNf = 15,
            [SynchAtt(Display = "Mov. Dinheiro", Table = "T001_MeiosDePagtoUtilizadosNaECF", ColPk = "T001_ID", Trigger = "_MeiosDePagto_SSPortal", IsCreateID = true, WS = "api/Financial/FinancialMovement", TgFilterUpdt = "IF (UPDATE(IDVenda) OR UPDATE(T001_IsEstornado) OR UPDATE(T001_FormaPagto) OR UPDATE(IDECF) OR UPDATE(T001_COO))")]
            Dinheiro = 16,
        }

        /// <summary>
        /// Auxiliary tables, numbered from 0 to 2. Unlike EnumSynch, none of them sets a WS path or
        /// IsCreateID.
        /// </summary>
        enum EnumSynchAux
        {
            [SynchAtt(Display = "Cliente NF-e", Table = "NotasFiscais_Clientes", ColPk = "Codigo", Trigger = "_ClienteNF_SSPortal", TgFilterUpdt = "IF (UPDATE(CPF_CNPJ) OR UPDATE(RazaoSocial) OR UPDATE(Municipio) OR UPDATE(UF))")]
            ClienteNF = 0,
            [SynchAtt(Display = "Cliente CF", Table = "Cupons Nominais", ColPk = "Código", Trigger = "_ClienteCfn_SSPortal", TgFilterUpdt = "IF (UPDATE(CPF_CGC) OR UPDATE(Nome) OR UPDATE(Município) OR UPDATE(UF))")]
            ClienteCF = 1,
            [SynchAtt(Display = "Mov. Compras Cabeçalho", Table = "Entradas Combustíveis", ColPk = "Código", Trigger = "_EntradasCombustiveis_SSPortal", TgFilterUpdt = "IF (UPDATE(IDProduto) OR UPDATE(Tanque) OR UPDATE(Qtde) OR UPDATE(Estoque_Inicial) OR UPDATE(Estoque_Final) OR UPDATE(Valor_Pago))")]
            ComprasCab = 2,
        }


        #endregion
    }
}
