/*
 * Carries one invoice layout and printing setup as a data contract. Most members are nullable ints
 * set out in runs, each a QuantityLines member followed by Col members, plus two QuantityCharacter
 * members; null means no value was sent. The later members (flags, font, logo, copies and
 * cancellation term) are mostly non-nullable, so they fall back to false, 0 or null when their
 * element is missing, because none is marked required. No Order is set, so the wire order is
 * alphabetical, not the order written here.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    [DataContract]
    public class ModelInvoiceInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Nullable like the other count and position members, and the class supplies no default,
        /// so any consumer must decide what a null means.
        /// </summary>
        [DataMember]
        public int? QuantityLinesES { get; set; }

        [DataMember]
        public int? ColOutput { get; set; }

        [DataMember]
        public int? ColInput { get; set; }

        [DataMember]
        public int? QuantityLinesNatureOperation { get; set; }

        [DataMember]
        public int? ColNatureOperation { get; set; }

        [DataMember]
        public int? ColCFOP { get; set; }

        [DataMember]
        public int? ColIeSt { get; set; }

        /// <summary>
        /// No range is enforced on any Col or QuantityLines value; zero, negative or overlapping
        /// values pass through unchanged.
        /// </summary>
        [DataMember]
        public int? QuantityLinesCompanyName { get; set; }

        [DataMember]
        public int? ColCompanyName { get; set; }

        [DataMember]
        public int? ColCnpjCpf { get; set; }

        [DataMember]
        public int? ColDateEmission { get; set; }

        [DataMember]
        public int? QuantityLinesAddress { get; set; }

        [DataMember]
        public int? ColAddress { get; set; }

        [DataMember]
        public int? ColDistrict { get; set; }

        [DataMember]
        public int? ColCep { get; set; }

        [DataMember]
        public int? ColDateOutput { get; set; }

        [DataMember]
        public int? QuantityLinesCity { get; set; }

        [DataMember]
        public int? ColCity { get; set; }

        [DataMember]
        public int? ColPhone { get; set; }

        [DataMember]
        public int? ColUF { get; set; }

        [DataMember]
        public int? ColIE { get; set; }

        [DataMember]
        public int? ColHourOutput { get; set; }

        [DataMember]
        public int? QuantityLinesItemsSold { get; set; }

        [DataMember]
        public int? ColCodeProduct { get; set; }

        [DataMember]
        public int? ColDescriptionProduct { get; set; }

        [DataMember]
        public int? ColTaxSituation { get; set; }

        [DataMember]
        public int? ColUnit { get; set; }

        [DataMember]
        public int? ColQuantity { get; set; }

        [DataMember]
        public int? ColUnitaryValue { get; set; }

        [DataMember]
        public int? ColTotalValue { get; set; }

        [DataMember]
        public int? ColAliquot { get; set; }

        /// <summary>
        /// A QuantityCharacter member and a QuantityLines member sit side by side here, and nothing
        /// in this class checks one against the other.
        /// </summary>
        [DataMember]
        public int? QuantityCharacterProductDescription { get; set; }

        [DataMember]
        public int? QuantityLinesProductDescription { get; set; }

        [DataMember]
        public int? QuantityLinesBaseICMS { get; set; }

        [DataMember]
        public int? ColIcmsBaseCalculation { get; set; }

        [DataMember]
        public int? ColIcmsValue { get; set; }

        [DataMember]
        public int? ColBaseIcmsReplacementCalculation { get; set; }

        [DataMember]
        public int? ColIcmsReplacementValue { get; set; }

        [DataMember]
        public int? ColTotalValueProduct { get; set; }

        [DataMember]
        public int? QuantityLinesValueFreight { get; set; }

        [DataMember]
        public int? ColValueFreight { get; set; }

        [DataMember]
        public int? ColValueInsurance { get; set; }

        [DataMember]
        public int? ColOthersExpenses { get; set; }

        [DataMember]
        public int? ColValueTotalIpi { get; set; }

        [DataMember]
        public int? ColValueTotalInvoice { get; set; }

        /// <summary>
        /// The transporter members form their own runs under QuantityLinesTransporter,
        /// QuantityLinesTransporterAddress and QuantityLinesTransporterQuantity.
        /// </summary>
        [DataMember]
        public int? QuantityLinesTransporter { get; set; }

        [DataMember]
        public int? ColTransporterCompanyName { get; set; }

        [DataMember]
        public int? ColTransporterFreight { get; set; }

        [DataMember]
        public int? ColTransporterPlateVehicle { get; set; }

        [DataMember]
        public int? ColTransporterVehicleUf { get; set; }

        [DataMember]
        public int? ColTransporterCnpjCpf { get; set; }

        [DataMember]
        public int? QuantityLinesTransporterAddress { get; set; }

        [DataMember]
        public int? ColTransporterAddress { get; set; }

        [DataMember]
        public int? ColTransporterCity { get; set; }

        [DataMember]
        public int? ColTransporterUf { get; set; }

        [DataMember]
        public int? ColTransporterIE { get; set; }

        [DataMember]
        public int? QuantityLinesTransporterQuantity { get; set; }

        [DataMember]
        public int? ColTransporterQuantity { get; set; }

        [DataMember]
        public int? ColTransporterSpecies { get; set; }

        [DataMember]
        public int? ColTransporterMark { get; set; }

        [DataMember]
        public int? ColTransporterNumber { get; set; }

        [DataMember]
        public int? ColTransporterGrossWeight { get; set; }

        [DataMember]
        public int? ColTransporterNetWeight { get; set; }

        [DataMember]
        public int? QuantityLinesAdditionalData { get; set; }

        [DataMember]
        public int? ColAdditionalData { get; set; }

        [DataMember]
        public int? QuantityLinesAdditionalDataPrint { get; set; }

        [DataMember]
        public int? QuantityCharacterAdditionalData { get; set; }

        [DataMember]
        public int? QuantityLinesNextInvoice { get; set; }

        /// <summary>
        /// DateCadastre is the only nullable date besides SyncImportStamp; a null stays null rather
        /// than becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateCadastre { get; set; }

        /// <summary>
        /// QuantityLinesNumberInvoice and QuantityLinesNumberInvoiceFinal are each followed by
        /// exactly one Col member.
        /// </summary>
        [DataMember]
        public int? QuantityLinesNumberInvoice { get; set; }

        [DataMember]
        public int? ColNumberInvoice { get; set; }

        [DataMember]
        public int? QuantityLinesNumberInvoiceFinal { get; set; }

        [DataMember]
        public int? ColNumberInvoiceFinal { get; set; }

        /// <summary>
        /// Off is the only bool? in this class, so it alone can hold an unknown state besides true
        /// and false.
        /// </summary>
        [DataMember]
        public bool? Off { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public string Series { get; set; }

        /// <summary>
        /// IsEletronicInvoice and IsNFCe are independent flags; this class does not stop both from
        /// being true, or both from being false.
        /// </summary>
        [DataMember]
        public bool IsEletronicInvoice { get; set; }

        /// <summary>
        /// FontSize is a plain int, so an absent element yields 0, and FontName then yields null;
        /// nothing here supplies a fallback font.
        /// </summary>
        [DataMember]
        public int FontSize { get; set; }

        [DataMember]
        public string FontName { get; set; }

        [DataMember]
        public string SubSeries { get; set; }

        /// <summary>
        /// The serializer writes a byte array as one base64 string, so a large logo grows the
        /// message by about a third.
        /// </summary>
        [DataMember]
        public byte[] Logo { get; set; }

        /// <summary>
        /// A plain int, so a missing element gives 0 copies, not 1.
        /// </summary>
        [DataMember]
        public int QuantityCopiesInvoice { get; set; }

        [DataMember]
        public bool IsPrintFPGT { get; set; }

        [DataMember]
        public bool IsScan { get; set; }

        [DataMember]
        public bool IsPrintIBPTAX { get; set; }

        [DataMember]
        public bool IsIssueCancellationVia { get; set; }

        [DataMember]
        public bool IsSenderCancellationVia { get; set; }

        [DataMember]
        public bool IsReceptionSynchronous { get; set; }

        [DataMember]
        public bool IsNFCe { get; set; }

        [DataMember]
        public bool IsPrint80mm { get; set; }

        /// <summary>
        /// A single string; any list structure inside it is left to the code that reads it.
        /// </summary>
        [DataMember]
        public string RejectionsOffLine { get; set; }

        /// <summary>
        /// TermCancellation is an int and TypeTermCancellation is a separate string, and the class
        /// does not check that the two agree.
        /// </summary>
        [DataMember]
        public int TermCancellation { get; set; }

        [DataMember]
        public string TypeTermCancellation { get; set; }

        /// <summary>
        /// ID sits beside the string Code as an independent member, and neither is generated here;
        /// a missing ID reads as 0.
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
