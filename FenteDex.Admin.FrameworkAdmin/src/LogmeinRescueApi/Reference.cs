namespace FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public class User : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iNodeIDField;
        
        private string sNameField;
        
        private string sNickField;
        
        private string sEmailField;
        
        private string sSSOIDField;
        
        private string sDescriptionField;
        
        private NODE_TYPE eTypeField;
        
        private bool bAccountHolderField;
        
        private bool hasMobileAddonField;
        
        private NODE_STATUS eStatusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iNodeID {
            get {
                return this.iNodeIDField;
            }
            set {
                this.iNodeIDField = value;
                this.RaisePropertyChanged("iNodeID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string sName {
            get {
                return this.sNameField;
            }
            set {
                this.sNameField = value;
                this.RaisePropertyChanged("sName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string sNick {
            get {
                return this.sNickField;
            }
            set {
                this.sNickField = value;
                this.RaisePropertyChanged("sNick");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string sEmail {
            get {
                return this.sEmailField;
            }
            set {
                this.sEmailField = value;
                this.RaisePropertyChanged("sEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sSSOID {
            get {
                return this.sSSOIDField;
            }
            set {
                this.sSSOIDField = value;
                this.RaisePropertyChanged("sSSOID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string sDescription {
            get {
                return this.sDescriptionField;
            }
            set {
                this.sDescriptionField = value;
                this.RaisePropertyChanged("sDescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public NODE_TYPE eType {
            get {
                return this.eTypeField;
            }
            set {
                this.eTypeField = value;
                this.RaisePropertyChanged("eType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool bAccountHolder {
            get {
                return this.bAccountHolderField;
            }
            set {
                this.bAccountHolderField = value;
                this.RaisePropertyChanged("bAccountHolder");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool hasMobileAddon {
            get {
                return this.hasMobileAddonField;
            }
            set {
                this.hasMobileAddonField = value;
                this.RaisePropertyChanged("hasMobileAddon");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public NODE_STATUS eStatus {
            get {
                return this.eStatusField;
            }
            set {
                this.eStatusField = value;
                this.RaisePropertyChanged("eStatus");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public class CREATEUSERINFO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iNodeIdField;
        
        private int iUniqueIdField;
        
        private createUsersRet userStateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iNodeId {
            get {
                return this.iNodeIdField;
            }
            set {
                this.iNodeIdField = value;
                this.RaisePropertyChanged("iNodeId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int iUniqueId {
            get {
                return this.iUniqueIdField;
            }
            set {
                this.iUniqueIdField = value;
                this.RaisePropertyChanged("iUniqueId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public createUsersRet userState {
            get {
                return this.userStateField;
            }
            set {
                this.userStateField = value;
                this.RaisePropertyChanged("userState");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public class CREATEUSERSINFO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CREATEUSERINFO[] createUserInfosField;
        
        private createUsersRet stateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public CREATEUSERINFO[] createUserInfos {
            get {
                return this.createUserInfosField;
            }
            set {
                this.createUserInfosField = value;
                this.RaisePropertyChanged("createUserInfos");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public createUsersRet state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
                this.RaisePropertyChanged("state");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public class USERDATA : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iUniqueIdField;
        
        private int iParentIDField;
        
        private string sNameField;
        
        private string sNickField;
        
        private string sEmailField;
        
        private string sSSOIDField;
        
        private string sPwdField;
        
        private string sConfPwdField;
        
        private System.Nullable<nodeStatus> eStatusField;
        
        private string sDescriptionField;
        
        private hasMobileAddon eAddOnsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iUniqueId {
            get {
                return this.iUniqueIdField;
            }
            set {
                this.iUniqueIdField = value;
                this.RaisePropertyChanged("iUniqueId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int iParentID {
            get {
                return this.iParentIDField;
            }
            set {
                this.iParentIDField = value;
                this.RaisePropertyChanged("iParentID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string sName {
            get {
                return this.sNameField;
            }
            set {
                this.sNameField = value;
                this.RaisePropertyChanged("sName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string sNick {
            get {
                return this.sNickField;
            }
            set {
                this.sNickField = value;
                this.RaisePropertyChanged("sNick");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sEmail {
            get {
                return this.sEmailField;
            }
            set {
                this.sEmailField = value;
                this.RaisePropertyChanged("sEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string sSSOID {
            get {
                return this.sSSOIDField;
            }
            set {
                this.sSSOIDField = value;
                this.RaisePropertyChanged("sSSOID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string sPwd {
            get {
                return this.sPwdField;
            }
            set {
                this.sPwdField = value;
                this.RaisePropertyChanged("sPwd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string sConfPwd {
            get {
                return this.sConfPwdField;
            }
            set {
                this.sConfPwdField = value;
                this.RaisePropertyChanged("sConfPwd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<nodeStatus> eStatus {
            get {
                return this.eStatusField;
            }
            set {
                this.eStatusField = value;
                this.RaisePropertyChanged("eStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string sDescription {
            get {
                return this.sDescriptionField;
            }
            set {
                this.sDescriptionField = value;
                this.RaisePropertyChanged("sDescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public hasMobileAddon eAddOns {
            get {
                return this.eAddOnsField;
            }
            set {
                this.eAddOnsField = value;
                this.RaisePropertyChanged("eAddOns");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
