using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Cadastro de clientes para emissão de nota fiscal.
    /// </summary>
    public class NotasFiscais_Clientes
    {
        /// <summary>
        /// Sets every navigation collection to an empty set so that new customers can receive
        /// invoices and CT-e links before they are saved.
        /// </summary>
        public NotasFiscais_Clientes()
        {
            // Invoices issued to this customer. The inverse side is
            // NotasFiscais_Movimentos.NotasFiscais_Clientes, and the link is made through
            // Codigo_Cliente.
            this.NotasFiscais_Movimentos = new HashSet<NotasFiscais_Movimentos>();
            // The four CT-e collections all hold T023_CTe. Each one is a separate relationship for
            // a separate role (taker, sender, dispatcher, receiver). The same CT-e can therefore
            // show up in more than one of them for the same customer.
            this.T023_CTe_Tomador = new HashSet<T023_CTe>();
            // The sender role, kept separate from the taker role so that the mapping can tell the
            // two foreign keys apart.
            this.T023_CTe_Remetente = new HashSet<T023_CTe>();
            // The dispatcher role in CT-e documents.
            this.T023_CTe_Expedidor = new HashSet<T023_CTe>();
            // The receiver role in CT-e documents.
            this.T023_CTe_Recebedor = new HashSet<T023_CTe>();
        }

        /// <summary>
        /// Código da cliente.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Razão social do cliente.
        /// </summary>
        [StringLength(100)]
        public string RazaoSocial { get; set; }

        /// <summary>
        /// Nome fantasia do cliente.
        /// </summary>
        [StringLength(100)]
        public string NomeFantasia { get; set; }

        /// <summary>
        /// CPF ou CNPJ do cliente.
        /// </summary>
        [Required]
        [StringLength(18)]
        public string CPF_CNPJ { get; set; }

        /// <summary>
        /// Enderço do cliente.
        /// </summary>
        [StringLength(100)]
        public string Endereco { get; set; }

        /// <summary>
        /// Bairro do cliente.
        /// </summary>
        [StringLength(60)]
        public string Bairro { get; set; }

        /// <summary>
        /// CEP do cliente.
        /// </summary>
        [StringLength(10)]
        public string CEP { get; set; }

        /// <summary>
        /// Cidade do cliente.
        /// </summary>
        [StringLength(60)]
        public string Municipio { get; set; }

        /// <summary>
        /// Telefone do cliente.
        /// </summary>
        [StringLength(15)]
        public string Telefone { get; set; }

        /// <summary>
        /// Unidade federativa do cliente.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [StringLength(2)]
        public string UF { get; set; }

        /// <summary>
        /// Inscrição estadual do cliente.
        /// </summary>
        [StringLength(15)]
        public string IE { get; set; }

        /// <summary>
        /// Complemento do endereço do cliente.
        /// </summary>
        [StringLength(100)]
        public string Complemento { get; set; }

        /// <summary>
        /// Número do endereço do cliente.
        /// </summary>
        [StringLength(20)]
        public string Numero { get; set; }

        /// <summary>
        /// Endereço de e-mail.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string EMail { get; set; }

        /// <summary>
        /// Verdadeiro se cliente é contribuinte de ICMS.
        /// </summary>
        public bool IsContribuinteICMS { get; set; }

        /// <summary>
        /// Data da última sincronização pelo Synch.
        /// </summary>
        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        /// <summary>
        /// Virtual so that an ORM can load it lazily. It starts empty from the constructor.
        /// </summary>
        public virtual ICollection<NotasFiscais_Movimentos> NotasFiscais_Movimentos { get; set; }

        /// <summary>
        /// CT-e documents in which this customer is the taker. This must stay paired with the
        /// matching foreign key on T023_CTe.
        /// </summary>
        public virtual ICollection<T023_CTe> T023_CTe_Tomador { get; set; }

        /// <summary>
        /// CT-e documents in which this customer is the sender.
        /// </summary>
        public virtual ICollection<T023_CTe> T023_CTe_Remetente { get; set; }

        /// <summary>
        /// CT-e documents in which this customer is the dispatcher.
        /// </summary>
        public virtual ICollection<T023_CTe> T023_CTe_Expedidor { get; set; }

        /// <summary>
        /// CT-e documents in which this customer is the receiver.
        /// </summary>
        public virtual ICollection<T023_CTe> T023_CTe_Recebedor { get; set; }
    }
}
