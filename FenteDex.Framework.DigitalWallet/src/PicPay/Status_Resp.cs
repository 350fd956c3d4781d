/*
 * Status reply carrying an authorizationId, the field name Cancel_Req sends, with a status typed
 * by enum_StatusPicPay.
 */
using System;

namespace FenteDex.Framework.DigitalWallet.PicPay
{
    public class Status_Resp
    {
        public string authorizationId { get; set; }

        public string referenceId { get; set; }

        public decimal value { get; set; }

        public DateTime createdAt { get; set; }

        public DateTime updatedAt { get; set; }

        public enum_StatusPicPay status { get; set; }
    }
}
