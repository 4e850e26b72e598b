namespace VMC.BAU.FTWS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FileTransferSoap", Namespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx")]
    public partial class FileTransfer : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback InitTransferOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback FinishTransferOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public FileTransfer() {
            this.Url = global::VMC.BAU.Properties.Settings.Default.VMC_BAU_FTWS_FileTransfer;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event AuthenticateCompletedEventHandler AuthenticateCompleted;

        public event GetConfigurationCompletedEventHandler GetConfigurationCompleted;

        public event InitTransferCompletedEventHandler InitTransferCompleted;

        public event SendDataCompletedEventHandler SendDataCompleted;

        public event FinishTransferCompletedEventHandler FinishTransferCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx/Authenticate", RequestNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", ResponseNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Authenticate(AuthType authType, string authInfo, string typeId, string referenceId1, string referenceId2, string referenceId3) {
            object[] results = this.Invoke("Authenticate", new object[] {
                        authType,
                        authInfo,
                        typeId,
                        referenceId1,
                        referenceId2,
                        referenceId3});
            return ((string)(results[0]));
        }
        
        public void AuthenticateAsync(AuthType authType, string authInfo, string typeId, string referenceId1, string referenceId2, string referenceId3) {
            this.AuthenticateAsync(authType, authInfo, typeId, referenceId1, referenceId2, referenceId3, null);
        }
        
        public void AuthenticateAsync(AuthType authType, string authInfo, string typeId, string referenceId1, string referenceId2, string referenceId3, object userState) {
            if ((this.AuthenticateOperationCompleted == null)) {
                this.AuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            this.InvokeAsync("Authenticate", new object[] {
                        authType,
                        authInfo,
                        typeId,
                        referenceId1,
                        referenceId2,
                        referenceId3}, this.AuthenticateOperationCompleted, userState);
        }
        
        private void OnAuthenticateOperationCompleted(object arg) {
            if ((this.AuthenticateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx/GetConfiguration", RequestNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", ResponseNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetConfiguration(string token) {
            object[] results = this.Invoke("GetConfiguration", new object[] {
                        token});
            return ((int)(results[0]));
        }
        
        public void GetConfigurationAsync(string token) {
            this.GetConfigurationAsync(token, null);
        }
        
        public void GetConfigurationAsync(string token, object userState) {
            if ((this.GetConfigurationOperationCompleted == null)) {
                this.GetConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetConfigurationOperationCompleted);
            }
            this.InvokeAsync("GetConfiguration", new object[] {
                        token}, this.GetConfigurationOperationCompleted, userState);
        }
        
        private void OnGetConfigurationOperationCompleted(object arg) {
            if ((this.GetConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetConfigurationCompleted(this, new GetConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx/InitTransfer", RequestNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", ResponseNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitTransfer(string token, EncodingType encodingType, string name, long size) {
            object[] results = this.Invoke("InitTransfer", new object[] {
                        token,
                        encodingType,
                        name,
                        size});
            return ((string)(results[0]));
        }
        
        public void InitTransferAsync(string token, EncodingType encodingType, string name, long size) {
            this.InitTransferAsync(token, encodingType, name, size, null);
        }
        
        public void InitTransferAsync(string token, EncodingType encodingType, string name, long size, object userState) {
            if ((this.InitTransferOperationCompleted == null)) {
                this.InitTransferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitTransferOperationCompleted);
            }
            this.InvokeAsync("InitTransfer", new object[] {
                        token,
                        encodingType,
                        name,
                        size}, this.InitTransferOperationCompleted, userState);
        }
        
        private void OnInitTransferOperationCompleted(object arg) {
            if ((this.InitTransferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InitTransferCompleted(this, new InitTransferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx/SendData", RequestNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", ResponseNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendData(string transId, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, int sequenceNum, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] hash) {
            object[] results = this.Invoke("SendData", new object[] {
                        transId,
                        data,
                        sequenceNum,
                        hash});
            return ((bool)(results[0]));
        }
        
        public void SendDataAsync(string transId, byte[] data, int sequenceNum, byte[] hash) {
            this.SendDataAsync(transId, data, sequenceNum, hash, null);
        }
        
        public void SendDataAsync(string transId, byte[] data, int sequenceNum, byte[] hash, object userState) {
            if ((this.SendDataOperationCompleted == null)) {
                this.SendDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendDataOperationCompleted);
            }
            this.InvokeAsync("SendData", new object[] {
                        transId,
                        data,
                        sequenceNum,
                        hash}, this.SendDataOperationCompleted, userState);
        }
        
        private void OnSendDataOperationCompleted(object arg) {
            if ((this.SendDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendDataCompleted(this, new SendDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx/FinishTransfer", RequestNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", ResponseNamespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool FinishTransfer(string transId, int totalSegmentCount, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] combinedHash) {
            object[] results = this.Invoke("FinishTransfer", new object[] {
                        transId,
                        totalSegmentCount,
                        combinedHash});
            return ((bool)(results[0]));
        }
        
        public void FinishTransferAsync(string transId, int totalSegmentCount, byte[] combinedHash) {
            this.FinishTransferAsync(transId, totalSegmentCount, combinedHash, null);
        }
        
        public void FinishTransferAsync(string transId, int totalSegmentCount, byte[] combinedHash, object userState) {
            if ((this.FinishTransferOperationCompleted == null)) {
                this.FinishTransferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFinishTransferOperationCompleted);
            }
            this.InvokeAsync("FinishTransfer", new object[] {
                        transId,
                        totalSegmentCount,
                        combinedHash}, this.FinishTransferOperationCompleted, userState);
        }
        
        private void OnFinishTransferOperationCompleted(object arg) {
            if ((this.FinishTransferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FinishTransferCompleted(this, new FinishTransferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx")]
    public enum AuthType {
        
        Licensing,
        
        SharedKey,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://esm.zalvodor.example/FileTransfer/FileTransfer.asmx")]
    public enum EncodingType {
        
        Text,
        
        Xml,
        
        CompressedXml,
        
        Binary,
        
        CompressedBinary,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void GetConfigurationCompletedEventHandler(object sender, GetConfigurationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetConfigurationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void InitTransferCompletedEventHandler(object sender, InitTransferCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InitTransferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InitTransferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void SendDataCompletedEventHandler(object sender, SendDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SendDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void FinishTransferCompletedEventHandler(object sender, FinishTransferCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FinishTransferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FinishTransferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
