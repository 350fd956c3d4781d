using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Movimentos de automação do abastecimento.
    /// </summary>
    public class Movimentacoes_em_Vendas_Automacao
    {
        /// <summary>
        /// Starts the reservation collection as an empty set. This lets callers add reservations to
        /// a new, unsaved record without a null check. It also ensures that a freshly created
        /// instance never has a null collection.
        /// </summary>
        public Movimentacoes_em_Vendas_Automacao()
        {
            // HashSet uses reference equality for entities that do not override Equals, so adding
            // the same instance twice still leaves one entry.
            this.L034_ReservaAbastecimento = new HashSet<L034_ReservaAbastecimento>();
        }

        /// <summary>
        /// ID do registro.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Quantidade de produtos vendidos.
        /// </summary>
        public Nullable<double> Qtde { get; set; }

        /// <summary>
        /// Data do movimento.
        /// </summary>
        public Nullable<System.DateTime> Data_Movimento { get; set; }

        /// <summary>
        /// Hora do movimento.
        /// </summary>
        public Nullable<System.DateTime> Hora_Movimento { get; set; }

        /// <summary>
        /// Verdadeiro se esse movimento está marcado como venda processada no ECF.
        /// </summary>
        public Nullable<bool> Venda { get; set; }

        /// <summary>
        /// Número do ECF efetuada a venda.
        /// </summary>
        public Nullable<int> ECF { get; set; }

        /// <summary>
        /// ID da bomba.
        /// </summary>
        [StringLength(3)]
        public string Bomba { get; set; }

        /// <summary>
        /// Verdadeiro se o movimento está na tabela temporária de Buffer.
        /// </summary>
        public Nullable<bool> IsBuffer { get; set; }

        /// <summary>
        /// Leitura do encerrante.
        /// </summary>
        public Nullable<double> Encerrante { get; set; }

        /// <summary>
        /// Preço de venda por litro.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorPorLitro { get; set; }

        /// <summary>
        /// Valor total do abastecimento.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorTotalDaVenda { get; set; }

        /// <summary>
        /// ID do cliente de automação para fidelização/identificação.
        /// </summary>
        [StringLength(20)]
        public string IDIdentFID { get; set; }

        /// <summary>
        /// Verdadeiro se o registro de combustível é prestado a conta.
        /// </summary>
        public bool IsPrestadoConta { get; set; }

        /// <summary>
        /// Verdadeiro se o abastecimento foi utilizado/confirmado no PDV.
        /// </summary>
        public bool IsUtilizado { get; set; }

        /// <summary>
        /// Tipo de uso: V (venda), N (nota fiscal), T (transferência).
        /// </summary>
        [StringLength(1)]
        public string TipoDeUso { get; set; }

        /// <summary>
        /// ID da venda no PDV
        /// </summary>
        public Nullable<int> IDVenda { get; set; }

        /// <summary>
        /// ID do funcionário responsável pelo abastecimento.
        /// </summary>
        [StringLength(6)]
        public string IDFuncionario { get; set; }

        /// <summary>
        /// ID do cliente que recebeu este abastecimento.
        /// </summary>
        [StringLength(6)]
        public string IDCliente { get; set; }

        /// <summary>
        /// ID da bomba utilizada no abastecimento.
        /// </summary>
        [StringLength(3)]
        public string IDBomba { get; set; }

        /// <summary>
        /// ID do tanque utilizado no abastecimento.
        /// </summary>
        [StringLength(3)]
        public string IDTanque { get; set; }

        /// <summary>
        /// Leitura do encerrante inicial.
        /// </summary>
        public Nullable<double> EncerranteInicial { get; set; }

        /// <summary>
        /// ID do ECF.
        /// </summary>
        public Nullable<int> IDECF { get; set; }

        /// <summary>
        /// COO do cupom.
        /// </summary>
        public Nullable<int> COO { get; set; }

        /// <summary>
        /// Texto retornado pela bomba setado pela automação.
        /// </summary>
        [StringLength(200)]
        public string StringAbastecimento { get; set; }

        /// <summary>
        /// Valor de custo de abastecimento.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal ValorCusto { get; set; }

        /// <summary>
        /// Verdadeiro se o item for marcado na venda PDV e Modelo 2 Monitoramento.
        /// </summary>
        public Nullable<bool> IsPDVChecked { get; set; }

        /// <summary>
        /// Nullable, unlike ValorPorLitro. Null means no original price per litre was recorded.
        /// This lets callers tell "not captured" apart from a price of zero.
        /// </summary>
        public Nullable<decimal> ValorPorLitroOriginal { get; set; }

        /// <summary>
        /// ID do cliente da automação.
        /// </summary>
        [StringLength(20)]
        public string IDIdentFID_Cliente { get; set; }

        /// <summary>
        /// ID do caixeiro.
        /// </summary>
        [StringLength(6)]
        public string IDCaixeiro { get; set; }

        /// <summary>
        /// Data da última sincronização pelo Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
        
        /// <summary>
        /// Identificador único do GUID desse regisro.
        /// </summary>
        public System.Guid Synch_ID { get; set; }

        /// <summary>
        /// Data da última exportação para o local, site e/ou filial do Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }

        /// <summary>
        /// Navigation to the pump. It is virtual for proxy loading. This class has two pump codes,
        /// Bomba and IDBomba, each limited to 3 characters, and which one the mapping uses as the
        /// key is decided outside this class.
        /// </summary>
        public virtual Bombas Bombas { get; set; }

        /// <summary>
        /// Navigation to the fiscal printer. IDECF and ECF are both nullable ints, so this
        /// navigation may be null for a fuelling that has not gone through a fiscal printer.
        /// </summary>
        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        /// <summary>
        /// Navigation to the employee. It is matched through a 6-character ID, either IDFuncionario
        /// or IDCaixeiro, depending on the mapping.
        /// </summary>
        public virtual Funcionarios Funcionarios { get; set; }

        /// <summary>
        /// Reservations linked to this fuelling. The constructor sets this to an empty set, but the
        /// setter accepts null, so code that replaces the collection must not leave it null.
        /// </summary>
        public virtual ICollection<L034_ReservaAbastecimento> L034_ReservaAbastecimento { get; set; }
    }
}
