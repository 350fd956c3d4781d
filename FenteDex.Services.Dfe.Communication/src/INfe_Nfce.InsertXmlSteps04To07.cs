/*
 * Imports the data of an NF-e/NFC-e XML into the sales tables for an invoice recorded in
 * InconsistentData, as numbered steps that all share one ContextModel. Step 4 matches each XML
 * item to a product and adds sales movements only where existing movements don't already cover the
 * item's quantity. Step 6 writes one payment row per XML payment detail. Step 7 gives the invoice
 * a new number, queues a fresh request and drops its return row. A step that finds no base row
 * sets a failure flag on data instead of throwing, and a separate helper derives a CFOP from the
 * operation text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication;

public partial class INfe_Nfce : ServiceController, IService
{
    private void InsertXml_OnStep04_Table_MovimentacaoEmVendas(
      ContextModel dbContext,
      InconsistentData data,
      NFe_Root xnf,
      Impressoras_Fiscais? ecf,
      ObservableCollection<OrphanProduct> orphanProducts)
    {
        // Deferred query over the movements whose sale belongs to an item of this invoice; every
        // Any, Sum and FirstOrDefault below runs it against the database again.
        IQueryable<Movimentacoes_em_Vendas> vendasNota =
                    from m in dbContext.Movimentacoes_em_Vendas
                    join i in dbContext.NotasFiscais_Itens
                        on m.IdVenda equals i.Codigo_Venda
                    where i.Codigo_NF.Equals(data.Id)
                    select m;

        foreach (NFe_H item in xnf.Dados.ProdutosServicos)
        {
            Produtos? produto = dbContext.Produtos
                                    .FirstOrDefault(p => p.Codigo.Equals(item.Produto.cProd));

            if (produto is null)
            {
                // An unknown XML code is resolved through the orphan list, whose IdTS is used as
                // the product code; an empty list, a missing mapping or an unknown IdTS all throw.
                if (orphanProducts.Any())
                {
                    var tsProduct = orphanProducts.FirstOrDefault(o => o.Id.Equals(item.Produto.cProd));
                    if (tsProduct is null)
                    {
                        throw new InvalidOperationException(
                       $"O produto com código {item.Produto.cProd} não pode ser encontrado!"
                       );
                    }
                    else
                    {
                        produto = dbContext.Produtos
                                         .FirstOrDefault(p => p.Codigo.Equals(tsProduct.IdTS)
                                         );
                    }
                }
                else
                {
                    throw new InvalidOperationException(
                        $"O produto com código {item.Produto.cProd} não pode ser encontrado!"
                        );
                }


                if (produto is null)
                {
                    throw new InvalidOperationException(
                    $"O produto com código {item.Produto.cProd} não pode ser encontrado!"
                    );
                }

            }


            // An item is skipped when a movement for the product has exactly its quantity, or when
            // the product's movements add up to it. For example, with qCom 3, movements of 1 and 2
            // sum to 3 and are skipped, while movements of 1 and 1 sum to 2 and another movement
            // is added.
            if (vendasNota.Any(n => n.IDProduto.Equals(produto.Codigo)))
            {
                double qtdeProduto = item.Produto.qCom.ToDouble();

                if (!vendasNota.Any(p => p.IDProduto.Equals(produto.Codigo) &&
                                                p.Qtde.Value.Equals(qtdeProduto)))
                {
                    var somaVendasProduto = vendasNota
                                            .Where(p => p.IDProduto.Equals(produto.Codigo))
                                            .Sum(n => n.Qtde);

                    if (somaVendasProduto.Equals(item.Produto.qCom.ToDouble()))
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }

            // The sale id comes from the first movement of this invoice, and nNF goes through
            // int.Parse, so a non-numeric number throws FormatException.
            InsertXml_AddMovVendas(
                dbContext: dbContext,
                item: item,
                xnf.Dados.Destinatario,
                xnf.Dados.Pagamento.Detalhes,
                ecf: ecf,
                codigovenda: vendasNota.FirstOrDefault().IdVenda.Value,
                datamovimento: data.Date,
                numeronf: int.Parse(xnf.Dados.Identificacao.nNF),
                cnpjemitente: xnf.Dados.Emitente.CNPJ.ToCPFCNPJ(),
                orphanProducts: orphanProducts
                );
        }

        // A single save after the loop commits the movements of all items together.
        _ = dbContext.SaveChanges();
    }

    private void InsertXml_OnStep06_Table_T011(ContextModel dbContext, InconsistentData data, NFe_Root xnf, Impressoras_Fiscais ecf)
    {
        // Only the first item of the invoice is read, and its sale id is used for every payment
        // row; with no item the step only sets the failure flag.
        var _nfie = dbContext.NotasFiscais_Itens.FirstOrDefault(i => i.Codigo_NF.Equals(data.Id));

        if (_nfie is not null)
        {
            var it = 0;
            // The total drives each row's share. Payments of 30 and 70 give 30 and 70 percent, and
            // a total of zero gives 0 instead of dividing by zero.
            decimal totalPagamentos = xnf.Dados.Pagamento.Detalhes.Sum(d => d.vPag.ToDecimal());
            foreach (var item in xnf.Dados.Pagamento.Detalhes)
            {
                it++;
                var t011 = new T011_ImagemDosMeiosDePagtoUtilizados
                {
                    IDECF = ecf.Codigo,
                    IDVenda = _nfie.Codigo_Venda,
                    T011_Valor = item.vPag.ToDecimal(),
                    T011_DataHoraMovimento = data.Date,
                    T011_IsEstornado = false,
                    T011_Percentual = totalPagamentos == 0 ? 0 : (double)(item.vPag.ToDecimal() / totalPagamentos * 100),
                    T011_CCF = null,
                    T011_COO = null,
                    T011_GNF = null,
                    T011_FormaDePagto = string.Empty,
                    T011_Historico = "ASSISTENTE XML",
                };

                // A card payment is always stored as "Cartão". With tpIntegra "2" the history
                // becomes "POS (ASSISTENTE XML)", otherwise "ID CARD: <uppercased tBand>
                // (ASSISTENTE XML)".
                if (item.card is not null)
                {
                    t011.T011_FormaDePagto = "Cartão";
                    if (item.card.tpIntegra == "2")
                    {
                        t011.T011_Historico = "POS (" + t011.T011_Historico + ")";
                    }
                    else
                    {
                        t011.T011_Historico = $"ID CARD: {item.card.tBand.ToUpper()} ({t011.T011_Historico})";
                    }
                }
                else
                {
                    // Only codes 02, 05 and 99 get their own form; any other card-less code is
                    // stored as "Dinheiro".
                    switch (item.tPag)
                    {
                        case "02":
                            t011.T011_FormaDePagto = "Cheque a Vista";
                            break;
                        case "05":
                            t011.T011_FormaDePagto = "Crédito em Haver";
                            break;
                        case "99":
                            t011.T011_FormaDePagto = "Requisição";
                            break;
                        default:
                            t011.T011_FormaDePagto = "Dinheiro";

                            break;
                    }

                }


                _ = dbContext.T011_ImagemDosMeiosDePagtoUtilizados.Add(t011);
            }

            _ = dbContext.SaveChanges();
        }
        else
        {
            data.FailedOnStep05 = true;
        }
    }

    private void InsertXml_OnStep07_AcessKeyDuplicate(ContextModel dbContext, InconsistentData data)
    {
        // The return row of this invoice is the base of the correction; without it the step sets
        // the failure flag and changes nothing.
        T009_Nfe_Retornos? t009 = dbContext.T009_Nfe_Retornos.FirstOrDefault(i => i.T009_IDNF == data.Id);

        if (t009 is null)
        {
            data.FailedOnStep06 = true;
            return;
        }

        NotasFiscais_Movimentos? nfm = dbContext.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t009.T009_IDNF);

        // The new number comes from f_T010_Insert for the invoice's model. It is then written to
        // the invoice movement rows, to the sales movements and to the receivables of every sale
        // linked to the invoice's items.
        int t010_NumeroNf = dbContext.f_T010_Insert(nfm.Codigo_Modelo);
        List<int> IdsVendas = dbContext.NotasFiscais_Itens.Where(a => a.Codigo_NF == t009.T009_IDNF).Select(a => a.Codigo_Venda).ToList();
        dbContext.NotasFiscais_Movimentos.Where(a => a.Codigo == t009.T009_IDNF).ToList().ForEach(a => { a.Numero_Nota_Fiscal = t010_NumeroNf; });
        dbContext.Movimentacoes_em_Vendas.Where(a => IdsVendas.Contains(a.IdVenda.Value)).ToList().ForEach(a => { a.Numero_NF = t010_NumeroNf; });
        dbContext.Contas_a_Receber.Where(a => IdsVendas.Contains(a.Código_Venda.Value)).ToList().ForEach(a => { a.Número_NF = t010_NumeroNf; });

        // The queued request copies station, user and model from the return row, starts with one
        // attempt and is marked offline contingency only for model "65".
        _ = dbContext.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
        {
            T008_IDNF = t009.T009_IDNF,
            T008_Estacao = t009.T009_Estacao,
            T008_UsuarioSO = t009.T009_UsuarioSO,
            T008_Modelo = t009.T009_Modelo,
            T008_DataHora = DateTime.Now,
            T008_NumeroTentativas = 1,
            T008_Tipo = 0,
            T008_MensagemErro = "Correção pelo Tools da Aplicação [TSNS]!",
            T008_XML = null,
            T008_ChaveAcesso = null,
            T008_IsPrintDANFE = false,
            T008_IsContingenciaOffLine = t009.T009_Modelo == "65",
            T008_Danfe = null,
            T008_CCe = null,
            T008_Destinatarios = string.Empty

        });

        // The return row is removed in the same context as the renumbering and the new request.
        _ = dbContext.T009_Nfe_Retornos.Remove(t009);
    }

    private string Xml_GetCfop(FenteDex.Framework.DFe.NF.NFe_Root xnf)
    {
        // Takes the first five uppercased characters of natOp, strips dots and spaces and puts a
        // dot after the first digit, so "5.102 VENDA" becomes "5.102". A natOp shorter than five
        // characters makes Substring throw.
        string CFOP = xnf.Dados.Identificacao.natOp.ToUpper().Substring(0, 5).Replace(".", string.Empty).Replace(" ", string.Empty).Trim().Insert(1, ".");

        if (ListaCfops.Any(a => a.Key == CFOP))
        {
            Console.Write($"Achei CFOP: {CFOP}!");
        }
        else
        if (ListaCfops.Any(a => a.Value.Contains(xnf.Dados.Identificacao.natOp.ToUpper())))
        {
            CFOP = ListaCfops.FirstOrDefault(c => c.Value.Contains(xnf.Dados.Identificacao.natOp.ToUpper())).Key;
        }
        else
        {
            // The last fallback is the first product's CFOP with a dot inserted, so "5102" becomes
            // "5.102", or "5.656" when the XML has no items.
            CFOP = xnf.Dados.ProdutosServicos.FirstOrDefault()?.Produto.CFOP.Insert(1, ".") ?? "5.656";
        }

        return CFOP;
    }
}
