/*
 * Entity record for an account-plan row: a short code, a required description, several on/off
 * flags and a sync stamp, plus one navigation collection for every kind of record that points at
 * it. The constructor fills each collection with an empty HashSet, so related rows can be added to
 * a fresh instance before it is saved. Grupos and Tanques each appear three times, and
 * Fornecedores, Cartoes_de_Credito, Contas_Correntes and Movimentacoes_em_Cartoes_de_Credito each
 * appear twice, each collection pairing with a separate relationship.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Plano_de_Contas
    {
        public Plano_de_Contas()
        {
            // All twenty collections are created here. A collection left out would stay null, and
            // calling Add on it would throw. A HashSet also ignores a second add of the same
            // instance.
            this.Boletim_de_Caixa = new HashSet<Boletim_de_Caixa>();
            Fornecedores_Servico = new HashSet<Fornecedores>();
            this.Fornecedores = new HashSet<Fornecedores>();
            this.Cartoes_de_Credito = new HashSet<Cartoes_de_Credito>();
            Cartoes_de_Credito_Juros = new HashSet<Cartoes_de_Credito>();
            this.Contas_a_Pagar = new HashSet<Contas_a_Pagar>();
            this.Contas_Correntes = new HashSet<Contas_Correntes>();
            Contas_Correntes_Custodia = new HashSet<Contas_Correntes>();
            this.Funcionarios = new HashSet<Funcionarios>();
            Grupos_Custo = new HashSet<Grupos>();
            Grupos_Estoque = new HashSet<Grupos>();
            Grupos_Venda = new HashSet<Grupos>();
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Lista_Entradas_Produtos = new HashSet<Lista_Entradas_Produtos>();
            this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
            Movimentacoes_em_Cartoes_de_Credito_Juros = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
            this.Movimentacoes_em_Cheques = new HashSet<Movimentacoes_em_Cheques>();
            Tanques_Custo = new HashSet<Tanques>();
            Tanques_Estoque = new HashSet<Tanques>();
            Tanques_Venda = new HashSet<Tanques>();
        }

        /// <summary>
        /// Holds at most 12 characters. It is not marked Required, so validation accepts null.
        /// </summary>
        [StringLength(12)]
        public string Codigo { get; set; }
        public bool Básico { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only text, and StringLength caps the value
        /// at 30 characters. Both checks must pass for validation to succeed.
        /// </summary>
        [Required, StringLength(30)]
        public string Descrição { get; set; }
        public bool Supervisor { get; set; }
        public bool SemPartida { get; set; }
        public bool Desativado { get; set; }
        /// <summary>
        /// Nullable, so a row that has never been stamped holds null rather than a default date.
        /// </summary>
        public DateTime? SynchPS_Stamp { get; set; }

        public virtual ICollection<Boletim_de_Caixa> Boletim_de_Caixa { get; set; }
        /// <summary>
        /// Fornecedores_Servico and Fornecedores hold the same element type. Naming conventions
        /// cannot tell two such relationships apart, so each collection must be matched to its own
        /// foreign key in the mapping to fill correctly.
        /// </summary>
        public virtual ICollection<Fornecedores> Fornecedores_Servico { get; set; }
        public virtual ICollection<Fornecedores> Fornecedores { get; set; }
        public virtual ICollection<Funcionarios> Funcionarios { get; set; }
        public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito_Juros { get; set; }
        public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }
        public virtual ICollection<Contas_a_Pagar> Contas_a_Pagar { get; set; }
        public virtual ICollection<Contas_Correntes> Contas_Correntes { get; set; }
        public virtual ICollection<Contas_Correntes> Contas_Correntes_Custodia { get; set; }
        public virtual ICollection<Grupos> Grupos_Custo { get; set; }
        public virtual ICollection<Grupos> Grupos_Estoque { get; set; }
        public virtual ICollection<Grupos> Grupos_Venda { get; set; }
        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }
        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito_Juros { get; set; }
        public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }
        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Lista_Entradas_Produtos> Lista_Entradas_Produtos { get; set; }
        public virtual ICollection<Tanques> Tanques_Custo { get; set; }
        public virtual ICollection<Tanques> Tanques_Estoque { get; set; }
        public virtual ICollection<Tanques> Tanques_Venda { get; set; }
    }
}
