/*
 * Reads a batch of client records that have no export stamp yet and turns them into flat objects
 * for export. It also builds a delimited list of their codes and hands it back through a reference
 * parameter. The query selects rows whose SynchExport_Stamp is null and sorts them by Código,
 * highest first. It caps the batch at TakeMax rows and copies each column into an anonymous
 * object. The database is only queried when the projection is turned into a list. The codes string
 * is then built from that same in-memory list, so it lines up one to one with the returned rows.
 */
namespace FenteDex.SynchService.ViewModel
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Text;
    using FenteDex.SynchService.ModelPdv;

    public partial class IExportBeltaDex : IExport
    {
        #region Métodos privados

        /// <summary>
        /// Returns the batch as a non-generic IList of anonymous objects, so callers can read the
        /// rows only as objects or through reflection. On return, id holds the codes of exactly
        /// those rows, in the same order; with no matching rows the list is empty and id is an
        /// empty string.
        /// </summary>
        private IList SaldoPrincipalClientes(DBModel model, ref string id)
        {
            // Collects the code of each exported row, and each code is followed by the sync
            // delimiter.
            StringBuilder ids = new StringBuilder();

            // This is still an unexecuted query over the context. The null-stamp filter runs
            // before Take, so the TakeMax rows are picked only from records not yet stamped, and
            // the descending order means the highest codes are taken first when more rows qualify.
            var clie = (from a in model.Clientes
                        where a.SynchExport_Stamp == null
                        orderby a.Código descending
                        select a).Take(TakeMax);

            // Composing the projection on top of the filtered query keeps the filter, order and
            // limit in one database query, which ToList runs once. The rows stop being tracked
            // entities here, so changes to these objects are not written back through the model.
            var lSaldoPrincipal = (from b in clie
                                   select new
                                   {
                                       // Every field is copied under its own name, so adding a
                                       // column to the export means adding one line here.
                                       Código = b.Código,
                                       Área = b.Área,
                                       Bairro = b.Bairro,
                                       Bloqueado = b.Bloqueado,
                                       Bloqueio_Automático = b.Bloqueio_Automático,
                                       Carência = b.Carência,
                                       CEP = b.CEP,
                                       CGC = b.CGC,
                                       Cheque = b.Cheque,
                                       Cidade = b.Cidade,
                                       Contato = b.Contato,
                                       CPF = b.CPF,
                                       Data_Bloqueio = b.Data_Bloqueio,
                                       Data_Cadastro = b.Data_Cadastro,
                                       Data_Nascimento = b.Data_Nascimento,
                                       Data_Último_Movimento = b.Data_Último_Movimento,
                                       Data_Último_Pagto = b.Data_Último_Pagto,
                                       EMail = b.EMail,
                                       Endereço = b.Endereço,
                                       Estado_Civil = b.Estado_Civil,
                                       FAX = b.FAX,
                                       HP = b.HP,
                                       IE = b.IE,
                                       Limite = b.Limite,
                                       Nacionalidade = b.Nacionalidade,
                                       Naturalidade = b.Naturalidade,
                                       Nome = b.Nome,
                                       Nome_Mãe = b.Nome_Mãe,
                                       Nome_Pai = b.Nome_Pai,
                                       Prazo = b.Prazo,
                                       Renda_Mensal = b.Renda_Mensal,
                                       Requisição = b.Requisição,
                                       RG = b.RG,
                                       Referência_Financeira_Agência = b.Referência_Financeira_Agência,
                                       Referência_Financeira_Banco = b.Referência_Financeira_Banco,
                                       Referência_Financeira_Conta_Corrente = b.Referência_Financeira_Conta_Corrente,
                                       Referência_Financeira_Estabelecimento1 = b.Referência_Financeira_Estabelecimento1,
                                       Referência_Financeira_Estabelecimento2 = b.Referência_Financeira_Estabelecimento2,
                                       Referência_Financeira_Telefone1 = b.Referência_Financeira_Telefone1,
                                       Referência_Financeira_Telefone2 = b.Referência_Financeira_Telefone2,
                                       Referência_Financeira_Telefone3 = b.Referência_Financeira_Telefone3,
                                       Referência_Financeira_Telefone4 = b.Referência_Financeira_Telefone4,
                                       Referência_Financeira_Telefone5 = b.Referência_Financeira_Telefone5,
                                       Referência_Pessoal_Nome1 = b.Referência_Pessoal_Nome1,
                                       Referência_Pessoal_Nome2 = b.Referência_Pessoal_Nome2,
                                       Referência_Pessoal_Telefone1 = b.Referência_Pessoal_Telefone1,
                                       Referência_Pessoal_Telefone2 = b.Referência_Pessoal_Telefone2,
                                       Referência_Pessoal_Telefone3 = b.Referência_Pessoal_Telefone3,
                                       Referência_Pessoal_Telefone4 = b.Referência_Pessoal_Telefone4,
                                       Saldo = b.Saldo,
                                       Telefone1 = b.Telefone1,
                                       Telefone2 = b.Telefone2,
                                       Telefone3 = b.Telefone3,
                                       UF = b.UF,
                                       Vale_Cliente = b.Vale_Cliente,
                                       Vale_Frete = b.Vale_Frete,
                                       Valor_Último_Movimento = b.Valor_Último_Movimento,
                                       Valor_Último_Pagto = b.Valor_Último_Pagto,
                                       Vecto_Até_Dia1 = b.Vecto_Até_Dia1,
                                       Vecto_Até_Dia2 = b.Vecto_Até_Dia2,
                                       Vecto_Dia1 = b.Vecto_Dia1,
                                       Vecto_Dia2 = b.Vecto_Dia2,
                                       Vecto_Todo_Dia = b.Vecto_Todo_Dia,
                                       Vem_Pagar = b.Vem_Pagar,
                                       OBS = b.OBS,
                                       Arquivo_Morto = b.Arquivo_Morto,
                                       ClienteEspecial = b.ClienteEspecial,
                                       Juros_IsPermitirCobranca = b.Juros_IsPermitirCobranca,
                                       Juros_IsUtilizarTaxaPersonalizada = b.Juros_IsUtilizarTaxaPersonalizada,
                                       Juros_TaxaPersonalizada = b.Juros_TaxaPersonalizada,
                                       Juros_IsJuroComposto = b.Juros_IsJuroComposto,
                                       Juros_DiasDeCarencia = b.Juros_DiasDeCarencia,
                                       Juros_IsCobrarAPartirDoVectoDoDocumento = b.Juros_IsCobrarAPartirDoVectoDoDocumento,
                                       Faturamento_DiasDePrazo = b.Faturamento_DiasDePrazo,
                                       CaixaPostal = b.CaixaPostal,
                                       OutrasFormasDeContato = b.OutrasFormasDeContato,
                                       Complemento = b.Complemento,
                                       Numero = b.Numero,
                                       ModeloPadraoNF = b.ModeloPadraoNF,
                                       IsEmailNFXMLPlus = b.IsEmailNFXMLPlus
                                   }).ToList();

            // Loops over the list already materialised, not over the query. That way the database
            // is not hit a second time and the ids cannot drift from the returned rows.
            foreach (var s in lSaldoPrincipal)
            {
                // Each code is written with a trailing delimiter; for example, codes 42 and 17
                // give "42", delimiter, "17", delimiter, ending with a delimiter and not a code.
                ids.AppendFormat("{0}{1}", s.Código, Base.ConstDelSynch);
            }
            // Passed back by reference so the caller gets both the rows and their identifying
            // codes from one call.
            id = ids.ToString();

            // Calling ToList on a list builds a new List holding the same objects, so the caller
            // gets a separate collection but shares the row objects.
            return lSaldoPrincipal.ToList();
        }

        #endregion

    }

}
