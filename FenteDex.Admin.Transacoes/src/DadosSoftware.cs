/*
 * Holds billing settings for one item linked to a client and exposes Valor, which is ValorCalculo
 * rounded to a whole number with halves going up.
 */
using System;
using System.Collections.Generic;using System.Linq;using System.Text;using System.Threading.Tasks;namespace FenteDex.Admin.Transacoes.ContasAReceber{    class DadosSoftware    {        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public int R006_DiaParaCobranca { get; set; }
        public bool R006_IsCobrarTaxaRenovacaoContratual { get; set; }
        public bool R006_IsGeraNFSe { get; set; }
        public DateTime R006_DataAssinaturaDoContrato { get; set; }

        public decimal ValorCalculo { get; set; }
        public decimal Valor { get
            { // Arredondar com base no envio do SPED
                // Casting to Int64 drops the fraction, so resto is the fractional part; 12.5 gives
                // 0.5.
                decimal resto = ValorCalculo - (Int64)ValorCalculo;
                // A fraction of 0.5 or more adds one, so 12.5 becomes 13 and 12.49 becomes 12.
                decimal valor = resto >= 0.5M ? 1 : 0;
                return (Int64)ValorCalculo + valor;
    }
}    }}
