/*
 * Extends the client fields with a list of DadosSoftware items whose rounded Valor amounts add up
 * to this title's Valor.
 */
using System;
using System.Collections.Generic;using System.Linq;using System.Text;namespace FenteDex.Admin.Transacoes.ContasAReceber{    class DadosTitulo : DadosCliente    {        public int C012_ID { get; set; }
        public bool IndividualizarProdutos { get; set; }
        public bool IndividualizarHolding { get; set; }
        /// <summary>
        /// Each item's Valor is already whole, so rounding to 3 decimals leaves the sum unchanged;
        /// a null Software list throws.
        /// </summary>
        public decimal Valor { get => Math.Round(Software.Sum(s => s.Valor), 3); }
        public List<DadosSoftware> Software { get; set; }
        public List<DadosCliente> Cliente { get; set; }
    }}
