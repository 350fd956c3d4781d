namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSession", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getSessionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public int iNodeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public NODE_REF eNodeRef;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sAuthCode;
        
        public getSessionRequest() {
        }
        
        public getSessionRequest(int iNodeID, NODE_REF eNodeRef, string sAuthCode) {
            this.iNodeID = iNodeID;
            this.eNodeRef = eNodeRef;
            this.sAuthCode = sAuthCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSessionResponse", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getSessionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public getSessionRet getSessionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public SESSION[] aSessions;
        
        public getSessionResponse() {
        }
        
        public getSessionResponse(getSessionRet getSessionResult, SESSION[] aSessions) {
            this.getSessionResult = getSessionResult;
            this.aSessions = aSessions;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCode", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        public requestPINCodeRequest() {
        }
        
        public requestPINCodeRequest(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCodeResponse", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestPINCodeResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public int iPINCode;
        
        public requestPINCodeResponse() {
        }
        
        public requestPINCodeResponse(requestPINCodeRet requestPINCodeResult, int iPINCode) {
            this.requestPINCodeResult = requestPINCodeResult;
            this.iPINCode = iPINCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCode", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        public requestLensPINCodeRequest() {
        }
        
        public requestLensPINCodeRequest(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeResponse", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestLensPINCodeResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public int iPINCode;
        
        public requestLensPINCodeResponse() {
        }
        
        public requestLensPINCodeResponse(requestPINCodeRet requestLensPINCodeResult, int iPINCode) {
            this.requestLensPINCodeResult = requestLensPINCodeResult;
            this.iPINCode = iPINCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCodeV2", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeV2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        public requestPINCodeV2Request() {
        }
        
        public requestPINCodeV2Request(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCodeV2Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeV2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestPINCodeV2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sPINCode;
        
        public requestPINCodeV2Response() {
        }
        
        public requestPINCodeV2Response(requestPINCodeRet requestPINCodeV2Result, string sPINCode) {
            this.requestPINCodeV2Result = requestPINCodeV2Result;
            this.sPINCode = sPINCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCodeV3", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeV3Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=9)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> nodeId;
        
        public requestPINCodeV3Request() {
        }
        
        public requestPINCodeV3Request(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, System.Nullable<int> nodeId) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
            this.nodeId = nodeId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestPINCodeV3Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestPINCodeV3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestPINCodeV3Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sPINCode;
        
        public requestPINCodeV3Response() {
        }
        
        public requestPINCodeV3Response(requestPINCodeRet requestPINCodeV3Result, string sPINCode) {
            this.requestPINCodeV3Result = requestPINCodeV3Result;
            this.sPINCode = sPINCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV2", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        public requestLensPINCodeV2Request() {
        }
        
        public requestLensPINCodeV2Request(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV2Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestLensPINCodeV2Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sPINCode;
        
        public requestLensPINCodeV2Response() {
        }
        
        public requestLensPINCodeV2Response(requestPINCodeRet requestLensPINCodeV2Result, string sPINCode) {
            this.requestLensPINCodeV2Result = requestLensPINCodeV2Result;
            this.sPINCode = sPINCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV3", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV3Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=9)]
        public string sPhoneNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=10)]
        public string sLangCode;
        
        public requestLensPINCodeV3Request() {
        }
        
        public requestLensPINCodeV3Request(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, string sPhoneNumber, string sLangCode) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
            this.sPhoneNumber = sPhoneNumber;
            this.sLangCode = sLangCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV3Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestLensPINCodeV3Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sPINCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public sendInvitationForMobileSessionRet smsSendingRet;
        
        public requestLensPINCodeV3Response() {
        }
        
        public requestLensPINCodeV3Response(requestPINCodeRet requestLensPINCodeV3Result, string sPINCode, sendInvitationForMobileSessionRet smsSendingRet) {
            this.requestLensPINCodeV3Result = requestLensPINCodeV3Result;
            this.sPINCode = sPINCode;
            this.smsSendingRet = smsSendingRet;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV4", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV4Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public string sCField0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sCField1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public string sCField2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=3)]
        public string sCField3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=4)]
        public string sCField4;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=5)]
        public string sCField5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=6)]
        public string sTracking0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bNoTechConsole;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=8)]
        public string sAuthCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=9)]
        public string sPhoneNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=10)]
        public string sLangCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=11)]
        public int iNodeId;
        
        public requestLensPINCodeV4Request() {
        }
        
        public requestLensPINCodeV4Request(string sCField0, string sCField1, string sCField2, string sCField3, string sCField4, string sCField5, string sTracking0, bool bNoTechConsole, string sAuthCode, string sPhoneNumber, string sLangCode, int iNodeId) {
            this.sCField0 = sCField0;
            this.sCField1 = sCField1;
            this.sCField2 = sCField2;
            this.sCField3 = sCField3;
            this.sCField4 = sCField4;
            this.sCField5 = sCField5;
            this.sTracking0 = sTracking0;
            this.bNoTechConsole = bNoTechConsole;
            this.sAuthCode = sAuthCode;
            this.sPhoneNumber = sPhoneNumber;
            this.sLangCode = sLangCode;
            this.iNodeId = iNodeId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="requestLensPINCodeV4Response", WrapperNamespace="https://secure.logmeinrescue.com/API/API.asmx", IsWrapped=true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class requestLensPINCodeV4Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=0)]
        public requestPINCodeRet requestLensPINCodeV4Result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=1)]
        public string sPINCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx", Order=2)]
        public sendInvitationForMobileSessionRet smsSendingRet;
        
        public requestLensPINCodeV4Response() {
        }
        
        public requestLensPINCodeV4Response(requestPINCodeRet requestLensPINCodeV4Result, string sPINCode, sendInvitationForMobileSessionRet smsSendingRet) {
            this.requestLensPINCodeV4Result = requestLensPINCodeV4Result;
            this.sPINCode = sPINCode;
            this.smsSendingRet = smsSendingRet;
        }
    }
}
