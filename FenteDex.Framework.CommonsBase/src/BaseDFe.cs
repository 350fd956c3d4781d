/*
 * Turns the XML of an electronic invoice into a DANFE view model and renders it as PDF bytes.
 * Print_Pdf calls ConvertProxyModel, which handles only the "55" and "65" model codes by way of
 * ConvertProxyModel_NFeNFCe. That method parses the XML and then, for outgoing notes that have a
 * movement record, overlays data read from the database. The LoadDataBase_* helpers receive the
 * view model's own lists and change them in place. Most of them keep the entries taken from the
 * XML when the database has no rows, and replace them otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.InfraStandard.Proxy;


namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseDFe : BaseController
    {
        #region Metodos Privados
        /// <summary>
        /// The XML is always parsed. Database data is added only when the document is not an
        /// incoming one and nfMovimento is given, so an incoming note's view model comes from the
        /// XML alone.
        /// </summary>
        private DanfeViewModel ConvertProxyModel_NFeNFCe(NotasFiscais_Movimentos nfMovimento,
            ContextModel Context, string xml, Orientacao orientacaoPapel, bool IsDFEntrada = false,
            bool isShowEncerrante = false)
        {
            var result = DanfeViewModelCreator.CriarDeStringXml(xml, orientacaoPapel, isShowEncerrante);
            if (!IsDFEntrada && nfMovimento != null)
            {
                result.vm_NFeNFCe.AppSystemBuild = GetEmpresa.LastUpdate_ID;
                // IDVenda comes from the first item only, even when the note's items belong to
                // several sales.
                var primeiroItem = nfMovimento.NotasFiscais_Itens.FirstOrDefault();
                if (primeiroItem != null)
                    result.vm_NFeNFCe.IDVenda = primeiroItem.Codigo_Venda.ToString();
                // Every item adds its sale code, so a code repeats once per item of that sale. The
                // list is used only in Contains filters, so the repeats do not change any result.
                List<int> Ids = nfMovimento.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();

                // For example, an S010_ID of "5.656" with description "X" gives "5.656 - X".
                result.vm_NFeNFCe.NaturezaOperacao = nfMovimento.S010_ID + " - " + nfMovimento.S010_CFOP.S010_Descricao;

                result.IsCancelada = nfMovimento.IsEstornado;
                result.IsDenegada = nfMovimento.IsDenegada;
                result.vm_NFeNFCe.MensagemPromocional = Context.Configuracoes_do_PDV.FirstOrDefault()
                    .MensagemPromocional;
                // GetFrentistas throws InvalidDataException when no movement with this code
                // exists, which stops the whole conversion.
                result.vm_NFeNFCe.Frentistas = GetFrentistas(nfMovimento.Codigo, Context);
                LoadDataBase_Ibptax(Context, nfMovimento, result.vm_NFeNFCe.CalculoImposto);
                // The list passed here is replaced by database rows only when no fuel product
                // already has meter readings from the XML.
                LoadDataBase_Encerrantes(Context, nfMovimento.Codigo, result.vm_NFeNFCe.Produtos);
                LoadDataBase_Duplicatas(Context, Ids, result.vm_NFeNFCe.Duplicatas);
                LoadDataBase_Eventos(Context, nfMovimento, result.vm_NFeNFCe.Eventos);
                LoadDataBase_Pagamentos(Context, Ids, result.vm_NFeNFCe.Pagamentos);
                result.vm_NFeNFCe.valorTroco = LoadDataBase_Troco(Context, Ids);
                //Se no xml não tem informações adicionais e esta em banco de dados tem.
                if (string.IsNullOrEmpty(result.vm_NFeNFCe.InformacoesComplementar))
                {
                    // This runs only when the XML had no additional information. The out flag
                    // tells the view whether the XML text should still be read, which happens when
                    // the database produced nothing.
                    result.vm_NFeNFCe.InformacoesComplementar = LoadDataBase_DadosComplementar(Context, nfMovimento,
                        out var isReadInfAdt);
                    result.vm_NFeNFCe.IsReadInfAdicionalXml = isReadInfAdt;
                }
            }

            return result;
        }

        /// <summary>
        /// The method acts only when there is at least one fuel product and none of them has
        /// EncInicial &gt;= 0 together with EncFinal &gt; 0. In that case it clears the whole
        /// product list, non-fuel items included, and rebuilds it from GetProducts. If GetProducts
        /// returns nothing, the XML list is kept.
        /// </summary>
        private void LoadDataBase_Encerrantes(ContextModel Context, int idNf, List<ProdutoViewModel> produtos)
        {
            List<ProdutoViewModel> prodCombustivel = produtos.Where(a => a.IsCombustivel).ToList();
            if (prodCombustivel.Any())
            {
                if (!prodCombustivel.Any(a => a.EncInicial >= 0 && a.EncFinal > 0))
                {
                    var products = GetProducts(Context, idNf);
                    if (products.Any())
                    {
                        produtos.Clear();
                        // The rate is computed once before the loop. A positive rate makes every
                        // CST below pass through GetConvertCstToCson, and a zero rate (which CRT
                        // "3" always gives) keeps the CST as stored.
                        var aliqIcms = GetAliquotIcmsSn();
                        foreach (var product in products)
                        {
                            // Cfop is parsed after RemoveIlegalChars, and an empty value gives 0.
                            // OCst is the origin followed by the code: origin "0" with CST "00"
                            // gives "0101" when the rate is positive, or "000" when it is zero. An
                            // unmapped CST leaves only the origin. EncInicial is worked back from
                            // the final reading: vEncFin 1500.5 with QCom 40 gives 1460.5, and
                            // vEncFin 0 gives 0.
                            produtos.Add(
                                new ProdutoViewModel
                                {
                                    Codigo = product.CProd,
                                    Descricao = product.XProd,
                                    Cest = product.Cest,
                                    Ncm = product.Ncm,
                                    Cfop = string.IsNullOrEmpty(product.Cfop) ? 0 : int.Parse(product.Cfop.RemoveIlegalChars()),
                                    Unidade = product.UCom,
                                    Quantidade = product.QCom.Value,
                                    ValorUnitario = (double)product.ValorUnitario,
                                    ValorTotal = product.VProd.Value,
                                    ValorIcms = (double)(product.VL_Icms ?? 0),
                                    BaseIcms = (double)(product.BC_Icms ?? 0),
                                    AliquotaIcms = (double)(product.AL_Icms ?? 0),
                                    OCst = product.OrigemDaCompra + (aliqIcms > 0 ? GetConvertCstToCson(product.CST_ICMS) : product.CST_ICMS),
                                    ValorIpi = (double?)(product.VL_Ipi ?? 0),
                                    AliquotaIpi = (double?)(product.AL_Ipi ?? 0),
                                    EncInicial = product.vEncFin > 0 ? product.vEncFin - product.QCom.Value : 0,
                                    EncFinal = product.vEncFin
                                });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Receivables whose sale code is in Ids and whose invoice number is set and nonzero are
        /// grouped by invoice number and due date, and their values are summed. Two rows of invoice
        /// 12 due on the same day, worth 100 and 50, become one instalment "12" worth 150. The same
        /// number with two due dates yields two instalments.
        /// </summary>
        private void LoadDataBase_Duplicatas(ContextModel Context, List<int> Ids,
            List<DuplicataViewModel> duplicatas)
        {
            var faturas = Context.Contas_a_Receber
                .Where(a => Ids.Contains(a.Código_Venda.Value) && a.Número_Fatura != null && a.Número_Fatura != 0)
                .GroupBy(g => new
                {
                    g.Número_Fatura,
                    g.Data_Vencimento_Fatura
                })
                .Select(s => new
                {
                    IdFatura = s.Key.Número_Fatura.Value,
                    dtVecto = s.Key.Data_Vencimento_Fatura.Value,
                    Valor = s.Sum(a => a.Valor)
                }).ToList();
            // Instalments already read from the XML are kept when the database has none. Otherwise
            // the database rows replace them entirely.
            if (duplicatas.Count > 0 && faturas.Count() <= 0)
            {
                Console.Write("Nada Faz!");
                return;
            }
            // From here the database rows are the only source. When both the XML list and the
            // database are empty, the list simply stays empty.
            duplicatas.Clear();
            foreach (var data in faturas)
            {
                duplicatas.Add(
                    new DuplicataViewModel
                    {
                        Numero = data.IdFatura.ToString(),
                        Vecimento = data.dtVecto,
                        Valor = (double)data.Valor.Value,
                    });
            }
        }

        /// <summary>
        /// Events are matched by the note's access key and limited to three type codes. The
        /// description maps 110110 and 110111 to fixed texts, and the only other code that passes
        /// the filter, 110140, becomes "EPEC".
        /// </summary>
        private void LoadDataBase_Eventos(ContextModel Context, NotasFiscais_Movimentos nfMovimento,
            List<EventosViewModel> eventos)
        {
            string[] allowDFeEvents = new[]
            {
                "110110", "110111",
                "110140"
            };

            // The key comes through the movement's T009_Nfe_Retornos navigation, so that record
            // has to be reachable from nfMovimento.
            List<T027_EventosNFe> evs = Context.T027_EventosNFe
                .Where(e => e.T027_ChaveAcesso == nfMovimento.T009_Nfe_Retornos.T009_ChaveAcesso &&
                            allowDFeEvents.Contains(e.T027_Tipo)).ToList();
            // As with the instalments, events from the XML survive only when the database has none
            // for this key.
            if (eventos.Count > 0 && evs.Count() <= 0)
            {
                Console.Write("Nada Faz!");
                return;
            }

            eventos.Clear();
            foreach (T027_EventosNFe eventosNFe in evs)
                eventos.Add(
                    new EventosViewModel
                    {
                        SequenciaEvento = eventosNFe.T027_Sequencial,
                        DataHoraEnvio = eventosNFe.T027_dhEvento,
                        DataHoraRecibimento = eventosNFe.T027_dhRegEvento,
                        Descricao = int.Parse(eventosNFe.T027_Tipo) == 110110 ? "Carta de Correção" :
                            int.Parse(eventosNFe.T027_Tipo) == 110111 ? "Cancelamento" : "EPEC",
                        Protocolo = eventosNFe.T027_Protocolo,
                        TipoEvento = int.Parse(eventosNFe.T027_Tipo),
                        Correcao = eventosNFe.T027_xTExto
                    });
        }

        /// <summary>
        /// Payment rows for the sales are read in T011_ID order. Each row becomes one or more
        /// entries: a "Cartão" row tries to break down into card movements, and any row that was
        /// not broken down is added with its own form and amount.
        /// </summary>
        private void LoadDataBase_Pagamentos(ContextModel Context, List<int> Ids,
            List<PagamentoViewModel> pagamentos)
        {
            var t011s = Context.T011_ImagemDosMeiosDePagtoUtilizados.Where(e => Ids.Contains(e.IDVenda.Value))
                .OrderBy(a => a.T011_ID).ToList();

            if (pagamentos.Count > 0 && t011s.Count() <= 0)
            {
                Console.Write("Nada Faz!");
                return;
            }

            pagamentos.Clear();
            var idsCv = new List<int>();
            foreach (var item in t011s)
            {
                var isPagamentoAdicionado = false;
                idsCv.Add(item.T011_ID);
                if (item.T011_FormaDePagto == "Cartão")
                {
                    // The card query depends only on Ids, so every "Cartão" row sees the same
                    // groups. A group joins movements that share card, sale, NSU, authorization
                    // and instalment, with their amounts summed. A Pix flag wins over the
                    // digital-wallet flag, which maps to Outros, and plain cards stay Cartão.
                    var pgtosCartao = Context.Movimentacoes_em_Cartoes_de_Credito
                        .Where(mov => Ids.Contains(mov.Código_Venda.Value)).OrderBy(mov => mov.Codigo)
                        .GroupBy(mov => new
                        {
                            IdCard = mov.Cartão,
                            Cartao =
                                mov.Cartoes_de_Credito.Descrição,
                            IsCardDigital = mov.Cartoes_de_Credito.IsCarteiraDigital,
                            IsCardPix = mov.Cartoes_de_Credito.IsPix,
                            IdVenda =
                                mov.Código_Venda,
                            Nsu = mov.CodigoNSU,
                            Aut = mov.CodigoAUT,
                            Parcela =
                                mov.NumParcela.ToString()
                        }, mov => new { mov })
                        .Select(g => new PagamentoDfe()
                        {
                            IDCartaoBD = g.Key.IdCard,
                            NomeCartao = g.Key.Cartao,
                            IdFormaPgto = g.Key.IsCardPix ? enum_BeltaDex_FormasPgto.PIX :
                                g.Key.IsCardDigital ? enum_BeltaDex_FormasPgto.Outros : enum_BeltaDex_FormasPgto.Cartão,
                            ID = g.Key.IdVenda ?? 0,
                            NSU = g.Key.Nsu,
                            CodigoAutorizacao = g.Key.Aut,
                            Valor = g.Sum(t => t.mov.Valor) ?? 0,
                            NumeroParcelas = g.Key.Parcela
                        }).ToList();
                    if (pgtosCartao.Any())
                    {
                        // A one-cent tolerance absorbs rounding. First, a single group matching
                        // the row's amount is tried. Failing that, the total of all groups must
                        // match, and then every group is added. For a row of 100.00, groups of
                        // 60.00 and 40.00 sum to 100.00 and give two entries. Groups of 60.00 and
                        // 30.00 give neither, so the row falls through as one generic entry.
                        PagamentoDfe pgto = pgtosCartao.FirstOrDefault(a =>
                            a.Valor >= (item.T011_Valor - (decimal)0.01) &&
                            a.Valor <= (item.T011_Valor + (decimal)0.01));
                        if (pgto != null)
                        {
                            AdicionaPagamentoCartao(pgto, item);
                            isPagamentoAdicionado = true;
                        }
                        else if (pgtosCartao.Sum(a => a.Valor) >= (item.T011_Valor - (decimal)0.01))
                        {
                            if (pgtosCartao.Sum(a => a.Valor) <= (item.T011_Valor + (decimal)0.01))
                            {
                                foreach (var pgto2 in pgtosCartao)
                                {
                                    AdicionaPagamentoCartao(pgto2, item);
                                }

                                isPagamentoAdicionado = true;
                            }
                        }
                    }
                }

                // This covers non-card rows and card rows whose amount no group or group total
                // could explain.
                if (!isPagamentoAdicionado)
                {
                    pagamentos.Add(
                        new PagamentoViewModel
                        {
                            FormaPgto = item.T011_FormaDePagto,
                            valorPagto = (double)item.T011_Valor
                        });
                }
            }


            // The local function appends to the enclosing pagamentos list. The brand text starts
            // as "#ID:{id}# {name}", and the row's history is appended in brackets unless it is
            // empty or already contained. The result is then upper-cased, hyphens are removed and
            // whitespace runs collapse. Id 3, name "Visa-Credito" and history "POS 2" give "#ID:3#
            // VISACREDITO [POS 2]".
            void AdicionaPagamentoCartao(PagamentoDfe pgto, T011_ImagemDosMeiosDePagtoUtilizados t011)
            {
                var obs = t011.T011_Historico;
                var bandeira = $"#ID:{pgto.IDCartaoBD}# {pgto.NomeCartao}";
                // Pix and "Outros" entries show the enum description, while plain cards keep the
                // T011 form text.
                var formaPgto = pgto.IdFormaPgto != enum_BeltaDex_FormasPgto.Cartão
                    ? pgto.IdFormaPgto.GetEnumDescription()
                    : t011.T011_FormaDePagto;
                // Because && binds tighter than ||, this reads as "history is empty, or history is
                // already inside the brand text". Either way nothing is appended.
                if (!string.IsNullOrEmpty(obs) && bandeira.Contains(obs) || string.IsNullOrEmpty(obs))
                {
                    Console.Write("Nada faz");
                }
                else
                {
                    bandeira = bandeira + " [" + obs + "]";
                }

                pagamentos.Add(
                    new PagamentoViewModel
                    {
                        FormaPgto = formaPgto,
                        valorPagto = (double)pgto.Valor,
                        Nsu = pgto.NSU?.TrimStart().TrimEnd(),
                        CodigoAutorizacao = pgto.CodigoAutorizacao?.TrimStart().TrimEnd(),
                        Parcela = int.Parse(pgto.NumeroParcelas),
                        Bandeira = Regex.Replace((bandeira ?? string.Empty).ToUpper().Replace("-", string.Empty),
                            @"\s+", " ")
                    });
            }
        }

        /// <summary>
        /// The change amount is the sum of all change rows for the sales, and 0 when there are
        /// none.
        /// </summary>
        private double LoadDataBase_Troco(ContextModel Context, List<int> Ids)
        {
            var t012s = Context.T012_ImagemDosMeiosDeTrocoUtilizados.Where(a => Ids.Contains(a.IDVenda.Value))
                .ToList();
            return !t012s.Any() ? 0 : t012s.Sum(s => (double)s.T012_Valor);
        }

        /// <summary>
        /// The customer coupon is found through the first item's sale code. Each filled field adds
        /// a "KEY: value;" segment, so plate "ABC1234" and KM 1200 give "PLACA: ABC1234;KM: 1200;".
        /// </summary>
        private string LoadDataBase_DadosComplementar(ContextModel Context, NotasFiscais_Movimentos nfMovimento,
            out bool isReadInfAdt)
        {
            var notasFiscais = nfMovimento.NotasFiscais_Itens.FirstOrDefault();
            StringBuilder dadosAComplementar = new StringBuilder();
            var cupomNominal =
                Context.T006_CupomNominalPorMovimento.FirstOrDefault(a => a.IDVenda == notasFiscais.Codigo_Venda);
            // Stand-alone notes never take coupon data. For them, and whenever no coupon exists,
            // the flag is true so the XML text is used.
            if (cupomNominal != null && !nfMovimento.IsNFAvulsa)
            {
                if (!string.IsNullOrEmpty(cupomNominal.T006_Placa))
                    dadosAComplementar.Append($"PLACA: {cupomNominal.T006_Placa};");
                if (cupomNominal.T006_KM > 0)
                    dadosAComplementar.Append($"KM: {cupomNominal.T006_KM};");
                if (cupomNominal.T006_Media > 0)
                    dadosAComplementar.Append($"MEDIA: {cupomNominal.T006_Media};");
                if (!string.IsNullOrEmpty(cupomNominal.T006_Motorista))
                    dadosAComplementar.Append($"MOTORISTA: {cupomNominal.T006_Motorista};");
                if (!string.IsNullOrEmpty(cupomNominal.T006_Carro))
                    dadosAComplementar.Append($"CARRO: {cupomNominal.T006_Carro};");

                // The flag is true only when every coupon field was empty or zero and nothing was
                // appended.
                isReadInfAdt = string.IsNullOrEmpty(dadosAComplementar.ToString());
            }
            else
            {
                isReadInfAdt = true;
            }

            return dadosAComplementar.ToString();
        }
        #endregion

        #region Metodos Protegidos

        /// <summary>
        /// The model code picks the converter. Every code other than "55" and "65" throws
        /// NotImplementedException, and an empty or null code gets a different message from an
        /// unrecognised one.
        /// </summary>
        protected DanfeViewModel ConvertProxyModel(NotasFiscais_Movimentos nfMovimento, ContextModel Context,
            string xml,
            string modelo, Orientacao orientacaoPapel, bool IsDFEntrada = false, bool isShowEncerrante = false)
        {
            switch (modelo)
            {
                case "55":
                case "65":
                    return ConvertProxyModel_NFeNFCe(nfMovimento, Context, xml, orientacaoPapel, IsDFEntrada,
                        isShowEncerrante);
                case "59":
                    throw new NotImplementedException("Falta Implementar");
                case "57":
                    throw new NotImplementedException("Falta Implementar");
                case "58":
                    throw new NotImplementedException("Falta Implementar");
                default:
                {
                    if (string.IsNullOrEmpty(modelo))
                    {
                        throw new NotImplementedException("Falta Implementar");
                    }

                    throw new NotImplementedException("Não encontrado o tipo");
                }
            }
        }

        /// <summary>
        /// Companies with CRT "3" always get zero. Other companies look up the rate linked to their
        /// S058_ID in a context of their own, which is disposed on return, and a missing row also
        /// gives zero.
        /// </summary>
        protected decimal GetAliquotIcmsSn()
        {
            if (GetEmpresa.CRT == "3")
                return decimal.Zero;
            using var ctx = GetContextModel();
            var aliquota = ctx.S058_SN_Aliq.FirstOrDefault(a => a.S058_ID == GetEmpresa.S058_ID);
            return aliquota == null ? decimal.Zero : (decimal)aliquota.S058_ICMS;
        }
        /// <summary>
        /// Several CSTs share a result: "10", "40" and "41" all give "102", and "70" and "90" give
        /// "900". Any code not listed returns an empty string.
        /// </summary>
        protected string GetConvertCstToCson(string cst)
        {
            return cst switch
            {
                "00" => "101",
                "10" or "40" or "41" => "102",
                "20" => "103",
                "30" => "201",
                "50" => "300",
                "51" => "400",
                "60" => "500",
                "70" or "90" => "900",
                _ => string.Empty
            };
        }

        /// <summary>
        /// The result lists the employees tied to the note's sales, each as code, hyphen and name,
        /// joined by commas. A note whose S010_ID contains ".929" gets an empty string, as does a
        /// note with no items or no sale movements. The Contains filter lists each employee once,
        /// even when that employee appears in several sales.
        /// </summary>
        protected string GetFrentistas(int idnf, ContextModel context)
        {
            var notaFiscalVenda = context.NotasFiscais_Movimentos.FirstOrDefault(m => m.Codigo == idnf);

            if (notaFiscalVenda == null)
            {
                throw new InvalidDataException($"Nota fiscal com id {idnf} não encontrada!");
            }
            if (notaFiscalVenda.S010_ID.Contains(".929"))
                return string.Empty;
            var cvs=context.NotasFiscais_Itens.Where(a=>a.Codigo_NF == idnf).Select(a=>a.Codigo_Venda).ToList();
            if (cvs.Any())
            {
                var IdsFuncionarios = context.Movimentacoes_em_Vendas.Where(a=>cvs.Contains(a.IdVenda.Value)).Select(s=>s.Funcionario).ToList();
                if (IdsFuncionarios.Any())
                {
                    var funcionarios = context.Funcionários.Where(a => IdsFuncionarios.Contains(a.Codigo));


                    var frentistas = funcionarios.Select(s => new { frentista = s.Codigo + "-" + s.Nome }).ToList();

                    if (IdsFuncionarios.Any())
                    {
                        return String.Join(",", frentistas.Select(f => f.frentista));
                    }
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// IsInput is also passed as the incoming-document flag, so incoming notes skip the
        /// database overlay and get no logo. The PDF is generated, then saved into an in-memory
        /// stream, and ToArray returns the stream's full contents whatever its position.
        /// </summary>
        protected byte[] Print_Pdf(NotasFiscais_Movimentos nfMov,ContextModel Context, string xml, string modelo, Orientacao orientacaoPapel, bool IsInput, bool isShowEncerrante = false)
        {
            var model = ConvertProxyModel(nfMov,Context,xml, modelo, orientacaoPapel, IsInput, isShowEncerrante);
            using Danfe danfePdf = new Danfe(model);
            if (!IsInput && nfMov.Modelo_Notas_Fiscais.Logotipo != null)
            {
                MemoryStream ms = new MemoryStream(nfMov.Modelo_Notas_Fiscais.Logotipo);
                model.LogoMarca = ms;
            }

            using MemoryStream msPrint = new MemoryStream();
            danfePdf.Gerar();
            danfePdf.Salvar(msPrint);
            msPrint.Position = 0;
            return msPrint.ToArray();
        }
        #endregion
    }
}
