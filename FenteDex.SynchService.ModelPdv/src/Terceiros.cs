/*
 * Entity holding Código, Nome, CGC, CPF, RG, IE, address fields, three phones, FAX, HP, e-mail and
 * OBS, plus the last movement date and value and a Desativado flag. It has collections of
 * Terceiros___Abastecimentos, Terceiros___Estoque and Saldo_em_Estoque___Combustíveis.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.Collections.Generic;
    
    public partial class Terceiros
    {
        /// <summary>
        /// The collections start empty, so related rows can be added to a new instance without a
        /// null check.
        /// </summary>
        public Terceiros()
        {
            this.Terceiros___Abastecimentos = new HashSet<Terceiros___Abastecimentos>();
            this.Terceiros___Estoque = new HashSet<Terceiros___Estoque>();
            this.Saldo_em_Estoque___Combustíveis = new HashSet<Saldo_em_Estoque___Combustíveis>();
        }
    
        /// <summary>
        /// Código is a string with no Key attribute in this class, unlike the string keys in
        /// Tanques and Turnos.
        /// </summary>
        public string Código { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public string Cidade { get; set; }
        public string Contato { get; set; }
        public string CPF { get; set; }
        public Nullable<System.DateTime> Data_Cadastro { get; set; }
        public Nullable<System.DateTime> Data_Último_Movimento { get; set; }
        public string EMail { get; set; }
        public string Endereço { get; set; }
        public string FAX { get; set; }
        public string HP { get; set; }
        public string IE { get; set; }
        public string Nome { get; set; }
        public string OBS { get; set; }
        public string RG { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// Valor_Último_Movimento is a nullable decimal, so the amount stays exact and an absent
        /// value is null rather than 0.
        /// </summary>
        public Nullable<decimal> Valor_Último_Movimento { get; set; }
        /// <summary>
        /// Desativado is nullable, so null is a third state beside true and false and callers must
        /// handle it.
        /// </summary>
        public Nullable<bool> Desativado { get; set; }
    
        public virtual ICollection<Terceiros___Abastecimentos> Terceiros___Abastecimentos { get; set; }
        public virtual ICollection<Terceiros___Estoque> Terceiros___Estoque { get; set; }
        public virtual ICollection<Saldo_em_Estoque___Combustíveis> Saldo_em_Estoque___Combustíveis { get; set; }
    }
}
