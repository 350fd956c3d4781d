/*
 * Models the ICMS group of an invoice item. NFe_N has one property per ICMS situation, each typed
 * by a distinct empty subclass of ICMS_Base, so XmlSerializer writes the property name, such as
 * ICMS00 or ICMSSN101, as the element name. Consumers call GetICMSData to get whichever variant is
 * filled through the shared base type, without testing each property themselves.
 */
namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Adds no members, so every field comes from ICMS_Base.
    /// </summary>
    public class NFe_N02 : ICMS_Base
    {
    }

    public class NFe_N02a : ICMS_Base
    {
    }

    public class NFe_N03 : ICMS_Base
    {
    }

    public class NFe_N03a : ICMS_Base
    {
    }

    public class NFe_N04 : ICMS_Base
    {
    }

    public class NFe_N05 : ICMS_Base
    {
    }

    public class NFe_N06 : ICMS_Base
    {
    }

    public class NFe_N07 : ICMS_Base
    {
    }

    public class NFe_N07a : ICMS_Base
    {
    }

    public class NFe_N08 : ICMS_Base
    {
    }

    public class NFe_N08a : ICMS_Base
    {
    }

    public class NFe_N09 : ICMS_Base
    {
    }

    public class NFe_N10 : ICMS_Base
    {
    }

    public class NFe_N10a : ICMS_Base
    {
    }

    public class NFe_N10b : ICMS_Base
    {
    }

    public class NFe_N10c : ICMS_Base
    {
    }

    public class NFe_N10d : ICMS_Base
    {
    }

    public class NFe_N10e : ICMS_Base
    {
    }

    public class NFe_N10f : ICMS_Base
    {
    }

    public class NFe_N10g : ICMS_Base
    {
    }

    public class NFe_N10h : ICMS_Base
    {
    }

    /// <summary>
    /// Nothing here stops more than one variant from being set; if several are, the serializer
    /// writes all of them, while GetICMSData returns only one.
    /// </summary>
    public class NFe_N
    {
        /// <summary>
        /// Property names, not type names, become the element names, so renaming a property changes
        /// the XML.
        /// </summary>
        public NFe_N02 ICMS00 { get; set; }
        public NFe_N02a ICMS02 { get; set; }
        public NFe_N03 ICMS10 { get; set; }
        public NFe_N03a ICMS15 { get; set; }
        public NFe_N04 ICMS20 { get; set; }
        public NFe_N05 ICMS30 { get; set; }
        public NFe_N06 ICMS40 { get; set; }
        public NFe_N07 ICMS51 { get; set; }
        public NFe_N07a ICMS53 { get; set; }
        public NFe_N08 ICMS60 { get; set; }
        public NFe_N08a ICMS61 { get; set; }
        public NFe_N09 ICMS70 { get; set; }
        public NFe_N10 ICMS90 { get; set; }
        public NFe_N10a ICMSPart { get; set; }
        public NFe_N10b ICMSST { get; set; }
        public NFe_N10c ICMSSN101 { get; set; }
        public NFe_N10d ICMSSN102 { get; set; }
        public NFe_N10e ICMSSN201 { get; set; }
        public NFe_N10f ICMSSN202 { get; set; }
        public NFe_N10g ICMSSN500 { get; set; }
        public NFe_N10h ICMSSN900 { get; set; }

        /// <summary>
        /// Checks the variants in a fixed order and returns the first one that is not null. For
        /// example, with ICMS20 and ICMSSN102 both filled, it returns ICMS20.
        /// </summary>
        public ICMS_Base GetICMSData()
        {
            if (ICMS00 != null)
                return ICMS00;
            if (ICMS02 != null)
                return ICMS02;
            if (ICMS10 != null)
                return ICMS10;
            if (ICMS15 != null)
                return ICMS15;
            if (ICMS20 != null)
                return ICMS20;
            if (ICMS30 != null)
                return ICMS30;
            if (ICMS40 != null)
                return ICMS40;
            if (ICMS51 != null)
                return ICMS51;
            if (ICMS53 != null)
                return ICMS53;
            if (ICMS60 != null)
                return ICMS60;
            if (ICMS61 != null)
                return ICMS61;
            if (ICMS70 != null)
                return ICMS70;
            if (ICMS90 != null)
                return ICMS90;
            if (ICMSPart != null)
                return ICMSPart;
            if (ICMSSN101 != null)
                return ICMSSN101;
            if (ICMSSN102 != null)
                return ICMSSN102;
            if (ICMSSN201 != null)
                return ICMSSN201;
            if (ICMSSN202 != null)
                return ICMSSN202;
            if (ICMSSN500 != null)
                return ICMSSN500;
            if (ICMSSN900 != null)
                return ICMSSN900;
            // ICMSST is declared between ICMSPart and ICMSSN101 but is checked last, so it is
            // returned only when every other variant is null.
            if (ICMSST != null)
                return ICMSST;
            // Null means the item has no ICMS variant set, so callers must check for it before
            // reading base fields.
            return null;
        }
    }
}
