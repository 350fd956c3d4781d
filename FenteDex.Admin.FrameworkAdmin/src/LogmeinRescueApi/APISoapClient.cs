namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi {
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.ComponentModel;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class APISoapClient : System.ServiceModel.ClientBase<FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap>, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap {
        
        public APISoapClient() {
        }
        
        public APISoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public APISoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public APISoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public APISoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public loginRet login(string sEmail, string sPassword) {
            return base.Channel.login(sEmail, sPassword);
        }
        
        public logoutRet logout() {
            return base.Channel.logout();
        }
        
        public getAccountRet getAccount(out int iAccountID, out string sOrganization, out int iAdminID, out int iTechID, out string sEmail, string sAuthCode) {
            return base.Channel.getAccount(out iAccountID, out sOrganization, out iAdminID, out iTechID, out sEmail, sAuthCode);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyResponse FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getHierarchy(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRequest request) {
            return base.Channel.getHierarchy(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRet getHierarchy(string sAuthCode, bool isNode, int iNodeID, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.HIERARCHY[] aHierarchy) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRequest inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRequest();
            inValue.sAuthCode = sAuthCode;
            inValue.isNode = isNode;
            inValue.iNodeID = iNodeID;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyResponse retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getHierarchy(inValue);
            aHierarchy = retVal.aHierarchy;
            return retVal.getHierarchyResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getHierarchy_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Request request) {
            return base.Channel.getHierarchy_v2(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchyRet getHierarchy_v2(string sAuthCode, bool isNode, int iNodeID, bool filterOutOfflineTech, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.HIERARCHY[] aHierarchy) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Request();
            inValue.sAuthCode = sAuthCode;
            inValue.isNode = isNode;
            inValue.iNodeID = iNodeID;
            inValue.filterOutOfflineTech = filterOutOfflineTech;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getHierarchy_v2Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getHierarchy_v2(inValue);
            aHierarchy = retVal.aHierarchy;
            return retVal.getHierarchy_v2Result;
        }
        
        public assignChannelRet assignChannel(int iEntryID, int iNodeID, string sAuthCode) {
            return base.Channel.assignChannel(iEntryID, iNodeID, sAuthCode);
        }
        
        public unassignChannelRet unassignChannel(int iEntryID, int iNodeID, string sAuthCode) {
            return base.Channel.unassignChannel(iEntryID, iNodeID, sAuthCode);
        }
        
        public createUserRet createUser(out int iNewNodeID, int iParentID, string sAuthCode) {
            return base.Channel.createUser(out iNewNodeID, iParentID, sAuthCode);
        }
        
        public createGroupRet createGroup(out int iNewNodeID, int iParentID, string sAuthCode) {
            return base.Channel.createGroup(out iNewNodeID, iParentID, sAuthCode);
        }
        
        public deleteNodeRet deleteNode(int iNodeID, string sAuthCode) {
            return base.Channel.deleteNode(iNodeID, sAuthCode);
        }
        
        public moveNodeRet moveNode(int iTargetNodeID, int iNodeID, string sAuthCode) {
            return base.Channel.moveNode(iTargetNodeID, iNodeID, sAuthCode);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserResponse FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.setUser(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRequest request) {
            return base.Channel.setUser(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRet setUser(int iNodeID, string sName, string sNick, string sEmail, string sSSOID, string sPwd, string sConfPwd, string sCurrentPwd, System.Nullable<FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus> eStatus, string sDescription, System.Nullable<FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.hasMobileAddon> eAddOns, string sAuthCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRequest inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRequest();
            inValue.iNodeID = iNodeID;
            inValue.sName = sName;
            inValue.sNick = sNick;
            inValue.sEmail = sEmail;
            inValue.sSSOID = sSSOID;
            inValue.sPwd = sPwd;
            inValue.sConfPwd = sConfPwd;
            inValue.sCurrentPwd = sCurrentPwd;
            inValue.eStatus = eStatus;
            inValue.sDescription = sDescription;
            inValue.eAddOns = eAddOns;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserResponse retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).setUser(inValue);
            return retVal.setUserResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.setUser_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Request request) {
            return base.Channel.setUser_v2(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserRet_v2 setUser_v2(int iNodeID, string sName, string sNick, string sEmail, string sSSOID, string sPwd, string sConfPwd, string sCurrentPwd, System.Nullable<FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus> eStatus, string sDescription, System.Nullable<FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.hasMobileAddon> eAddOns, bool bHasRPATAddOn, string sAuthCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Request();
            inValue.iNodeID = iNodeID;
            inValue.sName = sName;
            inValue.sNick = sNick;
            inValue.sEmail = sEmail;
            inValue.sSSOID = sSSOID;
            inValue.sPwd = sPwd;
            inValue.sConfPwd = sConfPwd;
            inValue.sCurrentPwd = sCurrentPwd;
            inValue.eStatus = eStatus;
            inValue.sDescription = sDescription;
            inValue.eAddOns = eAddOns;
            inValue.bHasRPATAddOn = bHasRPATAddOn;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUser_v2Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).setUser_v2(inValue);
            return retVal.setUser_v2Result;
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.CREATEUSERSINFO createUsers(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.USERDATA[] users, string sAuthCode) {
            return base.Channel.createUsers(users, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setUserStatusRet_v7_1 setUserStatus_v7_1(int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sAuthCode) {
            return base.Channel.setUserStatus_v7_1(iNodeID, eStatus, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setGroupRet_v2 setGroup_v2(int iNodeID, string sName, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sDescription, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS_V2[] aPermission, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS_V2[] aLockedPermission, int iStandardConcurrentLimit, int iMobileConcurrentLimit, int iRPATConcurrentLimit, string sAuthCode) {
            return base.Channel.setGroup_v2(iNodeID, sName, eStatus, sDescription, aPermission, aLockedPermission, iStandardConcurrentLimit, iMobileConcurrentLimit, iRPATConcurrentLimit, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setGroupRet setGroup(int iNodeID, string sName, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.nodeStatus eStatus, string sDescription, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS[] aPermission, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_PERMISSIONS[] aLockedPermission, int iStandardConcurrentLimit, int iMobileConcurrentLimit, int iLensConcurrentLimit, string sAuthCode) {
            return base.Channel.setGroup(iNodeID, sName, eStatus, sDescription, aPermission, aLockedPermission, iStandardConcurrentLimit, iMobileConcurrentLimit, iLensConcurrentLimit, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUserRet getUser(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.User oUser, int iNodeID, string sAuthCode) {
            return base.Channel.getUser(out oUser, iNodeID, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUserRet getUser_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.User_V2 oUser, int iNodeID, string sAuthCode) {
            return base.Channel.getUser_v2(out oUser, iNodeID, sAuthCode);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getUser_v3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Request request) {
            return base.Channel.getUser_v3(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUserRet_v2 getUser_v3(System.Nullable<int> iNodeID, string sUserEmail, string sAuthCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.User_V2 oUser) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Request();
            inValue.iNodeID = iNodeID;
            inValue.sUserEmail = sUserEmail;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getUser_v3Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getUser_v3(inValue);
            oUser = retVal.oUser;
            return retVal.getUser_v3Result;
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getGroupRet getGroup_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.Group_V2 oGroup, int iNodeID, string sAuthCode) {
            return base.Channel.getGroup_v2(out oGroup, iNodeID, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getGroupRet getGroup(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.Group oGroup, int iNodeID, string sAuthCode) {
            return base.Channel.getGroup(out oGroup, iNodeID, sAuthCode);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getSession_V3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Request request) {
            return base.Channel.getSession_V3(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRet getSession_V3(int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sAuthCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.SESSION_V3[] aSessions) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Request();
            inValue.iNodeID = iNodeID;
            inValue.eNodeRef = eNodeRef;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V3Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getSession_V3(inValue);
            aSessions = retVal.aSessions;
            return retVal.getSession_V3Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getSession_V2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Request request) {
            return base.Channel.getSession_V2(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRet getSession_V2(int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sAuthCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.SESSION_V2[] aSessions) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Request();
            inValue.iNodeID = iNodeID;
            inValue.eNodeRef = eNodeRef;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSession_V2Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getSession_V2(inValue);
            aSessions = retVal.aSessions;
            return retVal.getSession_V2Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionResponse FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.getSession(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRequest request) {
            return base.Channel.getSession(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRet getSession(int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sAuthCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.SESSION[] aSessions) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRequest inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionRequest();
            inValue.iNodeID = iNodeID;
            inValue.eNodeRef = eNodeRef;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getSessionResponse retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).getSession(inValue);
            aSessions = retVal.aSessions;
            return retVal.getSessionResult;
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportRet getReport(out string sReport, int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sAuthCode) {
            return base.Channel.getReport(out sReport, iNodeID, eNodeRef, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportRet getReport_v2(out string sReport, int iNodeID, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF_V2 eNodeRef, string sAuthCode) {
            return base.Channel.getReport_v2(out sReport, iNodeID, eNodeRef, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getChatRet getChat(out string sChatLog, int iSessionID, string sAuthCode) {
            return base.Channel.getChat(out sChatLog, iSessionID, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getNoteRet getNote(out string sNote, int iSessionID, string sAuthCode) {
            return base.Channel.getNote(out sNote, iSessionID, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT eReportArea, string sAuthCode) {
            return base.Channel.getReportArea(out eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v2(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V2 eReportArea, string sAuthCode) {
            return base.Channel.getReportArea_v2(out eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v3(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V3 eReportArea, string sAuthCode) {
            return base.Channel.getReportArea_v3(out eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v4(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V4 eReportArea, string sAuthCode) {
            return base.Channel.getReportArea_v4(out eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v5(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V5 reportArea, string authCode) {
            return base.Channel.getReportArea_v5(out reportArea, authCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v6(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V6 reportArea, string authCode) {
            return base.Channel.getReportArea_v6(out reportArea, authCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v7(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V7 reportArea, string authCode) {
            return base.Channel.getReportArea_v7(out reportArea, authCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportAreaRet getReportArea_v8(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V8 reportArea, string authCode) {
            return base.Channel.getReportArea_v8(out reportArea, authCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT eReportArea, string sAuthCode) {
            return base.Channel.setReportArea(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V2 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v2(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V3 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v3(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v4(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V4 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v4(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v5(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V5 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v5(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v6(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V6 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v6(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v7(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V7 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v7(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportAreaRet setReportArea_v8(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.REPORT_V8 eReportArea, string sAuthCode) {
            return base.Channel.setReportArea_v8(eReportArea, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getDelimiterRet getDelimiter(out string sDelimiter, string sAuthCode) {
            return base.Channel.getDelimiter(out sDelimiter, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setDelimiterRet setDelimiter(string sDelimiter, string sAuthCode) {
            return base.Channel.setDelimiter(sDelimiter, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getOutputRet getOutput(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.OUTPUT eOutput, string sAuthCode) {
            return base.Channel.getOutput(out eOutput, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setOutputRet setOutput(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.OUTPUT eOutput, string sAuthCode) {
            return base.Channel.setOutput(eOutput, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportDateRet getReportDate(out string sBeginDate, out string sEndDate, string sAuthCode) {
            return base.Channel.getReportDate(out sBeginDate, out sEndDate, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportDateRet getReportDate_v2(out System.DateTime dBeginDate, out System.DateTime dEndDate, string sAuthCode) {
            return base.Channel.getReportDate_v2(out dBeginDate, out dEndDate, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportDateRet setReportDate(string sBeginDate, string sEndDate, string sAuthCode) {
            return base.Channel.setReportDate(sBeginDate, sEndDate, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportDateRet setReportDate_v2(System.DateTime dBeginDate, System.DateTime dEndDate, string sAuthCode) {
            return base.Channel.setReportDate_v2(dBeginDate, dEndDate, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getReportTimeRet getReportTime(out string sBeginTime, out string sEndTime, string sAuthCode) {
            return base.Channel.getReportTime(out sBeginTime, out sEndTime, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setReportTimeRet setReportTime(string sBeginTime, string sEndTime, string sAuthCode) {
            return base.Channel.setReportTime(sBeginTime, sEndTime, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getTimezoneRet getTimezone(out short sTimezone, string sAuthCode) {
            return base.Channel.getTimezone(out sTimezone, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setTimezoneRet setTimezone(short sTimezone, string sAuthCode) {
            return base.Channel.setTimezone(sTimezone, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.getDateFormatRet getDateFormat(out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.DATEFORMAT eDateFormat, string sAuthCode) {
            return base.Channel.getDateFormat(out eDateFormat, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.setDateFormatRet setDateFormat(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.DATEFORMAT eDateFormat, string sAuthCode) {
            return base.Channel.setDateFormat(eDateFormat, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestAuthCodeRet requestAuthCode(out string sAuthCode, string sEmail, string sPassword) {
            return base.Channel.requestAuthCode(out sAuthCode, sEmail, sPassword);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestAuthCodeSSORet requestAuthCodeSSO(out string sAuthCode, string sSSOID, string sPassword, int iCompanyID) {
            return base.Channel.requestAuthCodeSSO(out sAuthCode, sSSOID, sPassword, iCompanyID);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeResponse FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestPINCode(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRequest request) {
            return base.Channel.requestPINCode(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestPINCode(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, out int iPINCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRequest inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRequest();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeResponse retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestPINCode(inValue);
            iPINCode = retVal.iPINCode;
            return retVal.requestPINCodeResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeResponse FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestLensPINCode(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeRequest request) {
            return base.Channel.requestLensPINCode(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestLensPINCode(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, out int iPINCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeRequest inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeRequest();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeResponse retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestLensPINCode(inValue);
            iPINCode = retVal.iPINCode;
            return retVal.requestLensPINCodeResult;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestPINCodeV2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Request request) {
            return base.Channel.requestPINCodeV2(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestPINCodeV2(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, out string sPINCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Request();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV2Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestPINCodeV2(inValue);
            sPINCode = retVal.sPINCode;
            return retVal.requestPINCodeV2Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestPINCodeV3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Request request) {
            return base.Channel.requestPINCodeV3(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestPINCodeV3(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, System.Nullable<int> nodeId, out string sPINCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Request();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            inValue.nodeId = nodeId;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeV3Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestPINCodeV3(inValue);
            sPINCode = retVal.sPINCode;
            return retVal.requestPINCodeV3Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestLensPINCodeV2(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Request request) {
            return base.Channel.requestLensPINCodeV2(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestLensPINCodeV2(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, out string sPINCode) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Request();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV2Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestLensPINCodeV2(inValue);
            sPINCode = retVal.sPINCode;
            return retVal.requestLensPINCodeV2Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestLensPINCodeV3(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Request request) {
            return base.Channel.requestLensPINCodeV3(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestLensPINCodeV3(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, string sPhoneNumber, string sLangCode, out string sPINCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.sendInvitationForMobileSessionRet smsSendingRet) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Request();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            inValue.sPhoneNumber = sPhoneNumber;
            inValue.sLangCode = sLangCode;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV3Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestLensPINCodeV3(inValue);
            sPINCode = retVal.sPINCode;
            smsSendingRet = retVal.smsSendingRet;
            return retVal.requestLensPINCodeV3Result;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Response FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap.requestLensPINCodeV4(FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Request request) {
            return base.Channel.requestLensPINCodeV4(request);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestPINCodeRet requestLensPINCodeV4(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, string sPhoneNumber, string sLangCode, int iNodeId, out string sPINCode, out FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.sendInvitationForMobileSessionRet smsSendingRet) {
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Request inValue = new FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Request();
            inValue.sCField0 = sCField0;
            inValue.sCField1 = sCField1;
            inValue.sCField2 = sCField2;
            inValue.sCField3 = sCField3;
            inValue.sCField4 = sCField4;
            inValue.sCField5 = sCField5;
            inValue.sTracking0 = sTracking0;
            inValue.bNoTechConsole = bNoTechConsole;
            inValue.sAuthCode = sAuthCode;
            inValue.sPhoneNumber = sPhoneNumber;
            inValue.sLangCode = sLangCode;
            inValue.iNodeId = iNodeId;
            FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.requestLensPINCodeV4Response retVal = ((FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.APISoap)(this)).requestLensPINCodeV4(inValue);
            sPINCode = retVal.sPINCode;
            smsSendingRet = retVal.smsSendingRet;
            return retVal.requestLensPINCodeV4Result;
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.generateEmailTextRet generateEmailText(out string sSubject, out string sText, out string sLink, out string sSignature, int iPINCode, string sAuthCode) {
            return base.Channel.generateEmailText(out sSubject, out sText, out sLink, out sSignature, iPINCode, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.startSessionRet startSession(int iSession, int iNode, string sAuthCode) {
            return base.Channel.startSession(iSession, iNode, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.holdSessionRet holdSession(int iSession, string sAuthCode) {
            return base.Channel.holdSession(iSession, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.transferSessionRet transferSession(int iSession, int iNode, FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.NODE_REF eNodeRef, string sComment, string sAuthCode) {
            return base.Channel.transferSession(iSession, iNode, eNodeRef, sComment, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.closeSessionRet closeSession(int iSession, string sAuthCode) {
            return base.Channel.closeSession(iSession, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.cancelActionRet cancelAction(int iSession, string sAuthCode) {
            return base.Channel.cancelAction(iSession, sAuthCode);
        }
        
        public FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi.isAnyTechAvailableOnChannelRet isAnyTechAvailableOnChannel(out bool bHasOnlineTechnicians, int iChannelID, bool bExcludingAwayAndBusy) {
            return base.Channel.isAnyTechAvailableOnChannel(out bHasOnlineTechnicians, iChannelID, bExcludingAwayAndBusy);
        }
    }
}
