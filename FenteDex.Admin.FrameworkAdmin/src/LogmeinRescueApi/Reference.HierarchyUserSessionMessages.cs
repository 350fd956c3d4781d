namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHierarchy", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getHierarchyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sAuthCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isNode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int iNodeID;
        
        public getHierarchyRequest() {
        }

        public getHierarchyRequest(string sAuthCode, bool isNode, int iNodeID) {
            this.sAuthCode = sAuthCode;
            this.isNode = isNode;
            this.iNodeID = iNodeID;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getHierarchyResponse", WrapperNamespace= "https://secure.logmeinrescue.com/API/API.asmx", IsWrapped = true)]
    public class getHierarchyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getHierarchyRet getHierarchyResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public HIERARCHY[] aHierarchy;
        
        public getHierarchyResponse() {
        }

        public getHierarchyResponse(getHierarchyRet getHierarchyResult, HIERARCHY[] aHierarchy) {
            this.getHierarchyResult = getHierarchyResult;
            this.aHierarchy = aHierarchy;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHierarchy_v2", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getHierarchy_v2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sAuthCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isNode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool filterOutOfflineTech;
        
        public getHierarchy_v2Request() {
        }

        public getHierarchy_v2Request(string sAuthCode, bool isNode, int iNodeID, bool filterOutOfflineTech) {
            this.sAuthCode = sAuthCode;
            this.isNode = isNode;
            this.iNodeID = iNodeID;
            this.filterOutOfflineTech = filterOutOfflineTech;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHierarchy_v2Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getHierarchy_v2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getHierarchyRet getHierarchy_v2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public HIERARCHY[] aHierarchy;
        
        public getHierarchy_v2Response() {
        }

        public getHierarchy_v2Response(getHierarchyRet getHierarchy_v2Result, HIERARCHY[] aHierarchy) {
            this.getHierarchy_v2Result = getHierarchy_v2Result;
            this.aHierarchy = aHierarchy;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUser", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class setUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sNick;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sSSOID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sConfPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        public string sCurrentPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public nodeStatus? eStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=9)]
        public string sDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public hasMobileAddon? eAddOns;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=11)]
        public string sAuthCode;
        
        public setUserRequest() {
        }

        public setUserRequest(int iNodeID, string sName, string sNick, string sEmail, string sSSOID, string sPwd, string sConfPwd, string sCurrentPwd, nodeStatus? eStatus, string sDescription, hasMobileAddon? eAddOns, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.sName = sName;
            this.sNick = sNick;
            this.sEmail = sEmail;
            this.sSSOID = sSSOID;
            this.sPwd = sPwd;
            this.sConfPwd = sConfPwd;
            this.sCurrentPwd = sCurrentPwd;
            this.eStatus = eStatus;
            this.sDescription = sDescription;
            this.eAddOns = eAddOns;
            this.sAuthCode = sAuthCode;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUserResponse", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class setUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public setUserRet setUserResult;
        
        public setUserResponse() {
        }

        public setUserResponse(setUserRet setUserResult) {
            this.setUserResult = setUserResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUser_v2", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class setUser_v2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sNick;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sSSOID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sConfPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        public string sCurrentPwd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public nodeStatus? eStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=9)]
        public string sDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public hasMobileAddon? eAddOns;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=11)]
        public bool bHasRPATAddOn;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=12)]
        public string sAuthCode;
        
        public setUser_v2Request() {
        }

        public setUser_v2Request(int iNodeID, string sName, string sNick, string sEmail, string sSSOID, string sPwd, string sConfPwd, string sCurrentPwd, nodeStatus? eStatus, string sDescription, hasMobileAddon? eAddOns, bool bHasRPATAddOn, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.sName = sName;
            this.sNick = sNick;
            this.sEmail = sEmail;
            this.sSSOID = sSSOID;
            this.sPwd = sPwd;
            this.sConfPwd = sConfPwd;
            this.sCurrentPwd = sCurrentPwd;
            this.eStatus = eStatus;
            this.sDescription = sDescription;
            this.eAddOns = eAddOns;
            this.bHasRPATAddOn = bHasRPATAddOn;
            this.sAuthCode = sAuthCode;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUser_v2Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class setUser_v2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public setUserRet_v2 setUser_v2Result;
        
        public setUser_v2Response() {
        }

        public setUser_v2Response(setUserRet_v2 setUser_v2Result) {
            this.setUser_v2Result = setUser_v2Result;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUser_v3", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getUser_v3Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sUserEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sAuthCode;
        
        public getUser_v3Request() {
        }

        public getUser_v3Request(int? iNodeID, string sUserEmail, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.sUserEmail = sUserEmail;
            this.sAuthCode = sAuthCode;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUser_v3Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getUser_v3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getUserRet_v2 getUser_v3Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public User_V2 oUser;
        
        public getUser_v3Response() {
        }

        public getUser_v3Response(getUserRet_v2 getUser_v3Result, User_V2 oUser) {
            this.getUser_v3Result = getUser_v3Result;
            this.oUser = oUser;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSession_V3", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getSession_V3Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public NODE_REF eNodeRef;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sAuthCode;
        
        public getSession_V3Request() {
        }

        public getSession_V3Request(int iNodeID, NODE_REF eNodeRef, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.eNodeRef = eNodeRef;
            this.sAuthCode = sAuthCode;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSession_V3Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getSession_V3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getSessionRet getSession_V3Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SESSION_V3[] aSessions;
        
        public getSession_V3Response() {
        }

        public getSession_V3Response(getSessionRet getSession_V3Result, SESSION_V3[] aSessions) {
            this.getSession_V3Result = getSession_V3Result;
            this.aSessions = aSessions;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSession_V2", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getSession_V2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public NODE_REF eNodeRef;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sAuthCode;
        
        public getSession_V2Request() {
        }

        public getSession_V2Request(int iNodeID, NODE_REF eNodeRef, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.eNodeRef = eNodeRef;
            this.sAuthCode = sAuthCode;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSession_V2Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    public class getSession_V2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getSessionRet getSession_V2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SESSION_V2[] aSessions;
        
        public getSession_V2Response() {
        }

        public getSession_V2Response(getSessionRet getSession_V2Result, SESSION_V2[] aSessions) {
            this.getSession_V2Result = getSession_V2Result;
            this.aSessions = aSessions;
        }
    }
}
