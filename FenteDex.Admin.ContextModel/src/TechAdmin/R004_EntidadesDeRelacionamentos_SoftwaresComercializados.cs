/*
 * Entity for software contracted by an entity, holding contract file fields, copy and day limits,
 * build information and links to its financial record and activations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class R004_EntidadesDeRelacionamentos_SoftwaresComercializados {

        /// <summary>
        /// Starts the activations collection empty so callers can add to a new instance without a
        /// null check.
        /// </summary>
        public R004_EntidadesDeRelacionamentos_SoftwaresComercializados() {
            this.R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes = new HashSet<R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes>();
        }

        /// <summary>
        /// Together these two ids form the key, reused by the financial and activation rows.
        /// </summary>
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }

        public string R004_ArquivoContrato { get; set; }
        public string R004_ArquivoDeclaracaoConjunta { get; set; }
        public string R004_ArquivoLayout { get; set; }

        /// <summary>
        /// Nullable shorts matching the optional columns; values above 32767 do not fit.
        /// </summary>
        public Int16? R004_QuantidadeDeCopias { get; set; }
        public Int16? R004_QuantidadeDeDiasALiberar { get; set; }

        public string R004_Build { get; set; }
        public DateTime? R004_BuildDataHora { get; set; }


        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }

        public virtual R006_SobreFinanceiro R006_SobreFinanceiro { get; set; }
        public virtual ICollection<R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes> R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes { get; set; }

    }
}
