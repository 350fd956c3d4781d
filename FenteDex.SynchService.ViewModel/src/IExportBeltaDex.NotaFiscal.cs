/*
 * Gathers one batch of fiscal-note movements that have not yet been export-stamped and already
 * have an NFe return record. Each note is projected into an anonymous shape that carries its own
 * fields, its client data, its return data and the links from its items to sales. The method hands
 * back the batch as a list and writes the batch's Synch_IDs, each followed by Base.ConstDelSynch,
 * into the caller's id string. The batch size is capped by the class's TakeMax value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// Returns the batch as a non-generic IList of anonymous objects, so callers can read the
        /// fields only as object or through reflection. The ref id is always overwritten. When no
        /// rows match, the list is empty and id is an empty string.
        /// </summary>
        private IList NotaFiscal(DBModel model, ref string id)
        {
            // Builds the id string for the same rows that are returned, so the id string and the
            // list stay in step.
            StringBuilder retorno = new StringBuilder();
            // Only rows with a null SynchExport_Stamp and a non-null T009_Nfe_Retornos are picked.
            // Sorting by Codigo before Take means each batch holds the lowest pending Codigo
            // values, so the same rows come back in a stable order until they are stamped. The
            // null checks inside the projection turn an absent client or return record into a null
            // member instead of reading its fields. Each note's items are matched on Codigo_NF
            // equal to the note's Codigo, and only Codigo_NF and Codigo_Venda are kept. ToList
            // runs the query once here.
            var registro = model.
                               NotasFiscais_Movimentos.
                               Where(a => a.SynchExport_Stamp == null && a.T009_Nfe_Retornos != null).
                               OrderBy(a => a.Codigo).
                               Take(TakeMax).
                               Select(b => new
                               {
                                   b.Synch_ID,
                                   b.Codigo,
                                   b.Codigo_Cliente,
                                   b.DataHora_Movimento,
                                   b.Codigo_Modelo,
                                   b.Numero_Nota_Fiscal,
                                   b.S010_ID,
                                   b.IsEstornado,
                                   b.ValorBaseCalculoICMSRetido,
                                   b.ValorICMSRetido,
                                   b.IsAgrupadoPorValorVenda,
                                   b.KM,
                                   b.Placa,
                                   b.DadosAdicionais,
                                   b.ValorBaseDeCalculoDoICMS,
                                   b.ValorDoICMS,
                                   b.ValorFrete,
                                   b.ValorSeguro,
                                   b.ValorDesconto,
                                   b.ValorOutrasDespesasAcessorias,
                                   b.ValorIPI,
                                   b.ValorTotalDosProdutos,
                                   b.ValorTotalDaNota,
                                   b.ValorDePauta_VU,
                                   b.ValorDePauta_TaxaDoICMS,
                                   b.IsImprimirDataHoraSaida,
                                   b.IsSelecionar,
                                   b.JustificativaDeCancelamento,
                                   b.DataHora_Cancelamento,
                                   b.IsNFAvulsa,
                                   b.Observacao,
                                   b.IsEntrada,
                                   b.Finalidade,
                                   b.IsDenegada,
                                   b.ProtocoloCancelamentoExtemporaneo,
                                   NotasFiscais_Clientes = b.NotasFiscais_Clientes == null ? null : new
                                   {
                                       Synch_ID = b.Synch_ID,
                                       Codigo = b.NotasFiscais_Clientes.Codigo,
                                       RazaoSocial = b.NotasFiscais_Clientes.RazaoSocial,
                                       CPF_CNPJ = b.NotasFiscais_Clientes.CPF_CNPJ,
                                       Endereco = b.NotasFiscais_Clientes.Endereco,
                                       Bairro = b.NotasFiscais_Clientes.Bairro,
                                       CEP = b.NotasFiscais_Clientes.CEP,
                                       Municipio = b.NotasFiscais_Clientes.Municipio,
                                       Telefone = b.NotasFiscais_Clientes.Telefone,
                                       UF = b.NotasFiscais_Clientes.UF,
                                       IE = b.NotasFiscais_Clientes.IE,
                                       Complemento = b.NotasFiscais_Clientes.Complemento,
                                       Numero = b.NotasFiscais_Clientes.Numero,
                                       EMail = b.NotasFiscais_Clientes.EMail
                                   },
                                   T009_Nfe_Retornos = b.T009_Nfe_Retornos == null ? null : new
                                   {
                                       T009_IDNF = b.T009_Nfe_Retornos.T009_IDNF,
                                       T009_NumeroTentativas = b.T009_Nfe_Retornos.T009_NumeroTentativas,
                                       T009_DataHora_Solicitacao = b.T009_Nfe_Retornos.T009_DataHora_Solicitacao,
                                       T009_DataHora_Retorno = b.T009_Nfe_Retornos.T009_DataHora_Retorno,
                                       T009_XML = b.T009_Nfe_Retornos.T009_XML,
                                       T009_NumeroImpressoes = b.T009_Nfe_Retornos.T009_NumeroImpressoes,
                                       T009_ChaveAcesso = b.T009_Nfe_Retornos.T009_ChaveAcesso,
                                       T009_Protocolo = b.T009_Nfe_Retornos.T009_Protocolo,
                                       T009_Danfe = b.T009_Nfe_Retornos.T009_Danfe,
                                       T009_CCe = b.T009_Nfe_Retornos.T009_CCe,
                                       T009_Modelo = b.T009_Nfe_Retornos.T009_Modelo,
                                       T009_QRCode = b.T009_Nfe_Retornos.T009_QRCode,
                                       T009_IsContingenciaOffLine = b.T009_Nfe_Retornos.T009_IsContingenciaOffLine,
                                       T009_Estacao = b.T009_Nfe_Retornos.T009_Estacao
                                   },
                                   NotasFiscais_Itens = model.NotasFiscais_Itens.
                                                            Where(c => c.Codigo_NF == b.Codigo).
                                                            Select(c => new
                                                            {
                                                                c.Codigo_NF,
                                                                c.Codigo_Venda
                                                            })
                               })
                               .ToList();

            // Each Synch_ID is followed by the delimiter, including the last one. For example, IDs
            // 7 and 9 give "7", delimiter, "9", delimiter.
            foreach (var x in registro)
                retorno.AppendFormat("{0}{1}", x.Synch_ID, Base.ConstDelSynch);
            // Set only after the loop, so id lists every row that is returned, in the same order
            // as the list.
            id = retorno.ToString();
            // Calls ToList again on the list that was already loaded, which copies it into a new
            // list without running the query a second time.
            return registro.ToList();
        }
    }
}
