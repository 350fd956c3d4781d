namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi
{
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public enum DATEFORMAT {
        
        MMDDYY,
        
        DDMMYY,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", ConfigurationName="LogmeinRescueApi.APISoap")]
    public interface APISoap
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.loginRet login(string sEmail, string sPassword);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.logoutRet logout();

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getAccountRet getAccount(out int iAccountID, out string sOrganization, out int iAdminID, out int iTechID, out string sEmail, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getHierarchy", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyResponse getHierarchy(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getHierarchy_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Response getHierarchy_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/assignChannel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.assignChannelRet assignChannel(int iEntryID, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/unassignChannel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.unassignChannelRet unassignChannel(int iEntryID, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/createUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.createUserRet createUser(out int iNewNodeID, int iParentID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/createGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.createGroupRet createGroup(out int iNewNodeID, int iParentID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/deleteNode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.deleteNodeRet deleteNode(int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/moveNode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.moveNodeRet moveNode(int iTargetNodeID, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserResponse setUser(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setUser_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Response setUser_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/createUsers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.CREATEUSERSINFO createUsers(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.USERDATA[] users, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setUserStatus_v7_1", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserStatusRet_v7_1 setUserStatus_v7_1(int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setGroup_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setGroupRet_v2 setGroup_v2(int iNodeID, string sName, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sDescription, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS_V2[] aPermission, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS_V2[] aLockedPermission, int iStandardConcurrentLimit, int iMobileConcurrentLimit, int iRPATConcurrentLimit, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setGroupRet setGroup(int iNodeID, string sName, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sDescription, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS[] aPermission, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS[] aLockedPermission, int iStandardConcurrentLimit, int iMobileConcurrentLimit, int iLensConcurrentLimit, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUserRet getUser(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.User oUser, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getUser_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUserRet getUser_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.User_V2 oUser, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getUser_v3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Response getUser_v3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getGroup_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getGroupRet getGroup_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.Group_V2 oGroup, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getGroupRet getGroup(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.Group oGroup, int iNodeID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getSession_V3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Response getSession_V3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getSession_V2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Response getSession_V2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionResponse getSession(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportRet getReport(out string sReport, int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReport_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportRet getReport_v2(out string sReport, int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF_V2 eNodeRef, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getChat", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getChatRet getChat(out string sChatLog, int iSessionID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getNote", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getNoteRet getNote(out string sNote, int iSessionID, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V2 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v3(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V3 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v4", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v4(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V4 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v5", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v5(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V5 reportArea, string authCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v6", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v6(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V6 reportArea, string authCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v7", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v7(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V7 reportArea, string authCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportArea_v8", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v8(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V8 reportArea, string authCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V2 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V3 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v4", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v4(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V4 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v5", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v5(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V5 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v6", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v6(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V6 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v7", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v7(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V7 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportArea_v8", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v8(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V8 eReportArea, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getDelimiter", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getDelimiterRet getDelimiter(out string sDelimiter, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setDelimiter", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setDelimiterRet setDelimiter(string sDelimiter, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getOutput", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getOutputRet getOutput(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.OUTPUT eOutput, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setOutput", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setOutputRet setOutput(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.OUTPUT eOutput, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportDate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportDateRet getReportDate(out string sBeginDate, out string sEndDate, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportDate_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportDateRet getReportDate_v2(out System.DateTime dBeginDate, out System.DateTime dEndDate, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportDate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportDateRet setReportDate(string sBeginDate, string sEndDate, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportDate_v2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportDateRet setReportDate_v2(System.DateTime dBeginDate, System.DateTime dEndDate, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getReportTime", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportTimeRet getReportTime(out string sBeginTime, out string sEndTime, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setReportTime", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportTimeRet setReportTime(string sBeginTime, string sEndTime, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getTimezone", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getTimezoneRet getTimezone(out short sTimezone, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setTimezone", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setTimezoneRet setTimezone(short sTimezone, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/getDateFormat", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getDateFormatRet getDateFormat(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.DATEFORMAT eDateFormat, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/setDateFormat", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setDateFormatRet setDateFormat(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.DATEFORMAT eDateFormat, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestAuthCode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestAuthCodeRet requestAuthCode(out string sAuthCode, string sEmail, string sPassword);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestAuthCodeSSO", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestAuthCodeSSORet requestAuthCodeSSO(out string sAuthCode, string sSSOID, string sPassword, int iCompanyID);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestPINCode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeResponse requestPINCode(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestLensPINCode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeResponse requestLensPINCode(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestPINCodeV2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Response requestPINCodeV2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestPINCodeV3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Response requestPINCodeV3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestLensPINCodeV2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Response requestLensPINCodeV2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestLensPINCodeV3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Response requestLensPINCodeV3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/requestLensPINCodeV4", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Response requestLensPINCodeV4(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Request request);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/generateEmailText", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.generateEmailTextRet generateEmailText(out string sSubject, out string sText, out string sLink, out string sSignature, int iPINCode, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/startSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.startSessionRet startSession(int iSession, int iNode, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/holdSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.holdSessionRet holdSession(int iSession, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/transferSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.transferSessionRet transferSession(int iSession, int iNode, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sComment, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/closeSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.closeSessionRet closeSession(int iSession, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/cancelAction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.cancelActionRet cancelAction(int iSession, string sAuthCode);

        [System.ServiceModel.OperationContractAttribute(Action="https://secure.logmeinrescue.com/API/API.asmx/isAnyTechAvailableOnChannel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.isAnyTechAvailableOnChannelRet isAnyTechAvailableOnChannel(out bool bHasOnlineTechnicians, int iChannelID, bool bExcludingAwayAndBusy);
    }
}
