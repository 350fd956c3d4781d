/*
 * Collects a batch of cheque movement records not yet stamped as exported and returns them as
 * anonymous projections, while writing their synch identifiers into a string the caller passes by
 * reference. MovimentacaoCheques runs a single query against the model and materializes it. It
 * then walks those same materialized rows to build the delimited id string, so the returned list
 * and the id string describe the same rows in the same order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace FenteDex.SynchService.ViewModel
{
    public partial class IExportBeltaDex : IExport
    {
        /// <summary>
        /// Returns at most TakeMax rows. The id parameter is overwritten rather than appended to,
        /// so any value the caller passed in is lost.
        /// </summary>
        System.Collections.IList MovimentacaoCheques(ModelPdv.DBModel model, ref string id)
        {
            var ids = new System.Text.StringBuilder();
            // Only rows whose SynchExport_Stamp is null qualify. Sorting by Código descending
            // before Take means that when more than TakeMax rows are pending, those with the
            // highest Código form this batch and the rest wait for a later call. The nested coupon
            // is projected only when one is attached, so a row without it carries null there
            // instead of an object full of empty fields.
            var rows = model.Movimentações_em_Cheques
                .Where(a => a.SynchExport_Stamp == null)
                .OrderByDescending(a => a.Código)
                .Take(TakeMax)
                .Select(a => new
                {
                    a.Synch_ID,
                    a.Código,
                    a.Agência,
                    a.Banco,
                    a.Caixa,
                    a.Código_Venda,
                    a.Conta_Corrente,
                    a.CPF_CGC,
                    a.Data_Abertura,
                    a.Data_Compensado,
                    a.Data_Devolvido,
                    a.Data_Factory,
                    a.Data_Fechamento,
                    a.Data_Movimento,
                    a.Data_Pagamento,
                    a.Data_Vencimento,
                    a.Dias_Factory,
                    a.Factory,
                    a.Juro_Capitalizado,
                    a.Número_Cheque,
                    a.Número_Cupom_Fiscal,
                    a.Número_Documento,
                    a.Plano_Conta,
                    a.Origem,
                    a.Percentual_Factory,
                    a.Remessa,
                    a.Tipo,
                    a.Valor,
                    a.Valor_Juros_Factory,
                    a.Valor_Líquido_Factory,
                    a.CMC7,
                    a.S008_ID,
                    a.Compensado_CC,
                    a.Data_Custodia,
                    a.Data_EnvioParaCobranca,
                    a.FuncionarioID,
                    a.IsSelecionar,
                    a.T006_ID,
                    a.Placa,
                    a.KM,
                    a.Motorista,
                    a.Media,
                    a.Carro,
                    a.Peso,
                    a.IsUtilizadoComoFP,
                    T006_CupomNominalPorMovimento = a.T006_CupomNominalPorMovimento == null ? null : new
                    {
                        a.T006_CupomNominalPorMovimento.T006_ID,
                        a.T006_CupomNominalPorMovimento.T006_NomeCliente,
                        a.T006_CupomNominalPorMovimento.T006_Endereco,
                        a.T006_CupomNominalPorMovimento.T006_Numero,
                        a.T006_CupomNominalPorMovimento.T006_Complemento,
                        a.T006_CupomNominalPorMovimento.T006_CEP,
                        a.T006_CupomNominalPorMovimento.T006_Bairro,
                        a.T006_CupomNominalPorMovimento.T006_Telefone,
                        a.T006_CupomNominalPorMovimento.T006_UF,
                        a.T006_CupomNominalPorMovimento.T006_Municipio,
                        a.T006_CupomNominalPorMovimento.T006_CPFCNPJ,
                        a.T006_CupomNominalPorMovimento.T006_IE,
                        a.T006_CupomNominalPorMovimento.T006_Carro,
                        a.T006_CupomNominalPorMovimento.T006_KM,
                        a.T006_CupomNominalPorMovimento.T006_Placa,
                        a.T006_CupomNominalPorMovimento.T006_Media,
                        a.T006_CupomNominalPorMovimento.T006_Motorista,                        
                        a.T006_CupomNominalPorMovimento.IDVenda,
                        a.T006_CupomNominalPorMovimento.S010_ID,
                        a.T006_CupomNominalPorMovimento.IDNF,
                        a.T006_CupomNominalPorMovimento.T006_MensagemRodape,
                        a.T006_CupomNominalPorMovimento.T006_EMail
                    }
                })
                .ToList();
            foreach (var xx in rows)
            {
                // Every id is followed by the delimiter, including the last one: Synch_IDs A and B
                // with delimiter D give ADBD. With no rows the builder stays empty, and so does
                // id.
                ids.AppendFormat("{0}{1}", xx.Synch_ID, Base.ConstDelSynch);
            }
            id = ids.ToString();
            // ToList copies the already materialized list into a new List, which satisfies the
            // non-generic IList return type.
            return rows.ToList();
        }
    }
}
