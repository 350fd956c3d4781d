/*
 * Holds one row with an IsEstornado flag, a DateTime Data, an int IDVenda, several strings and
 * four double amounts.
 */
using System;

namespace FenteDex.SynchService.ViewModel
{
    public class objR04
    {
        public Boolean IsEstornado { get; set; }
        public DateTime Data { get; set; }
        public int IDVenda { get; set; }
        public string CPF_CNPJ { get; set; }
        public string NomeDoCliente { get; set; }
        public string Cliente { get; set; }
        public string Funcionario { get; set; }
        public string Turno { get; set; }
        /// <summary>
        /// DataAbertura is a string, unlike Data, so comparing the two needs parsing first.
        /// </summary>
        public string DataAbertura { get; set; }
        public double SubTotal { get; set; }
        public double DescontoSobreSubTotal { get; set; }
        public double AcrescimoSobreSubTotal { get; set; }
        public double Valor_Liquido { get; set; }
    }
}
