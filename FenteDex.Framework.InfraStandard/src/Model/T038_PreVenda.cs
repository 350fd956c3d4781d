/*
 * Pre-sale row tied to a nozzle, pump and tank, holding product codes, meter readings and money
 * amounts as plain properties with validation limits, and no logic runs in the class. Quantities
 * and encerrante readings are nullable doubles, so an absent reading stays null instead of
 * becoming zero. The two price fields are non-nullable decimals stored in money columns and read 0
 * on a new object until assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de Pre-Venda dos Postos
    /// </summary>
    public class T038_PreVenda
    {
        public int T038_ID { get; set; }

        [Required]
        [StringLength(14)]
        public string T038_CodigoProduto { get; set; }

        /// <summary>
        /// Combustivel do Bico 
        /// </summary>
        [Required]
        [StringLength(14)]
        public string T038_IDProduto { get; set; }

        /// <summary>
        /// Single-character field: StringLength(1) rejects anything longer than one character, and
        /// Required also rejects null or empty.
        /// </summary>
        [Required]
        [StringLength(1)]
        public string T038_Tipo { get; set; }
        public Nullable<double> T038_Qtde { get; set; }

        public Nullable<double> T038_EncerranteInicial { get; set; }
        public Nullable<double> T038_Encerrante { get; set; }
        [Column(TypeName = "money")]
        public decimal T038_ValorUnitario { get; set; }
        [Column(TypeName = "money")]
        public decimal T038_ValorVenda { get; set; }
        public Nullable<System.DateTime> T038_DataMovimento { get; set; }
        public Nullable<System.DateTime> T038_HoraMovimento { get; set; }
        public Nullable<bool> T038_IsVenda { get; set; }
        [StringLength(1)]
        public string T038_TipoDeUso { get; set; }
        public Nullable<int> T038_IDVenda { get; set; }

        /// <summary>
        /// These limits bound the text only, so a 7-character value here fails the 6-character
        /// limit when validated.
        /// </summary>
        [StringLength(6)]
        public string T038_IDFuncionario { get; set; }
        [StringLength(20)]
        public string T038_IDIdentFID { get; set; }
        [StringLength(20)]
        public string T038_CPFCNPJ { get; set; }

        public Nullable<double> T038_KM { get; set; }
        [StringLength(10)]
        public string T038_Placa { get; set; }

        /// <summary>
        /// Codigo do bico fisico
        /// </summary>
        [StringLength(3)]
        public string T038_IDBico { get; set; }

        /// <summary>
        /// Codigo da bomba
        /// </summary>
        [StringLength(3)]
        public string T038_IDBomba { get; set; }

        /// <summary>
        /// Codigo do tanque
        /// </summary>
        [StringLength(3)]
        public string T038_IDTanque { get; set; }
    }
}
