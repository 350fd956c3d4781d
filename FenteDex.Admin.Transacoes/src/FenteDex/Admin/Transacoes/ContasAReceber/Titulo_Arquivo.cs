using System;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    /// <summary>
    /// One title read from a bank file or picked for a remittance, as the wizards list it in their grid.
    /// </summary>
    public class Titulo_Arquivo
    {
        public enum Tipo { Sucesso, Erro }

        public bool Selecionado { get; set; }
        public int T003Id { get; set; }
        public int C003Id { get; set; }
        public string CodigoCliente { get; set; }
        public string NomeCliente { get; set; }
        public string NomeFantasia { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Numero { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal Juros { get; set; }
        public decimal ValorPago { get; set; }
        public DateTime Vencimento { get; set; }
        public DateTime Pagagamento { get; set; }
        public DateTime Ocorrencia { get; set; }
        public int CodigoOcorrencia { get; set; }
        public string Observacao { get; set; }
        public Tipo enumTipo { get; set; }
    }
}
