/*
 * Drives a terminal dialog that looks up either a fuel nozzle or a product and then prints its
 * code, description, stock, price and tax situation. Each call of RunningScript takes the newest
 * answer from terminal.Values, picks the next prompt from the EnumAnsher steps and returns it.
 * Menu answers outside 1–2 and empty codes keep the terminal on the same step. Once the step
 * number passes the number of EnumAnsher members, Consulta reads the earlier answers back from the
 * same list and builds the report from ContextModel's Bombas and Produtos.
 */
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenteDex.Services.SuperManager.Communication
{
    public class TWC_ConsultaProduto : TWC
    {
        /// <summary>
        /// Step ids of the dialog: each value is stored in IdAnsher, and its TwcAtt supplies the
        /// prompt text and input type through Display() and Command(). RunningScript compares step
        /// ids with the member count (8), so the highest value must equal that count for the lookup
        /// to start right after the last step.
        /// </summary>
        private enum EnumAnsher
        {
            [TwcAtt(Display = "T11-Combustivel |R|T12-Produto", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1Combustivel2Produto = 1,

            [TwcAtt(Display = "T1Bico: ", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Numeric)]
            Bico = 2,

            [TwcAtt(Display = "T11-Cod. Produto|R|T12-Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1CodProduto2CodBarra = 3,

            [TwcAtt(Display = "T1-Cod. Produto: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Alphanumeric)]
            CodigoProduto = 4,

            [TwcAtt(Display = "T11-Ler Cod. Barra|R|T12-Digitar Cod. Barra", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Menu)]
            Perg1CodBarras2DigitarCod = 5,

            [TwcAtt(Display = "T1Ler Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.CodBarra)]
            CodigoBarra = 6,

            [TwcAtt(Display = "T1Digitar Cod. Barra: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Alphanumeric)]
            CodigoBarraDigitado = 7,

            [TwcAtt(Display = "T1Cartao Identifid: |R", IsObg = true, TypeAnsher = TwcAtt.Enum_Ansher.Funcionario)]
            CartaoIdentifid = 8,
        }

        /// <summary>
        /// Builds the list by casting each integer from 0 up to the member count minus one (0 to 7
        /// here) to EnumAnsher.
        /// </summary>
        public List<Enum> EnumRegisters
        {
            get
            {
                List<Enum> result = new List<Enum>();
                for (int i = 0; i < Enum.GetValues(typeof(EnumAnsher)).Length; i++)
                {
                    result.Add((EnumAnsher)i);
                }

                return result;
            }
        }

        /// <summary>
        /// Hides the base RunningScript. Routing: answer 1 goes to Bico(2) and then
        /// CartaoIdentifid(8); answer 2 goes to Perg1CodProduto2CodBarra(3), then to
        /// CodigoProduto(4), or to Perg1CodBarras2DigitarCod(5) and then CodigoBarra(6) or
        /// CodigoBarraDigitado(7), each ending at CartaoIdentifid. ProtocoloTWC is not used here.
        /// </summary>
        public new InPut_And_OutPut RunningScript(Terminais terminal, ContextModel context, Protocolo_TWC ProtocoloTWC)
        {
            // terminal.Values holds this session's answers in order, so the last entry is the
            // reply to the prompt just shown.
            InPut_And_OutPut lastReceived = terminal.Values.LastOrDefault();
            InPut_And_OutPut retorno = new InPut_And_OutPut();
            // Exchange ids grow by one per round, e.g. reply id 5 yields prompt id 6.
            retorno.Id = lastReceived.Id + 1;
            int opcao;

            switch (lastReceived.IdAnsher)
            {
                case (int)EnumAnsher.Perg1Combustivel2Produto:
                    // TryParse keeps a non-numeric reply from throwing; anything other than 1 or 2
                    // falls to the else branch and the same menu is shown again.
                    if (int.TryParse(lastReceived.ValueReceived, out opcao) && opcao > 0 && opcao <= 2)
                    {
                        if (opcao == 1)
                            retorno.IdAnsher = (int)EnumAnsher.Bico;
                        else if (opcao == 2)
                            retorno.IdAnsher = (int)EnumAnsher.Perg1CodProduto2CodBarra;
                    }
                    else
                    {
                        retorno.IdAnsher = lastReceived.IdAnsher;
                    }
                    break;

                // The nozzle number is not checked at this step; Consulta looks it up later and
                // reports when it is missing.
                case (int)EnumAnsher.Bico:
                    retorno.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                    break;

                case (int)EnumAnsher.Perg1CodProduto2CodBarra:
                    if (int.TryParse(lastReceived.ValueReceived, out opcao) && opcao > 0 && opcao <= 2)
                    {
                        if (opcao == 1)
                            retorno.IdAnsher = (int)EnumAnsher.CodigoProduto;
                        else if (opcao == 2)
                            retorno.IdAnsher = (int)EnumAnsher.Perg1CodBarras2DigitarCod;
                    }
                    else
                    {
                        retorno.IdAnsher = lastReceived.IdAnsher;
                    }
                    break;

                case (int)EnumAnsher.Perg1CodBarras2DigitarCod:
                    if (int.TryParse(lastReceived.ValueReceived, out opcao) && opcao > 0 && opcao <= 2)
                    {
                        if (opcao == 1)
                            retorno.IdAnsher = (int)EnumAnsher.CodigoBarra;
                        else if (opcao == 2)
                            retorno.IdAnsher = (int)EnumAnsher.CodigoBarraDigitado;
                    }
                    else
                    {
                        retorno.IdAnsher = lastReceived.IdAnsher;
                    }
                    break;


                // All three code entries need a non-empty reply before moving on to the card
                // prompt; the value itself is matched only later, in Consulta.
                case (int)EnumAnsher.CodigoProduto:
                case (int)EnumAnsher.CodigoBarraDigitado:
                case (int)EnumAnsher.CodigoBarra:
                    if (!string.IsNullOrEmpty(lastReceived.ValueReceived))
                        retorno.IdAnsher = (int)EnumAnsher.CartaoIdentifid;
                    else
                        retorno.IdAnsher = lastReceived.IdAnsher;

                    break;

                // Reached from CartaoIdentifid (8): 8 + 1 = 9 exceeds the eight members, which
                // triggers the lookup below. The card value is not checked here.
                default:
                    retorno.IdAnsher = lastReceived.IdAnsher + 1;
                    break;
            }


            // A step id above the member count marks the end of the questions, so the report
            // replaces the next prompt; otherwise the prompt text gets a leading '|' and the input
            // command comes from the step's TwcAtt.
            if (retorno.IdAnsher > Enum.GetValues(typeof(EnumAnsher)).Length)
                retorno.Terminal_DisplayMsg = Consulta(ref retorno, terminal.Values, context);
            else
            {
                retorno.Terminal_DisplayMsg = $"|{((EnumAnsher)retorno.IdAnsher).Display()}";
                retorno.Terminal_TypeCmd = ((EnumAnsher)retorno.IdAnsher).Command();
            }

            return retorno;
        }

        /// <summary>
        /// Returns the report as terminal display text, one '|T1...|R' segment per line. A lookup
        /// miss becomes a single message line and any other exception becomes a generic failure
        /// line, so callers get text back either way. The "KN" command is set before the try, so it
        /// also applies to error output.
        /// </summary>
        private string Consulta(ref InPut_And_OutPut send, List<InPut_And_OutPut> received, ContextModel context)
        {
            string printF = "|T1{0}";
            send.Terminal_TypeCmd = "KN";

            try
            {
                StringBuilder retorno = new StringBuilder();

                // LastOrDefault picks the most recent answer for each step, so a repeated menu
                // reply uses the final, accepted choice.
                InPut_And_OutPut itemCombustivel = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Perg1Combustivel2Produto);
                InPut_And_OutPut itemBico = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.Bico);

                Produtos objProd = new Produtos();
                FenteDex.Framework.InfraStandard.Model.Bombas objBico = new FenteDex.Framework.InfraStandard.Model.Bombas();
                string situaçao = string.Empty;

                // The first menu answer decides the report layout: 1 shows nozzle data, 2 shows
                // product data, and any other value yields an invalid-option line.
                switch (int.Parse(itemCombustivel.ValueReceived))
                {

                    case 1: // Combustivel
                        // The typed nozzle number is zero-padded to three digits to match
                        // Bombas.Codigo, e.g. "7" becomes "007". A non-numeric value throws
                        // FormatException and ends in the generic failure line.
                        string idBico = int.Parse(itemBico.ValueReceived).ToString("000");
                        objBico = context.Bombas.FirstOrDefault(a => a.Codigo == idBico);
                        if (objBico == null)
                            throw new InvalidOperationException("Bico nao encontrado!");

                        // The product is found through the fuel id of the nozzle's tank.
                        objProd = context.Produtos.FirstOrDefault(a => a.Codigo == objBico.Tanques.IDCombustivel);

                        if (objProd == null)
                            throw new InvalidOperationException("Bico nao encontrado!");

                        // Tax code mapping: FF gives tax substitution, TT gives rate text such as
                        // "Trib. Aliq: 18%" for a rate of 18, II gives exempt, and any other code
                        // gives not applicable.
                        situaçao = objProd.Situação_Tributária == "FF" ? "Subst. Tributaria" : objProd.Situação_Tributária == "TT" ? "Trib. Aliq: " + objProd.Alíquota.ToString() + "%" : objProd.Situação_Tributária == "II" ? "Isento" : "Nao Incidente";
                        retorno.AppendFormat(printF, $"Codigo: {objProd.Codigo}|R");
                        retorno.AppendFormat(printF, $"{strings.FormatText(objProd.Descrição, 25, false, enum_Alignment.Left)}|R");
                        // Nozzle, pump and tank codes share one line, passed to FormatText with
                        // width 25 and left alignment.
                        retorno.AppendFormat(printF, strings.FormatText($"Bi:{objBico.Codigo} Bo:{objBico.IDBomba} Ta:{objBico.Tanques.Codigo}|R", 25, false, enum_Alignment.Left));
                        // Values are rounded to two decimals before FormatValue prints them with
                        // two places.
                        retorno.AppendFormat(printF, $"Qtde: {doubles.FormatValue(Math.Round(objProd.Qtde_Atual.Value, 2), 2)}|R");
                        retorno.AppendFormat(printF, $"R$: {decimals.FormatValue(Math.Round(objProd.Valor_Venda.Value, 2), 2)}|R");
                        retorno.AppendFormat(printF, $"ST: {strings.FormatText(situaçao, 25, false, enum_Alignment.Left)}|R");
                        break;
                    case 2: // produto
                        InPut_And_OutPut itemProdCod = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoProduto);
                        InPut_And_OutPut itemProdCodBarra = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoBarra);
                        InPut_And_OutPut iteProdCodBarraLer = received.LastOrDefault(a => a.IdAnsher == (int)EnumAnsher.CodigoBarraDigitado);

                        // Precedence when several were entered: product code first, then scanned
                        // barcode, then typed barcode.
                        if (itemProdCod != null)
                            objProd = context.Produtos.FirstOrDefault(a => a.Codigo == itemProdCod.ValueReceived);
                        else if (itemProdCodBarra != null)
                            objProd = context.Produtos.FirstOrDefault(a => a.CodigoDeBarra == itemProdCodBarra.ValueReceived);
                        else if (iteProdCodBarraLer != null)
                            objProd = context.Produtos.FirstOrDefault(a => a.CodigoDeBarra == iteProdCodBarraLer.ValueReceived);

                        if (objProd == null)
                            throw new InvalidOperationException("Cod Barra nao encontrado!");

                        situaçao = objProd.Situação_Tributária == "FF" ? "Subst. Tributaria" : objProd.Situação_Tributária == "TT" ? "Trib. Aliq: " + objProd.Alíquota.ToString() + "%" : objProd.Situação_Tributária == "II" ? "Isento" : "Nao Incidente";
                        retorno.AppendFormat(printF, $"Codigo: {objProd.Codigo}|R");
                        retorno.AppendFormat(printF, $"{strings.FormatText(objProd.Descrição, 25, false, enum_Alignment.Left)}|R");
                        retorno.AppendFormat(printF, $"Qtde: {doubles.FormatValue(Math.Round(objProd.Qtde_Atual.Value, 2), 2)}|R");
                        retorno.AppendFormat(printF, $"R$: {decimals.FormatValue(Math.Round(objProd.Valor_Venda.Value, 2), 2)}|R");
                        retorno.AppendFormat(printF, $"ST: {strings.FormatText(situaçao, 25, false, enum_Alignment.Left)}|R");
                        break;

                    default:
                        retorno.AppendFormat(printF, $"Opcao {itemCombustivel.ValueReceived} Invalida!!! ");
                        break;
                }

                return retorno.ToString();
            }
            catch (InvalidOperationException ex)
            {
                return string.Format(printF, ex.Message);
            }
            catch (Exception ex)
            {
                return string.Format(printF, "Falha ao gerar relatorio!");
            }
        }
    }
}
