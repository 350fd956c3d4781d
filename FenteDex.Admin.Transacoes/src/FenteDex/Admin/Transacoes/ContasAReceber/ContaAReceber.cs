/*
 * Defines two row shapes: an installment that pairs its ID with live date and value input
 * controls, and a product grid line whose total is recomputed on each read.
 */
using System.Windows.Forms;
using FenteDex.Admin.FrameworkAdmin.UI;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    sealed class parcelas
    {
        public int IDParcela { get; set; }
        public DateTimePicker Data { get; set; }
        public TSTextBox Valor { get; set; }
    }

    sealed class gridProdutos
    {

        public int ID { get; set; }
        public string Descricao { get; set; }
        public string Unidade { get; set; }
        public decimal Qtde { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorTotal
        {
            // E.g. 3 × 10.00 − 5.00 = 25.00; the discount is taken once per line, not per unit.
            get { return (ValorUnitario * Qtde) - ValorDesconto; }
        }
    }
}
