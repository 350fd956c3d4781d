using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Modelo_Notas_Fiscais
    {
        public Modelo_Notas_Fiscais()
        {
            // The collections are created here so that a new instance never holds null
            // collections.
            this.NotasFiscais_Movimentos = new HashSet<NotasFiscais_Movimentos>();
            this.T006_CupomNominalPorMovimento = new HashSet<T006_CupomNominalPorMovimento>();
            this.T010_NumerosDeNFEmitidas = new HashSet<T010_NumerosDeNFEmitidas>();
        }

        /// <summary>
        /// The attribute applies to Codigo despite the blank line. The code is limited to 6
        /// characters and is not Required.
        /// </summary>
        [StringLength(6)]

        public string Codigo { get; set; }

        [Required, StringLength(30)]
        public string Descrição { get; set; }

        public DateTime? Data_Cadastro { get; set; }

        public bool? Desativado { get; set; }

        [Required, StringLength(2)]
        public string Modelo { get; set; }

        [Required, StringLength(15)]
        public string Serie { get; set; }

        public bool IsNFEletronica { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets an empty sub-series pass validation, while null is still
        /// rejected. Up to 2 characters are allowed.
        /// </summary>
        [Required(AllowEmptyStrings = true), StringLength(2)]
        public string SubSerie { get; set; }
        /// <summary>
        /// Maps the logo bytes to an image column. The attribute applies to Logotipo even though
        /// the doc comment comes between them.
        /// </summary>
        [Column(TypeName = "image")]

        /// <summary>
        /// Imagem da logomarca que constará no NF-e.
        /// </summary>
        public Byte[] Logotipo { get; set; }

        public int QtdeCopiasNFe { get; set; }

        public bool IsImprimirFPGT { get; set; }

        /// <summary>
        /// Se o modelo é destinado ao módulo para impressora igual SCAN.
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// Se deve imprimir e pesquisar o valor do IBPTAX no documento fiscal eletrônico.
        /// </summary>
        public bool IsImprimirIBPTAX { get; set; }

        /// <summary>
        /// Valida se é a opção de enviar Cancelamento ou Documento Auxiliar (DANFE).
        /// </summary>
        public bool IsEmitirViaCancelamento { get; set; }

        public bool IsEnviarViaCancelamento { get; set; }

        public bool IsRecepcaoSincrona { get; set; }
        public bool IsNFCe { get; set; }
        public bool IsImprimir80mm { get; set; }

        /// <summary>
        /// No length limit is set, so validation accepts any text length here.
        /// </summary>
        public string RejeicoesOffLine { get; set; }

        public int PrazoCancelamento { get; set; }
        /// <summary>
        /// Required single character that goes with PrazoCancelamento. It must be set for a
        /// template to pass validation.
        /// </summary>
        [Required, StringLength(1)]
        public string TipoPrazoCancelamento { get; set; }

        public bool IsShowSeller { get; set; }

        /// <summary>
        /// Limited to 40 characters.
        /// </summary>
        [StringLength(40)]
        public string MacTerminalPOS { get; set; }
        public bool IsSAT { get; set; }

        /// <summary>
        /// Identifica se a nota fiscal eletrônica do modelo utilizado é de CTe.
        /// </summary>
        public bool IsCTe { get; set; }

        /// <summary>
        /// Identifica se a nota fiscal eletrônica do modelo utilizado é de MDFe.
        /// </summary>
        public bool IsMDFe { get; set; }
        public bool IsNFCeContingencia { get; set; }

        public virtual ICollection<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }
        public virtual ICollection<T006_CupomNominalPorMovimento> T006_CupomNominalPorMovimento { get; set; }
        public virtual ICollection<T010_NumerosDeNFEmitidas> T010_NumerosDeNFEmitidas { get; set; }

    }


}
