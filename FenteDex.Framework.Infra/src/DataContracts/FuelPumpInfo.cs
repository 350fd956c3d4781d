/*
 * Holds one fuel pump record for DataContractSerializer. Each property carries [DataMember] with
 * no Name or Order, so each one is serialized under its own property name and in alphabetical
 * order, and renaming a property changes the serialized form. TankFuelInfo.FuelPump nests
 * instances of this type.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts

{
    [DataContract]
    public class FuelPumpInfo
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string TankID { get; set; }
        [DataMember]
        public double? LastOpening { get; set; }
        [DataMember]
        public double? LastAdmeasurement { get; set; }
        [DataMember]
        public double? LastShutdown { get; set; }
        [DataMember]
        public double? Value { get; set; }
        [DataMember]
        public string TankLMC { get; set; }
        [DataMember]
        public string CodeAutomation { get; set; }
        [DataMember]
        public double? Admeasurement { get; set; }
        [DataMember]
        public double? LastClosing { get; set; }
        [DataMember]
        public bool? Status { get; set; }
        [DataMember]
        public string TicketGroup { get; set; }
        [DataMember]
        public string PhysicalBeak { get; set; }
        [DataMember]
        public bool? Off { get; set; }
        /// <summary>
        /// Unlike Status and Off, these flags are plain bools, so they read false when never set or
        /// when the element is absent from the input.
        /// </summary>
        [DataMember]
        public bool IsSupply { get; set; }
        [DataMember]
        public bool IsMechanicalPump { get; set; }
        [DataMember]
        public bool IsBlocked { get; set; }
        [DataMember]
        public string FuelPumpID { get; set; }
        [DataMember]
        public string Manufacturer { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public int MeasurementType { get; set; }
        [DataMember]
        public string Series { get; set; }
        [DataMember]
        public bool IsControlClosing { get; set; }
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public bool IsLockAutomation { get; set; }
        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
    }
}
