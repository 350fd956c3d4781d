/*
 * ProdutosPerigosos row that can belong to a T023_CTe or a T015_NFSaida_NFReferenciada row, both
 * through nullable keys, with descriptive text fields and quantity figures.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T046_CT_ProdutosPerigosos
    {
        public int T046_ID { get; set; }
        public Nullable<int> T023_ID { get; set; }
        public Nullable<int> T015_ID { get; set; }
        [StringLength(150)]
        public string T046_NomeApropriado { get; set; }
        [StringLength(40)]
        public string T046_ClasseRisco { get; set; }
        [StringLength(6)]
        public string T046_GrupoEmbalagem { get; set; }
        /// <summary>
        /// Non-nullable, so a new object carries 0 here until set; T046_QtdeTotalProduto also reads
        /// 0, while T046_QtdeTotalVolume can be null.
        /// </summary>
        public int T046_NumeroONU { get; set; }
        [StringLength(60)]
        public string T046_UnidadeMedida { get; set; }
        public double T046_QtdeTotalProduto { get; set; }
        public Nullable<double> T046_QtdeTotalVolume { get; set; }

        // navigation properties
        public virtual T015_NFSaida_NFReferenciada T015_NFSaida_NFReferenciada { get; set; }
        public virtual T023_CTe T023_CTe { get; set; }
    }
}
