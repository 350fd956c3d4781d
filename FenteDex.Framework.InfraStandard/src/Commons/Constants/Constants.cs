/*
 * Central store of application-wide values: two identifier GUIDs, texts used as operation results
 * and print-step markers, identity strings, build numbers, a service timeout with its message, and
 * the validation messages for QR payloads. All members are static, so callers read them through
 * the class name and never create an instance.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Constants
{
    public static class Constants
    {
        #region " Compilation- Version - Autor - Releases"

        /// <summary>
        /// These two are static fields, not const or readonly. Guid.Parse runs once, when the class
        /// is first touched, and any code can reassign the values afterwards for the whole process.
        /// </summary>
        public static Guid Const_GuidNameApp = Guid.Parse("F71400C8-6A16-407A-9ACA-163668A40FE1");
        public static Guid Const_GuidNamePosInfo = Guid.Parse("32ce7a6c-71f5-426e-a5a6-9011452468d5");

        #endregion

        #region " Tags de Aplicação"

        /// <summary>
        /// Every const below is copied into calling assemblies at compile time, so those assemblies
        /// must be rebuilt before they see a changed value.
        /// </summary>
        public const string CONST_Operacao_Autorizado = "Autorizado!";
        public const string CONST_Operacao_Cancelado = "Cancelado!";
        public const string CONST_MesangemBarcode = "{STEP BARCODE IMPRESS}";
        public const string CONST_MesangemBarcode128Alias = "BARCODE128";
        public const string CONST_MesangemQrCodeAlias = "QRCODE";
        public const string CONST_MesangemImage = "{STEP IMAGE IMPRESS}";
        public const string CONST_MesangemImageAlias = "IMAGE";
        public const string Const_NameInitialCard = "TPPOS";
        public const string Const_NameApp = "BeltaDex";
        public const string CONST_NamePosInfo = "FenteDex.PosCardDroid";
        public const string CONST_SoftwareHouse_Nome = "Software House Exemplo";
        public const string CONST_SoftwareHouse_Cnpj = "00.000.000/0000-00";
        public const string CONST_SoftwareHouse_Sign = "BeltaDex v6.1.20";
        public const string CONST_SoftwareHouse_Fone = "0000000000";
        public const string CONST_SoftwareHouse_Mail = "desenvolvimento@softwarehouse.example";
        public const string CONST_SoftwareHouse_Resp = "Responsavel Exemplo A / Responsavel Exemplo B";

        #endregion

        #region " Build sistema"

        public const int CONST_BuildSystem_ReadXml = 940;

        #endregion

        #region " Releases - v1.0 app "

        public const int Const_CurrentBuild = 1043;
        public const int Const_CurrentBuild_PosMin = 534;

        public const int Const_CurrentIncrement = 1;

        #endregion

        #region " Serviços"

        /// <summary>
        /// Kept as a bare int with no unit type; an API taking milliseconds would need it
        /// multiplied by 1000, which gives 10000.
        /// </summary>
        public const int Const_TimeOutSecounds = 10;
        public const string Const_MessagemTimeOut = "Servidor sem resposta";

        #endregion

        #region " QrCode"

        /// <summary>
        /// Has a {0} slot to fill through string.Format; with "Tip" it gives "Validation for Tip
        /// failed.".
        /// </summary>
        public const string CONST_QrCode_CompositeValidationFailed = "Validation for {0} failed.";
        public const string CONST_QrCode_FailedToDecode = "Failed to decode the QR code.";
        /// <summary>
        /// The rule texts from here on are fixed and carry no format slots, so they are used as
        /// they stand.
        /// </summary>
        public const string CONST_QrCode_IfTipOrConvenienceIndicator2ThenDependencyRequired = "If Tip or Convenience Indicator is set to 2, Value of Convenience Fee Fixed is required. ";
        public const string CONST_QrCode_IfTipOrConvenienceIndicator3ThenDependencyRequired = "If Tip or Convenience Indicator is set to 3, Value of Convenience Fee Percentage is required.";
        public const string CONST_QrCode_InvalidCrc = "QR data has an invalid CRC.";
        public const string CONST_QrCode_MerchantAccountInformationInvalidIdentifier = "Merchant Account Information ID allocation must be between 26 and 51.";
        public const string CONST_QrCode_MerchantAccountInformationIsRequired = "At least one Globally Unique Identifier of the Merchant Account Information node is required.";
        public const string CONST_QrCode_PayloadFormatIndicatorMustBe1 = "In this version of the specification, the Payload Format Indicator has the value '01'.";
        public const string CONST_QrCode_TipOrConvenienceIndicatorMustBeBetween1and3 = "Tip or Convenience Indicator must be either 1, 2, or 3.";
        public const string CONST_QrCode_ValidationError = "The payload cannot be generated because there are validation errors.";

        #endregion
    }
}
