namespace FenteDex.Admin.Framework.LogmeinRescueApi {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://secure.logmeinrescue.com/API/API.asmx")]
    public partial class HIERARCHY : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iNodeIDField;
        
        private int iParentIDField;
        
        private string sEmailField;
        
        private string sNameField;
        
        private string sDescriptionField;
        
        private NODE_STATUS eStatusField;
        
        private NODE_TYPE eTypeField;
        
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public NODE_STATUS eStatus {
            get {
                return this.eStatusField;
            }
            set {
                this.eStatusField = value;
                this.RaisePropertyChanged("eStatus");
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
    public partial class SESSION : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iIDField;
        
        private STATUS bStatusField;
        private string sStatusField;
        
        private int iEntryField;
        
        private string sEntryField;
        
        private int iTechnicianField;
        
        private string sTechnicianField;
        
        private string sStartTimeField;
        
        private int iWaitingTimeInSecField;
        
        private string sCustomField0Field;
        
        private string sCustomField1Field;
        
        private string sCustomField2Field;
        
        private string sLanguageField;
        
        private string sTransferredToField;
        
        private string sTransferredCommentField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
                this.RaisePropertyChanged("iID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public STATUS bStatus {
            get {
                return this.bStatusField;
            }
            set {
                this.bStatusField = value;
                this.RaisePropertyChanged("bStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string sStatus {
            get {
                return this.sStatusField;
            }
            set {
                this.sStatusField = value;
                this.RaisePropertyChanged("sStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int iEntry {
            get {
                return this.iEntryField;
            }
            set {
                this.iEntryField = value;
                this.RaisePropertyChanged("iEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sEntry {
            get {
                return this.sEntryField;
            }
            set {
                this.sEntryField = value;
                this.RaisePropertyChanged("sEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int iTechnician {
            get {
                return this.iTechnicianField;
            }
            set {
                this.iTechnicianField = value;
                this.RaisePropertyChanged("iTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string sTechnician {
            get {
                return this.sTechnicianField;
            }
            set {
                this.sTechnicianField = value;
                this.RaisePropertyChanged("sTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string sStartTime {
            get {
                return this.sStartTimeField;
            }
            set {
                this.sStartTimeField = value;
                this.RaisePropertyChanged("sStartTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int iWaitingTimeInSec {
            get {
                return this.iWaitingTimeInSecField;
            }
            set {
                this.iWaitingTimeInSecField = value;
                this.RaisePropertyChanged("iWaitingTimeInSec");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string sCustomField0 {
            get {
                return this.sCustomField0Field;
            }
            set {
                this.sCustomField0Field = value;
                this.RaisePropertyChanged("sCustomField0");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string sCustomField1 {
            get {
                return this.sCustomField1Field;
            }
            set {
                this.sCustomField1Field = value;
                this.RaisePropertyChanged("sCustomField1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string sCustomField2 {
            get {
                return this.sCustomField2Field;
            }
            set {
                this.sCustomField2Field = value;
                this.RaisePropertyChanged("sCustomField2");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string sLanguage {
            get {
                return this.sLanguageField;
            }
            set {
                this.sLanguageField = value;
                this.RaisePropertyChanged("sLanguage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string sTransferredTo {
            get {
                return this.sTransferredToField;
            }
            set {
                this.sTransferredToField = value;
                this.RaisePropertyChanged("sTransferredTo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string sTransferredComment {
            get {
                return this.sTransferredCommentField;
            }
            set {
                this.sTransferredCommentField = value;
                this.RaisePropertyChanged("sTransferredComment");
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
    public partial class SESSION_V2 : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iIDField;
        
        private STATUS bStatusField;
        private string sStatusField;
        
        private int iEntryField;
        
        private string sEntryField;
        
        private int iTechnicianField;
        
        private string sTechnicianField;
        
        private string sStartTimeField;
        
        private int iWaitingTimeInSecField;
        
        private string sCustomField0Field;
        
        private string sCustomField1Field;
        
        private string sCustomField2Field;
        
        private string sLanguageField;
        
        private string sTransferredToField;
        
        private string sTransferredCommentField;

        private bool bIsLeadField;
        private bool bHandingOffField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
                this.RaisePropertyChanged("iID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public STATUS bStatus {
            get {
                return this.bStatusField;
            }
            set {
                this.bStatusField = value;
                this.RaisePropertyChanged("bStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string sStatus {
            get {
                return this.sStatusField;
            }
            set {
                this.sStatusField = value;
                this.RaisePropertyChanged("sStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int iEntry {
            get {
                return this.iEntryField;
            }
            set {
                this.iEntryField = value;
                this.RaisePropertyChanged("iEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sEntry {
            get {
                return this.sEntryField;
            }
            set {
                this.sEntryField = value;
                this.RaisePropertyChanged("sEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int iTechnician {
            get {
                return this.iTechnicianField;
            }
            set {
                this.iTechnicianField = value;
                this.RaisePropertyChanged("iTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string sTechnician {
            get {
                return this.sTechnicianField;
            }
            set {
                this.sTechnicianField = value;
                this.RaisePropertyChanged("sTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string sStartTime {
            get {
                return this.sStartTimeField;
            }
            set {
                this.sStartTimeField = value;
                this.RaisePropertyChanged("sStartTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int iWaitingTimeInSec {
            get {
                return this.iWaitingTimeInSecField;
            }
            set {
                this.iWaitingTimeInSecField = value;
                this.RaisePropertyChanged("iWaitingTimeInSec");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string sCustomField0 {
            get {
                return this.sCustomField0Field;
            }
            set {
                this.sCustomField0Field = value;
                this.RaisePropertyChanged("sCustomField0");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string sCustomField1 {
            get {
                return this.sCustomField1Field;
            }
            set {
                this.sCustomField1Field = value;
                this.RaisePropertyChanged("sCustomField1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string sCustomField2 {
            get {
                return this.sCustomField2Field;
            }
            set {
                this.sCustomField2Field = value;
                this.RaisePropertyChanged("sCustomField2");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string sLanguage {
            get {
                return this.sLanguageField;
            }
            set {
                this.sLanguageField = value;
                this.RaisePropertyChanged("sLanguage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string sTransferredTo {
            get {
                return this.sTransferredToField;
            }
            set {
                this.sTransferredToField = value;
                this.RaisePropertyChanged("sTransferredTo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string sTransferredComment {
            get {
                return this.sTransferredCommentField;
            }
            set {
                this.sTransferredCommentField = value;
                this.RaisePropertyChanged("sTransferredComment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool bIsLead {
            get {
                return this.bIsLeadField;
            }
            set {
                this.bIsLeadField = value;
                this.RaisePropertyChanged("bIsLead");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool bHandingOff {
            get {
                return this.bHandingOffField;
            }
            set {
                this.bHandingOffField = value;
                this.RaisePropertyChanged("bHandingOff");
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
    public partial class SESSION_V3 : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iIDField;
        
        private SESSION_STATUS_V3 bStatusField;
        private string sStatusField;
        
        private int iEntryField;
        
        private string sEntryField;
        
        private int iTechnicianField;
        
        private string sTechnicianField;
        
        private string sStartTimeField;
        
        private int iWaitingTimeInSecField;
        
        private string sCustomField0Field;
        
        private string sCustomField1Field;
        
        private string sCustomField2Field;
        
        private string sCustomField3Field;
        
        private string sCustomField4Field;
        
        private string sCustomField5Field;

        private string sLanguageField;
        
        private string sTransferredToField;
        
        private string sTransferredCommentField;

        private bool bIsLeadField;
        private bool bHandingOffField;        
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int iID {
            get {
                return this.iIDField;
            }
            set {
                this.iIDField = value;
                this.RaisePropertyChanged("iID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SESSION_STATUS_V3 bStatus {
            get {
                return this.bStatusField;
            }
            set {
                this.bStatusField = value;
                this.RaisePropertyChanged("bStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string sStatus {
            get {
                return this.sStatusField;
            }
            set {
                this.sStatusField = value;
                this.RaisePropertyChanged("sStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int iEntry {
            get {
                return this.iEntryField;
            }
            set {
                this.iEntryField = value;
                this.RaisePropertyChanged("iEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string sEntry {
            get {
                return this.sEntryField;
            }
            set {
                this.sEntryField = value;
                this.RaisePropertyChanged("sEntry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int iTechnician {
            get {
                return this.iTechnicianField;
            }
            set {
                this.iTechnicianField = value;
                this.RaisePropertyChanged("iTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string sTechnician {
            get {
                return this.sTechnicianField;
            }
            set {
                this.sTechnicianField = value;
                this.RaisePropertyChanged("sTechnician");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string sStartTime {
            get {
                return this.sStartTimeField;
            }
            set {
                this.sStartTimeField = value;
                this.RaisePropertyChanged("sStartTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int iWaitingTimeInSec {
            get {
                return this.iWaitingTimeInSecField;
            }
            set {
                this.iWaitingTimeInSecField = value;
                this.RaisePropertyChanged("iWaitingTimeInSec");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string sCustomField0 {
            get {
                return this.sCustomField0Field;
            }
            set {
                this.sCustomField0Field = value;
                this.RaisePropertyChanged("sCustomField0");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string sCustomField1 {
            get {
                return this.sCustomField1Field;
            }
            set {
                this.sCustomField1Field = value;
                this.RaisePropertyChanged("sCustomField1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string sCustomField2 {
            get {
                return this.sCustomField2Field;
            }
            set {
                this.sCustomField2Field = value;
                this.RaisePropertyChanged("sCustomField2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string sCustomField3 {
            get {
                return this.sCustomField3Field;
            }
            set {
                this.sCustomField3Field = value;
                this.RaisePropertyChanged("sCustomField3");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string sCustomField4 {
            get {
                return this.sCustomField4Field;
            }
            set {
                this.sCustomField4Field = value;
                this.RaisePropertyChanged("sCustomField4");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string sCustomField5 {
            get {
                return this.sCustomField5Field;
            }
            set {
                this.sCustomField5Field = value;
                this.RaisePropertyChanged("sCustomField5");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string sLanguage {
            get {
                return this.sLanguageField;
            }
            set {
                this.sLanguageField = value;
                this.RaisePropertyChanged("sLanguage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string sTransferredTo {
            get {
                return this.sTransferredToField;
            }
            set {
                this.sTransferredToField = value;
                this.RaisePropertyChanged("sTransferredTo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string sTransferredComment {
            get {
                return this.sTransferredCommentField;
            }
            set {
                this.sTransferredCommentField = value;
                this.RaisePropertyChanged("sTransferredComment");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool bIsLead {
            get {
                return this.bIsLeadField;
            }
            set {
                this.bIsLeadField = value;
                this.RaisePropertyChanged("bIsLead");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool bHandingOff {
            get {
                return this.bHandingOffField;
            }
            set {
                this.bHandingOffField = value;
                this.RaisePropertyChanged("bHandingOff");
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
    public partial class Group : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int iNodeIDField;
        
        private string sNameField;
        
        private string sDescriptionField;

        private NODE_TYPE eTypeField;

        private NODE_PERMISSIONS[] aPermissionsField;
        
        private NODE_PERMISSIONS[] aLockedPermissionsField;
        
        private bool isEnabledField;
        
        private int iStandardConcurrentLimitField;
        
        private int iMobileConcurrentLimitField;
        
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        public NODE_PERMISSIONS[] aPermissions {
            get {
                return this.aPermissionsField;
            }
            set {
                this.aPermissionsField = value;
                this.RaisePropertyChanged("aPermissions");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        public NODE_PERMISSIONS[] aLockedPermissions {
            get {
                return this.aLockedPermissionsField;
            }
            set {
                this.aLockedPermissionsField = value;
                this.RaisePropertyChanged("aLockedPermissions");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
                this.RaisePropertyChanged("isEnabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int iStandardConcurrentLimit {
            get {
                return this.iStandardConcurrentLimitField;
            }
            set {
                this.iStandardConcurrentLimitField = value;
                this.RaisePropertyChanged("iStandardConcurrentLimit");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int iMobileConcurrentLimit {
            get {
                return this.iMobileConcurrentLimitField;
            }
            set {
                this.iMobileConcurrentLimitField = value;
                this.RaisePropertyChanged("iMobileConcurrentLimit");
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
