/*
 * Holds one C006 row: its identity key, text and flag columns, an optional parent reference, and
 * the collections of children and dependent rows that C006Configuration maps. ToString yields
 * C006_Descricao, so the row shows as its description wherever it is turned into text.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    public class C006_SoftwaresComercializados
    {
        public C006_SoftwaresComercializados()
        {
            // Every navigation collection starts as an empty set, so code can add children or
            // dependent rows to a new instance without null checks.
            C006_SoftwaresComercializadosFilhos = new HashSet<C006_SoftwaresComercializados>();
            this.C013_WSSugestoes = new HashSet<C013_WSSugestoes>();
            this.C033_BaseConhecimento = new HashSet<C033_BaseConhecimento>();
            this.R004_EntidadesDeRelacionamentos_SoftwaresComercializados = new HashSet<R004_EntidadesDeRelacionamentos_SoftwaresComercializados>();
            this.R008_ER_SC_Modules = new HashSet<R008_ER_SC_Modules>();
            this.R014_TitulosXClienteXSoftware = new HashSet<R014_TitulosXClienteXSoftware>();
            this.S016_Sistema_Status = new HashSet<S016_Sistema_Status>();
            this.T013_SolicitacoesDesenvolvimento = new HashSet<T013_SolicitacoesDesenvolvimento>();
	    }

        public string C006_Build { get; set; }

        public string C006_Descricao { get; set; }

        public string C006_Emails { get; set; }

        public bool C006_GeraFinanceiro { get; set; }

        public Nullable<System.Guid> C006_Guid_Sistema { get; set; }

        public int C006_ID { get; set; }

        /// <summary>
        /// Null for a top-level row; otherwise holds the C006_ID of its parent, which the
        /// C006SoftwaresComercializados navigation below points to.
        /// </summary>
        public Nullable<int> C006_Parente_ID { get; set; }

        public string C006_Versao { get; set; }

        public string C006_ServiceName { get; set; }

        /// <summary>
        /// Parent side of the self-reference; its inverse is the parent's
        /// C006_SoftwaresComercializadosFilhos collection.
        /// </summary>
        public virtual C006_SoftwaresComercializados C006SoftwaresComercializados { get; set; }

        public virtual ICollection<C006_SoftwaresComercializados> C006_SoftwaresComercializadosFilhos { get; set; }

        public virtual ICollection<C013_WSSugestoes> C013_WSSugestoes { get; set; }

        public virtual ICollection<C033_BaseConhecimento> C033_BaseConhecimento { get; set; }

        public virtual ICollection<R004_EntidadesDeRelacionamentos_SoftwaresComercializados> R004_EntidadesDeRelacionamentos_SoftwaresComercializados { get; set; }

        public virtual ICollection<R008_ER_SC_Modules> R008_ER_SC_Modules { get; set; }

        public virtual ICollection<R014_TitulosXClienteXSoftware> R014_TitulosXClienteXSoftware { get; set; }

        public virtual ICollection<S016_Sistema_Status> S016_Sistema_Status { get; set; }

        public virtual ICollection<T013_SolicitacoesDesenvolvimento> T013_SolicitacoesDesenvolvimento { get; set; }
    	public override string ToString()
		{
			// Returns null if the description has not been set.
			return C006_Descricao;
		}
	}
}
