/*
 * Activation entry for a contracted software, recording the entity and software ids, a movement
 * timestamp and its own id, with links to the contract, a product activation and license audit
 * records.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.Admin.ContextModel.TechAdmin {
    public class R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes {

        /// <summary>
        /// The audit collection starts empty, so it is not null right after construction.
        /// </summary>
        public R007_SoftwareDasEntidadeDeRelacionamentos_Ativacoes() {
            this.S003_WSLicenseAuditoria = new HashSet<S003_WSLicenseAuditoria>();
        }

        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public DateTime R007_DataHora_Movimento { get; set; }

        public int R007_ID { get; set; }

        public virtual R004_EntidadesDeRelacionamentos_SoftwaresComercializados R004_EntidadesDeRelacionamentos_SoftwaresComercializados { get; set; }
        public virtual T004_AtivacoesDeProdutos T004_AtivacoesDeProdutos { get; set; }

        public virtual ICollection<S003_WSLicenseAuditoria> S003_WSLicenseAuditoria { get; set; }

    }
}
