/*
 * Two plain records share ClientId, AccessKey and a DanfeServiceDocType. DanfeRequest holds Xml
 * and Logo bytes plus BarCode, while DanfeInfo holds a single Data array.
 */
using System;
using FenteDex.Framework.Infra.Enums.DFe;

namespace FenteDex.Framework.Infra.DataContracts
{
    /// <summary>
    /// Neither class has [DataContract], so serializers see all public properties.
    /// </summary>
    public class DanfeInfo
    {
        public string ClientId { get; set; }
        public string AccessKey { get; set; }
        public byte[] Data { get; set; }
        public DanfeServiceDocType Type { get; set; }
    }

    public class DanfeRequest
    {
        public string ClientId { get; set; }
        public string AccessKey { get; set; }
        public byte[] Xml { get; set; }
        public byte[] Logo { get; set; }
        public string BarCode { get; set; }
        public DanfeServiceDocType Type { get; set; }
    }
}
