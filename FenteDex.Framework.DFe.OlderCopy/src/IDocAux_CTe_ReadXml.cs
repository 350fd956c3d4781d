/*
 * Maps a deserialised cteProc onto a new DanfeViewModel. ReadXml handles the parts outside the
 * CT-e itself: the first authorization protocol and the cancellation flag from events. It then
 * hands the model to one of two Read_CTe overloads. The normal overload fills identification,
 * taker text, taxes, modal, parties, dates, cargo, values and document rows through the private
 * helpers; the CT-e OS overload fills only environment, versions, emitter and taker. Parsing uses
 * int.Parse, double.Parse and DateTime.Parse, so malformed values reach the caller as exceptions.
 */
using System;
using System.Globalization;
using System.Linq;
using FenteDex.Framework.Base.Utils;
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        /// <summary>
        /// Holds no state; IDocAux_CTe.ReadXml creates a new instance for each call.
        /// </summary>
        private class CTe_ReadXml
        {
            /// <summary>
            /// Documento.Protocolo must not be null, because Any is called on it directly. Only the
            /// first protocol is used.
            /// </summary>
            public DanfeViewModel ReadXml(CTeProc_Root Documento)
            {
                DanfeViewModel viewModel = new DanfeViewModel();
                if (Documento.Protocolo.Any())
                {
                    var protocolo = Documento.Protocolo.FirstOrDefault();
                    viewModel.Vm_CTe.Protocolo = protocolo.infProt.Protocolo;
                    // DateTime.Parse converts a timestamp carrying a UTC offset to the server's
                    // local time before it is formatted.
                    viewModel.Vm_CTe.DataHoraRecebimento = DateTime.Parse(protocolo.infProt.DataRecebimento);
                    // Replaces the bare protocol number with "number - formatted receipt date and
                    // time", which is the text the header block prints.
                    viewModel.Vm_CTe.Protocolo = string.Format(Formatador.Cultura, "{0} - {1}", viewModel.Vm_CTe.Protocolo, Formatador.FormatarDataHora(viewModel.Vm_CTe.DataHoraRecebimento));
                }
                // When Eventos is null, IsCancelada keeps whatever value the new view model starts
                // with.
                var eventos = Documento.Eventos;
                if (eventos != null)
                {
                    // Checked first; the Any below skips any event that has no RetornoEvento.
                    if (eventos.Any(a => a.RetornoEvento != null))
                    {
                        // tpEvento is compared with the string "110111".
                        viewModel.IsCancelada = Documento.Eventos.Any(a => a.RetornoEvento?.infEvento.tpEvento == 110111.ToString());
                    }
                }
                // A non-null CTe selects the normal overload. Otherwise the OS overload runs; it
                // reads cte.Dados, so CTeOS must then be present.
                if (Documento.CTe != null)
                {
                    return Read_CTe(Documento.CTe, viewModel);
                }
                else
                {
                    return Read_CTe(Documento.CTeOS, viewModel);
                }
            }
            private DanfeViewModel Read_CTe(CTeRootNormal cte, DanfeViewModel model)
            {
                CTeNormal infCte = cte.Dados;
                // Only model 57 is accepted; any other value throws before any CT-e field is
                // copied.
                if (infCte.Identificacao.Modelo != Modelo)
                {
                    throw new NotSupportedException("Modelo difere de 57 (CTe) para este documento.");
                }
                // Ambiente and TipoCTe must be numeric strings, since int.Parse throws on anything
                // else, including null.
                model.TipoAmbiente = int.Parse(infCte.Identificacao.Ambiente);
                model.TipoNF = int.Parse(infCte.Identificacao.TipoCTe);
                model.VersionXml = infCte.versao;
                model.Sistema = infCte.Identificacao.VersaoProcesso;
                // The three free-text fields are set to empty strings, so the additional-data and
                // observation blocks print blank.
                model.Vm_CTe.UsoExclusivoEmissor = "";
                model.Vm_CTe.ReservadoAoFisco = "";
                model.Vm_CTe.Observacoes = "";
                model.Vm_CTe.UrlConsultaChaveAcesso = UrlSiteCTe;
                // Id carries a three-character prefix before the access key (CTe followed by 44
                // digits), so Substring(3) keeps only the key.
                model.Vm_CTe.ChaveAcesso = infCte.Id.Substring(3);
                // Number and series are stored as integers, so leading zeros in the XML are
                // dropped.
                model.Vm_CTe.Numero = int.Parse(infCte.Identificacao.Numero);
                model.Vm_CTe.Serie = int.Parse(infCte.Identificacao.Serie);
                model.Vm_CTe.Modelo = infCte.Identificacao.Modelo;
                model.Vm_CTe.NaturezaOperacao = infCte.Identificacao.NaturezaOperacao;
                model.Vm_CTe.TipoServico = infCte.Identificacao.NomeTipoServico;
                model.Vm_CTe.Modal = infCte.Identificacao.NomeModal;
                // IdModal keeps the raw code for the numeric switches in Modal and CTe_BlocoModal,
                // while Modal holds the display name.
                model.Vm_CTe.IdModal = infCte.Identificacao.Modal;
                model.Vm_CTe.TipoCTe = infCte.Identificacao.NomeTipoCTe;
                // True whenever the globalised indicator element is present, whatever its content;
                // false when it is absent.
                model.Vm_CTe.IsIndicadorCteGlobalizado = bool.Parse(infCte.Identificacao.IndicadorCTeGlobalizado == null ? "false" : "true");
                // Built as "municipality/UF", the same form the party blocks use for their
                // municipality field.
                model.Vm_CTe.Prestacao_Origem = infCte.Identificacao.NomeMunicipioInicial + "/" + infCte.Identificacao.UFInicial;
                model.Vm_CTe.Prestacao_Destino = infCte.Identificacao.NomeMunicipioFinal + "/" + infCte.Identificacao.UFFinal;
                TomadorNormal(infCte.Identificacao, model.Vm_CTe);
                Impostos(infCte.Imposto, model.Vm_CTe);
                // Must run after IdModal is assigned above.
                Modal(infCte.InformacoesCargaNormal, model.Vm_CTe);
                // The QR URL is copied only when present. Otherwise UrlConsultaQrCode keeps its
                // earlier value, and CTe_QrCode draws nothing for a null or empty code.
                if (!string.IsNullOrEmpty(cte.InfSuplementar?.qrCodCTe))
                {
                    model.Vm_CTe.UrlConsultaQrCode = cte.InfSuplementar?.qrCodCTe;
                }

                #region Empresas

                // Each party is replaced only when the XML contains it. Tomador is not read on
                // this path; the taker appears only as TomadorServico text.
                Emitente_From(model.Vm_CTe, infCte.Emitente);
                Expedidor_From(model.Vm_CTe, infCte.Expedidor);
                Destinatario_From(model.Vm_CTe, infCte.Destinatario);
                Recebedor_From(model.Vm_CTe, infCte.Recebedor);
                Remetente_From(model.Vm_CTe, infCte.Remetente);

                #endregion

                #region Datas
                ExtrairDatas_DFe_From(model.Vm_CTe, infCte.Identificacao);
                #endregion

                #region Diversos
                // InfCargas is read without a null check, so a normal CT-e must carry cargo
                // information.
                model.Vm_CTe.ProdutoPredominante = infCte.InformacoesCargaNormal.InfCargas.Produto;
                model.Vm_CTe.OutrasCaractDaCarga = infCte.InformacoesCargaNormal.InfCargas.OutrasCaracteristicas;
                // The XML uses a dot as decimal separator, so these values are parsed with the
                // invariant culture whatever the server culture is.
                model.Vm_CTe.ValorDaCarga = double.Parse(infCte.InformacoesCargaNormal.InfCargas.ValorCarga, CultureInfo.InvariantCulture);
                model.Vm_CTe.ValorDoServico = double.Parse(infCte.ValoresServico.ValorTotal, CultureInfo.InvariantCulture);
                model.Vm_CTe.ValorReceber = double.Parse(infCte.ValoresServico.ValorReceber, CultureInfo.InvariantCulture);
                // Component values swap the dot for a comma and are parsed with the current
                // culture, unlike the three totals above.
                foreach (var item in infCte.ValoresServico.Componentes)
                {
                    model.Vm_CTe.ComposicaoServico.Add(new QuantidadeValorViewModel
                    {
                        Nome = item.Nome,
                        Valor = double.Parse(item.Valor.Replace(".", ","))
                    });
                }
                // The null-conditional chain only hands null to the foreach, which then throws
                // NullReferenceException. Each unit code is parsed as an int, so 01 becomes 1.
                foreach (var item in infCte.InformacoesCargaNormal?.InfCargas?.Quantidades)
                {
                    model.Vm_CTe.CargaQtdes.Add(new QuantidadeValorViewModel
                    {
                        CodigoDaUnidade = int.Parse(item.CodigoUnidade),
                        QtdeCarga = double.Parse(item.QuantidadeCarga.Replace(".", ",")),
                        TipoMedicao = item.TipoMedida
                    });
                }

                var informacaoesDocumentos = infCte.InformacoesCargaNormal?.InfDocumentos;
                if (informacaoesDocumentos != null)
                {
                    // Paper NF rows take the sender's CNPJ for the issuer column, or an empty
                    // string when there is no sender.
                    foreach (InformacesFiscaisNF item in informacaoesDocumentos.InformacoesNFs)
                    {
                        model.Vm_CTe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = "NF",
                            CpfCnpj = infCte.Remetente?.CNPJ.ToCpfCnpj() ?? string.Empty,
                            SerieNumeroDoc = item.Serie + " / " + item.Numero
                        });
                    }
                    // The NF-e key follows the standard 44-digit layout: Substring(6, 14) is the
                    // issuer CNPJ, (22, 3) the series and (25, 9) the number. A key shorter than
                    // 34 characters throws ArgumentOutOfRangeException.
                    foreach (InformacesFiscaisNFe item in informacaoesDocumentos.InformacoesNFes)
                    {
                        model.Vm_CTe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = "NFE " + item.ChaveAcesso,
                            CpfCnpj = item.ChaveAcesso.Substring(6, 14).ToCpfCnpj(),
                            SerieNumeroDoc = item.ChaveAcesso.Substring(22, 3) + " / " + item.ChaveAcesso.Substring(25, 9)
                        });
                    }
                    // Other documents also use the sender's CNPJ and show only their number.
                    foreach (InformacesDemaisDocumentos item in informacaoesDocumentos.InformacoesDemaisDocumentos)
                    {
                        model.Vm_CTe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = item.TipoDocumento + " - " + item.DescricaoTipoDocumento,
                            CpfCnpj = infCte.Remetente?.CNPJ.ToCpfCnpj() ?? string.Empty,
                            SerieNumeroDoc = item.Numero
                        });
                    }
                }
                // Previous-document rows are appended after the originating documents: per
                // previous issuer, per document group, electronic entries first, then paper ones.
                var documentosAnteriores = infCte.InformacoesCargaNormal?.InfDocumentosAnterior;
                if (documentosAnteriores != null)
                {
                    // The issuer column uses the previous issuer's CNPJ, falling back to its CPF
                    // when the CNPJ is null or empty.
                    foreach (var item in documentosAnteriores.EmissoresAnterior)
                    {
                        foreach (var itemDoc in item.InfoDocumentos)
                        {
                            if (itemDoc.IdDocsAnteriorEletronico.Any())
                            {
                                // Electronic entries reuse the series/number offsets of the
                                // 44-digit key, and give an empty string when the key is null or
                                // empty.
                                foreach (var itemDocEletronico in itemDoc.IdDocsAnteriorEletronico)
                                {
                                    model.Vm_CTe.Documentos.Add(new DocumentoViewModel
                                    {
                                        TipoDocumento = "DFE " + itemDocEletronico.Chave,
                                        CpfCnpj = (string.IsNullOrEmpty(item.CNPJ) ? item.CPF : item.CNPJ).ToCpfCnpj(),
                                        SerieNumeroDoc = string.IsNullOrEmpty(itemDocEletronico.Chave) ? string.Empty : (itemDocEletronico.Chave.Substring(22, 3) + " / " + itemDocEletronico.Chave.Substring(25, 9))
                                    });
                                }
                            }
                            if (itemDoc.IdDocsAnteriorPapel.Any())
                            {
                                // Paper entries print "type - description" and "series / number"
                                // as read.
                                foreach (var itemDocPapel in itemDoc.IdDocsAnteriorPapel)
                                {
                                    model.Vm_CTe.Documentos.Add(new DocumentoViewModel
                                    {
                                        TipoDocumento = itemDocPapel.Tipo + " - " + itemDocPapel.DescricaoTipoDocumento,
                                        CpfCnpj = (string.IsNullOrEmpty(item.CNPJ) ? item.CPF : item.CNPJ).ToCpfCnpj(),
                                        SerieNumeroDoc = itemDocPapel.Serie + " / " + itemDocPapel.Numero
                                    });
                                }
                            }
                        }
                    }
                }
                #endregion

                return model;
            }
            /// <summary>
            /// Sets only environment, XML version, system version, URL, emitter and taker. Every
            /// other field keeps the new DanfeViewModel's values, and TipoNF is not assigned.
            /// </summary>
            private DanfeViewModel Read_CTe(CTeRootOS cte, DanfeViewModel model)
            {
                CTeOS infCte = cte.Dados;
                if (infCte.Identificacao.Modelo != Modelo)
                {
                    throw new NotSupportedException("Modelo difere de 57 (CTe) para este documento.");
                }
                model.TipoAmbiente = int.Parse(infCte.Identificacao.Ambiente);
                model.VersionXml = infCte.versao;
                model.Sistema = infCte.Identificacao.VersaoProcesso;
                model.Vm_CTe.UrlConsultaChaveAcesso = UrlSiteCTe;

                #region Empresas

                Emitente_From(model.Vm_CTe, infCte.Emitente);
                Tomador_From(model.Vm_CTe, infCte.Tomador);

                #endregion

                return model;
            }
            /// <summary>
            /// Only the default branch copies anything. There the modal object is expected to be a
            /// ModalRodoviarioNormal, whose Registro becomes RNTC.
            /// </summary>
            private void Modal(InformacoesCargaNormal data, vm_CTe model)
            {
                switch (int.Parse(model.IdModal))
                {
                    case (int)CTeModeTransporte.Aquaviario:
                        break;
                    case (int)CTeModeTransporte.Aereo:
                        break;
                    case (int)CTeModeTransporte.Ferroviario:
                        break;
                    case (int)CTeModeTransporte.Dutoviario:
                        break;
                    case (int)CTeModeTransporte.Multimodal:
                        break;
                    default:
                        ModalRodoviarioNormal item = data.InformacoesModal.ModalTransporte as ModalRodoviarioNormal;
                        model.RNTC = item.Registro;
                        break;
                }
            }
            /// <summary>
            /// Checks the ICMS groups in the order 00, 20, 60, 45, 90, OutraUF, SimplesNacional and
            /// uses only the first non-null one, writing "CST - Nome" into SubstituicaoTributaria.
            /// Values have their dot swapped for a comma and are parsed in the current culture.
            /// </summary>
            private void Impostos(ImpostoNormal imposto, vm_CTe model)
            {
                if (imposto.Icms.Icms_00 != null)
                {
                    model.SubstituicaoTributaria = imposto.Icms.Icms_00.CST + " - " + imposto.Icms.Icms_00.Nome;
                    model.Valor_Icms = double.Parse(imposto.Icms.Icms_00.Valor.Replace(".", ","));
                    model.Aliq_Icms = double.Parse(imposto.Icms.Icms_00.Aliquota.Replace(".", ","));
                    model.BC_Icms = double.Parse(imposto.Icms.Icms_00.ValorBaseCalculo.Replace(".", ","));
                }
                else if (imposto.Icms.Icms_20 != null)
                {
                    // Group 20 also sets the base-reduction percentage, which group 00 leaves
                    // untouched.
                    model.SubstituicaoTributaria = imposto.Icms.Icms_20.CST + " - " + imposto.Icms.Icms_20.Nome;
                    model.Valor_Icms = double.Parse(imposto.Icms.Icms_20.Valor.Replace(".", ","));
                    model.Aliq_Icms = double.Parse(imposto.Icms.Icms_20.Aliquota.Replace(".", ","));
                    model.BC_Icms = double.Parse(imposto.Icms.Icms_20.ValorBaseCalculo.Replace(".", ","));
                    model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_20.PercentualReducao.Replace(".", ","));
                }
                else if (imposto.Icms.Icms_60 != null)
                {
                    model.SubstituicaoTributaria = imposto.Icms.Icms_60.CST + " - " + imposto.Icms.Icms_60.Nome;
                    // Group 60 fills only the ST value; base, rate and ICMS amount stay as they
                    // were.
                    model.ST_Icms = double.Parse(imposto.Icms.Icms_60.ValorST.Replace(".", ","));
                }
                else if (imposto.Icms.Icms_45 != null)
                {
                    // Groups 45 and Simples Nacional set only the situation text.
                    model.SubstituicaoTributaria = imposto.Icms.Icms_45.CST + " - " + imposto.Icms.Icms_45.Nome;
                }
                else if (imposto.Icms.Icms_90 != null)
                {
                    model.SubstituicaoTributaria = imposto.Icms.Icms_90.CST + " - " + imposto.Icms.Icms_90.Nome;
                    model.Valor_Icms = double.Parse(imposto.Icms.Icms_90.Valor.Replace(".", ","));
                    model.Aliq_Icms = double.Parse(imposto.Icms.Icms_90.Aliquota.Replace(".", ","));
                    model.BC_Icms = double.Parse(imposto.Icms.Icms_90.ValorBaseCalculo.Replace(".", ","));
                    model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_90.PercentualReducao.Replace(".", ","));
                }
                else if (imposto.Icms.Icms_OutraUF != null)
                {
                    // OutraUF uses its own element names but fills the same four values as group
                    // 90.
                    model.SubstituicaoTributaria = imposto.Icms.Icms_OutraUF.CST + " - " + imposto.Icms.Icms_OutraUF.Nome;
                    model.Valor_Icms = double.Parse(imposto.Icms.Icms_OutraUF.ValorICMS.Replace(".", ","));
                    model.Aliq_Icms = double.Parse(imposto.Icms.Icms_OutraUF.AliquotaICMS.Replace(".", ","));
                    model.BC_Icms = double.Parse(imposto.Icms.Icms_OutraUF.ValorBaseICMS.Replace(".", ","));
                    model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_OutraUF.PercentualReducaoBC.Replace(".", ","));
                }
                else if (imposto.Icms.Icms_SimplesNacional != null)
                {
                    model.SubstituicaoTributaria = imposto.Icms.Icms_SimplesNacional.CST + " - " + imposto.Icms.Icms_SimplesNacional.Nome;
                }
            }
            /// <summary>
            /// The as casts never throw, but reading NomeTomadorServico on a null result does, and
            /// the catch then tries tomaBase4. If that also fails, the inner catch swallows it and
            /// TomadorServico stays unset.
            /// </summary>
            private void TomadorNormal(IdentificacaoNormal data, vm_CTe model)
            {
                try
                {
                    tomaBase3 tomaContrato = data.Tomador as tomaBase3;
                    model.TomadorServico = tomaContrato.NomeTomadorServico;
                }
                catch (Exception)
                {
                    try
                    {
                        tomaBase4 tomaOutros = data.Tomador as tomaBase4;
                        model.TomadorServico = tomaOutros.NomeTomadorServico;
                    }
                    catch { }
                    //Erro ao Converter Tomador
                }
            }
            /// <summary>
            /// The emitter takes the CNPJ only, with no CPF fallback, email or country, and its
            /// phone comes from the address rather than the entity.
            /// </summary>
            private void Emitente_From(vm_CTe model, BaseEmitente entidade)
            {
                if (entidade != null)
                {
                    model.Emitente = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = entidade.CNPJ,
                        Ie = entidade.IE
                    };
                    BaseEnderecoEmitente endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Emitente.EnderecoLogadrouro = endereco.Logradouro;
                        model.Emitente.EnderecoNumero = endereco.Numero;
                        model.Emitente.EnderecoBairro = endereco.Bairro;
                        model.Emitente.Municipio = endereco.NomeMunicipio;
                        model.Emitente.EnderecoUf = endereco.UF;
                        model.Emitente.EnderecoCep = endereco.CEP;
                        model.Emitente.Telefone = endereco.Telefone;
                    }
                }
            }
            /// <summary>
            /// Expedidor, Destinatario, Recebedor, Remetente and Tomador share this mapping.
            /// CPF/CNPJ is the CNPJ unless it is null or whitespace, and then the CPF. The phone
            /// comes from the entity but is set only when an address exists. The country defaults
            /// to Brasil when NomePais is null.
            /// </summary>
            private void Expedidor_From(vm_CTe model, BaseExpedidor entidade)
            {
                if (entidade != null)
                {
                    model.Expedidor = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF,
                        Ie = entidade.IE,
                        Email = entidade.Email
                    };
                    BaseEnderecoComum endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Expedidor.EnderecoLogadrouro = endereco.Logradouro;
                        model.Expedidor.EnderecoNumero = endereco.Numero;
                        model.Expedidor.EnderecoBairro = endereco.Bairro;
                        model.Expedidor.Municipio = endereco.NomeMunicipio;
                        model.Expedidor.EnderecoUf = endereco.UF;
                        model.Expedidor.EnderecoCep = endereco.CEP;
                        model.Expedidor.Telefone = entidade.Fone;
                        model.Expedidor.Pais = endereco.NomePais ?? "Brasil";
                    }
                }
            }
            /// <summary>
            /// Same mapping as Expedidor_From, stored in Destinatario.
            /// </summary>
            private void Destinatario_From(vm_CTe model, BaseDestinatario entidade)
            {
                if (entidade != null)
                {
                    model.Destinatario = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF,
                        Ie = entidade.IE,
                        Email = entidade.Email
                    };
                    BaseEnderecoComum endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Destinatario.EnderecoLogadrouro = endereco.Logradouro;
                        model.Destinatario.EnderecoNumero = endereco.Numero;
                        model.Destinatario.EnderecoBairro = endereco.Bairro;
                        model.Destinatario.Municipio = endereco.NomeMunicipio;
                        model.Destinatario.EnderecoUf = endereco.UF;
                        model.Destinatario.EnderecoCep = endereco.CEP;
                        model.Destinatario.Telefone = entidade.Fone;
                        model.Destinatario.Pais = endereco.NomePais ?? "Brasil";
                    }
                }
            }
            /// <summary>
            /// Same mapping, stored in Recebedor.
            /// </summary>
            private void Recebedor_From(vm_CTe model, BaseRecebedor entidade)
            {
                if (entidade != null)
                {
                    model.Recebedor = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF,
                        Ie = entidade.IE,
                        Email = entidade.Email
                    };
                    BaseEnderecoComum endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Recebedor.EnderecoLogadrouro = endereco.Logradouro;
                        model.Recebedor.EnderecoNumero = endereco.Numero;
                        model.Recebedor.EnderecoBairro = endereco.Bairro;
                        model.Recebedor.Municipio = endereco.NomeMunicipio;
                        model.Recebedor.EnderecoUf = endereco.UF;
                        model.Recebedor.EnderecoCep = endereco.CEP;
                        model.Recebedor.Telefone = entidade.Fone;
                        model.Recebedor.Pais = endereco.NomePais ?? "Brasil";
                    }
                }
            }
            /// <summary>
            /// Same mapping, stored in Remetente. Read_CTe separately reads the raw Remetente CNPJ
            /// for paper and other-document rows.
            /// </summary>
            private void Remetente_From(vm_CTe model, BaseRemetente entidade)
            {
                if (entidade != null)
                {
                    model.Remetente = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF,
                        Ie = entidade.IE,
                        Email = entidade.Email
                    };
                    BaseEnderecoComum endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Remetente.EnderecoLogadrouro = endereco.Logradouro;
                        model.Remetente.EnderecoNumero = endereco.Numero;
                        model.Remetente.EnderecoBairro = endereco.Bairro;
                        model.Remetente.Municipio = endereco.NomeMunicipio;
                        model.Remetente.EnderecoUf = endereco.UF;
                        model.Remetente.EnderecoCep = endereco.CEP;
                        model.Remetente.Telefone = entidade.Fone;
                        model.Remetente.Pais = endereco.NomePais ?? "Brasil";
                    }
                }
            }
            /// <summary>
            /// Called only from the CT-e OS overload.
            /// </summary>
            private void Tomador_From(vm_CTe model, BaseTomador entidade)
            {
                if (entidade != null)
                {
                    model.Tomador = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.Nome,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF,
                        Ie = entidade.IE,
                        Email = entidade.Email
                    };
                    BaseEnderecoComum endereco = entidade.Endereco;
                    if (endereco != null)
                    {
                        model.Tomador.EnderecoLogadrouro = endereco.Logradouro;
                        model.Tomador.EnderecoNumero = endereco.Numero;
                        model.Tomador.EnderecoBairro = endereco.Bairro;
                        model.Tomador.Municipio = endereco.NomeMunicipio;
                        model.Tomador.EnderecoUf = endereco.UF;
                        model.Tomador.EnderecoCep = endereco.CEP;
                        model.Tomador.Telefone = entidade.Fone;
                        model.Tomador.Pais = endereco.NomePais ?? "Brasil";
                    }
                }
            }
            /// <summary>
            /// Each date is parsed only when its text is non-empty, so a missing contingency time
            /// leaves DataHoraContingencia unchanged. A value with an offset is converted to local
            /// time by DateTime.Parse.
            /// </summary>
            private void ExtrairDatas_DFe_From(vm_CTe model, IdentificacaoNormal infCte)
            {
                if (!string.IsNullOrEmpty(infCte.DataEmissao))
                {
                    model.DataHoraEmissao = DateTime.Parse(infCte.DataEmissao);
                }
                if (!string.IsNullOrEmpty(infCte.DataHoraContingencia))
                {
                    model.DataHoraContingencia = DateTime.Parse(infCte.DataHoraContingencia);
                }
            }
        }
    }
}
