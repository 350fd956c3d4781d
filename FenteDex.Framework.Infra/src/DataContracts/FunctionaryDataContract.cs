/*
 * Defines three serializable records: FunctionaryInfo with personal, contact and reference data,
 * JobTitleInfo, and IdentFIDCardInfo. DataContractSerializer carries every [DataMember] property
 * under its own name, so renaming one changes the serialized form. The types hold no object
 * references to each other. FunctionaryInfo keeps only the scalar JobTitleID and the string
 * IdentFID.
 */
using System;
using System.Runtime.Serialization;

// classes que precisam ser enviadas, recebidas e persistidas em algum momento
namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class FunctionaryInfo
    {        
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string District { get; set; }
        [DataMember]
        public string Cep { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string Client { get; set; }
        /// <summary>
        /// Comission is double? while Salary and ValueLastSale are decimal?. C# has no implicit
        /// conversion between double and decimal, so combining them needs an explicit cast such as
        /// (decimal)Comission.Value.
        /// </summary>
        [DataMember]
        public double? Comission { get; set; }
        [DataMember]
        public string Cpf { get; set; }

        /// <summary>
        /// All three dates are nullable, so a record without one carries null rather than
        /// DateTime.MinValue, and callers must test HasValue before reading Value.
        /// </summary>
        [DataMember]
        public DateTime? DateCadastre { get; set; }
        [DataMember]
        public DateTime? DateBirth { get; set; }
        [DataMember]
        public DateTime? DateLastSale { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string AccountPlan { get; set; }
        [DataMember]
        public string Observation { get; set; }
        [DataMember]
        public string RG { get; set; }
        [DataMember]
        public decimal? Salary { get; set; }
        [DataMember]
        public string Phone1 { get; set; }
        [DataMember]
        public string UF { get; set; }
        [DataMember]
        public decimal? ValueLastSale { get; set; }
        /// <summary>
        /// As a [DataMember], Password is written out with every serialized FunctionaryInfo in the
        /// same way as the other fields.
        /// </summary>
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// Nullable int: comparing it with an int uses lifted equality, so a null JobTitleID
        /// compared with 0 gives false and matches no code at all.
        /// </summary>
        [DataMember]
        public int? JobTitleID { get; set; }
        
        /// <summary>
        /// bool? gives three states, true, false and null, so each check must decide how null
        /// counts; Off == true treats null as not off.
        /// </summary>
        [DataMember]
        public bool? Off { get; set; }
        [DataMember]
        public string MailBox { get; set; }
        [DataMember]
        public string OtherFormsContact { get; set; }
        [DataMember]
        public string Complement { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string HomePage { get; set; }
        [DataMember]
        public string Phone2 { get; set; }
        [DataMember]
        public string Cell1 { get; set; }
        [DataMember]
        public string Cell2 { get; set; }
        [DataMember]
        public string CommercialReferenceName { get; set; }
        [DataMember]
        public string CommercialReferenceContact { get; set; }
        [DataMember]
        public string CommercialReferencePhone { get; set; }
        [DataMember]
        public string PersonalReferenceName { get; set; }
        [DataMember]
        public string PersonalReferencePhone { get; set; }
        [DataMember]
        public string ProfessionalReferenceName { get; set; }
        [DataMember]
        public string ProfessionalReferenceContact { get; set; }
        [DataMember]
        public string ProfessionalReferencePhone { get; set; }
        [DataMember]
        public string ProfessionalReferenceUF { get; set; }
        [DataMember]
        public string ProfessionalReferenceCity { get; set; }
        [DataMember]
        public string IdentFID { get; set; }
        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }

    [DataContract]
    public class JobTitleInfo
    {
        [DataMember]
        public int Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// IsTicketCollector is bool? and can be null, while IsDeliveryman is a plain bool that
        /// reads false when unset.
        /// </summary>
        [DataMember]
        public bool? IsTicketCollector { get; set; }
        [DataMember]
        public bool IsDeliveryman { get; set; }
    }

    [DataContract]
    public class IdentFIDCardInfo
    {
        [DataMember]
        public bool? Off { get; set; }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public bool? IsAddConcentrator { get; set; }
        [DataMember]
        public string Level { get; set; }
        [DataMember]
        public string Permission { get; set; }
        [DataMember]
        public string PositionMemory { get; set; }
        /// <summary>
        /// Nullable, so null and 0 are distinct values here.
        /// </summary>
        [DataMember]
        public int? QuantityOpenSupply { get; set; }
        /// <summary>
        /// IDSys is an int while ID is a string; they are separate members, and nothing in this
        /// class keeps them related.
        /// </summary>
        [DataMember]
        public int IDSys { get; set; }
    }
}
