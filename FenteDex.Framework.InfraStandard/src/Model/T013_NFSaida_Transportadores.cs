/*
 * Entity with carrier and volume data for one note, keyed by T013_ID with IDNF and linked to one
 * NotasFiscais_Movimentos row. Every field other than the two ids is nullable or an optional
 * string, so a row may hold only its ids.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System.ComponentModel.DataAnnotations;

    public partial class T013_NFSaida_Transportadores
    {
        public int T013_ID { get; set; }

        public int IDNF { get; set; }

        /// <summary>
        /// Nullable int; null is distinct from 0, so readers must check HasValue before using it.
        /// </summary>
        public int? T013_ModalidadeDoFrete { get; set; }

        [StringLength(60)]
        public string T013_Transportador_Bairro { get; set; }

        [StringLength(10)]
        public string T013_Transportador_CEP { get; set; }

        [StringLength(20)]
        public string T013_Transportador_CodigoANTT { get; set; }

        [StringLength(60)]
        public string T013_Transportador_Complemento { get; set; }

        [StringLength(18)]
        public string T013_Transportador_CPFCNPJ { get; set; }

        [StringLength(100)]
        public string T013_Transportador_Endereco { get; set; }

        [StringLength(30)]
        public string T013_Transportador_IE { get; set; }

        [StringLength(60)]
        public string T013_Transportador_Municipio { get; set; }

        [StringLength(10)]
        public string T013_Transportador_Numero { get; set; }

        /// <summary>
        /// The plate allows at most 8 characters and its UF at most 2; longer values fail
        /// validation.
        /// </summary>
        [StringLength(8)]
        public string T013_Transportador_Placa { get; set; }

        [StringLength(2)]
        public string T013_Transportador_PlacaUF { get; set; }

        [StringLength(100)]
        public string T013_Transportador_RazaoSocial { get; set; }

        [StringLength(2)]
        public string T013_Transportador_UF { get; set; }

        [StringLength(60)]
        public string T013_Volume_Especie { get; set; }

        [StringLength(60)]
        public string T013_Volume_Marca { get; set; }

        [StringLength(60)]
        public string T013_Volume_Numero { get; set; }

        /// <summary>
        /// Weights are nullable doubles; null means no value was given, not zero.
        /// </summary>
        public double? T013_Volume_PesoBruto { get; set; }

        public double? T013_Volume_PesoLiquido { get; set; }

        public int? T013_Volume_Quantidade { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }
    }
}
