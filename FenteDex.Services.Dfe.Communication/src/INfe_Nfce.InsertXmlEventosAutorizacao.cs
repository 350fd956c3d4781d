/*
 * Turns NF-e event and authorization data into database rows. The two Destinada methods decompress
 * a base64 event payload and read it as either a summary or a full event record. They call
 * UpdateStateT033 with -1 and add a T027_EventosNFe row when none exists for the same access key
 * and type; they return the parsed XML text and leave saving to the caller. InsertXml_Eventos
 * marks the linked movement cancelled on a 110111 event and stores each new event row, then saves
 * once. InsertXml_Autorizacao runs the numbered import steps as validation flags them.
 * InsertXml_AddProduct reuses or creates a product for an invoice item and saves it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService
    {
        #region Destinada - Events
        /// <summary>
        /// Reads a summary event into DFe_D and queues one T027 row for it. It does not call
        /// SaveChanges, so the row exists only in the context until the caller saves.
        /// </summary>
        private string Destinada_Save_Resumida_Evento(ContextModel context, DFe_B11 xmlDecompress)
        {
            using (StreamReader sr = new StreamReader(ZipFile.DecompressBase64(xmlDecompress.Value)))
            {
                // Every "&" is replaced with "e" before parsing. This changes entity references
                // such as "&amp;" into plain text, so any real escape in the XML is lost rather
                // than decoded.
                var xml = XElement.Parse(sr.ReadToEnd().Replace("&", "e"));
                DFe_D resumo = XmlHandler.UnSerializer(xml.ToString(), typeof(DFe_D)) as DFe_D;
                string chaveAcesso = resumo.chNFe;
                // long.Parse throws on an empty or non-numeric tpEvento. The type is stored back
                // through ToString, so a text such as "0110111" would be saved as "110111".
                long tipoEvento = long.Parse(resumo.tpEvento);

                // This runs before the duplicate check, so the T033 state update happens even when
                // the event is already stored.
                UpdateStateT033(context, chaveAcesso, tipoEvento, -1);

                // The duplicate test matches access key and type only, not sequence. A later event
                // of the same type for the same key is therefore not added. The query reads the
                // database, so a row queued by an earlier call in the same unsaved context is not
                // seen.
                bool isAlready = (context.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == chaveAcesso && e.T027_Tipo == tipoEvento.ToString()) != null);

                if (isAlready == false)
                {
                    context.T027_EventosNFe.Add(new T027_EventosNFe()
                    {
                        T027_ChaveAcesso = resumo.chNFe,
                        T027_dhEvento = DateTime.Parse(resumo.dhEvento),
                        T027_dhRegEvento = DateTime.Parse(resumo.dhRecbto),
                        T027_Protocolo = resumo.nProt,
                        T027_Sequencial = int.Parse(resumo.nSeqEvento),
                        T027_Tipo = tipoEvento.ToString(),
                        T027_xTExto = resumo.xEvento,
                    });

                    // Logging happens only when a row was queued, so events already stored leave
                    // no log entry.
                    Utility_Events.SavePathLogs($"Evento DFe (Resumido - Adicionado)\nNSU:{xmlDecompress.NSU} - Tipo:{xmlDecompress.schema}\n{xml.ToString().ToPrettyXml()}...", NameThread, enum_ServiceOrApp.Service, enum_Notification.Destinada_Save_Resumida_Evento, nameof(Destinada_Save_Resumida_Evento));
                }

                // The returned text is the re-serialized element after the "&" replacement, not
                // the raw decompressed payload.
                return xml.ToString();
            }
        }

        /// <summary>
        /// Same flow as the summary variant, but for a full procEventoNFe. The key, type, protocol,
        /// sequence and registration time come from the returned part, RetornoEvento. The event
        /// time and justification come from the sent part, Evento.
        /// </summary>
        private string Destinada_Save_Detalhada_Evento(ContextModel context, DFe_B11 xmlDecompress)
        {
            using (StreamReader sr = new StreamReader(ZipFile.DecompressBase64(xmlDecompress.Value)))
            {
                var xml = XElement.Parse(sr.ReadToEnd().Replace("&", "e"));
                procEventoNFe evento = XmlHandler.UnSerializer(xml.ToString(), typeof(procEventoNFe)) as procEventoNFe;
                string chaveAcesso = evento.RetornoEvento.infEvento.chNFe;
                long tipoEvento = long.Parse(evento.RetornoEvento.infEvento.tpEvento);

                UpdateStateT033(context, chaveAcesso, tipoEvento, -1);

                // Compares the type as the original string from the return, while UpdateStateT033
                // was given the parsed long.
                bool isAlready = (context.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == chaveAcesso && e.T027_Tipo == evento.RetornoEvento.infEvento.tpEvento) != null);

                if (isAlready == false)
                {
                    context.T027_EventosNFe.Add(new T027_EventosNFe()
                    {
                        T027_ChaveAcesso = evento.RetornoEvento.infEvento.chNFe,
                        T027_dhEvento = DateTime.Parse(evento.Evento.infEvento.DataHora_Evento),
                        T027_dhRegEvento = DateTime.Parse(evento.RetornoEvento.infEvento.dhRegEvento),
                        T027_Protocolo = evento.RetornoEvento.infEvento.nProt,
                        T027_Sequencial = int.Parse(evento.RetornoEvento.infEvento.nSeqEvento),
                        T027_Tipo = evento.RetornoEvento.infEvento.tpEvento,
                        T027_xTExto = evento.Evento.infEvento.detEvento.Justificativa,
                    });

                    Utility_Events.SavePathLogs($"Evento DFe (Detalhado - Adicionado)\nNSU:{xmlDecompress.NSU} - Tipo:{xmlDecompress.schema}\n{xml.ToString().ToPrettyXml()}...", NameThread, enum_ServiceOrApp.Service, enum_Notification.Destinada_Save_Detalhada_Evento, nameof(Destinada_Save_Detalhada_Evento));
                }

                return xml.ToString();
            }
        }
        #endregion

        #region XML - Importações
        /// <summary>
        /// Applies the events of one imported invoice return to its movement and stores them as
        /// T027 rows. When eventos or t009.NotasFiscais_Movimentos is null, nothing is changed, no
        /// rows are added and SaveChanges is not called.
        /// </summary>
        private void InsertXml_Eventos(T009_Nfe_Retornos t009, ContextModel dbContext, List<procEventoNFe> eventos)
        {
            if (eventos != null && t009.NotasFiscais_Movimentos != null)
            {
                foreach (procEventoNFe evento in eventos)
                {
                    // Both values come from the sent event and go through int.Parse, so a missing
                    // or non-numeric field throws and stops the whole batch before SaveChanges.
                    int iSequencial = int.Parse(evento.Evento.infEvento.Sequencial);
                    int iTipoEvento = int.Parse(evento.Evento.infEvento.Tipo_Evento);

                    switch (iTipoEvento)
                    {
                        case 110111: //Cancelamento
                            // Only the first cancellation is applied. A movement already marked
                            // IsEstornado keeps its existing justification and date.
                            if (!t009.NotasFiscais_Movimentos.IsEstornado)
                            {
                                t009.NotasFiscais_Movimentos.IsEstornado = true;
                                t009.NotasFiscais_Movimentos.JustificativaDeCancelamento = evento.Evento.infEvento.detEvento.Justificativa;
                                t009.NotasFiscais_Movimentos.DataHora_Cancelamento = DateTime.Parse(evento.Evento.infEvento.DataHora_Evento);
                            }
                            break;
                        // These codes, and any code not listed, leave the movement unchanged. They
                        // still reach the insert below.
                        case 110110: //Carta de Correção
                            break;
                        case 110140: //EPEC
                            break;
                        case 110750:
                        case 110751:
                            break;
                        case 210200:
                        case 210210:
                        case 210220:
                        case 210240:
                            break;
                    }

                    // Unlike the Destinada methods, this check also matches the sequence number,
                    // so events of one type with different sequences each get a row. The query
                    // reads the database, and rows added earlier in this loop are saved only at
                    // the end.
                    bool isAlready = (dbContext.T027_EventosNFe.FirstOrDefault(a => a.T027_ChaveAcesso == evento.Evento.infEvento.ChaveAcesso && a.T027_Sequencial == iSequencial && a.T027_Tipo == iTipoEvento.ToString()) != null);

                    if (isAlready == false)
                    {
                        // The protocol comes from t009, not from the event. Both timestamps are
                        // set from the event's own DataHora_Evento.
                        dbContext.T027_EventosNFe.Add(new T027_EventosNFe()
                        {
                            T027_Tipo = evento.Evento.infEvento.Tipo_Evento,
                            T027_ChaveAcesso = evento.Evento.infEvento.ChaveAcesso,
                            T027_Sequencial = iSequencial,
                            T027_dhEvento = DateTime.Parse(evento.Evento.infEvento.DataHora_Evento),
                            T027_xTExto = evento.Evento.infEvento.detEvento.Justificativa,
                            T027_Protocolo = t009.T009_Protocolo,
                            T027_dhRegEvento = DateTime.Parse(evento.Evento.infEvento.DataHora_Evento),
                        });
                    }
                }
                // One save for the movement changes and all queued event rows.
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Runs the import steps for one authorized invoice in a fixed order. A FailedOnStep flag
        /// on item selects each step. AssistenteXml_ValidateMovimento is called again before each
        /// later group of checks, so each flag is read after the preceding step has run.
        /// </summary>
        private void InsertXml_Autorizacao(T009_Nfe_Retornos t009, Impressoras_Fiscais ecf, ContextModel dbContext, InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
        {
            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            // Step 00 either inserts the movement or updates the existing one, so exactly one of
            // the two always runs.
            if (item.FailedOnStep00)
            {
                InsertXml_OnStep00_Table_NotasFiscaisMovimentos(dbContext, item, item.NFeProc.NFe, t009);
            }
            else
            {
                UpdateXml_OnStep00_Table_NotasFiscaisMovimentos(dbContext, item, item.NFeProc.NFe, t009);
            }
            //Cliente quando não possui documento
            if (item.FailedOnStep01)
            {
                InsertXml_OnStep01_Table_NotasFiscaisClientes(dbContext, item, item.NFeProc.NFe, t009);
            }

            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            if (item.FailedOnStep02)
            {
                InsertXml_OnStep02_Table_NotasFiscaisItens(dbContext, item, item.NFeProc.NFe);
            }

            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            if (item.FailedOnStep03)
            {
                InsertXml_OnStep03_Table_MovimentacaoEmVendas(dbContext, item, item.NFeProc.NFe, ecf, orphanProducts);
            }

            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            if (item.FailedOnStep04)
            {
                InsertXml_OnStep04_Table_MovimentacaoEmVendas(dbContext, item, item.NFeProc.NFe, ecf, orphanProducts);
            }

            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            if (item.FailedOnStep05)
            {
                // The FailedOnStep05 flag leads to the T011 insert method, and FailedOnStep06
                // leads to the access-key step. The flag numbers and method names are paired as
                // written.
                InsertXml_OnStep06_Table_T011(dbContext, item, item.NFeProc.NFe, ecf);
            }

            AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
            if (item.FailedOnStep06)
            {
                InsertXml_OnStep07_AcessKeyDuplicate(dbContext, item);
            }
            // Final save for whatever the last step added.
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Returns a product for an invoice item. It reuses one already tracked in this context
        /// with the same description, or it builds a new product, saves it at once and returns it.
        /// </summary>
        private Produtos InsertXml_AddProduct(ContextModel dbContext, NFe_H item)
        {
            // The name is taken from xProd after RemoveCharsDFe(60). That same value is used for
            // both the lookup and the new description.
            string nomeProduto = item.Produto.xProd.RemoveCharsDFe(60);

            // This looks only at Produtos.Local, the entities already tracked by this context, and
            // not at the database. It reuses a product created earlier in the same import whose
            // description equals the trimmed name, which stops the same invoice item from
            // creating two products.
            Produtos exists = dbContext.Produtos.Local.FirstOrDefault(a => a.Descrição == nomeProduto);

            if (exists != null)
            {
                return exists;
            }

            // All subgroups are loaded into memory, and one is picked later by a description
            // prefix.
            List<SubGrupos> subgrupos = dbContext.SubGrupos.ToList();
            // The unit is looked up first in the database and then among tracked entities. If both
            // fail, a new unit is created with its code as its description.
            C003_UnidadesDeMedida uni = dbContext.C003_UnidadesDeMedida.FirstOrDefault(a => a.C003_Unidade == item.Produto.uCom);
            if (uni == null)
            {
                uni = dbContext.C003_UnidadesDeMedida.Local.FirstOrDefault(a => a.C003_Unidade == item.Produto.uCom);

                if (uni == null)
                {
                    uni = dbContext.C003_UnidadesDeMedida.Add(new C003_UnidadesDeMedida()
                    {
                        C003_Unidade = item.Produto.uCom,
                        C003_Descricao = item.Produto.uCom
                    }).Entity;
                }

                // This runs whenever the database lookup failed, even if the unit was found
                // locally. It saves every pending change in the context, not just the unit.
                dbContext.SaveChanges();
            }

            // Fixed defaults for a product created from an invoice. Tax, code and grouping fields
            // are filled in below.
            Produtos newProduct = new Produtos()
            {
                Alíquota = 0,
                Aplicação = string.Empty,
                Composto = false,
                Decimais = false,
                Desconto = false,
                OBS = string.Empty,
                Percentual_Desconto = 0,
                Qtde_Atual = 0,
                Qtde_Máxima = 0,
                Qtde_Mínima = 0,
                Qtde_Vendida = 0,
                Serviço = false,
                Valor_Custo = 0,
                Valor_Custo_Médio = 0,
                Valor_Venda = 0,
                Venda_Média_Trimestral = 0,
                Arquivo_Morto = false,
                QtdeMaximaPorItemECF = 0,
                Qtde_Almoxarifado = 0,
                QtdeFixaPrateleira = 0,
                IsSomenteDeUsoInterno = false,
                IAT = "A",
                IPPT = "T",
                OrigemDaCompra = 0,
                MargemDeLucro = 0,
                ValorDePauta = 0,
                TaxaDoICMSDePauta = 0,
                BonificacaoBrinde_Tipo = "U",
                BonificacaoBrinde_Qtde = 0,
                BonificacaoBrinde_Pontos = 0,
                BonificacaoBrinde_IsPermitir = false,
                BalancaCB_CasasDecimais = 0,
                IsBalancaCB_Qtde = false,
                IsBalancaCB_Valor = false,
                IsPermitirAlterarPVEmEntradaNF = false,
                TipoDeItemParaSPEDFISCAL = "00",
                TipoTributacao_PISCOFINS = "R",
                CEST = string.Empty,
                UnidadeTributada_Equivale = 0,
                CodigoDeBarra = string.Empty,
                Unidade = uni.C003_Unidade
            };

            // OrderByDescending sorts Codigo as a string, which matches numeric order only while
            // every code is zero-padded to the same length. When the table is empty, codigoMax is
            // null and the next line throws.
            Produtos codigoMax = dbContext.Produtos.OrderByDescending(a => a.Codigo).FirstOrDefault();

            // Example: a highest code of "00000000000041" gives 42, formatted as "00000000000042"
            // with the 14-digit pattern.
            newProduct.Codigo = (long.Parse(codigoMax.Codigo) + 1).ToString("00000000000000");
            newProduct.Descrição = nomeProduto;
            newProduct.UnidadeTributada = item.Produto.uTrib;
            newProduct.IsCombustivel = item.Produto.Combustiveis != null;

            if (!string.IsNullOrEmpty(item.Produto.NCM))
            {
                newProduct.NCM = item.Produto.NCM;
            }

            if (!string.IsNullOrEmpty(item.Produto.CEST))
            {
                newProduct.CEST = item.Produto.CEST;
            }

            if (!string.IsNullOrEmpty(item.Produto.Combustiveis?.cProdANP))
            {
                newProduct.IDANP = item.Produto.Combustiveis?.cProdANP;
            }

            // "SEM GTIN" counts as no barcode, so CodigoDeBarra stays an empty string.
            if (!string.IsNullOrEmpty(item.Produto.cEAN) && item.Produto.cEAN != "SEM GTIN")
            {
                newProduct.CodigoDeBarra = item.Produto.cEAN;
            }

            // The first non-null ICMS group decides CST_Saida, Situação_Tributária and origin.
            // Alíquota is copied only from groups read here with pICMS; the others keep 0.
            if (item.Imposto.ICMS.ICMS00 != null)
            {
                newProduct.CST_Saida = "00";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMS00.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS00.orig);
            }
            else if (item.Imposto.ICMS.ICMS10 != null)
            {
                newProduct.CST_Saida = "10";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMS10.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS10.orig);
            }
            else if (item.Imposto.ICMS.ICMS20 != null)
            {
                newProduct.CST_Saida = "20";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMS20.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS20.orig);
            }
            else if (item.Imposto.ICMS.ICMS30 != null)
            {
                newProduct.CST_Saida = "30";
                newProduct.Situação_Tributária = "II";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS30.orig);
            }
            else if (item.Imposto.ICMS.ICMS40 != null)
            {
                newProduct.CST_Saida = "40";
                newProduct.Situação_Tributária = "II";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS40.orig);
            }
            else if (item.Imposto.ICMS.ICMS51 != null)
            {
                newProduct.CST_Saida = "51";
                newProduct.Situação_Tributária = "II";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS51.orig);
            }
            else if (item.Imposto.ICMS.ICMS60 != null)
            {
                newProduct.CST_Saida = "60";
                newProduct.Situação_Tributária = "FF";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS60.orig);
            }
            else if (item.Imposto.ICMS.ICMS70 != null)
            {
                newProduct.CST_Saida = "70";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMS70.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS70.orig);
            }
            else if (item.Imposto.ICMS.ICMS90 != null)
            {
                newProduct.CST_Saida = "90";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMS90.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMS90.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN101 != null)
            {
                // Simples Nacional groups map onto regular CST codes: 101 to "00", 102 to "10",
                // 201 to "40", 202 and 500 to "60", and 900 to "90".
                newProduct.CST_Saida = "00";
                newProduct.Situação_Tributária = "TT";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN101.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN102 != null)
            {
                newProduct.CST_Saida = "10";
                newProduct.Alíquota = item.Imposto.ICMS.ICMSSN102.pICMS.ToDouble();
                newProduct.Situação_Tributária = "TT";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN102.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN201 != null)
            {
                newProduct.CST_Saida = "40";
                newProduct.Situação_Tributária = "II";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN201.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN202 != null)
            {
                newProduct.CST_Saida = "60";
                newProduct.Situação_Tributária = "FF";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN202.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN500 != null)
            {
                newProduct.CST_Saida = "60";
                newProduct.Situação_Tributária = "FF";
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN500.orig);
            }
            else if (item.Imposto.ICMS.ICMSSN900 != null)
            {
                newProduct.CST_Saida = "90";
                newProduct.Situação_Tributária = "TT";
                newProduct.Alíquota = item.Imposto.ICMS.ICMSSN900.pICMS.ToDouble();
                newProduct.OrigemDaCompra = int.Parse(item.Imposto.ICMS.ICMSSN900.orig);
            }
            else //FALLBACK - PELO MENOS TINGE COM O MÍNIMO
            {
                newProduct.CST_Saida = "60";
                newProduct.Situação_Tributária = "FF";
                newProduct.OrigemDaCompra = 0;
            }

            // The PIS CST comes from the first non-null of Q02, Q03 and Q04. Otherwise it is read
            // from Q05 without a null check, so an item with none of the four throws here.
            if (item.Imposto.PIS.Q02 != null)
            {
                newProduct.PISCOFINS_CST_Saida = item.Imposto.PIS.Q02.CST;
            }
            else if (item.Imposto.PIS.Q03 != null)
            {
                newProduct.PISCOFINS_CST_Saida = item.Imposto.PIS.Q03.CST;
            }
            else if (item.Imposto.PIS.Q04 != null)
            {
                newProduct.PISCOFINS_CST_Saida = item.Imposto.PIS.Q04.CST;
            }
            else
            {
                newProduct.PISCOFINS_CST_Saida = item.Imposto.PIS.Q05.CST;
            }

            // Same order for COFINS with S02 to S05. S05 is read unchecked as the last option.
            if (item.Imposto.COFINS.S02 != null)
            {
                newProduct.COFINS_CST_Saida = item.Imposto.COFINS.S02.CST;
            }
            else if (item.Imposto.COFINS.S03 != null)
            {
                newProduct.COFINS_CST_Saida = item.Imposto.COFINS.S03.CST;
            }
            else if (item.Imposto.COFINS.S04 != null)
            {
                newProduct.COFINS_CST_Saida = item.Imposto.COFINS.S04.CST;
            }
            else
            {
                newProduct.COFINS_CST_Saida = item.Imposto.COFINS.S05.CST;
            }

            // Entry CSTs mirror the exit CSTs, since the invoice gives only one set.
            newProduct.CST_Entrada = newProduct.CST_Saida;
            newProduct.PISCOFINS_CST_Entrada = newProduct.PISCOFINS_CST_Saida;
            newProduct.COFINS_CST_Entrada = newProduct.COFINS_CST_Saida;

            if (item.Produto.Combustiveis != null)
            {
                // Fuel items take the first subgroup whose description starts with "COMB", and all
                // others the first starting with "DIVE". If no subgroup matches, subGrupo is null
                // and the next line throws.
                SubGrupos subGrupo = subgrupos.FirstOrDefault(a => a.Descrição.StartsWith("COMB"));
                newProduct.Grupo = subGrupo.Grupo;
                newProduct.SubGrupo = subGrupo.Codigo;
            }
            else
            {
                SubGrupos subGrupo = subgrupos.FirstOrDefault(a => a.Descrição.StartsWith("DIVE"));
                newProduct.Grupo = subGrupo.Grupo;
                newProduct.SubGrupo = subGrupo.Codigo;
            }

            dbContext.Produtos.Add(newProduct);
            // Saving at once makes the new code visible to the max-code query the next time this
            // method runs. Without it, the next product created in the same import would get the
            // same code.
            dbContext.SaveChanges();

            return newProduct;
        }
        #endregion
    }
}
