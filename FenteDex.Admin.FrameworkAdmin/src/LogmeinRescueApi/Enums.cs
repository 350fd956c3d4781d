// Enumerations of the LogMeIn Rescue API proxy that neither framework copy (017, 018) holds. Members are the
// names the callers use; an enumeration that only appears in the APISoap signatures has none.
namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi {

    /// <summary>
    /// Like every enum here, XmlTypeAttribute places the type in the service namespace named in the
    /// attribute. XmlSerializer reads and writes it there, and with no XmlEnum attribute each
    /// member's XML text is the member's own name. An enum with no members, such as this one, still
    /// defaults to the value 0, but that value has no name: ToString gives "0" and Enum.IsDefined
    /// returns false, so no XML text maps to it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum assignChannelRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum cancelActionRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum closeSessionRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum createGroupRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum createUserRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum createUsersRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum deleteNodeRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum generateEmailTextRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getAccountRet { }

    /// <summary>
    /// getChat_OK is the first and only member, so it takes the value 0 and equals
    /// default(getChatRet). A field of this type that was never set therefore reads as getChat_OK.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getChatRet { getChat_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getDateFormatRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getDelimiterRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getGroupRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getHierarchyRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getNoteRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getOutputRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getReportAreaRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getReportDateRet { }

    /// <summary>
    /// As with getChatRet, the sole member getReport_OK is 0, so an unset value compares equal to
    /// it. A member added before it would shift it to 1.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getReportRet { getReport_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getReportTimeRet { }

    /// <summary>
    /// getSession_OK sits in the same place: it is value 0 and the default, and XmlSerializer
    /// writes it as the text getSession_OK.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getSessionRet { getSession_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getTimezoneRet { }

    /// <summary>
    /// getUserRet and getUserRet_v2 are separate types with no members. Neither converts to the
    /// other without an explicit cast, and they share no values.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getUserRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum getUserRet_v2 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum hasMobileAddon { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum holdSessionRet { }

    /// <summary>
    /// Here the single member is the error case. As value 0 it is also the default, so an unset
    /// result of this type reads as isAnyTechAvailableOnChannelRet_Error rather than as an unnamed
    /// value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum isAnyTechAvailableOnChannelRet { isAnyTechAvailableOnChannelRet_Error }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum loginRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum logoutRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum moveNodeRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_PERMISSIONS { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_PERMISSIONS_V2 { }

    /// <summary>
    /// NODE is 0 and the default of NODE_REF. NODE_REF_V2 below is a separate type with no members,
    /// so NODE_REF.NODE reaches it only through an explicit cast, which yields an unnamed 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_REF { NODE }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_REF_V2 { }

    /// <summary>
    /// NODE_STATUS and nodeStatus below differ only in letter case. C# names and XML type names are
    /// case-sensitive, so they are two unrelated types, and a value of one is not accepted where
    /// the other is expected.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_STATUS { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum NODE_TYPE { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum nodeStatus { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum OUTPUT { }

    /// <summary>
    /// Members number in order: SESSION is 0, CUSTOMER_SURVEY is 1 and TECHNICIAN_SURVEY is 2. XML
    /// carries the names, so reordering keeps the XML the same but changes any value stored or cast
    /// as an int. For example, (REPORT)2 is TECHNICIAN_SURVEY only while it stays third.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT { SESSION, CUSTOMER_SURVEY, TECHNICIAN_SURVEY }

    /// <summary>
    /// REPORT_V2 through REPORT_V8 are each distinct from REPORT and from one another. None has
    /// REPORT's members, so a REPORT value passed where one of them is expected needs a cast and
    /// then has no name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V2 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V3 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V4 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V5 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V6 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V7 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum REPORT_V8 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum requestAuthCodeRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum requestAuthCodeSSORet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum requestPINCodeRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum sendInvitationForMobileSessionRet { }

    /// <summary>
    /// REQUESTING is 0 and the default of SESSION_STATUS_V3, so an unset status compares equal to
    /// REQUESTING.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum SESSION_STATUS_V3 { REQUESTING }

    /// <summary>
    /// setDateFormat_OK, and likewise setDelimiter_OK, setReportArea_OK, setReportDate_OK and
    /// setTimezone_OK below, is the only member of its enum. Each is therefore value 0 and equal to
    /// its type's default.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setDateFormatRet { setDateFormat_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setDelimiterRet { setDelimiter_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setGroupRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setGroupRet_v2 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setOutputRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setReportAreaRet { setReportArea_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setReportDateRet { setReportDate_OK }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setReportTimeRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setTimezoneRet { setTimezone_OK }

    /// <summary>
    /// setUserRet, setUserRet_v2 and setUserStatusRet_v7_1 are likewise three unrelated types, each
    /// with only the unnamed 0 as a value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setUserRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setUserRet_v2 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum setUserStatusRet_v7_1 { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum startSessionRet { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum STATUS { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum transferSessionRet { }

    /// <summary>
    /// Enum.GetNames(typeof(unassignChannelRet)) returns an empty array, and assignChannelRet at
    /// the top behaves the same way.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum unassignChannelRet { }

}
