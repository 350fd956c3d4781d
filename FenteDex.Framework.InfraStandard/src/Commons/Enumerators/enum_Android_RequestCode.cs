/*
 * Named integer codes for Android requests. Every member has an explicit value, so members can be
 * reordered without changing what any of them means.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Android_RequestCode
    {
        _All_Accept = 100,

        /// <summary>
        /// Leading zeros do not make a C# literal octal. 000 is 0 and 001 on the next member is 1,
        /// both below _All_Accept at 100.
        /// </summary>
        _All_Bluetooth = 000,

        _All_Camera = 001,

        /// <summary>
        /// From here the values run one by one from 1000 to 1030 with no gaps. Two members given
        /// the same number would be equal and could not be told apart by value.
        /// </summary>
        _App_Sales_Payment_fgt_PaymentCards = 1000,

        _App_Sales_Payment_fgt_CancelamentCards = 1001,

        _App_Sales_Payment_fgt_CancelamentRequest = 1002,

        _App_Sales_Payment_fgt_Print = 1003,

        _App_Sales_Payment_fgt_FinishSale = 1004,

        _App_Sales_Payment_act_PaymentCards = 1005,

        _App_Sales_Payment_act_PaymentRequest = 1006,

        _App_Sales_Payment_act_PaymentMoney = 1007,

        _App_Sales_Payment_act_PaymentCredit = 1008,

        _App_Sales_Payment_act_PaymentFreeShipping = 1009,

        _App_Sales_Payment_act_PaymentCheck = 1010,

        _App_Sales_Payment_act_PaymentDigitalWallet = 1011,

        _App_Sales_Refresh = 1012,

        _App_Main_act_Administrativo = 1013,

        _App_Main_act_Settings = 1014,

        _SExpress_Transaction_act_GetData = 1015,

        _SExpress_Transaction_act_EndStage_1_Msg = 1016,

        _SExpress_Transaction_act_EndStage_2_Msg = 1017,

        _SExpress_Transaction_act_Print = 1018,

        _Rede_Menu_act_GetData = 1019,

        _Rede_Menu_act_Cancelamento = 1020,

        _Rede_Menu_act_Reimpressao = 1021,

        _Paygo_Menu_act_GetData = 1022,

        _Paygo_Menu_act_Cancelamento = 1023,

        _Paygo_Menu_act_Reimpressao = 1024,

        _Paygo_App_act_Print = 1025,

        _DigitalWallet_TechPay_act_Print = 1026,

        _Getnet_Menu_act_Cancelamento = 1027,

        _Getnet_Menu_act_Reimpressao = 1028,

        _Getnet_Menu_act_ConsultaStatus = 1029,

        _Getnet_Menu_act_GetInfo = 1030
    }
}
