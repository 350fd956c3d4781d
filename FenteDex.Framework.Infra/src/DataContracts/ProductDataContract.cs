/*
 * Defines the product-side data contracts: products, units, groups and subgroups, composed rows,
 * ToastInfo records, tank fuel and per-client values. Every property is a [DataMember], so
 * DataContractSerializer carries all of them under their own names. Related records travel nested:
 * ProductInfo holds ClientPersonalizedValueInfo and ProductComposedInfo collections, GroupInfo
 * holds SubGroupInfo items that point back through Group, ToastInfo holds three child collections,
 * and TankFuelInfo holds FuelPumpInfo items. Other links are bare int or string keys such as
 * GroupID and ProductID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    /// <summary>
    /// Most quantities, flags and dates are nullable, so null marks a missing value. Later members
    /// such as ProfitMargin, IsFuel and TariffValue are plain types that default to 0 or false.
    /// </summary>
    [DataContract]
    public class ProductInfo
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public double? Aliquot { get; set; }
        [DataMember]
        public string Application { get; set; }
        [DataMember]
        public bool? Comission { get; set; }
        [DataMember]
        public bool? Composed { get; set; }
        [DataMember]
        public DateTime? DateLastInput { get; set; }
        [DataMember]
        public DateTime? DateLastSale { get; set; }
        [DataMember]
        public bool? Decimals { get; set; }
        [DataMember]
        public bool? Discount { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// GroupID and SubGroupID are nullable int keys rather than GroupInfo or SubGroupInfo
        /// objects, while TicketSubGroupID is a string.
        /// </summary>
        [DataMember]
        public int? GroupID { get; set; }
        [DataMember]
        public string Print { get; set; }
        [DataMember]
        public string Observation { get; set; }
        [DataMember]
        public double? DiscountPercentage { get; set; }
        [DataMember]
        public double? QuantityCurrent { get; set; }
        [DataMember]
        public double? QuantityMaximum { get; set; }
        [DataMember]
        public double? QuantityMinimum { get; set; }
        [DataMember]
        public double? QuantitySale { get; set; }
        [DataMember]
        public bool? Service { get; set; }
        [DataMember]
        public string TaxSituation { get; set; }
        [DataMember]
        public int? SubGroupID { get; set; }
        [DataMember]
        public string Unit { get; set; }
        /// <summary>
        /// ValueCost and ValueAverageCost are double? while ValueSale is decimal?, and C# converts
        /// neither implicitly. A margin needs a cast: with ValueSale 5.99m and ValueCost 4.5,
        /// (double)5.99m - 4.5 gives about 1.49 after double rounding.
        /// </summary>
        [DataMember]
        public double? ValueCost { get; set; }
        [DataMember]
        public double? ValueAverageCost { get; set; }
        [DataMember]
        public decimal? ValueSale { get; set; }
        [DataMember]
        public double? AverageQuarterlySelling { get; set; }
        [DataMember]
        public string TicketSubGroupID { get; set; }
        [DataMember]
        public bool? DeadFile { get; set; }
        [DataMember]
        public int? QuantityMaximumItemECF { get; set; }
        [DataMember]
        public double? QuantityWareHouse { get; set; }
        [DataMember]
        public double? QuantityFixedShelf { get; set; }
        [DataMember]
        public bool IsInternUse { get; set; }
        [DataMember]
        public string IAT { get; set; }
        [DataMember]
        public string IPPT { get; set; }
        [DataMember]
        public string CstInput { get; set; } //confaz
        [DataMember]
        public string CstOutput { get; set; } //confaz
        [DataMember]
        public string TypeTaxPisCofins { get; set; } // Tipo Tributo PIS/COFINS (0-Trib. Normal, 1-Mono Antecip, 2-TribIssRetido)
        /// <summary>
        /// PurchaseOrigin, ProfitMargin and IsFuel are plain value types, so after deserialization
        /// a missing element and a real 0 or false look the same.
        /// </summary>
        [DataMember]
        public int PurchaseOrigin { get; set; }
        [DataMember]
        public double ProfitMargin { get; set; }
        [DataMember]
        public bool IsFuel { get; set; }
        [DataMember]
        public string PisCofinsCstInput { get; set; }
        [DataMember]
        public string PisCofinsCstOutput { get; set; }
        [DataMember]
        public string ItemTypeSpedFiscal { get; set; }
        [DataMember]
        public decimal TariffValue { get; set; }
        [DataMember]
        public double RateIcmsSchedule { get; set; }

        [DataMember]
        public string NCM { get; set; }

        /// <summary>
        /// The bonus settings sit on the product as scalars and hold no ToastInfo reference.
        /// </summary>
        [DataMember]
        public string TypeToastBonus { get; set; }

        [DataMember]
        public int QuantityToastBonus { get; set; }

        [DataMember]
        public int PointToastBonus { get; set; }

        [DataMember]
        public bool IsAllowToastBonus { get; set; }

        [DataMember]
        public string CofinsCstInput { get; set; }
        [DataMember]
        public string CofinsCstOutput { get; set; }
        [DataMember]
        public int? C009IdPis { get; set; }
        [DataMember]
        public int? C009IdCofins { get; set; }
        [DataMember]
        public string BarCode { get; set; }
        [DataMember]
        public int BalanceBarCodeDecimalPlaces { get; set; }
        [DataMember]
        public bool IsQuantityBarCode { get; set; }
        [DataMember]
        public bool IsValueBarCode { get; set; }
        [DataMember]
        public string IDANP { get; set; }
        /// <summary>
        /// ID is an int while Code is a string, and every ProductID member in these contracts is a
        /// string.
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public DateTime? DateSynchronizationPortal { get; set; }
        [DataMember]
        public bool IsAllowChangePVInputNF { get; set; }
        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
        [DataMember]
        public string UnitMeasure { get; set; }
        /// <summary>
        /// Neither collection has an initializer. A new ProductInfo holds null here, and a
        /// deserialized one does too when the element is absent, so null-check before enumerating
        /// or adding.
        /// </summary>
        [DataMember]
        public ICollection<ClientPersonalizedValueInfo> PersonalizedCustomerValue { get; set; }
        [DataMember]
        public ICollection<ProductComposedInfo> ProductComposed { get; set; }
    }

    /// <summary>
    /// ProductInfo refers to units only through the strings Unit and UnitMeasure, not through this
    /// type.
    /// </summary>
    [DataContract]
    public class UnitMeasureInfo
    {
        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int ID { get; set; }
    }

    [DataContract]
    public class GroupInfo
    {
        [DataMember]
        public int Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AccountPlanCost { get; set; }
        [DataMember]
        public string AccountPlanStock { get; set; }
        [DataMember]
        public string AccountPlanSale { get; set; }
        [DataMember]
        public string MultiBoxTurn { get; set; }

        /// <summary>
        /// No initializer, so this is null until assigned; each SubGroupInfo can point back through
        /// its Group property.
        /// </summary>
        [DataMember]
        public ICollection<SubGroupInfo> SubGroup { get; set; }
    }

    [DataContract]
    public class SubGroupInfo
    {
        [DataMember]
        public int Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// GroupID and the Group object are set independently, and nothing here keeps GroupID equal
        /// to Group.Code.
        /// </summary>
        [DataMember]
        public int? GroupID { get; set; }
        /// <summary>
        /// virtual lets a derived type override this property. Paired with GroupInfo.SubGroup it
        /// forms a two-way link, so a fully filled graph cycles from group to subgroup and back,
        /// which matters to any code that walks it recursively.
        /// </summary>
        [DataMember]
        public virtual GroupInfo Group { get; set; }
    }

    [DataContract]
    public class ProductComposedInfo
    {
        [DataMember]
        public string ProductComposedID { get; set; }
        [DataMember]
        public string ProductID { get; set; }
        /// <summary>
        /// Quantity is a plain double, so an absent value reads as 0.
        /// </summary>
        [DataMember]
        public double Quantity { get; set; }
    }

    [DataContract]
    public class ToastInfo
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public bool IsOff { get; set; }
        [DataMember]
        public bool IsAllowDistributionSpare { get; set; }
        [DataMember]
        public string TypeBonus { get; set; }
        /// <summary>
        /// PointValue is an int and MonetaryValue is a decimal; both read 0 when absent.
        /// </summary>
        [DataMember]
        public int PointValue { get; set; }
        [DataMember]
        public string ProductID { get; set; }
        [DataMember]
        public bool IsAllowUseValid { get; set; }
        /// <summary>
        /// ValidityDays is a plain int, so 0 and a missing value look the same.
        /// </summary>
        [DataMember]
        public int ValidityDays { get; set; }
        [DataMember]
        public bool IsAllowMultiple { get; set; }
        [DataMember]
        public bool IsAllowFinancial { get; set; }
        [DataMember]
        public decimal MonetaryValue { get; set; }
        [DataMember]
        public string SupplierID { get; set; }
        [DataMember]
        public string IDPC { get; set; }
        [DataMember]
        public bool IsAllowClient { get; set; }
        [DataMember]
        public DateTime? SyncImportStamp { get; set; }
        /// <summary>
        /// The three child collections have no initializers and stay null until assigned or filled
        /// by deserialization.
        /// </summary>
        [DataMember]
        public ICollection<R007_C007xClientInfo> R007_C007xClient { get; set; }
        [DataMember]
        public ICollection<ToastAssociatedProductInfo> ToastAssociatedProduct { get; set; }
        [DataMember]
        public ICollection<R008_C007xFPInfo> R008_C007xFP { get; set; }
    }
    [DataContract]
    public class ToastAssociatedProductInfo
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public double Above { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string ProductID { get; set; }
    }

    [DataContract]
    public class ProductUnitMeasureInfo
    {
        [DataMember]
        public string ProductID { get; set; }
        [DataMember]
        public string UnitID { get; set; }
        /// <summary>
        /// Quantity is a double and Operator is a free string; no code here checks which Operator
        /// strings are valid.
        /// </summary>
        [DataMember]
        public double Quantity { get; set; }
        [DataMember]
        public string Operator { get; set; }
    }

    /// <summary>
    /// Repeats many ProductInfo members with the same names and types, but as a separate class.
    /// PurchaseHome sits where ProductInfo has PurchaseOrigin, and this class has GTIN but no
    /// BarCode. A change made to one type does not carry over to the other.
    /// </summary>
    [DataContract]
    public class TankFuelInfo
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public double? Aliquot { get; set; }
        [DataMember]
        public DateTime? DateLastInput { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double? QuantityCurrent { get; set; }
        [DataMember]
        public double? QuantityMaximum { get; set; }
        [DataMember]
        public double? QuantitySale { get; set; }
        [DataMember]
        public string AccountPlanCost { get; set; }
        [DataMember]
        public string AccountPlanStock { get; set; }
        [DataMember]
        public string AccountPlanSale { get; set; }
        [DataMember]
        public string TaxSituation { get; set; }
        /// <summary>
        /// Value and AverageValue are double? here, whereas ProductInfo keeps ValueSale as
        /// decimal?.
        /// </summary>
        [DataMember]
        public double? Value { get; set; }
        [DataMember]
        public double? AverageValue { get; set; }
        [DataMember]
        public int? QuantityMaximumItemECF { get; set; }
        [DataMember]
        public bool? Off { get; set; }
        [DataMember]
        public string GTIN { get; set; }
        [DataMember]
        public string IAT { get; set; }
        [DataMember]
        public string IPPT { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string CstInput { get; set; } //confaz
        [DataMember]
        public string CstOutput { get; set; } //confaz
        [DataMember]
        public string TypeTaxPisCofins { get; set; } // Tipo Tributo PIS/COFINS (0-Trib. Normal, 1-Mono Antecip, 2-TribIssRetido)
        [DataMember]
        public int PurchaseHome { get; set; }
        [DataMember]
        public double ProfitMargin { get; set; }
        [DataMember]
        public string FuelID { get; set; }
        [DataMember]
        public string PisCofinsCstInput { get; set; }
        [DataMember]
        public string PisCofinsCstOutput { get; set; }
        [DataMember]
        public string ItemTypeSpedFiscal { get; set; }
        [DataMember]
        public string CofinsCstInput { get; set; }
        [DataMember]
        public string CofinsCstOutput { get; set; }
        [DataMember]
        public int? MeasuringRuleID { get; set; }
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string CodeMeter { get; set; }
        /// <summary>
        /// No initializer, so this is null until set. Each FuelPumpInfo also carries its own string
        /// TankID, which is set separately from this collection.
        /// </summary>
        [DataMember]
        public ICollection<FuelPumpInfo> FuelPump { get; set; }
    }

    [DataContract]
    public class ClientPersonalizedValueInfo
    {
        [DataMember]
        public int Code { get; set; }
        [DataMember]
        public string ClientID { get; set; }
        [DataMember]
        public string ProductID { get; set; }
        /// <summary>
        /// Value and TypeValue are both nullable, so a row may carry either, both or neither. Value
        /// is a double while ProductInfo.ValueSale is decimal?, so comparing them needs a cast.
        /// </summary>
        [DataMember]
        public double? Value { get; set; }
        [DataMember]
        public int? TypeValue { get; set; }
    }
}
