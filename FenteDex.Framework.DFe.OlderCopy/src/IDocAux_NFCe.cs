/*
 * Turns an NFC-e (model 65) XML into a DanfeViewModel and lays that model out as the blocks of a
 * DANFCE receipt for 80 mm continuous output. ReadXml deserializes the text and hands the root to
 * the nested NFCe_ReadXml, which fills the view model one XML group at a time. The caller then
 * asks Bloco_Todos for the identification, totals, consumer and additional-data blocks, and
 * Bloco_Produtos for the item table; each is built from that same view model and from the default
 * style of BaseDoc. The encerrante flag and the style base are static, so every instance shares
 * the values set by the most recent constructor. Xml returns a fixed XML text for authorization
 * and empty text for everything else.
 */
using org.pdfclown.documents;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Documento Auxiliar de Nfce
    /// </summary>
    public class IDocAux_NFCe : IDocAux
    {
        #region Métodos e propriedades auxiliares
        /// <summary>
        /// Pode alterar base de estilo
        /// </summary>
        private static BaseDocAux _BaseDoc { get; set; } = null;
        /// <summary>
        /// Static, so one value serves every instance: whichever constructor ran last decides
        /// whether NFCe_BlocoTabelaProdutosServicos adds the two encerrante columns and fills their
        /// cells.
        /// </summary>
        private static bool _IsShowEncerrante { get; set; }
        /// <summary>
        /// Orientações possíveis de DAnfce
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao>() { Orientacao.Continuo_80mm, Orientacao.Continuo_80mmEmA4 };

        /// <summary>
        /// Orientações xmls possíveis
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML>() { StatusXML.Autorizacao };
        #region Estilo
        /// <summary>
        /// Estilo desse documento auxiliar
        /// </summary>
        public BaseDocAux BaseDoc
        {
            get
            {
                // The style base is created lazily on the first read after the constructor has
                // cleared it, and every block built afterwards shares that one BaseDocAux.
                // NFCe_BlocoCalculoImposto reads the backing field directly, so it depends on this
                // getter having run before its card lines are built.
                if (_BaseDoc == null)
                    _BaseDoc = new BaseDocAux(true);

                // Each later read returns the same object until another instance's constructor
                // clears the shared field.
                return _BaseDoc;
            }
        }
        #endregion

        /// <summary>
        /// Indica se existe bloco de eventos para este documento auxiliar
        /// </summary>
        public bool IsExist_Evento => false;
        #endregion

        #region construtores
        /// <summary>
        /// Construtor principal para nfce
        /// </summary>
        public IDocAux_NFCe(bool IsShowEncerrante)
        {
            // Setting the shared flag and clearing the shared style here means the next BaseDoc
            // read builds a new style base instead of reusing the one left by an earlier instance.
            _IsShowEncerrante = IsShowEncerrante;
            _BaseDoc = null;
        }
        #endregion

        #region Blocos
        /// <summary>
        /// Blocos de toda a página.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel)
        {
            // Orientation gate: only Continuo_80mm and Continuo_80mmEmA4 pass. Any other
            // orientation raises InvalidOperationException instead of returning an empty list.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                // Blocks come back in this order: emitter identification, totals and payments,
                // access key and consumer, then additional data with the QR code.
                // BaseDoc.EstiloPadrao is evaluated for the first entry before any block is
                // constructed, so _BaseDoc is already set when NFCe_BlocoCalculoImposto needs it.
                return new List<BlocoBase>()
                {
                    Utils.AdicionarBloco<NFCe_BlocoIdentificacao>(viewModel, BaseDoc.EstiloPadrao),
                    Utils.AdicionarBloco<NFCe_BlocoCalculoImposto>(viewModel, BaseDoc.EstiloPadrao),
                    Utils.AdicionarBloco<NFCe_BlocoDestinatarioRemetente>(viewModel, BaseDoc.EstiloPadrao),
                    Utils.AdicionarBloco<NFCe_BlocoDadosAdicionais>(viewModel, BaseDoc.EstiloPadrao),

            };
            }
            else
                throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade NFCe!");
        }

        /// <summary>
        /// Bloco de todas as páginas exceto a última.
        /// </summary>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel)
        {
            // NFC-e has no receipt stub, so null is returned for any view model.
            return null;
        }

        /// <summary>
        /// Bloco de todas as páginas.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel)
        {
            // The item table is handed out separately from the other blocks. Its constructor
            // builds every row at once, including the encerrante columns when the shared flag is
            // on.
            return new NFCe_BlocoTabelaProdutosServicos(viewModel, BaseDoc.EstiloPadrao);
        }

        /// <summary>
        /// Bloco de eventos; não existe para este documento auxiliar.
        /// </summary>
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel)
        {
            // This matches IsExist_Evento being false: no events block is ever produced for this
            // document.
            return null;
        }

        #endregion


        #region extrair dados do xml para viewModel
        /// <summary>
        /// Funcao que abstrai o processo de recepcao dos dados de acordo uma logica pre estabelecida.
        /// </summary>
        public DanfeViewModel ReadXml(string xml)
        {
            // The XML text is deserialized into the nfeProc root first. A malformed or
            // non-matching document fails at this point, before any view-model work starts.
            NFeProc_Root Documento = Utils.UnSerializer<NFeProc_Root>(xml);

            // A new reader is created for each call; it keeps no fields, so nothing carries over
            // from one document to the next.
            NFCe_ReadXml nfce = new NFCe_ReadXml();

            return nfce.ReadXml(Documento);
        }

        private class NFCe_ReadXml
        {
            /// <summary>
            /// Fills a new view model in a fixed order. The model check comes first, so non-65
            /// documents are rejected before any numbers are parsed. Emitente is filled before
            /// CalculoImposto because the ISSQN section copies the emitter's IM. DataHoraRecto is
            /// set before the protocol text formats it, and the promotional message is read last.
            /// </summary>
            public DanfeViewModel ReadXml(NFeProc_Root Documento)
            {
                DanfeViewModel viewModel = new DanfeViewModel();

                NFe_A infNfe = Documento.NFe.Dados;
                // Only the first protocol is used, for reception time, status, protocol number and
                // the state message. It is null when the document carries no protocNFe.
                protNFe_Root prot = Documento.Protocolo.FirstOrDefault();

                // Model 65 marks an NFC-e. A model 55 NF-e, or any other model code, raises
                // NotSupportedException.
                if (infNfe.Identificacao.mod != "65")
                    throw new NotSupportedException("Modelo difere de 65 (NFCe) para este documento.");

                // tpAmb and tpNF go through int.Parse, so a missing value throws
                // ArgumentNullException and non-numeric text throws FormatException here.
                viewModel.TipoAmbiente = int.Parse(Documento.NFe.Dados.Identificacao.tpAmb);
                viewModel.TipoNF = int.Parse(Documento.NFe.Dados.Identificacao.tpNF);
                viewModel.VersionXml = Documento.NFe.Dados.versao;
                // The system string taken from verProc is later passed to TextoAdicional by the
                // additional-data block.
                viewModel.Sistema = Documento.NFe.Dados.Identificacao.verProc;



                // A default consultation address is set first. It is replaced only when infNFeSupl
                // is present with a non-empty urlChave.
                viewModel.Vm_NFCe.UrlConsultaChaveAcesso = @"www.nfe.fazenda.gov.br/portal";
                if (!string.IsNullOrEmpty(Documento.NFe.InfSuplementar?.urlChave)) viewModel.Vm_NFCe.UrlConsultaChaveAcesso = Documento.NFe.InfSuplementar?.urlChave;

                // The QR code URL has no default. Without a non-empty qrCode it stays unset, and
                // the QR element then draws nothing.
                if (!string.IsNullOrEmpty(Documento.NFe.InfSuplementar?.qrCode)) viewModel.Vm_NFCe.UrlConsultaQrCode = Documento.NFe.InfSuplementar?.qrCode;

                // Reception time comes from the first protocol's dhRecbto. Without a protocol it
                // keeps its default value.
                if (prot != null) viewModel.Vm_NFCe.DataHoraRecto = DateTime.Parse(prot.infProt.DataRecebimento);

                // Each helper below fills one part of Vm_NFCe from its own XML group. Only the
                // destination, purchase, payment, billing and additional-information helpers
                // accept a missing group.
                Identificacao_DFe_From(viewModel.Vm_NFCe, Documento, prot);
                Emitente_DFe_From(viewModel.Vm_NFCe, infNfe.Emitente);
                Destinatario_DFe_From(viewModel.Vm_NFCe, infNfe.Destinatario);
                Compra_DFe_From(viewModel.Vm_NFCe, infNfe.Compra);
                Produto_DFe_From(viewModel.Vm_NFCe, infNfe.ProdutosServicos);
                // The payment layout is chosen by exact version text. "3.10" reads the list form
                // of pag; every other version, such as "4.00", reads the single pag group with its
                // detPag entries.
                if (viewModel.VersionXml == "3.10")
                    Pagamentos310_DFe_From(viewModel.Vm_NFCe, infNfe.Pagamento310);
                else
                    Pagamentos_DFe_From(viewModel.Vm_NFCe, infNfe.Pagamento);
                // Duplicates come from the cobr group and are skipped entirely when it is absent.
                Duplicatas_DFe_From(viewModel.Vm_NFCe, infNfe.Cobranca);
                // Totals require the total group with ICMSTot; ISSQN totals are optional.
                CalculoImposto_DFe_From(viewModel.Vm_NFCe, infNfe.Totais);
                Transportadora_DFe_From(viewModel.Vm_NFCe, infNfe.Transporte);
                InformaçõesAdicionais_DFe_From(viewModel.Vm_NFCe, infNfe.InformacoesAdicionais);
                // Dates are read after the other groups, and their field names depend on the
                // version text of infNFe.
                ExtrairDatas_DFe_From(viewModel.Vm_NFCe, infNfe);
                // Receives the whole view model rather than Vm_NFCe, because the denied and
                // cancelled flags sit on DanfeViewModel itself while the events go into Vm_NFCe.
                StatusNFe_DFe_From(viewModel, Documento);

                // The protocol number and the state message are filled only when a protocol with
                // infProt exists. Otherwise ProtocoloAutorizacao stays unset, and the
                // additional-data block prints its label with nothing after it.
                if (prot == null) 
                    Console.Write("Nada Faz!!!"); 
                else if(prot.infProt == null) 
                    Console.Write("Nada Faz!!!");
                else
                {
                    // Protocol number, " - ", then the reception time as formatted by
                    // Formatador.FormatarDataHora. For example, protocol 123 gives "123 - "
                    // followed by that formatted time.
                    viewModel.Vm_NFCe.ProtocoloAutorizacao = $"{prot.infProt.Protocolo} - {Formatador.FormatarDataHora(viewModel.Vm_NFCe.DataHoraRecto)}";

                    // Called only inside this branch because StatusProgramaPremiacao_DFe_From
                    // reads infProt of the first protocol without checking it first.
                    StatusProgramaPremiacao_DFe_From(viewModel.Vm_NFCe, Documento);
                }
                

                return viewModel;
            }

            #region Métodos auxiliares
            /// <summary>
            /// Preenche identificação do viewModel a partir do XMl deserializado
            /// </summary>
            private void Identificacao_DFe_From(vm_NFCe model, NFeProc_Root proc, protNFe_Root protNFe)
            {
                // tpEmis is cast straight to FormaEmissao, so the enum's numeric values have to
                // match the XML emission codes. Number and series are parsed as integers.
                model.TipoEmissao = (FormaEmissao)int.Parse(proc.NFe.Dados.Identificacao.tpEmis);
                model.NfNumero = int.Parse(proc.NFe.Dados.Identificacao.nNF);
                model.NfSerie = int.Parse(proc.NFe.Dados.Identificacao.serie);
                model.NaturezaOperacao = proc.NFe.Dados.Identificacao.natOp;
                // The Id attribute is a three-letter prefix followed by the access key. Dropping
                // the first three characters leaves only the key, which the consumer block prints
                // under CHAVE DE ACESSO.
                model.ChaveAcesso = proc.NFe.Dados.Id.Substring(3);

                // Status code and reason are copied only when a protocol exists; they are not
                // shown by the blocks in this class.
                if (protNFe != null)
                {
                    model.CodigoStatusReposta = int.Parse(protNFe.infProt.CodigoStatus);
                    model.DescricaoStatusReposta = protNFe.infProt.Resposta;
                }

                // One buffer per kind of referenced document. Each collects numbers separated by
                // ", " and later becomes a single labeled line.
                StringBuilder notaRef55 = new StringBuilder();
                StringBuilder nfeRef = new StringBuilder();
                StringBuilder nfRef57 = new StringBuilder();
                StringBuilder nfRef59 = new StringBuilder();
                StringBuilder cupomRef = new StringBuilder();
                StringBuilder nfProtutor = new StringBuilder();
                StringBuilder nfModelo1A = new StringBuilder();
                // Each NFref entry is matched against the first populated form in this order:
                // access key, ECF, producer note, model 1A.
                foreach (NFe_B12a n in proc.NFe.Dados.Identificacao.NFReferenciada.ToList())
                {
                    // References given by access key are sorted by the model digits of the
                    // 44-digit key. Other model codes match no branch and are dropped.
                    if (!string.IsNullOrEmpty(n.refNFe))
                    {
                        // Characters 20 and 21 of the key hold the model, and characters 25 to 33
                        // hold the nine-digit note number.
                        string modelRef = n.refNFe.Substring(20, 2);
                        string nNota = n.refNFe.Substring(25, 9);
                        // The separator is added only once a buffer already has text. For example,
                        // two model-55 keys numbered 000000012 and 000000034 give "000000012,
                        // 000000034" under "Ref NF-e.:".
                        if (modelRef == "55")
                            notaRef55.Append((string.IsNullOrEmpty(notaRef55.ToString()) ? string.Empty : ", ") + nNota);
                        else if (modelRef == "57")
                            nfRef57.Append((string.IsNullOrEmpty(nfRef57.ToString()) ? string.Empty : ", ") + nNota);
                        else if (modelRef == "59")
                            nfRef59.Append((string.IsNullOrEmpty(nfRef59.ToString()) ? string.Empty : ", ") + nNota);
                        else if (modelRef == "65")
                            nfeRef.Append((string.IsNullOrEmpty(nfeRef.ToString()) ? string.Empty : ", ") + nNota);
                    }
                    else if (n.ECF != null)
                        cupomRef.Append((string.IsNullOrEmpty(cupomRef.ToString()) ? string.Empty : ", ") + n.ECF.nCOO);
                    else if (n.Produtor != null)
                        nfProtutor.Append((string.IsNullOrEmpty(nfProtutor.ToString()) ? string.Empty : ", ") + n.Produtor.nNF);
                    else if (n.Modelo1A != null)
                        nfModelo1A.Append((string.IsNullOrEmpty(nfModelo1A.ToString()) ? string.Empty : ", ") + n.Modelo1A.nNF);
                }

                // Lines are added only for buffers that are not empty, and always in this order:
                // NF-e, CT-e, CF-e, NFC-e, ECF, producer note, model 1A.
                if (!string.IsNullOrEmpty(notaRef55.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref NF-e.: {notaRef55}");
                if (!string.IsNullOrEmpty(nfRef57.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref CT-e.: {nfRef57}");
                if (!string.IsNullOrEmpty(nfRef59.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref CF-e.: {nfRef59}");
                if (!string.IsNullOrEmpty(nfeRef.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref NFC-e.: {nfeRef}");
                if (!string.IsNullOrEmpty(cupomRef.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref ECF: {cupomRef}");
                if (!string.IsNullOrEmpty(nfProtutor.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref NF Prod.: {nfProtutor}");
                if (!string.IsNullOrEmpty(nfModelo1A.ToString()))
                    model.NotasFiscaisReferenciadas.Add($"Ref NF A1: {nfModelo1A}");

                // Contingency data is read only for the SVC-AN and SVC-RS emission forms. dhCont
                // is parsed only when present, while xJust is copied even when it is null.
                if (model.TipoEmissao == FormaEmissao.ContingenciaSVCAN || model.TipoEmissao == FormaEmissao.ContingenciaSVCRS)
                {
                    if (proc.NFe.Dados.Identificacao.dhCont != null)
                        model.ContingenciaDataHora = DateTime.Parse(proc.NFe.Dados.Identificacao.dhCont);
                    model.ContingenciaJustificativa = proc.NFe.Dados.Identificacao.xJust;
                }

            }

            /// <summary>
            /// Preenche emitente do viewModel a partir do XMl deserializado
            /// </summary>
            private void Emitente_DFe_From(vm_NFCe model, NFe_C emitente)
            {
                // CNPJ is used when it has any non-whitespace text; otherwise CPF is taken, so an
                // emitter that carries both keeps the CNPJ.
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = emitente.xNome,
                    CnpjCpf = !string.IsNullOrWhiteSpace(emitente.CNPJ) ? emitente.CNPJ : emitente.CPF,
                    Ie = emitente.IE,
                    IeSt = emitente.IEST,
                    IM = emitente.IM,
                    CRT = emitente.CRT,
                    NomeFantasia = emitente.xFant,
                };

                NFe_C05 endereco = emitente.Endereco;
                // Address fields are copied only when enderEmit exists; otherwise they keep
                // whatever EmpresaViewModel starts with.
                if (endereco != null)
                {
                    model.Emitente.EnderecoLogadrouro = endereco.xLgr;
                    model.Emitente.EnderecoNumero = endereco.nro;
                    model.Emitente.EnderecoBairro = endereco.xBairro;
                    model.Emitente.Municipio = endereco.xMun;
                    model.Emitente.EnderecoUf = endereco.UF;
                    model.Emitente.EnderecoCep = endereco.CEP;
                    model.Emitente.Telefone = endereco.fone;
                }
            }

            /// <summary>
            /// Preenche destinatario do viewModel a partir do XMl deserializado
            /// </summary>
            private void Destinatario_DFe_From(vm_NFCe model, NFe_E destinatario)
            {
                // A missing dest group leaves model.Destinatario as it was. The consumer block
                // later chooses between the consumer lines and the unidentified-consumer line by
                // looking at its CnpjCpf.
                if (destinatario != null)
                {
                    // The same CNPJ-before-CPF rule as the emitter applies; the email is kept on
                    // the model but is not printed by the consumer block.
                    model.Destinatario = new EmpresaViewModel
                    {
                        RazaoSocial = destinatario.xNome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.CNPJ) ? destinatario.CNPJ : destinatario.CPF,
                        Ie = destinatario.IE,
                        Email = destinatario.email
                    };

                    NFe_E05 endereco = destinatario.Endereco;
                    // Recipient address fields are copied only when enderDest exists; xCpl is not
                    // read here, so EnderecoComplemento is not filled by this method.
                    if (endereco != null)
                    {
                        model.Destinatario.EnderecoLogadrouro = endereco.xLgr;
                        model.Destinatario.EnderecoNumero = endereco.nro;
                        model.Destinatario.EnderecoBairro = endereco.xBairro;
                        model.Destinatario.Municipio = endereco.xMun;
                        model.Destinatario.EnderecoUf = endereco.UF;
                        model.Destinatario.EnderecoCep = endereco.CEP;
                        model.Destinatario.Telefone = endereco.fone;
                    }
                }

            }

            /// <summary>
            /// Preenche compra do viewModel a partir do XMl deserializado
            /// </summary>
            private void Compra_DFe_From(vm_NFCe model, NFe_ZB compra)
            {
                // All three purchase fields are skipped together when the compra group is absent.
                if (compra != null)
                {
                    model.Contrato = compra.xCont;
                    model.NotaEmpenho = compra.xNEmp;
                    model.Pedido = compra.xPed;
                }
            }

            /// <summary>
            /// Preenche produtos do viewModel a partir do XMl deserializado
            /// </summary>
            private void Produto_DFe_From(vm_NFCe model, List<NFe_H> produtos)
            {
                foreach (var produtoNota in produtos)
                {
                    // vOutro becomes ValorAcrescimo, and IsCombustivel is true only when the comb
                    // group exists.
                    ProdutoViewModel prodView = new ProdutoViewModel
                    {
                        CodigoItem = int.Parse(produtoNota.nItem),
                        Codigo = produtoNota.Produto.cProd,
                        Descricao = produtoNota.Produto.xProd,
                        Cest = produtoNota.Produto.CEST,
                        Ncm = produtoNota.Produto.NCM,
                        Cfop = int.Parse(produtoNota.Produto.CFOP),
                        Unidade = produtoNota.Produto.uCom,
                        Quantidade = produtoNota.Produto.qCom.ToDouble(),
                        ValorUnitario = produtoNota.Produto.vUnCom.ToDouble(),
                        ValorTotal = produtoNota.Produto.vProd.ToDouble(),
                        ValorDesconto = produtoNota.Produto.vDesc.ToDouble(),
                        ValorAcrescimo = produtoNota.Produto.vOutro.ToDouble(),
                        InformacoesAdicionais = produtoNota.InformacoesAdicionais,
                        IsCombustivel = produtoNota.Produto.Combustiveis != null
                    };

                    // Encerrante readings exist only for fuel items that carry an encerrante
                    // group. Without one, EncInicial keeps its default, and the product table
                    // leaves both encerrante cells blank whenever EncInicial is not above zero.
                    NFe_LA11 enc = produtoNota.Produto.Combustiveis?.encerrante;
                    if (enc != null)
                    {
                        prodView.EncInicial = enc.vEncIni.ToDouble();
                        prodView.EncFinal = enc.vEncFin.ToDouble();
                    }

                    NFe_M infImpost = produtoNota.Imposto;
                    // Tax values are optional per item. A missing imposto, ICMS or taxed IPI group
                    // leaves the matching product properties at their defaults.
                    if (infImpost != null)
                    {
                        if (infImpost.ICMS != null)
                        {
                            // GetICMSData returns the data of whichever ICMS variant is present.
                            // When it yields null, the ICMS values stay at their defaults.
                            ICMS_Base icms = infImpost.ICMS.GetICMSData();
                            if (icms != null)
                            {
                                prodView.ValorIcms = icms.vICMS.ToDouble();
                                prodView.BaseIcms = icms.vBC.ToDouble();
                                prodView.AliquotaIcms = icms.pICMS.ToDouble();
                                // Origin, CST and CSOSN are joined as strings, and a null part
                                // adds nothing. For example, orig "0" with CST "60" and no CSOSN
                                // gives "060".
                                prodView.OCst = icms.orig + icms.CST + icms.CSOSN;
                            }
                        }
                        if (infImpost.IPI != null)
                        {
                            // Only the taxed IPI group is read. A non-taxed IPI leaves ValorIpi
                            // and AliquotaIpi unset.
                            NFe_O07 ipi = infImpost.IPI.IPITrib;

                            if (ipi != null)
                            {
                                prodView.ValorIpi = ipi.vIPI.ToDouble();
                                prodView.AliquotaIpi = ipi.pIPI.ToDouble();
                            }
                        }
                    }

                    // Products are appended, so the table rows and QTD. TOTAL DE ITENS both follow
                    // document order and count.
                    model.Produtos.Add(prodView);
                }
            }

            /// <summary>
            /// Preenche YA do viewModel a partir do XMl deserializado
            /// </summary>
            private void Pagamentos310_DFe_From(vm_NFCe model, List<NFe_YA> pagamentos)
            {
                // In the 3.10 layout each list entry carries its own vTroco. The loop keeps the
                // last positive one, so entries with 0, 5.00 and 2.00 end with valorTroco 2.00.
                if (pagamentos != null)
                {
                    foreach (var pag in pagamentos)
                    {
                        if (pag.vTroco.ToDouble() > 0)
                            model.valorTroco = pag.vTroco.ToDouble();

                        // Each entry becomes one payment whose amount is vPag; the totals block
                        // later groups these payments by form.
                        var Pag = new PagamentoViewModel
                        {
                            valorPagto = pag.vPag.ToDouble()
                        };

                        // The payment type is translated only when tPag has text. Card data maps
                        // cAut, CNPJ, tpIntegra and the parsed tBand code.
                        if (!String.IsNullOrEmpty(pag.tPag))
                            Pag.FormaPgto = Pag.Get_FormaPgto(Int32.Parse(pag.tPag));

                        if (pag.card != null)
                        {
                            Pag.CodigoAutorizacao = pag.card?.cAut;
                            Pag.CNPJ = pag.card?.CNPJ;
                            Pag.tipoIntegracao = pag.card?.tpIntegra;
                            Pag.Bandeira = Pag.Get_Bandeira(int.Parse(pag.card?.tBand));

                        }

                        // Every entry is added, including those without a card or a payment type.
                        model.Pagamentos.Add(Pag);
                    }
                }
            }

            /// <summary>
            /// Preenche YA do viewModel a partir do XMl deserializado
            /// </summary>
            private void Pagamentos_DFe_From(vm_NFCe model, NFe_YA pagamentos)
            {
                if (pagamentos != null)
                {
                    // In the newer layout vTroco belongs to the pag group itself and is copied
                    // even when zero. The totals block prints it only when it is positive.
                    model.valorTroco = pagamentos.vTroco.ToDouble();
                    // Each detPag becomes one payment, in document order.
                    foreach (var pag in pagamentos.Detalhes)
                    {
                        PagamentoViewModel Pag = new PagamentoViewModel
                        {
                            valorPagto = pag.vPag.ToDouble()
                        };

                        // indPag, tPag, tpIntegra and tBand are each converted only when they have
                        // text, so an absent code leaves the matching property unset instead of
                        // reaching int.Parse.
                        if (!String.IsNullOrEmpty(pag.indPag))
                            Pag.indicadorPgto = Pag.Get_indicadorPgto(Int32.Parse(pag.indPag));

                        if (!String.IsNullOrEmpty(pag.tPag))
                            Pag.FormaPgto = Pag.Get_FormaPgto(Int32.Parse(pag.tPag));

                        // Card details are read only when a card group exists. A non-empty
                        // Bandeira is what puts the payment into the card list of the totals
                        // block.
                        if (pag.card != null)
                        {
                            Pag.CodigoAutorizacao = pag.card?.cAut;
                            Pag.CNPJ = pag.card?.CNPJ;
                            if (!String.IsNullOrEmpty(pag.card?.tpIntegra))
                                Pag.tipoIntegracao = Pag.Get_tipoIntegracao(Int32.Parse(pag.card?.tpIntegra));
                            if (!String.IsNullOrEmpty(pag.card?.tBand))
                                Pag.Bandeira = Pag.Get_Bandeira(int.Parse(pag.card?.tBand));
                        }

                        // Every detPag is added, even one with no payment type.
                        model.Pagamentos.Add(Pag);
                    }
                }

            }


            /// <summary>
            /// Preenche Cobrança do viewModel a partir do XMl deserializado
            /// </summary>
            private void Duplicatas_DFe_From(vm_NFCe model, NFe_Y cobranca)
            {
                // Duplicates are read only when cobr exists. dVenc goes through DateTime.Parse, so
                // every duplicate needs a due date.
                if (cobranca != null)
                {
                    foreach (var duplicata in cobranca.Duplicatas)
                    {
                        // Each dup keeps its number text, its value as a double and its parsed due
                        // date.
                        DuplicataViewModel dup = new DuplicataViewModel
                        {
                            Numero = duplicata.nDup,
                            Valor = duplicata.vDup.ToDouble(),
                            Vecimento = DateTime.Parse(duplicata.dVenc)
                        };

                        model.Duplicatas.Add(dup);
                    }
                }
            }

            /// <summary>
            /// Preenche total de imposto do viewModel a partir do XMl deserializado
            /// </summary>
            private void CalculoImposto_DFe_From(vm_NFCe model, NFe_W total)
            {
                // ICMSTot feeds the totals block: SUBTOTAL comes from vProd, DESCONTO from vDesc,
                // ACRESCIMO from vOutro, VALOR TOTAL from vNF, and vTotTrib is the approximate-tax
                // amount. Both the total group and its ICMSTot must be present.
                NFe_W02 imp = total.ICMSTot;
                Nfe_W17 iss = total.ISSQNtot;

                model.CalculoImposto.ValorAproximadoTributos = imp.vTotTrib.ToDouble();
                model.CalculoImposto.BaseCalculoIcms = imp.vBC.ToDouble();
                model.CalculoImposto.ValorIcms = imp.vICMS.ToDouble();
                model.CalculoImposto.BaseCalculoIcmsSt = imp.vBCST.ToDouble();
                model.CalculoImposto.ValorIcmsSt = imp.vST.ToDouble();
                model.CalculoImposto.ValorTotalProdutos = imp.vProd.ToDouble();
                model.CalculoImposto.ValorFrete = imp.vFrete.ToDouble();
                model.CalculoImposto.ValorSeguro = imp.vSeg.ToDouble();
                model.CalculoImposto.Desconto = imp.vDesc.ToDouble();
                model.CalculoImposto.ValorII = imp.vII.ToDouble();
                model.CalculoImposto.ValorIpi = imp.vIPI.ToDouble();
                model.CalculoImposto.ValorPis = imp.vPIS.ToDouble();
                model.CalculoImposto.ValorCofins = imp.vCOFINS.ToDouble();
                model.CalculoImposto.OutrasDespesas = imp.vOutro.ToDouble();
                // vNF is shown as the total as read from the XML; it is not recomputed from the
                // products, discount or surcharge.
                model.CalculoImposto.ValorTotalNota = imp.vNF.ToDouble();
                model.CalculoImposto.vFCPUFDest = imp.vFCPUFDest.ToDouble();
                model.CalculoImposto.vICMSUFDest = imp.vICMSUFDest.ToDouble();
                model.CalculoImposto.vICMSUFRemet = imp.vICMSUFRemet.ToDouble();

                // The ISSQN section is marked for display only when ISSQNtot exists. Its municipal
                // registration is taken from the emitter filled earlier in ReadXml.
                if (iss != null)
                {
                    model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                    model.CalculoIssqn.BaseIssqn = iss.vBC.ToDouble();
                    model.CalculoIssqn.ValorTotalServicos = iss.vServ.ToDouble();
                    model.CalculoIssqn.ValorIssqn = iss.vISS.ToDouble();
                    model.CalculoIssqn.Mostrar = true;
                }
            }

            /// <summary>
            /// Preenche infAdic do viewModel a partir do XMl deserializado
            /// </summary>
            private void InformaçõesAdicionais_DFe_From(vm_NFCe model, NFe_Z infAdic)
            {
                if (infAdic != null)
                {
                    // Texts are upper-cased, and a null or empty value becomes an empty string, so
                    // the model holds empty text rather than null.
                    model.InformacoesAdicionais = string.IsNullOrEmpty(infAdic.infCpl) ? string.Empty : infAdic.infCpl.ToUpper();
                    model.InformacoesFisco = string.IsNullOrEmpty(infAdic.infAdFisco) ? string.Empty : infAdic.infAdFisco.ToUpper();

                }
            }

            /// <summary>
            /// Preenche transportadora do viewModel a partir do XMl deserializado
            /// </summary>
            private void Transportadora_DFe_From(vm_NFCe model, NFe_X transporte)
            {
                // modFrete is always parsed, so the transp group must be present with a numeric
                // modFrete.
                model.Transportadora.ModalidadeFrete = int.Parse(transporte.modFrete);

                // Vehicle and carrier fields are optional and are copied independently of each
                // other.
                if (transporte.Veiculo != null)
                {
                    model.Transportadora.VeiculoUf = transporte.Veiculo.UF;
                    model.Transportadora.CodigoAntt = transporte.Veiculo.RNTC;
                    model.Transportadora.Placa = transporte.Veiculo.placa;
                }
                if (transporte.Transportador != null)
                {
                    model.Transportadora.RazaoSocial = transporte.Transportador.xNome;
                    model.Transportadora.EnderecoUf = transporte.Transportador.UF;
                    // The same CNPJ-before-CPF rule as the emitter applies to the carrier.
                    model.Transportadora.CnpjCpf = !string.IsNullOrWhiteSpace(transporte.Transportador.CNPJ) ? transporte.Transportador.CNPJ : transporte.Transportador.CPF;
                    model.Transportadora.EnderecoLogadrouro = transporte.Transportador.xEnder;
                    model.Transportadora.Municipio = transporte.Transportador.xMun;
                    model.Transportadora.Ie = transporte.Transportador.IE;
                }
                // Only the first volume is used; any further vol entries are ignored.
                NFe_X26 volume = transporte.Volumes.FirstOrDefault();
                if (volume != null)
                {
                    model.Transportadora.QuantidadeVolumes = volume.qVol.ToDouble();
                    model.Transportadora.Especie = volume.esp;
                    model.Transportadora.Marca = volume.marca;
                    model.Transportadora.Numeracao = volume.nVol;
                    model.Transportadora.PesoBruto = volume.pesoB.ToDouble();
                    model.Transportadora.PesoLiquido = volume.pesoL.ToDouble();
                }
            }

            /// <summary>
            /// Preenche datas do viewModel a partir do XMl deserializado
            /// </summary>
            private void ExtrairDatas_DFe_From(vm_NFCe model, NFe_A infNfe)
            {
                NFe_B identificacao = infNfe.Identificacao;
                // The version text decides which date fields are read. From 3 upward (for example
                // "3.10" or "4.00") the combined dhEmi and dhSaiEnt tags are used. Below 3 the
                // separate dEmi, dSaiEnt and hSaiEnt tags are parsed.
                if (double.Parse(infNfe.versao) >= 3)
                {
                    if (!string.IsNullOrEmpty(infNfe.Identificacao.dhEmi)) model.DataHoraEmissao = DateTime.Parse(infNfe.Identificacao.dhEmi);
                    if (!string.IsNullOrEmpty(infNfe.Identificacao.dhSaiEnt)) model.DataSaidaEntrada = DateTime.Parse(infNfe.Identificacao.dhSaiEnt);

                    // The exit time is the time-of-day part of dhSaiEnt and is set only when that
                    // date was present.
                    if (model.DataSaidaEntrada.HasValue)
                        model.HoraSaidaEntrada = model.DataSaidaEntrada?.TimeOfDay;
                }
                else
                {
                    // In the older layout dEmi and dSaiEnt are parsed unconditionally, and hSaiEnt
                    // only when it has non-whitespace text.
                    model.DataHoraEmissao = DateTime.Parse(infNfe.Identificacao.dEmi);
                    model.DataSaidaEntrada = DateTime.Parse(infNfe.Identificacao.dSaiEnt);
                    if (!string.IsNullOrWhiteSpace(identificacao.hSaiEnt)) model.HoraSaidaEntrada = TimeSpan.Parse(identificacao.hSaiEnt);
                }
            }

            /// <summary>
            /// Preenche eventos e protocolos do viewModel a partir do XMl deserializado
            /// </summary>
            private void StatusNFe_DFe_From(DanfeViewModel model, NFeProc_Root proc)
            {
                // Any protocol with status 302 marks the note as denied, and any with status 101
                // marks it as cancelled.
                model.IsDenegada = proc.Protocolo.Any(a => a.infProt.CodigoStatus == "302");
                model.IsCancelada = proc.Protocolo.Any(a => a.infProt.CodigoStatus == "101");

                // One EventosViewModel is created per procEventoNFe. It starts from the signed
                // event, or failing that from the sent-event wrapper; an entry that has neither
                // starts empty.
                foreach (procEventoNFe evento in proc.Eventos)
                {
                    EventosViewModel eve = new EventosViewModel();
                    if (evento.Evento != null)
                    {
                        eve = new EventosViewModel
                        {
                            DataHoraEnvio = DateTime.Parse(evento.Evento.infEvento.DataHora_Evento),
                            SequenciaEvento = int.Parse(evento.Evento.infEvento.Sequencial),
                            TipoEvento = int.Parse(evento.Evento.infEvento.Tipo_Evento),
                            Correcao = evento.Evento.infEvento.detEvento.TextoCorrecao,
                            Descricao = evento.Evento.infEvento.detEvento.DescricaoEvento
                        };
                    }
                    else if (evento.EnvEvento != null)
                    {
                        eve = new EventosViewModel
                        {
                            DataHoraEnvio = DateTime.Parse(evento.EnvEvento.Evento.infEvento.DataHora_Evento),
                            SequenciaEvento = int.Parse(evento.EnvEvento.Evento.infEvento.Sequencial),
                            TipoEvento = int.Parse(evento.EnvEvento.Evento.infEvento.Tipo_Evento),
                            Correcao = evento.EnvEvento.Evento.infEvento.detEvento.TextoCorrecao,
                            Descricao = evento.EnvEvento.Evento.infEvento.detEvento.DescricaoEvento
                        };
                    }

                    // When a return part exists, it overwrites sequence, type and description and
                    // supplies the protocol and registration time. The two return shapes are
                    // handled the same way.
                    if (evento.RetornoEvento != null)
                    {
                        // Cancellation is also inferred from an event of type 110111. Once true,
                        // the flag is never cleared by later events.
                        if (!model.IsCancelada)
                            model.IsCancelada = int.Parse(evento.RetornoEvento.infEvento.tpEvento) == 110111;
                        eve.SequenciaEvento = int.Parse(evento.RetornoEvento.infEvento.nSeqEvento);
                        eve.TipoEvento = int.Parse(evento.RetornoEvento.infEvento.tpEvento);
                        eve.Descricao = evento.RetornoEvento.infEvento.xEvento;
                        eve.Protocolo = evento.RetornoEvento.infEvento.nProt;
                        eve.DataHoraRecibimento = DateTime.Parse(evento.RetornoEvento.infEvento.dhRegEvento);

                        // The correction text falls back to the return's event description, and
                        // the send time falls back to the registration time when the request part
                        // gave none.
                        if (string.IsNullOrEmpty(eve.Correcao)) eve.Correcao = evento.RetornoEvento.infEvento.xEvento;

                        if (!eve.DataHoraEnvio.HasValue) { eve.DataHoraEnvio = DateTime.Parse(evento.RetornoEvento.infEvento.dhRegEvento); }
                    }
                    else if (evento.RetornoEnvEvento != null)
                    {
                        // Same cancellation rule for the sent-event return shape: type 110111 sets
                        // IsCancelada if it was not already set.
                        if (!model.IsCancelada)
                            model.IsCancelada = int.Parse(evento.RetornoEnvEvento.Retorno.Informacoes.TipoEvento) == 110111;
                        eve.SequenciaEvento = int.Parse(evento.RetornoEnvEvento.Retorno.Informacoes.Sequencial);
                        eve.TipoEvento = int.Parse(evento.RetornoEnvEvento.Retorno.Informacoes.TipoEvento);
                        eve.Descricao = evento.RetornoEnvEvento.Retorno.Informacoes.DescricaoEvento;
                        eve.Protocolo = evento.RetornoEnvEvento.Retorno.Informacoes.Protocolo;
                        eve.DataHoraRecibimento = DateTime.Parse(evento.RetornoEnvEvento.Retorno.Informacoes.DataHoraRegistro);

                        // Same fallbacks as above, taken from the sent-event return's description
                        // and registration time.
                        if (string.IsNullOrEmpty(eve.Correcao)) eve.Correcao = evento.RetornoEnvEvento.Retorno.Informacoes.DescricaoEvento;

                        if (!eve.DataHoraEnvio.HasValue) { eve.DataHoraEnvio = DateTime.Parse(evento.RetornoEnvEvento.Retorno.Informacoes.DataHoraRegistro); }
                    }


                    // Every procEventoNFe adds an event, even when none of its four parts was
                    // present.
                    model.Vm_NFCe.Eventos.Add(eve);
                }
            }

            /// <summary>
            /// Preenche status/Protocolo da manifestação do viewModel a partir do XMl deserializado
            /// </summary>
            private void StatusProgramaPremiacao_DFe_From(vm_NFCe model, NFeProc_Root proc)
            {
                // Uses the first protocol again. Nothing is set when its message code is empty or
                // differs from 200.
                var prot = proc.Protocolo.FirstOrDefault();
                if (string.IsNullOrEmpty(prot.infProt.CodigoStatus_MensagemSefaz))
                    Console.Write("Nada faz!!!"); 
                else
                {
                    if (int.Parse(prot.infProt.CodigoStatus_MensagemSefaz) == 200)
                    {
                        // For code 200 the state message is upper-cased into
                        // InformacoesMensagemPromocional, but only for the state codes listed. Any
                        // other cUF leaves it unset, and the consumer block then prints no fisco
                        // section.
                        switch (proc.NFe.Dados.Identificacao.cUF)
                        {
                            case "11":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "12":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "13":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "14":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "15":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "16":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "17":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "21":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "22":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "23":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "24":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "25":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "26":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "27":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "28":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "29":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "31":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "32":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "33":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "35":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "41":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "42":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "43":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                            case "50":
                                model.InformacoesMensagemPromocional = prot.infProt.Resposta_MensagemSefaz.ToUpper();
                                break;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Gerar xml
        /// <summary>
        /// Monta o XML na versão 4 e retorna em formato de string.
        /// </summary>
        public string Xml(StatusXML status)
        {
            // Only Autorizacao yields content. Cancelamento and Evento map to methods that return
            // empty text, and any other value also returns empty text.
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return Xml_Cancelamento();
                case StatusXML.Evento:
                    return Xml_Evento();
                default:
                    return string.Empty;
            }
        }

        private string Xml_Autorizacao()
        {
            // Returns the same fixed nfeProc text on every call; nothing from the instance or from
            // any view model goes into it.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe29190412345678000195650040000522651000655064\" versao=\"4.00\"><ide><cUF>50</cUF><cNF>00065506</cNF><natOp>Venda de combustivel ou lubrificante, adquiridos ou recebido</natOp><mod>65</mod><serie>4</serie><nNF>52265</nNF><dhEmi>2019-04-08T09:07:00-03:00</dhEmi><tpNF>1</tpNF><idDest>1</idDest><cMunFG>2903201</cMunFG><tpImp>4</tpImp><tpEmis>1</tpEmis><cDV>4</cDV><tpAmb>1</tpAmb><finNFe>1</finNFe><indFinal>1</indFinal><indPres>1</indPres><procEmi>0</procEmi><verProc>BeltaDex v6.1.20</verProc></ide><emit><CNPJ>12345678000195</CNPJ><xNome>Posto Modelo Combustiveis Ltda</xNome><xFant>Posto Modelo</xFant><enderEmit><xLgr>Rodovia Modelo</xLgr><nro>SN</nro><xCpl>Km 100</xCpl><xBairro>Zona Rural</xBairro><cMun>2903201</cMun><xMun>Barreiras</xMun><UF>BA</UF><CEP>47800000</CEP><cPais>1058</cPais><xPais>BRASIL</xPais><fone>7700000000</fone></enderEmit><IE>000000000</IE><CRT>3</CRT></emit><dest><CNPJ>98765432000198</CNPJ><xNome>CLIENTE MODELO LTDA</xNome><enderDest><xLgr>RUA MODELO</xLgr><nro>100</nro><xBairro>CENTRO</xBairro><cMun>4101507</cMun><xMun>Arapongas</xMun><UF>PR</UF><CEP>86700000</CEP><cPais>1058</cPais><xPais>BRASIL</xPais></enderDest><indIEDest>9</indIEDest></dest><autXML><CNPJ>11222333000144</CNPJ></autXML><det nItem=\"1\"><prod><cProd>00000000000003</cProd><cEAN>SEM GTIN</cEAN><xProd>OLEO DIESEL B S10 COMUM</xProd><NCM>27101921</NCM><CEST>0600600</CEST><CFOP>5656</CFOP><uCom>LT</uCom><qCom>500.0000</qCom><vUnCom>3.7990000000</vUnCom><vProd>1899.50</vProd><cEANTrib>SEM GTIN</cEANTrib><uTrib>LT</uTrib><qTrib>500.0000</qTrib><vUnTrib>3.7990000000</vUnTrib><vDesc>100.00</vDesc><indTot>1</indTot><comb><cProdANP>820101034</cProdANP><descANP>OLEO DIESEL B S10 COMUM</descANP><UFCons>PR</UFCons><encerrante><nBico>006</nBico><nBomba>005</nBomba><nTanque>006</nTanque><vEncIni>5887455.880</vEncIni><vEncFin>5887955.880</vEncFin></encerrante></comb></prod><imposto><vTotTrib>768.34</vTotTrib><ICMS><ICMS60><orig>0</orig><CST>60</CST><vBCSTRet>0.00</vBCSTRet><pST>0.00</pST><vICMSSTRet>0.00</vICMSSTRet></ICMS60></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vBC>0.00</vBC><vICMS>0.00</vICMS><vICMSDeson>0.00</vICMSDeson><vFCPUFDest>0.00</vFCPUFDest><vICMSUFDest>0.00</vICMSUFDest><vICMSUFRemet>0.00</vICMSUFRemet><vFCP>0.00</vFCP><vBCST>0.00</vBCST><vST>0.00</vST><vFCPST>0.00</vFCPST><vFCPSTRet>0.00</vFCPSTRet><vProd>1899.50</vProd><vFrete>0.00</vFrete><vSeg>0.00</vSeg><vDesc>100.00</vDesc><vII>0.00</vII><vIPI>0.00</vIPI><vIPIDevol>0.00</vIPIDevol><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vOutro>0.00</vOutro><vNF>1799.50</vNF><vTotTrib>768.34</vTotTrib></ICMSTot></total><transp><modFrete>9</modFrete></transp><pag><detPag><indPag>1</indPag><tPag>02</tPag><vPag>1899.50</vPag></detPag><vTroco>100.00</vTroco></pag><infAdic><infCpl>Frentistas: 000018FRENTISTA MODELO Valor aproximado de impostos Federal R 255,48, Estadual R 512,86 e Municipal R 0,00 Fonte: IBPT MD5: C7F2C69DC03166FB013DEAFD2C3A3BBE IMPOSTO RETIDO NOS TERMOS DO ANEXO VIII DO RCTE Placa: AAA0000 KM: 705960 Media: 10,250 Agradecemos a preferencia Volte sempre</infCpl></infAdic></infNFe><infNFeSupl><qrCode><![CDATA[http://nfe.sefaz.ba.gov.br/servicos/nfce/modulos/geral/NFCEC_consulta_chave_acesso.aspx?p=29190412345678000195650040000522651000655064|2|1|1|0B56106EFAD0B6E26420C4BD2E433009903FA96C]]></qrCode><urlChave>http://www.sefaz.ba.gov.br/nfce/consulta</urlChave></infNFeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" /><Reference URI=\"#NFe29190412345678000195650040000522651000655064\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>m4UqVpYB8otSiJ8gmzozmvoYZIw=</DigestValue></Reference></SignedInfo><SignatureValue>SIGNATURE_VALUE_PLACEHOLDER</SignatureValue><KeyInfo><X509Data><X509Certificate>X509_CERTIFICATE_PLACEHOLDER</X509Certificate></X509Data></KeyInfo></Signature></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>1</tpAmb><verAplic>SVRSnfce201807191353</verAplic><chNFe>29190412345678000195650040000522651000655064</chNFe><dhRecbto>2019-04-08T09:08:01-03:00</dhRecbto><nProt>329190281726477</nProt><digVal>m4UqVpYB8otSiJ8gmzozmvoYZIw=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo><cMsg>200</cMsg><xMsg>Dezenas: ( 06 11 19 38 45 50 54 )</xMsg></infProt></protNFe></nfeProc>";
        }

        private string Xml_Cancelamento()
        {
            // Always empty, whatever the instance state.
            return string.Empty;
        }

        private string Xml_Evento()
        {
            // Always empty, whatever the instance state.
            return string.Empty;
        }
        #endregion










        /// <summary>
        /// Bloco de destaque com identificação acima cabecalho
        /// </summary>
        private class NFCe_BlocoIdentificacao : BlocoBase
        {
            public const float LarguraCampoChaveNFe = 93;
            public const float AlturaLinha1 = 30;

            /// <summary>
            /// Placed at the top of the page; with VisivelSomentePrimeiraPagina false it is not
            /// limited to the first page.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            /// <summary>
            /// Flag a ser alterada na declaração do bloco no sentido dele ser mostrado somente na primeira página.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;
            /// <summary>
            /// Forwards the page-number rectangle that NFCe_NumeroEmitente computes in its Draw.
            /// Until that Draw runs, it holds the default empty rectangle.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas => ifdNfe.RetanguloNumeroFolhas;

            #region Private Variaveis
            private NFCe_NumeroEmitente ifdNfe;
            private NFCe_IdentificacaoEmitente idEmitente;
            #endregion

            public NFCe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Both inner elements share the block's style and view model; the stack below adds
                // idEmitente.
                idEmitente = new NFCe_IdentificacaoEmitente(Estilo, ViewModel);
                ifdNfe = new NFCe_NumeroEmitente(Estilo, ViewModel);

                // The emitter header sits in a flexible line of fixed height 23.25, and 0 is
                // passed to ComLarguras. It is followed by a dashed line, three centered title
                // lines of height 3, and another dashed line.
                MainVerticalStack.Add(new FlexibleLine { Height = 23.25f }.ComElemento(idEmitente).ComLarguras(0));
                MainVerticalStack.Add(new LinhaTracejada(1));
                // The first title line keeps bold content; the two lines below it switch
                // IsConteudoNegrito off.
                MainVerticalStack.Add(new Campo(string.Empty, "DANFCE (NFC-E)", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                MainVerticalStack.Add(new Campo(string.Empty, "Documento Auxiliar da Nota Fiscal Eletrônica para Consumidor Final", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(string.Empty, "Não permite aproveitamento de crédito de ICMS", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new LinhaTracejada(1));
            }

            private class NFCe_IdentificacaoEmitente : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public NFCe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    // The content area is the bounding box passed through InflatedRetangle(0.75f);
                    // the logo and the text are both laid out inside it.
                    var rectangle = BoundingBox.InflatedRetangle(0.75f);


                    // Bold 12 is for the trade name, bold 8 for the legal name and the document
                    // numbers, and regular 8 for the address lines.
                    var fontTitulo = Estilo.CriarFonteNegrito(12);
                    var fontNegrito = Estilo.CriarFonteNegrito(8);
                    var fontRegular = Estilo.CriarFonteRegular(8);

                    // LOGO (LADO ESQUERDO)
                    if (ViewModel.LogoMarca != null)
                    {
                        // With a logo, a square as wide as the area is tall is cut from the left
                        // for the image, and the text stack gets the rest. Without a logo the text
                        // is centered over the full width.
                        var slice = new RectangleF(rectangle.X, rectangle.Y, rectangle.Height, rectangle.Height);
                        rectangle = rectangle.CutLeft(rectangle.Height);

                        // The logo image is drawn into that square before any text.
                        gfx.ShowXObject(ViewModel.LogoMarca, slice);
                    }

                    // LineHeightScale 1.0 keeps the lines of this stack at their font's own line
                    // height.
                    var textStack = new TextStack(rectangle) { LineHeightScale = 1.0f };

                    // The trade name and the legal name each pass through ToUpperFirstLetter and
                    // ToLineBreaks with 35, then are split on newlines, so every resulting piece
                    // becomes its own line.
                    var nomefantasia = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_NFCe.Emitente.NomeFantasia), 35).Split(new[] { '\n' });
                    foreach (var line in nomefantasia)
                        textStack.AddLine(line, fontTitulo);

                    var razao = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_NFCe.Emitente.RazaoSocial), 35).Split(new[] { '\n' });
                    foreach (var line in razao)
                        textStack.AddLine(line, fontNegrito);

                    // The pipe character marks a line break. With CNPJ, IM and IE all present the
                    // text is "CNPJ: …|IM: … IE: …" and becomes two lines; without an IM, the IE
                    // stays on the CNPJ line.
                    var doc = new StringBuilder();
                    if (!String.IsNullOrEmpty(ViewModel.Vm_NFCe.Emitente.CnpjCpf))
                        doc.Append("CNPJ: " + ViewModel.Vm_NFCe.Emitente.CnpjCpf.Trim().ToCpfCnpj());

                    if (!String.IsNullOrEmpty(ViewModel.Vm_NFCe.Emitente.IM))
                        doc.Append("|IM: " + ViewModel.Vm_NFCe.Emitente.IM.Trim());

                    if (!String.IsNullOrEmpty(ViewModel.Vm_NFCe.Emitente.Ie))
                        doc.Append(" IE: " + ViewModel.Vm_NFCe.Emitente.Ie.Trim());

                    // Splitting on the pipe turns each part into its own bold 8 line; when none of
                    // the three numbers is present, a single empty line is added.
                    foreach (var line in doc.ToString().Split(new[] { '|' }))
                        textStack.AddLine(line, fontNegrito);


                    // Three address lines follow. Each property is trimmed, so the view model must
                    // supply non-null text for all three.
                    textStack.AddLine(ViewModel.Vm_NFCe.Emitente.EnderecoLinha1.Trim(), fontRegular)
                             .AddLine(ViewModel.Vm_NFCe.Emitente.EnderecoLinha2.Trim(), fontRegular)
                             .AddLine(ViewModel.Vm_NFCe.Emitente.EnderecoLinha3.Trim(), fontRegular);

                    // Alignment is set after the lines are added and applies to the whole stack
                    // when it draws.
                    textStack.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    textStack.AlinhamentoVertical = AlinhamentoVertical.Centro;

                    // Conteudo Texto
                    textStack.Draw(gfx, PossuiContorno, danfe);
                }
            }

            private class NFCe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }
                public DanfeViewModel ViewModel { get; private set; }


                public NFCe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    var margin = 5f;

                    // The main area is inset with InflatedRetangle(1, 0.5f, 5). retangulo is then
                    // used up from the top as each part is drawn, while retanguloPrincipal keeps
                    // the full extent for the parts anchored to the bottom.
                    var retanguloPrincipal = BoundingBox.InflatedRetangle(1, 0.5f, margin);
                    var retangulo = retanguloPrincipal;

                    var fontTitulo = Estilo.CriarFonteNegrito(12);
                    var heightTitulo = fontTitulo.AlturaLinha;

                    #region Textos
                    var textoTitulo = "DANFCE";
                    var textoDocAuxiliar = "Documento Auxiliar da Nota";
                    var textoDocAuxiliarSegundaLinha = "Fiscal Consumidor Eletrônica";

                    var textoEntrada = "0 - ENTRADA";
                    var textoSaida = "1 - SAÍDA";

                    // Despite the variable name, this is the regular 8-point font, and its line
                    // height drives the cuts and the box size below.
                    var Fonte_Negrito8 = Estilo.CriarFonteRegular(8);
                    var heightFonteRegular8 = (float)Fonte_Negrito8.AlturaLinha;
                    #endregion


                    #region Titulo
                    gfx.DrawString(textoTitulo, retangulo, fontTitulo, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                    // The title height plus 0.5 is cut off so the two descriptive lines start
                    // right below the title.
                    retangulo = retangulo.CutTop(heightTitulo + 0.5f);
                    #endregion

                    #region Texto reativo ao Tipo de Evento
                    new TextStack(retangulo) { AlinhamentoVertical = AlinhamentoVertical.Topo }.AddLine(textoDocAuxiliar, Fonte_Negrito8).AddLine(textoDocAuxiliarSegundaLinha, Fonte_Negrito8).Draw(gfx, PossuiContorno, danfe);
                    // Two 8-point lines plus 1.5 are removed so the entry/exit legend starts below
                    // the description.
                    retangulo = retangulo.CutTop(2 * heightFonteRegular8 + 1.5f);
                    #endregion

                    #region Texto Entrada/saida
                    new TextStack(retangulo) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda }.AddLine(textoEntrada, Fonte_Negrito8).AddLine(textoSaida, Fonte_Negrito8).Draw(gfx, PossuiContorno, danfe);
                    // The TipoNF box is a square 1.75 line heights wide at the right edge,
                    // centered against the two legend lines. With a line height of 4 the side is
                    // 7, and its top sits (8 − 7) / 2 = 0.5 below the legend's top.
                    var quadradoSaidaEntrada = 1.75f * heightFonteRegular8;
                    var rectSaidaEntrada = new RectangleF(retangulo.Right - quadradoSaidaEntrada, retangulo.Y + (2 * heightFonteRegular8 - quadradoSaidaEntrada) / 2f, quadradoSaidaEntrada, quadradoSaidaEntrada);
                    gfx.StrokeRectangle(rectSaidaEntrada, 0.25f);
                    // The digit printed in the box is TipoNF as parsed from tpNF, matching the "0
                    // - ENTRADA" and "1 - SAÍDA" legend.
                    gfx.DrawString(ViewModel.TipoNF.ToString(), rectSaidaEntrada, Estilo.FonteNumeroFolhas, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Centro);
                    #endregion



                    #region Texto Numero NFe/serie
                    var fonteFolhas = Estilo.FonteNumeroFolhas;
                    var heightFolhas = Estilo.FonteNumeroFolhas.AlturaLinha;
                    // The number block is re-anchored to the bottom of the main area. Its height
                    // is two page-number lines scaled by 1.25 plus one 8-point line.
                    retangulo.Height = 2 * heightFolhas * 1.25f + heightFonteRegular8;
                    retangulo.Y = retanguloPrincipal.Bottom - retangulo.Height;

                    // The escaped dots in the format are literal characters, so note number 52265
                    // prints as "000.052.265".
                    new TextStack(retangulo) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Centro }
                    .AddLine("Nº.: " + ViewModel.Vm_NFCe.NfNumero.ToString("000\\.000\\.000"), fonteFolhas).AddLine($"Série: {ViewModel.Vm_NFCe.NfSerie}", fonteFolhas)
                    .Draw(gfx, PossuiContorno, danfe);
                    #endregion

                    // A strip one page-number line tall along the bottom of the main area, exposed
                    // to the enclosing block through RetanguloNumeroFolhas.
                    RetanguloNumeroFolhas = new RectangleF(retanguloPrincipal.Left, retanguloPrincipal.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha, retanguloPrincipal.Width, Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
        }

        /// <summary>
        /// Destinatário/remetente.
        /// </summary>
        private class NFCe_BlocoDestinatarioRemetente : BlocoBase
        {
            public override string Cabecalho => "Destinatário/Remetente";

            /// <summary>
            /// Placed at the top of the page, like the other blocks returned by Bloco_Todos.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public NFCe_BlocoDestinatarioRemetente(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {

                // Fixed header lines: number and series, the emission time tagged as the consumer
                // copy, the consultation address, and the access key, then an empty height-3 line
                // as spacing.
                MainVerticalStack.Add(new Campo(string.Empty, $"Número: {ViewModel.Vm_NFCe.NfNumero} Série: {ViewModel.Vm_NFCe.NfSerie}", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(string.Empty, "Emissão: " + Formatador.FormatarDataHora(ViewModel.Vm_NFCe.DataHoraEmissao) + " - VIA CONSUMIDOR", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(string.Empty, "Consulte pela Chave de Acesso em:", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                // Shows the URL chosen in ReadXml: urlChave from infNFeSupl, or the default
                // address.
                MainVerticalStack.Add(new Campo(string.Empty, ViewModel.Vm_NFCe.UrlConsultaChaveAcesso, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(string.Empty, "CHAVE DE ACESSO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                MainVerticalStack.Add(new Campo(string.Empty, ViewModel.Vm_NFCe.ChaveAcesso, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                // The fisco section appears only when StatusProgramaPremiacao_DFe_From stored a
                // message. The text is split on newlines, empty pieces are dropped, and stray
                // carriage returns become spaces.
                if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.InformacoesMensagemPromocional))
                {
                    MainVerticalStack.Add(new Campo(string.Empty, "DADOS DO FISCO:", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    foreach (string textoAfdiscional in ViewModel.Vm_NFCe.InformacoesMensagemPromocional.Split(new[] { '\n' }).Where(a => !string.IsNullOrEmpty(a)))
                        MainVerticalStack.Add(new Campo(string.Empty, textoAfdiscional.Replace('\r', ' ').Replace('\n', ' '), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }

                // Consumer details are printed only when a CNPJ/CPF exists. Each following line
                // appears only when at least one of its parts has text, and joined parts keep
                // their comma or " - " even when the other part is empty.
                if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.CnpjCpf))
                {
                    // The document number is passed through FormatarCpfCnpj, and the line keeps
                    // bold content.
                    MainVerticalStack.Add(new Campo(string.Empty, "CNPJ/CPF: " + ViewModel.Vm_NFCe.Destinatario.CnpjCpf.FormatarCpfCnpj(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });

                    if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.RazaoSocial))
                        MainVerticalStack.Add(new Campo(string.Empty, "Nome: " + ViewModel.Vm_NFCe.Destinatario.RazaoSocial, Estilo, AlinhamentoHorizontal.Centro) { Height = 2.5f, IsConteudoNegrito = false });

                    if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoLogadrouro) || !string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoNumero))
                        MainVerticalStack.Add(new Campo(string.Empty, "Endereço: " + ViewModel.Vm_NFCe.Destinatario.EnderecoLogadrouro + "," + ViewModel.Vm_NFCe.Destinatario.EnderecoNumero, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoComplemento))
                        MainVerticalStack.Add(new Campo(string.Empty, ViewModel.Vm_NFCe.Destinatario.EnderecoComplemento ?? string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    // The CEP goes through FormatarCEP after a comma, so a bairro with no CEP
                    // still ends in a comma.
                    if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoBairro) || !string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoCep))
                        MainVerticalStack.Add(new Campo(string.Empty, ViewModel.Vm_NFCe.Destinatario.EnderecoBairro + "," + ViewModel.Vm_NFCe.Destinatario.EnderecoCep.FormatarCEP(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

                    if (!string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.Municipio) || !string.IsNullOrEmpty(ViewModel.Vm_NFCe.Destinatario.EnderecoUf))
                        MainVerticalStack.Add(new Campo(string.Empty, ViewModel.Vm_NFCe.Destinatario.Municipio + " - " + ViewModel.Vm_NFCe.Destinatario.EnderecoUf, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
                else
                {
                    // Without a document number only the unidentified-consumer line is printed,
                    // whatever name or address the recipient has.
                    MainVerticalStack.Add(new Campo(string.Empty, "CONSUMIDOR NÃO IDENTIFICADO", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });
                }

                // A closing empty line of height 3 separates this block from the next one.
                MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });

            }
        }

        /// <summary>
        /// Dados Cálculo do Imposto.
        /// </summary>
        private class NFCe_BlocoCalculoImposto : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override string Cabecalho => "Cálculo do Imposto";

            /// <summary>
            /// A new style is built on every access from _BaseDoc's PdfDocument with true, 5.75f
            /// and 8f. It reads the static field directly, so BaseDoc must have been read before
            /// the card lines are built.
            /// </summary>
            public Estilo EstiloModify => Utils.CriarEstiloNew(_BaseDoc.PdfDocument, true, 5.75f, 8f);

            public NFCe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // The item count is the number of products read from the det elements.
                MainVerticalStack.Add(new DrawableBase[] {
                    new CampoAlinhado("QTD. TOTAL DE ITENS", ViewModel.Vm_NFCe.Produtos.Count.ToString() , Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3}
                });


                // Value lines use label and value both right-aligned, formatted with two decimals.
                MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("SUBTOTAL", ViewModel.Vm_NFCe.CalculoImposto.ValorTotalProdutos.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3 } });
                // The discount and surcharge lines appear only when their totals are positive; the
                // value is prefixed with "(-)" or "(+)".
                if (ViewModel.Vm_NFCe.CalculoImposto.Desconto > 0)
                    MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("DESCONTO", "(-) " + ViewModel.Vm_NFCe.CalculoImposto.Desconto.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3 } });
                if (ViewModel.Vm_NFCe.CalculoImposto.OutrasDespesas > 0)
                    MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("ACRESCIMO", "(+) " + ViewModel.Vm_NFCe.CalculoImposto.OutrasDespesas.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3 } });
                // VALOR TOTAL shows vNF as read, not a sum of the lines above it.
                MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("VALOR TOTAL", ViewModel.Vm_NFCe.CalculoImposto.ValorTotalNota.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Direita, AlinhamentoHorizontal.Direita) { Height = 3 } });
                // The header row is bold, with the label on the left and "Valor Pago" on the
                // right.
                MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("FORMA DE PAGAMENTO", "Valor Pago", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3, IsNegrito = true } });
                // Payments are grouped by FormaPgto and summed, so two cash payments of 50 and 30
                // show as one line of 80. FormaPgto is upper-cased, so every payment needs a
                // non-null FormaPgto.
                foreach (var item in ViewModel.Vm_NFCe.Pagamentos.GroupBy(a => new { a.FormaPgto }).Select(s => new
                {
                    s.Key.FormaPgto,
                    valorPagto = s.Sum(a => a.valorPagto)
                }))
                    MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado(item.FormaPgto.ToUpper(), item.valorPagto.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 } });
                // Change is printed only when it is positive.
                if (ViewModel.Vm_NFCe.valorTroco > 0)
                    MainVerticalStack.Add(new DrawableBase[] { new CampoAlinhado("Troco", ViewModel.Vm_NFCe.valorTroco.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Direita) { Height = 3 } });

                // The card list appears only if some payment has a brand. Each such payment gets
                // its brand line in the smaller EstiloModify style, then its details
                // right-aligned.
                if (viewModel.Vm_NFCe.Pagamentos.Any(a => !String.IsNullOrEmpty(a.Bandeira)))
                {
                    MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, "***RELAÇÃO CARTÕES***", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });

                    foreach (var pagamentos in ViewModel.Vm_NFCe.Pagamentos.Where(a => !String.IsNullOrEmpty(a.Bandeira)))
                    {
                        MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, pagamentos.Bandeira.ToUpper(), EstiloModify, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false } });

                        var infCard = new StringBuilder();

                        // Details are built as one string and split on newlines. PARC appears only
                        // for a positive installment count, NSU and AUT are each followed by a
                        // break when longer than 18 characters, and the amount comes last. A
                        // 20-character authorization code therefore puts "R$:" and the value on a
                        // second line.
                        if (pagamentos.Parcela > 0)
                            infCard.Append($"PARC:{pagamentos.Parcela} ");
                        if (!String.IsNullOrEmpty(pagamentos.Nsu))
                            infCard.Append("NSU:" + pagamentos.Nsu + " " + (pagamentos.Nsu.Length > 18 ? "\n" : string.Empty));
                        if (!String.IsNullOrEmpty(pagamentos.CodigoAutorizacao))
                            infCard.Append("AUT:" + pagamentos.CodigoAutorizacao + " " + (pagamentos.CodigoAutorizacao.Length > 18 ? "\n" : string.Empty));

                        infCard.Append("R$:" + pagamentos.valorPagto.FormatarCasaDecimal(2));
                        foreach (var item in infCard.ToString().Split(new[] { '\n' }))
                            MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, item, EstiloModify, AlinhamentoHorizontal.Direita) { Height = 3, IsConteudoNegrito = false } });
                    }
                }

                // An empty line separates the payments from the approximate-tax section.
                MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });

                MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, "Valor aproximado de impostos - Fonte: IBPT", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
                // If any of the four split approximate-tax values exists, they are joined with " -
                // " in the order Int., Fed., Est., Mun., for example "Fed. x - Est. y". Otherwise
                // the single vTotTrib total is printed after "R$ ".
                if (ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Internacional.HasValue || ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Federal.HasValue || ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Estadual.HasValue || ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Municipal.HasValue)
                {
                    var infor = new StringBuilder();
                    if (ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Internacional.HasValue)
                        infor.Append((string.IsNullOrEmpty(infor.ToString()) ? string.Empty : " - ") + "Int. " + ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Internacional.FormatarCasaDecimal(2));
                    if (ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Federal.HasValue)
                        infor.Append((string.IsNullOrEmpty(infor.ToString()) ? string.Empty : " - ") + "Fed. " + ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Federal.FormatarCasaDecimal(2));
                    if (ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Estadual.HasValue)
                        infor.Append((string.IsNullOrEmpty(infor.ToString()) ? string.Empty : " - ") + "Est. " + ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Estadual.FormatarCasaDecimal(2));
                    if (ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Municipal.HasValue)
                        infor.Append((string.IsNullOrEmpty(infor.ToString()) ? string.Empty : " - ") + "Mun. " + ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos_Municipal.FormatarCasaDecimal(2));
                    MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, infor.ToString(), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
                }
                else
                    MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, "R$ " + ViewModel.Vm_NFCe.CalculoImposto.ValorAproximadoTributos.FormatarCasaDecimal(2), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
                MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
            }
        }

        /// <summary>
        /// Dados adicionais.
        /// </summary>
        private class NFCe_BlocoDadosAdicionais : BlocoBase
        {
            /// <summary>
            /// AlturaMinima sets the height of the QR code row and the size of the square the QR
            /// image is drawn in.
            /// </summary>
            public const float AlturaMinima = 25;
            public const float InfComplementaresLarguraPorcentagem = 75;
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            /// <summary>
            /// Flag a ser alterada na declaração do bloco no sentido dele ser mostrado somente na primeira página.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;

            /// <summary>
            /// The header text shown for this block.
            /// </summary>
            public override string Cabecalho => "Dados adicionais";

            public NFCe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                #region Frentistas
                // Attendant names come separated by semicolons; empty pieces are skipped, and a
                // spacing line closes the section.
                if (!String.IsNullOrEmpty(ViewModel.Vm_NFCe.Frentistas))
                {
                    base.MainVerticalStack.Add(new Campo(string.Empty, "FRENTISTA(S):", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    foreach (var item in ViewModel.Vm_NFCe.Frentistas.Split(';'))
                        if (!String.IsNullOrEmpty(item))
                            base.MainVerticalStack.Add(new Campo(string.Empty, item, Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                    base.MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
                #endregion

                #region Informacoes Complementares
                // TextoAdicional receives the orientation and the system string from verProc. Its
                // result is split on semicolons into separate left-aligned lines, with line breaks
                // replaced by spaces.
                string infComp = ViewModel.Vm_NFCe.TextoAdicional(ViewModel.Orientacao, ViewModel.Sistema);
                if (!String.IsNullOrEmpty(infComp))
                {
                    base.MainVerticalStack.Add(new Campo(string.Empty, "DADOS ADICIONAIS:", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    foreach (var item in infComp.Split(';').Where(a => !String.IsNullOrEmpty(a)))
                        base.MainVerticalStack.Add(new Campo(string.Empty, item.Replace('\r', ' ').Replace('\n', ' '), Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                }
                #endregion

                #region Informacoes DFI
                // The fisco text follows the same rule: split on semicolons, empty pieces skipped,
                // line breaks turned into spaces.
                string dfi = ViewModel.Vm_NFCe.TextoAdicionalFisco();
                if (!String.IsNullOrEmpty(dfi))
                {
                    base.MainVerticalStack.Add(new Campo(string.Empty, "DADOS FISCO:", Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3 });
                    foreach (var item in dfi.Split(';').Where(a => !String.IsNullOrEmpty(a)))
                        base.MainVerticalStack.Add(new Campo(string.Empty, item.Replace('\r', ' ').Replace('\n', ' '), Estilo, AlinhamentoHorizontal.Esquerda) { Height = 3, IsConteudoNegrito = false });
                }
                #endregion

                #region Mensagem Promocional
                // Emptiness is tested on the text after RemoveIlegalChars and
                // RemoveSymbolsDiacritics, while the printed lines come from the raw
                // MensagemPromocional with carriage returns removed.
                var textmessage = ViewModel.Vm_NFCe.MensagemPromocional.RemoveIlegalChars().RemoveSymbolsDiacritics();
                if (String.IsNullOrEmpty(textmessage)) textmessage = string.Empty;

                if (!String.IsNullOrEmpty(textmessage))
                {
                    base.MainVerticalStack.Add(new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                    base.MainVerticalStack.Add(new Campo(string.Empty, "MENSAGEM PROMOCIONAL:", Estilo, AlinhamentoHorizontal.Centro) { Height = 3 });

                    // Each line is cut into pieces of 55 starting at offsets 0, 55, 110 and so on,
                    // so a 120-character line gives three centered fields and an empty line gives
                    // none.
                    foreach (var line in ViewModel.Vm_NFCe.MensagemPromocional.Replace("\r", string.Empty).Split('\n'))
                        for (int i = 0; i < line.Length; i += 55)
                            base.MainVerticalStack.Add(new Campo(string.Empty, line.ToSubstringDelimiter(i, 55), Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false });
                }
                #endregion

                base.MainVerticalStack.Add(new DrawableBase[]{ new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false}});

                base.MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, "Consulta via leitor de QR Code", Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
                // The QR element sits in a flexible line of height AlturaMinima (25) and receives
                // the QR code URL taken from infNFeSupl.
                base.MainVerticalStack.Add(new DrawableBase[] { new FlexibleLine { Height = AlturaMinima }.ComElemento(new NFCe_BlocoDadosAdicionais_QrCode(ViewModel.Vm_NFCe.UrlConsultaQrCode, Estilo)).ComLarguras(0)});
                
                #region Protocolo
                base.MainVerticalStack.Add(new DrawableBase[] { new Campo(string.Empty, string.Empty, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } });
                // When the XML had no protocol, this line shows only the label.
                base.MainVerticalStack.Add(new Campo(string.Empty, "Protocolo de Autorização: " + ViewModel.Vm_NFCe.ProtocoloAutorizacao, Estilo, AlinhamentoHorizontal.Centro) { Height = 3, IsConteudoNegrito = false } );
                #endregion

                #region Rodapé
                base.MainVerticalStack.Add(new LinhaTracejada(1));
                // The footer is created from the block's BoundingBox as it stands during
                // construction, using a bold size-6 font.
                base.MainVerticalStack.Add(new DrawableBase[] { Utils.CreateRodape(this.BoundingBox.InflatedRetangle(0.75f), Estilo.CriarFonteNegrito(6)) });
                #endregion
            }

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                // Adds nothing beyond the base drawing of the stacked fields.
                base.Draw(gfx, PossuiContorno, danfe);
            }
            private class NFCe_BlocoDadosAdicionais_QrCode : ElementoBase
            {
                public string Code { get; private set; }

                public NFCe_BlocoDadosAdicionais_QrCode(string code, Estilo estilo) : base(estilo)
                {
                    Code = code;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    var rectangle = BoundingBox.InflatedRetangle(0.75f);
                    
                    // Nothing is drawn when the URL is empty.
                    if (!String.IsNullOrEmpty(Code))
                    {
                        // A QrCode is built from the URL for the output document, passing false as
                        // the last argument.
                        var qrcode =  new QrCode(Code, danfe, Estilo, false);
                        
                        if (qrcode.Logo != null)
                        {
                             // The image, when present, is placed as an AlturaMinima square (25 by
                             // 25) set 20 units in from the left edge of the inset area.
                             var slice = new RectangleF(rectangle.X + 20, rectangle.Y, AlturaMinima, AlturaMinima);
                             rectangle = rectangle.CutLeft(AlturaMinima);

                             gfx.ShowXObject(qrcode.Logo, slice);
                         }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Bloco de tabela de produtos. enquadramento
        /// </summary>
        private class NFCe_BlocoTabelaProdutosServicos : ElementoBase
        {


            public CabecalhoBloco CabecalhoBloco { get; private set; }
            public override Tabela Tabela { get; set; }
            public DanfeViewModel ViewModel { get; private set; }
            /// <summary>
            /// Tabela começando após cabeçalho do bloco
            /// </summary>
            public RectangleF RetanguloTabela => BoundingBox.CutTop(CabecalhoBloco.Height);
            /// <summary>
            /// Drawing counts as complete only once the table's current row equals the product
            /// count.
            /// </summary>
            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == ViewModel.Vm_NFCe.Produtos.Count;

            public NFCe_BlocoTabelaProdutosServicos(DanfeViewModel viewModel, Estilo estilo) : base(estilo)
            {
                // A null view model throws ArgumentNullException before any column or row is
                // built.
                ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

                // With an IDVenda the header is centered and shows it between asterisks; without
                // one it is left-aligned.
                if (String.IsNullOrEmpty(ViewModel.Vm_NFCe.IDVenda))
                    CabecalhoBloco = new CabecalhoBloco(Estilo, "DETALHAMENTO DA VENDA", AlinhamentoHorizontal.Esquerda);
                else
                    CabecalhoBloco = new CabecalhoBloco(Estilo, "DETALHAMENTO DA VENDA ***CV: " + ViewModel.Vm_NFCe.IDVenda + "***", AlinhamentoHorizontal.Centro);
                
                Tabela = new Tabela(false, Estilo);

                // Eight base columns are defined. The first numeric argument is 30 for the code
                // and 0 for the description; the third argument is 0 for those two, 1 for the
                // others, and 2 for the encerrante columns.
                Tabela.ComColuna(30, AlinhamentoHorizontal.Centro, 0, false, new[] { "CÓDIGO ITEM" })
                    .ComColuna(0, AlinhamentoHorizontal.Esquerda, 0, false, new[] { "DESCRIÇÃO ITEM(S)" })
                    .ComColuna(18, AlinhamentoHorizontal.Centro, 1, false, new[] { "CEST" })
                    .ComColuna(18, AlinhamentoHorizontal.Centro, 1, false, new[] { "NCM" })
                    .ComColuna(15, AlinhamentoHorizontal.Direita, 1, false, new[] { "QTD" })
                    .ComColuna(9, AlinhamentoHorizontal.Centro, 1, false, new[] { "UN" })
                    .ComColuna(19, AlinhamentoHorizontal.Direita, 1, false, new[] { "VL UNIT" })
                    .ComColuna(21, AlinhamentoHorizontal.Direita, 1, false, new[] { "VL TOTAL" });
                // The two encerrante columns are added only when the static flag is on. The row
                // branch below tests the same flag, so each row matches the column count: 10 cells
                // with the flag, 8 without.
                if (_IsShowEncerrante)
                {
                    Tabela.ComColuna(50, AlinhamentoHorizontal.Direita, 2, false, new[] { "E. INICIAL" })
                          .ComColuna(50, AlinhamentoHorizontal.Direita, 2, false, new[] { "E. FINAL" });
                }

                foreach (var produto in ViewModel.Vm_NFCe.Produtos)
                {
                    if (_IsShowEncerrante)
                    {
                        // The description is cut with ToSubstringDelimiter(0, 35). Quantity and
                        // unit price use three decimals and the total two. Both encerrante cells
                        // are blank when EncInicial is not above zero, even if EncFinal has a
                        // value.
                        Tabela.AdicionarLinha(new List<string>
                    {
                        produto.Codigo,
                        produto.DescricaoCompleta.ToSubstringDelimiter(0, 35),
                        produto.Cest,
                        produto.Ncm,
                        produto.Quantidade.FormatarCasaDecimal(3),
                        produto.Unidade,
                        produto.ValorUnitario.FormatarCasaDecimal(3),
                        produto.ValorTotal.FormatarCasaDecimal(2),
                        produto.EncInicial <= 0 ? string.Empty : produto.EncInicial.FormatarCasaDecimal(2),
                        produto.EncInicial <= 0 ? string.Empty : produto.EncFinal.FormatarCasaDecimal(2)
                    });
                    }
                    else
                    {
                        // Without the flag each row stops at the total, matching the eight base
                        // columns.
                        Tabela.AdicionarLinha(new List<string>
                    {
                        produto.Codigo,
                        produto.DescricaoCompleta.ToSubstringDelimiter(0, 35),
                        produto.Cest,
                        produto.Ncm,
                        produto.Quantidade.FormatarCasaDecimal(3),
                        produto.Unidade,
                        produto.ValorUnitario.FormatarCasaDecimal(3),
                        produto.ValorTotal.FormatarCasaDecimal(2)
                    });
                    }
                }

                // Widths are adjusted after every row is in, so the adjustment sees all the
                // content.
                Tabela.AjustarLarguraColunas();
            }

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);

                // The table is placed below the header strip, since RetanguloTabela cuts the
                // header height from the top of the bounding box.
                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx, false, danfe);

                // The header is drawn last, at the element's top-left corner and across its full
                // width.
                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx, false, danfe);
            }
        }
    }
}
