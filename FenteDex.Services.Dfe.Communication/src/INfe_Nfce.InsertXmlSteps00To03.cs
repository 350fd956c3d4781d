/*
 * Imports an authorized electronic fiscal note from its parsed XML into the database, in ordered
 * steps. Each step receives the shared context, the InconsistentData record and the NFe_Root. Step
 * 00 finds or creates the note model for the XML's model and series, registers the note number,
 * inserts the movement row, links it to the T009 return and writes the generated key into data.Id;
 * an update variant rewrites an existing movement instead. Step 01 adds the recipient and attaches
 * it to the movement held by T009, step 02 creates a sales code and an item row keyed by data.Id,
 * and step 03 sends each product line to InsertXml_AddMovVendas under that sales code, so step 00
 * must run first.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using System.Data.Common;
using System.ServiceModel;
using System.Linq.Expressions;
using FenteDex.Framework.DFe.NF;
using System.Collections.ObjectModel;
using Gma.QrCodeNet.Encoding;
using System.Xml;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        /// <summary>
        /// Builds the movement header for a newly imported XML and stores its database key in
        /// data.Id, which steps 02 and 03 later use to find their rows. The single SaveChanges near
        /// the end also persists any model and number rows added earlier in this call.
        /// </summary>
        private void InsertXml_OnStep00_Table_NotasFiscaisMovimentos(
                ContextModel dbContext,
                InconsistentData data,
                NFe_Root xnf,
                T009_Nfe_Retornos T009)
        {
            // The CFOP value has its spaces removed before it is stored in S010_ID.
            var s010_id = Xml_GetCfop(xnf);

            // The model is matched on both model and series strings exactly, so a known model with
            // a new series falls into the creation branch.
            var modelo = dbContext.Modelo_Notas_Fiscais.FirstOrDefault(c => c.Modelo == xnf.Dados.Identificacao.mod && c.Serie == xnf.Dados.Identificacao.serie);

            if (modelo == null)
            {
                var mod = xnf.Dados.Identificacao.mod;
                var serie = xnf.Dados.Identificacao.serie;
                var pkModeloNF = GetPkModeloNF(dbContext);
                // Series 890 through 989, inclusive, set IsScan for model 55 or IsNFCeContingencia
                // for model 65: serie "900" gives true, "889" gives false. int.Parse throws if the
                // series is not numeric.
                var isScam = int.Parse(serie) >= 890 && int.Parse(serie) <= 989;

                // All models with the same mod are read untracked into memory and the one with the
                // lowest Codigo is taken. The new series then inherits its offline rejections,
                // logo, reception mode, cancellation deadline and print options.
                var modeloExistente = dbContext.Modelo_Notas_Fiscais.AsNoTracking().AsEnumerable()
                    .OrderBy(o => o.Codigo).FirstOrDefault(a => a.Modelo == mod);

                // When no model with this mod exists, the defaults apply: offline rejections are
                // empty for 55 and "999;" otherwise, and the cancellation deadline is 2 for 55 and
                // 24 otherwise, with TipoPrazoCancelamento "H".
                modelo = new Modelo_Notas_Fiscais
                {

                    Codigo = pkModeloNF,
                    Descrição = $"{(mod == "55" ? "NFe" : "NFCe")} [ Assistente XML ]",
                    Data_Cadastro = DateTime.Now,
                    Desativado = false,
                    Modelo = mod,
                    Serie = serie,
                    IsScan = (mod == "55") & isScam,
                    IsNFEletronica = mod == "55",
                    IsNFCe = mod == "65",
                    IsSAT = mod == "59",
                    IsNFCeContingencia = (mod == "65") & isScam,
                    SubSerie = string.Empty,
                    QtdeCopiasNFe = 1,
                    IsImprimirFPGT = false,
                    IsImprimirIBPTAX = true,

                    IsEmitirViaCancelamento = false,
                    IsEnviarViaCancelamento = false,
                    TipoPrazoCancelamento = "H",
                    RejeicoesOffLine = modeloExistente?.RejeicoesOffLine ?? (mod == "55" ? string.Empty : "999;"),
                    Logotipo = modeloExistente?.Logotipo,
                    IsRecepcaoSincrona = modeloExistente?.IsRecepcaoSincrona ?? false,
                    PrazoCancelamento = modeloExistente?.PrazoCancelamento ?? (mod == "55" ? 2 : 24),
                    IsImprimir80mm = modeloExistente?.IsImprimir80mm ?? true,
                    IsShowSeller = modeloExistente?.IsShowSeller ?? false
                };

                // Codigo is assigned explicitly from GetPkModeloNF, so it can be used for the
                // number and movement rows below before anything is saved.
                modelo = dbContext.Modelo_Notas_Fiscais.Add(modelo).Entity;
            }

            // A note without a protocol entry is rejected with InvalidDataException before this
            // method saves anything.
            if (data.NFeProc.Protocolo.FirstOrDefault() == null)
            {
                throw new InvalidDataException("Xml de Nf-e sem tag de protocolo!");
            }

            var NumeroNF = int.Parse(xnf.Dados.Identificacao.nNF);

            // The emitted-number row is added only if this model and number pair is not already
            // stored, so re-importing the same XML does not duplicate it.
            if (dbContext.T010_NumerosDeNFEmitidas.Any(a => a.IDModelo == modelo.Codigo && a.T010_ID == NumeroNF) == false)
            {
                dbContext.T010_NumerosDeNFEmitidas.Add(
                    new T010_NumerosDeNFEmitidas
                    {
                        IDModelo = modelo.Codigo,
                        T010_ID = NumeroNF,
                        T010_DataHora = DateTime.Now,
                        T010_IsInutilizado = false
                    });
            }

            // dEmi is used when present, otherwise dhEmi, and tpNF "0" marks the note as an entry.
            // Tax and freight totals come from ICMSTot through ToDecimal, but the products total
            // is summed from each line's vProd. IsDenegada is true when any protocol carries
            // status "302".
            var nfm = new NotasFiscais_Movimentos
            {
                Codigo_Modelo = modelo.Codigo,                    
                DadosAdicionais = xnf.Dados.InformacoesAdicionais?.infCpl,
                DataHora_Movimento = DateTime.Parse(xnf.Dados.Identificacao.dEmi ?? xnf.Dados.Identificacao.dhEmi),
                Finalidade = short.Parse(xnf.Dados.Identificacao.finNFe),
                IsAgrupadoPorValorVenda = false,
                IsEntrada = xnf.Dados.Identificacao.tpNF.Equals("0"),
                IsImprimirDataHoraSaida = false,
                IsNFAvulsa = false,
                IsSelecionar = false,
                DataHora_Cancelamento = null,
                IsEstornado = false,
                JustificativaDeCancelamento = String.Empty,
                KM = 0,
                Numero_Nota_Fiscal = NumeroNF,
                Observacao = null,
                Placa = String.Empty,
                S010_ID = s010_id.Replace(" ", string.Empty).Trim(),
                ValorBaseCalculoICMSRetido = xnf.Dados.Totais.ICMSTot.vBCST.ToDecimal(),
                ValorBaseDeCalculoDoICMS = xnf.Dados.Totais.ICMSTot.vBC.ToDecimal(),
                ValorDePauta_TaxaDoICMS = 0,
                ValorDePauta_VU = 0,
                ValorDesconto = xnf.Dados.Totais.ICMSTot.vDesc.ToDecimal(),
                ValorDoICMS = xnf.Dados.Totais.ICMSTot.vICMS.ToDecimal(),
                ValorFrete = xnf.Dados.Totais.ICMSTot.vFrete.ToDecimal(),
                ValorICMSRetido = xnf.Dados.Totais.ICMSTot.vST.ToDecimal(),
                ValorIPI = xnf.Dados.Totais.ICMSTot.vIPI.ToDecimal(),
                ValorOutrasDespesasAcessorias = xnf.Dados.Totais.ICMSTot.vOutro.ToDecimal(),
                ValorSeguro = xnf.Dados.Totais.ICMSTot.vSeg.ToDecimal(),
                ValorTotalDaNota = xnf.Dados.Totais.ICMSTot.vNF.ToDecimal(),
                ValorTotalDosProdutos = xnf.Dados.ProdutosServicos.Sum(a => a.Produto.vProd.ToDecimal()),
                IsDenegada = data.NFeProc.Protocolo.Any(a => a.infProt.CodigoStatus == "302"),
                IsEmissaoPropria = true,
                CodigoAleatorio = xnf.Dados.Identificacao.cNF
            };

            // Only an event that has a return and whose type is 110111 counts here. The first
            // match marks the movement as reversed, with the event's date and time and its
            // detEvento text as the justification.
            var eventoCancelamento = data.NFeProc.Eventos.FirstOrDefault(a => a.RetornoEvento != null && a.Evento.infEvento.Tipo_Evento == 110111.ToString());
            if (eventoCancelamento != null)
            {
                nfm.IsEstornado = true;
                nfm.DataHora_Cancelamento = DateTime.Parse(eventoCancelamento.Evento.infEvento.DataHora_Evento);
                nfm.JustificativaDeCancelamento = eventoCancelamento.Evento.infEvento.detEvento.TextoCorrecao;
            }

            dbContext.NotasFiscais_Movimentos.Add(nfm);

            // Linking the movement to T009 lets step 01 reach it without another query.
            T009.NotasFiscais_Movimentos = nfm;

            // Saving assigns nfm.Codigo, which is copied into data.Id next.
            dbContext.SaveChanges();

            data.Id = nfm.Codigo;
        }

        /// <summary>
        /// Rewrites an already stored movement found by number, series and model. When none
        /// matches, nothing changes and data.Id keeps its previous value. The model, client and
        /// T009 link are left untouched.
        /// </summary>
        private void UpdateXml_OnStep00_Table_NotasFiscaisMovimentos(
                ContextModel dbContext,
                InconsistentData data,
                NFe_Root xnf,
                T009_Nfe_Retornos T009)
        {
            var NumeroNF = int.Parse(xnf.Dados.Identificacao.nNF);
            var mod = xnf.Dados.Identificacao.mod;
            var serie = xnf.Dados.Identificacao.serie;

            // Series and model are compared through the movement's Modelo_Notas_Fiscais
            // navigation, so the filter runs against the joined model row.
            var nfm = dbContext.NotasFiscais_Movimentos.FirstOrDefault(a => a.Numero_Nota_Fiscal == NumeroNF && a.Modelo_Notas_Fiscais.Serie == serie && a.Modelo_Notas_Fiscais.Modelo == mod);
            var s010_id = Xml_GetCfop(xnf);

            if (nfm != null)
            {
                nfm.DadosAdicionais = xnf.Dados.InformacoesAdicionais?.infCpl;
                nfm.DataHora_Movimento = DateTime.Parse(xnf.Dados.Identificacao.dEmi ?? xnf.Dados.Identificacao.dhEmi);
                nfm.Finalidade = short.Parse(xnf.Dados.Identificacao.finNFe);
                nfm.IsEntrada = xnf.Dados.Identificacao.tpNF.Equals("0");
                nfm.Numero_Nota_Fiscal = NumeroNF;
                nfm.S010_ID = s010_id.Replace(" ", string.Empty).Trim();

                nfm.ValorBaseCalculoICMSRetido = xnf.Dados.Totais.ICMSTot.vBCST.ToDecimal();
                nfm.ValorBaseDeCalculoDoICMS = xnf.Dados.Totais.ICMSTot.vBC.ToDecimal();
                nfm.ValorDePauta_TaxaDoICMS = 0;
                nfm.ValorDePauta_VU = 0;
                nfm.ValorDesconto = xnf.Dados.Totais.ICMSTot.vDesc.ToDecimal();
                nfm.ValorDoICMS = xnf.Dados.Totais.ICMSTot.vICMS.ToDecimal();
                nfm.ValorFrete = xnf.Dados.Totais.ICMSTot.vFrete.ToDecimal();
                nfm.ValorICMSRetido = xnf.Dados.Totais.ICMSTot.vST.ToDecimal();
                nfm.ValorIPI = xnf.Dados.Totais.ICMSTot.vIPI.ToDecimal();
                nfm.ValorOutrasDespesasAcessorias = xnf.Dados.Totais.ICMSTot.vOutro.ToDecimal();
                nfm.ValorSeguro = xnf.Dados.Totais.ICMSTot.vSeg.ToDecimal();
                nfm.ValorTotalDaNota = xnf.Dados.Totais.ICMSTot.vNF.ToDecimal();
                nfm.ValorTotalDosProdutos = xnf.Dados.ProdutosServicos.Sum(a => a.Produto.vProd.ToDecimal());
                nfm.IsDenegada = data.NFeProc.Protocolo.Any(a => a.infProt.CodigoStatus == "302");
                nfm.IsEmissaoPropria = true;
                nfm.CodigoAleatorio = xnf.Dados.Identificacao.cNF;

                // A cancellation event found here sets the reversal fields, but an absent one does
                // not clear a reversal stored earlier.
                var eventoCancelamento = data.NFeProc.Eventos.FirstOrDefault(a => a.RetornoEvento != null && a.Evento.infEvento.Tipo_Evento == 110111.ToString());
                if (eventoCancelamento != null)
                {
                    nfm.IsEstornado = true;
                    nfm.DataHora_Cancelamento = DateTime.Parse(eventoCancelamento.Evento.infEvento.DataHora_Evento);
                    nfm.JustificativaDeCancelamento = eventoCancelamento.Evento.infEvento.detEvento.TextoCorrecao;
                }

                dbContext.SaveChanges();

                data.Id = nfm.Codigo;
            }
        }

        /// <summary>
        /// Inserts a new client row built from the recipient every time it runs, even when the same
        /// document number already exists. The client is attached to the movement only if that
        /// movement has no client yet.
        /// </summary>
        private void InsertXml_OnStep01_Table_NotasFiscaisClientes(
                ContextModel dbContext,
                InconsistentData data,
                NFe_Root xnf,
                T009_Nfe_Retornos T009)
        {
            try
            {
                var dest = xnf.Dados.Destinatario;
                // CNPJ takes precedence over CPF, and the chosen value is normalized by ToCPFCNPJ.
                var cpf = dest?.CNPJ ?? dest?.CPF;
                cpf = cpf.ToCPFCNPJ();

                // Missing address parts become empty strings, CEP defaults to "00.000-000" and IE
                // to "ISENTO". Complement and street are passed through FormatText(60).
                var NFCliente = new NotasFiscais_Clientes
                {
                    Bairro = dest.Endereco?.xBairro ?? string.Empty,
                    CEP = dest.Endereco?.CEP ?? "00.000-000",
                    Complemento = dest.Endereco?.xCpl?.FormatText(60) ?? string.Empty,
                    CPF_CNPJ = cpf,
                    EMail = dest.email ?? string.Empty,
                    Endereco = dest.Endereco?.xLgr?.FormatText(60) ?? string.Empty,
                    IE = dest.IE ?? "ISENTO",
                    Municipio = dest.Endereco?.xMun ?? string.Empty,
                    Numero = dest.Endereco?.nro ?? string.Empty,
                    RazaoSocial = dest.xNome ?? string.Empty,
                    Telefone = dest.Endereco?.fone ?? string.Empty,
                    UF = dest.Endereco?.UF ?? string.Empty
                };

                dbContext.NotasFiscais_Clientes.Add(NFCliente);
                // This first save assigns NFCliente.Codigo so it can be copied onto the movement.
                dbContext.SaveChanges();

                // T009.NotasFiscais_Movimentos is set by the step 00 insert. If it is null, the
                // client row stays saved but unlinked.
                if (T009.NotasFiscais_Movimentos != null)
                {
                    if (T009.NotasFiscais_Movimentos.Codigo_Cliente == null)
                    {
                        T009.NotasFiscais_Movimentos.Codigo_Cliente = NFCliente.Codigo;
                    }
                }

                dbContext.SaveChanges();
            }
            catch (Exception) { throw; }
        }

        private void InsertXml_OnStep02_Table_NotasFiscaisItens(
                ContextModel dbContext,
                InconsistentData data,
                NFe_Root xnf)
        {

            // Returns early when an item row already exists for data.Id, so running the step twice
            // adds no second sales code.
            if (dbContext.NotasFiscais_Itens.Any(i => i.Codigo_NF.Equals(data.Id)))
                return;

            // An empty Codigos_de_Vendas row is saved first so its generated Codigo can be stored
            // in the item row.
            var NomeOP = new Codigos_de_Vendas();

            dbContext.Codigos_de_Vendas.Add(NomeOP);
            dbContext.SaveChanges();

            dbContext.NotasFiscais_Itens.Add(new NotasFiscais_Itens
            {
                Codigo_NF = data.Id,
                Codigo_Venda = NomeOP.Codigo
            });

            dbContext.SaveChanges();

        }

        /// <summary>
        /// Expands the note's product lines into sales movements under the sales code created by
        /// step 02. If no item row exists for data.Id, it sets FailedOnStep04 and returns without
        /// writing anything.
        /// </summary>
        private void InsertXml_OnStep03_Table_MovimentacaoEmVendas(
                ContextModel dbContext,
                InconsistentData data,
                NFe_Root xnf,
                Impressoras_Fiscais ecf,
                ObservableCollection<OrphanProduct> orphanProducts)
        {
            var itemNota = dbContext.NotasFiscais_Itens.FirstOrDefault(i => i.Codigo_NF.Equals(data.Id));

            if (itemNota != null)
            {
                foreach (var a in xnf.Dados.ProdutosServicos)
                {
                    // Each product is passed together with the recipient, payment details, the
                    // sales code, data.Date, the parsed note number and the normalized issuer
                    // CNPJ, with orphanProducts handed through to the callee.
                    InsertXml_AddMovVendas(
                        dbContext,
                        a,
                        xnf.Dados.Destinatario,
                        xnf.Dados.Pagamento.Detalhes,
                        ecf,
                        itemNota.Codigo_Venda,
                        data.Date,
                        int.Parse(xnf.Dados.Identificacao.nNF),
                        xnf.Dados.Emitente.CNPJ.ToCPFCNPJ(),
                        orphanProducts);
                    // Changes are saved after each product rather than once after the loop.
                    dbContext.SaveChanges();
                }
            }
            else
            {
                // The failure is reported through this flag on data instead of an exception.
                data.FailedOnStep04 = true;
                return;
            }
        }
    }
}
