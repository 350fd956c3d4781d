/*
 * Converts a deserialized MDFeProc_Root into the DanfeViewModel that the MDF-e blocks and the
 * documents table read. ReadXml fills identification, protocol and event flags, emitente, dates
 * and totals. It then flattens the insurance entries into one text and every
 * discharge-municipality document into Documentos, and finally chooses a modal filler by the
 * parsed modal id. The helper methods write straight into the vm_MDFe they receive and return
 * nothing. The road lists they fill later decide which road blocks Bloco_Todos creates.
 */
using FenteDex.Framework.DFe.MDF;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

using System;
using System.Globalization;
using System.Linq;
using System.Text;

using Environment = System.Environment;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_MDFe
    {
        /// <summary>
        /// Has no fields, so each call works only on its arguments.
        /// </summary>
        private class MDFe_ReadXml
        {
            public DanfeViewModel ReadXml(MDFeProc_Root Documento)
            {
                // Dados supplies ide, emit, totals, seguros, documents and modal below; protocol,
                // events and the QR text come from elsewhere in Documento.
                var globalInformacoes = Documento.MDFe.Dados;

                var danfe = new DanfeViewModel();

                // Extrair Protocolo
                if (Documento.Protocolo.Any())
                {
                    // When several protocols are present, only the first is used.
                    var protocolo = Documento.Protocolo.FirstOrDefault();
                    danfe.Vm_MDFe.Protocolo = protocolo.infProt.Protocolo;
                    // DateTime.Parse uses the current culture, and a timestamp carrying an offset
                    // such as -03:00 is converted to the machine's local time.
                    danfe.Vm_MDFe.DataHoraRecebimento = DateTime.Parse(protocolo.infProt.DataRecebimento);
                    // Replaces the bare number with "<number> - <formatted date>"; protocol 123
                    // becomes "123 - " followed by FormatarDataHora's text, and the identification
                    // block prints this string as is.
                    danfe.Vm_MDFe.Protocolo = string.Format(Formatador.Cultura, "{0} - {1}", danfe.Vm_MDFe.Protocolo, Formatador.FormatarDataHora(danfe.Vm_MDFe.DataHoraRecebimento));
                }

                if (Documento.Eventos != null)
                {
                    // Each flag is true when any event carries the given type; the bundled Evento
                    // sample has type 110112 and so reads as encerrado. Without an events
                    // collection, both flags keep their defaults.
                    danfe.IsCancelada = Documento.Eventos.Any(a => a.Evento.infEvento.Tipo_Evento == "110111");
                    danfe.IsEncerrado = Documento.Eventos.Any(a => a.Evento.infEvento.Tipo_Evento == "110112");
                }

                //Extrair Outras Informações
                danfe.TipoAmbiente = int.Parse(globalInformacoes.Identificacao.Ambiente);
                // int.Parse and long.Parse below throw FormatException on empty or non-numeric
                // values, so a malformed ide aborts the whole conversion.
                danfe.TipoNF = int.Parse(globalInformacoes.Identificacao.TipoEmitente);
                danfe.VersionXml = globalInformacoes.Versao;
                danfe.Sistema = globalInformacoes.Identificacao.VersaoProcesso;


                // Drops the first four characters of Id. The samples' Ids are "MDFe" followed by
                // the key, so just the key remains for the barcode and key field. An Id shorter
                // than four characters throws.
                danfe.Vm_MDFe.ChaveAcesso = globalInformacoes.Id.Substring(4);
                danfe.Vm_MDFe.Modelo = globalInformacoes.Identificacao.Modelo;
                danfe.Vm_MDFe.Serie = long.Parse(globalInformacoes.Identificacao.Serie);
                danfe.Vm_MDFe.Numero = long.Parse(globalInformacoes.Identificacao.Numero);
                danfe.Vm_MDFe.UFCargamento = globalInformacoes.Identificacao.UfCarregamento;
                danfe.Vm_MDFe.UFDescargamento = globalInformacoes.Identificacao.UfDescarregamento;
                danfe.Vm_MDFe.Modal = globalInformacoes.Identificacao.NomeModalidade;
                danfe.Vm_MDFe.IdModal = globalInformacoes.Identificacao.Modalidade;
                // Observacoes is set empty here, so the observations block prints its "Carga sem
                // observações" fallback. Seguros starts empty and the insurance loop appends to
                // it.
                danfe.Vm_MDFe.Observacoes = string.Empty;
                danfe.Vm_MDFe.Seguros = string.Empty;

                // Emitente_From leaves Emitente unset when the XML has no emit node.
                Emitente_From(danfe.Vm_MDFe, globalInformacoes.Emitente);
                ExtrairDatas_DFe_From(danfe.Vm_MDFe, globalInformacoes.Identificacao);

                // The XML uses a dot as decimal separator, so the values are parsed with the
                // invariant culture: "9650.0000" parses to 9650.
                danfe.Vm_MDFe.PesoTotal = double.Parse(globalInformacoes.Totalizacao.CargaTotal, CultureInfo.InvariantCulture);
                danfe.Vm_MDFe.ValorTotal = double.Parse(globalInformacoes.Totalizacao.ValorCarga, CultureInfo.InvariantCulture);

                // When no QR text exists, UrlConsultaQrCode keeps its default and MDFe_QrCode
                // draws nothing.
                if (!string.IsNullOrEmpty(Documento.MDFe.InfSuplementar?.QrCode))
                {
                    danfe.Vm_MDFe.UrlConsultaQrCode = Documento.MDFe.InfSuplementar?.QrCode;
                }

                #region Seguro(s)

                foreach (var itemSeguro in globalInformacoes.Seguro)
                {
                    // Each insurance entry becomes one line, and every part appended to it ends
                    // with " | ".
                    var seguroInfo = new StringBuilder();

                    //Informações Responsavel
                    if (itemSeguro.InformacaoResponsavel != null)
                    {
                        // Cnpj and Cpf are printed side by side inside the brackets; whichever is
                        // null renders as nothing.
                        seguroInfo.Append($"Resp: {itemSeguro.InformacaoResponsavel.ResponsavelSeguro} [{itemSeguro.InformacaoResponsavel.Cnpj}{itemSeguro.InformacaoResponsavel.Cpf}] | ");
                    }

                    //Informações da Seguradora
                    if (itemSeguro.InformacaoSeguradora != null)
                    {
                        seguroInfo.Append($"Seg: {itemSeguro.InformacaoSeguradora.NomeSeguradora} [{itemSeguro.InformacaoSeguradora.CNPJ}] | ");
                    }

                    // Numero da Apolice
                    if (!string.IsNullOrEmpty(itemSeguro.NumeroApolice))
                    {
                        seguroInfo.Append($"Apólice: {itemSeguro.NumeroApolice} | ");
                    }

                    // Numero da Averbação
                    if (itemSeguro.NumeroAverbacao != null && itemSeguro.NumeroAverbacao.Any())
                    {
                        seguroInfo.Append($"Averbação: {string.Join("; ", itemSeguro.NumeroAverbacao)} | ");
                    }

                    // Without this check, an entry with no parts would reach Substring with a
                    // length of -3 and throw.
                    if (!string.IsNullOrEmpty(seguroInfo.ToString()))
                    {
                        // Cuts the trailing " | " (three characters) and adds a newline, so "Seg:
                        // X [1] | Apólice: 9 | " becomes "Seg: X [1] | Apólice: 9" on its own
                        // line. The last line also ends with a newline.
                        danfe.Vm_MDFe.Seguros += $"{seguroInfo.ToString().Substring(0, seguroInfo.ToString().Length - 3)}{Environment.NewLine}";
                    }
                }

                #endregion

                #region Documento(s) de Serv./Transp.

                // Within each municipality, the NF-e, CT-e and MDF-e keys are added in that order,
                // and Documentos keeps it for the documents table rows. TipoDocumento carries the
                // municipality's "code - name", and CpfCnpj carries the document type tag that the
                // modal summary counts.
                foreach (var itemMunicipioDescarga in globalInformacoes.InformacaoDocumentos.MunicipioDescarga)
                {
                    // NFe's
                    foreach (var infNFe in itemMunicipioDescarga.Nfes)
                    {
                        danfe.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = $"{itemMunicipioDescarga.Codigo} - {itemMunicipioDescarga.Nome}",
                            CpfCnpj = "NFe",
                            SerieNumeroDoc = infNFe.ChaveAcesso
                        });
                    }
                    // CTe's
                    foreach (var infCTe in itemMunicipioDescarga.CTes)
                    {
                        danfe.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = $"{itemMunicipioDescarga.Codigo} - {itemMunicipioDescarga.Nome}",
                            CpfCnpj = "CTe",
                            SerieNumeroDoc = infCTe.ChaveAcesso
                        });
                    }
                    // MDFe's
                    foreach (var infMDFe in itemMunicipioDescarga.Mdfes)
                    {
                        danfe.Vm_MDFe.Documentos.Add(new DocumentoViewModel
                        {
                            TipoDocumento = $"{itemMunicipioDescarga.Codigo} - {itemMunicipioDescarga.Nome}",
                            CpfCnpj = "MDFe",
                            SerieNumeroDoc = infMDFe.ChaveAcesso
                        });
                    }
                }

                #endregion

                // Must agree with the switch in Bloco_Todos: any value other than 2, 3 or 4,
                // including 1, is treated as road. A non-numeric modal throws before the
                // conversion returns.
                switch (int.Parse(danfe.Vm_MDFe.IdModal))
                {
                    case 2:
                        Modal_Aero(danfe.Vm_MDFe, globalInformacoes.InformacaoModal);
                        break;

                    case 3:
                        Modal_Aquaviario(danfe.Vm_MDFe, globalInformacoes.InformacaoModal);
                        break;

                    case 4:
                        Modal_Ferroviario(danfe.Vm_MDFe, globalInformacoes.InformacaoModal);
                        break;

                    default:
                        Modal_Rodoviario(danfe.Vm_MDFe, globalInformacoes.InformacaoModal);
                        break;
                }


                // This model is what ReadXml(string) in the main class hands back to its caller.
                return danfe;
            }

            /// <summary>
            /// Prefers the CNPJ and falls back to the CPF when the CNPJ is null, empty or
            /// whitespace; Email is always blank.
            /// </summary>
            private void Emitente_From(vm_MDFe model, Emitente entidade)
            {
                if (entidade != null)
                {
                    model.Emitente = new EmpresaViewModel
                    {
                        RazaoSocial = entidade.RazaoSocial,
                        CnpjCpf = !string.IsNullOrWhiteSpace(entidade.Cnpj) ? entidade.Cnpj : entidade.Cpf,
                        Ie = entidade.InscricaoEstadual,
                        Email = string.Empty
                    };

                    // Address fields are copied only when enderEmit exists; otherwise they keep
                    // EmpresaViewModel's defaults.
                    var infoEndereco = entidade.Endereco;
                    if (infoEndereco != null)
                    {
                        model.Emitente.EnderecoLogadrouro = infoEndereco.Logradouro;
                        model.Emitente.EnderecoNumero = infoEndereco.Numero;
                        model.Emitente.EnderecoBairro = infoEndereco.Bairro;
                        model.Emitente.Municipio = infoEndereco.NomeMunicipio;
                        model.Emitente.EnderecoUf = infoEndereco.Uf;
                        model.Emitente.EnderecoCep = infoEndereco.Cep;
                        model.Emitente.Telefone = infoEndereco.Telefone;
                    }
                }
            }

            /// <summary>
            /// Converte os dados de datas e horas do nó ide para viewmodel.
            /// </summary>
            private void ExtrairDatas_DFe_From(vm_MDFe model, Identificacao infMdfe)
            {
                // Verifica se a data de emissão não está vazia.
                if (!string.IsNullOrEmpty(infMdfe.DataHoraEmissao))
                {
                    // An empty dhEmi leaves DataHoraEmissao at its default value.
                    model.DataHoraEmissao = DateTime.Parse(infMdfe.DataHoraEmissao);
                }
            }

            /// <summary>
            /// Preenche os dados do modal rodoviário
            /// </summary>
            /// <param name="data">ViewModel</param>
            /// <param name="modal">Modal Rodoviario</param>
            private void Modal_Rodoviario(vm_MDFe data, InformacoesModal modal)
            {
                var modalRodoviario = modal.ModalTransporte as ModalRodoviario;

                // Veiculos
                if (modalRodoviario.VeiculoReboque != null)
                {
                    // Reboque is added first and tração second, which fixes the row order in the
                    // vehicles block.
                    var transportadora = new TransportadoraViewModel
                    {
                        TipoVeiculo = "Reboque",
                        Placa = modalRodoviario.VeiculoReboque.Placa
                    };

                    // Código ANTT
                    if (!string.IsNullOrEmpty(modalRodoviario.InfAgenciaReguladora?.RNTRC))
                    {
                        // Both vehicles share the same RNTRC from the agency node; it stays unset
                        // when that value is missing or empty.
                        transportadora.CodigoAntt = modalRodoviario.InfAgenciaReguladora?.RNTRC;
                    }

                    data.Modal_Rodoviario_Veiculos.Add(transportadora);

                    // Proprietario
                    if (modalRodoviario.VeiculoReboque.Proprietarios != null)
                    {
                        // Owner CnpjCpf concatenates Cnpj and Cpf, relying on only one being
                        // present; NomeFantasia holds the row label shown in the Tipo column.
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Proprietario",
                            RazaoSocial = modalRodoviario.VeiculoReboque.Proprietarios.RazaoSocialOuNomeProp,
                            CnpjCpf = modalRodoviario.VeiculoReboque.Proprietarios.Cnpj + modalRodoviario.VeiculoReboque.Proprietarios.Cpf
                        });
                    }
                }

                if (modalRodoviario.VeiculoTracao != null)
                {
                    var transportadora = new TransportadoraViewModel
                    {
                        TipoVeiculo = "Tração",
                        Placa = modalRodoviario.VeiculoTracao.Placa
                    };

                    // Código ANTT
                    if (!string.IsNullOrEmpty(modalRodoviario.InfAgenciaReguladora?.RNTRC))
                    {
                        transportadora.CodigoAntt = modalRodoviario.InfAgenciaReguladora?.RNTRC;
                    }

                    data.Modal_Rodoviario_Veiculos.Add(transportadora);

                    // Condutor
                    foreach (var condutores in modalRodoviario.VeiculoTracao.Condutor)
                    {
                        // Drivers follow any reboque owner and precede the tração owner, so the
                        // list reads reboque owner, drivers, tração owner.
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Condutor",
                            RazaoSocial = condutores.NomeCondutor,
                            CnpjCpf = condutores.Cpf
                        });
                    }

                    // Proprietario
                    if (modalRodoviario.VeiculoTracao.Proprietarios != null)
                    {
                        data.Modal_Rodoviario_Condutores.Add(new EmpresaViewModel
                        {
                            NomeFantasia = "Proprietario",
                            RazaoSocial = modalRodoviario.VeiculoTracao.Proprietarios.RazaoSocialOuNomeProp,
                            CnpjCpf = modalRodoviario.VeiculoTracao.Proprietarios.Cnpj + modalRodoviario.VeiculoTracao.Proprietarios.Cpf
                        });
                    }
                }

                // Pedagio
                if (modalRodoviario.InfAgenciaReguladora?.ValePedagio != null)
                {
                    // Each disp entry becomes one voucher row, with the supplier CNPJ stored in Ie
                    // and the voucher number in CRT.
                    foreach (var valePedag in modalRodoviario.InfAgenciaReguladora.ValePedagio.disp)
                    {
                        data.Modal_Rodoviario_Pedagios.Add(new EmpresaViewModel
                        {
                            CnpjCpf = valePedag.CnpjPagamento + valePedag.CpfPagamento,
                            Ie = valePedag.CnpjFornecedora,
                            CRT = valePedag.NumeroComprovanteCompra
                        });
                    }
                }

                // Contratante
                if (modalRodoviario.InfAgenciaReguladora != null)
                {
                    // Contracting parties are read only when the agency node exists.
                    foreach (var item in modalRodoviario.InfAgenciaReguladora.InfContratante)
                    {
                        data.Modal_Rodoviario_Contratantes.Add(new EmpresaViewModel
                        {
                            CnpjCpf = item.Cnpj + item.Cpf
                        });
                    }
                }
            }

            /// <summary>
            /// Preenche os dados do modal aero 
            /// </summary>
            /// <param name="model">ViewModel</param>
            /// <param name="modal">Modal Aero</param>
            private void Modal_Aero(vm_MDFe model, InformacoesModal modal)
            {
                _ = modal.ModalTransporte;
            }

            /// <summary>
            /// Preenche os dados do modal aquaviario
            /// </summary>
            /// <param name="model">ViewModel</param>
            /// <param name="modal">Modal Aquaviario</param>
            private void Modal_Aquaviario(vm_MDFe model, InformacoesModal modal)
            {
                _ = modal.ModalTransporte;
            }

            /// <summary>
            /// Preenche os dados do modal Ferroviário
            /// </summary>
            /// <param name="model">ViewModel</param>
            /// <param name="modal">Modal Ferroviário</param>
            private void Modal_Ferroviario(vm_MDFe model, InformacoesModal modal)
            {
                _ = modal.ModalTransporte;
            }
        }
    }
}
