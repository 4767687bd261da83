namespace BRATENO.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRATENO.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string rsCanceling {
            get {
                return ResourceManager.GetString("rsCanceling", resourceCulture);
            }
        }
        
        internal static string rsChangeSystemNo {
            get {
                return ResourceManager.GetString("rsChangeSystemNo", resourceCulture);
            }
        }
        
        internal static string rsCloseComError {
            get {
                return ResourceManager.GetString("rsCloseComError", resourceCulture);
            }
        }
        
        internal static string rsConfirmation {
            get {
                return ResourceManager.GetString("rsConfirmation", resourceCulture);
            }
        }
        
        internal static string rsConnectDB {
            get {
                return ResourceManager.GetString("rsConnectDB", resourceCulture);
            }
        }
        
        internal static string rsConnectDBFail {
            get {
                return ResourceManager.GetString("rsConnectDBFail", resourceCulture);
            }
        }
        
        internal static string rsConnectDBSuccess {
            get {
                return ResourceManager.GetString("rsConnectDBSuccess", resourceCulture);
            }
        }
        
        internal static string rsCopyFinished {
            get {
                return ResourceManager.GetString("rsCopyFinished", resourceCulture);
            }
        }
        
        internal static string rsCreateFileError {
            get {
                return ResourceManager.GetString("rsCreateFileError", resourceCulture);
            }
        }
        
        internal static string rsCreateFileSuccess {
            get {
                return ResourceManager.GetString("rsCreateFileSuccess", resourceCulture);
            }
        }
        
        internal static string rsDBConnect {
            get {
                return ResourceManager.GetString("rsDBConnect", resourceCulture);
            }
        }
        
        internal static string rsDelete {
            get {
                return ResourceManager.GetString("rsDelete", resourceCulture);
            }
        }
        
        internal static string rsDeleteAll {
            get {
                return ResourceManager.GetString("rsDeleteAll", resourceCulture);
            }
        }
        
        internal static string rsDeleteAll1 {
            get {
                return ResourceManager.GetString("rsDeleteAll1", resourceCulture);
            }
        }
        
        internal static string rsDeleteQueryData {
            get {
                return ResourceManager.GetString("rsDeleteQueryData", resourceCulture);
            }
        }
        
        internal static string rsDeleteSelect {
            get {
                return ResourceManager.GetString("rsDeleteSelect", resourceCulture);
            }
        }
        
        internal static string rsDeleteSelect1 {
            get {
                return ResourceManager.GetString("rsDeleteSelect1", resourceCulture);
            }
        }
        
        internal static string rsDeleteSuccess {
            get {
                return ResourceManager.GetString("rsDeleteSuccess", resourceCulture);
            }
        }
        
        internal static string rsDownloadFail {
            get {
                return ResourceManager.GetString("rsDownloadFail", resourceCulture);
            }
        }
        
        internal static string rsDownloadGoddsFinished {
            get {
                return ResourceManager.GetString("rsDownloadGoddsFinished", resourceCulture);
            }
        }
        
        internal static string rsDownloadStart {
            get {
                return ResourceManager.GetString("rsDownloadStart", resourceCulture);
            }
        }
        
        internal static string rsDownloadStartIndex {
            get {
                return ResourceManager.GetString("rsDownloadStartIndex", resourceCulture);
            }
        }
        
        internal static string rsDownloadStartItem {
            get {
                return ResourceManager.GetString("rsDownloadStartItem", resourceCulture);
            }
        }
        
        internal static string rsDownloadStartLot {
            get {
                return ResourceManager.GetString("rsDownloadStartLot", resourceCulture);
            }
        }
        
        internal static string rsDownloadSuccess {
            get {
                return ResourceManager.GetString("rsDownloadSuccess", resourceCulture);
            }
        }
        
        internal static string rsError {
            get {
                return ResourceManager.GetString("rsError", resourceCulture);
            }
        }
        
        internal static string rsErrorChannel {
            get {
                return ResourceManager.GetString("rsErrorChannel", resourceCulture);
            }
        }
        
        internal static string rsErrorLength {
            get {
                return ResourceManager.GetString("rsErrorLength", resourceCulture);
            }
        }
        
        internal static string rsErrorRespond {
            get {
                return ResourceManager.GetString("rsErrorRespond", resourceCulture);
            }
        }
        
        internal static string rsErrorSystemNo {
            get {
                return ResourceManager.GetString("rsErrorSystemNo", resourceCulture);
            }
        }
        
        internal static string rsFileEmpty {
            get {
                return ResourceManager.GetString("rsFileEmpty", resourceCulture);
            }
        }
        
        internal static string rsImportStart {
            get {
                return ResourceManager.GetString("rsImportStart", resourceCulture);
            }
        }
        
        internal static string rsIncompleteInfo {
            get {
                return ResourceManager.GetString("rsIncompleteInfo", resourceCulture);
            }
        }
        
        internal static string rsInformation {
            get {
                return ResourceManager.GetString("rsInformation", resourceCulture);
            }
        }
        
        internal static string rsInputChannel {
            get {
                return ResourceManager.GetString("rsInputChannel", resourceCulture);
            }
        }
        
        internal static string rsInputEnprtNo {
            get {
                return ResourceManager.GetString("rsInputEnprtNo", resourceCulture);
            }
        }
        
        internal static string rsInputSystemNo {
            get {
                return ResourceManager.GetString("rsInputSystemNo", resourceCulture);
            }
        }
        
        internal static string rsisSaveSoftwareDB {
            get {
                return ResourceManager.GetString("rsisSaveSoftwareDB", resourceCulture);
            }
        }
        
        internal static string rsNoCopyData {
            get {
                return ResourceManager.GetString("rsNoCopyData", resourceCulture);
            }
        }
        
        internal static string rsNoData {
            get {
                return ResourceManager.GetString("rsNoData", resourceCulture);
            }
        }
        
        internal static string rsNoProcess {
            get {
                return ResourceManager.GetString("rsNoProcess", resourceCulture);
            }
        }
        
        internal static string rsOpenComError {
            get {
                return ResourceManager.GetString("rsOpenComError", resourceCulture);
            }
        }
        
        internal static string rsOpenComError2 {
            get {
                return ResourceManager.GetString("rsOpenComError2", resourceCulture);
            }
        }
        
        internal static string rsOpenPortNoRespond {
            get {
                return ResourceManager.GetString("rsOpenPortNoRespond", resourceCulture);
            }
        }
        
        internal static string rsOpenPortSuccess {
            get {
                return ResourceManager.GetString("rsOpenPortSuccess", resourceCulture);
            }
        }
        
        internal static string rsOpenUSBFail {
            get {
                return ResourceManager.GetString("rsOpenUSBFail", resourceCulture);
            }
        }
        
        internal static string rsOpenUSBSuccess {
            get {
                return ResourceManager.GetString("rsOpenUSBSuccess", resourceCulture);
            }
        }
        
        internal static string rsOPFail {
            get {
                return ResourceManager.GetString("rsOPFail", resourceCulture);
            }
        }
        
        internal static string rsOPSuccess {
            get {
                return ResourceManager.GetString("rsOPSuccess", resourceCulture);
            }
        }
        
        internal static string rsQueryEmptyGoodName {
            get {
                return ResourceManager.GetString("rsQueryEmptyGoodName", resourceCulture);
            }
        }
        
        internal static string rsQueryNotFind {
            get {
                return ResourceManager.GetString("rsQueryNotFind", resourceCulture);
            }
        }
        
        internal static string rsReceiveData {
            get {
                return ResourceManager.GetString("rsReceiveData", resourceCulture);
            }
        }
        
        internal static string rsRegistering {
            get {
                return ResourceManager.GetString("rsRegistering", resourceCulture);
            }
        }
        
        internal static string rsRepeatMachine {
            get {
                return ResourceManager.GetString("rsRepeatMachine", resourceCulture);
            }
        }
        
        internal static string rsReponseError {
            get {
                return ResourceManager.GetString("rsReponseError", resourceCulture);
            }
        }
        
        internal static string rsRespond {
            get {
                return ResourceManager.GetString("rsRespond", resourceCulture);
            }
        }
        
        internal static string rsSaveLocal {
            get {
                return ResourceManager.GetString("rsSaveLocal", resourceCulture);
            }
        }
        
        internal static string rsSaveLocalFail {
            get {
                return ResourceManager.GetString("rsSaveLocalFail", resourceCulture);
            }
        }
        
        internal static string rsSaveRepeat {
            get {
                return ResourceManager.GetString("rsSaveRepeat", resourceCulture);
            }
        }
        
        internal static string rsSetupFail {
            get {
                return ResourceManager.GetString("rsSetupFail", resourceCulture);
            }
        }
        
        internal static string rsSetupSucess {
            get {
                return ResourceManager.GetString("rsSetupSucess", resourceCulture);
            }
        }
        
        internal static string rsTransRepeat {
            get {
                return ResourceManager.GetString("rsTransRepeat", resourceCulture);
            }
        }
        
        internal static string rsWarning {
            get {
                return ResourceManager.GetString("rsWarning", resourceCulture);
            }
        }
        
        internal static string rsWebConnect {
            get {
                return ResourceManager.GetString("rsWebConnect", resourceCulture);
            }
        }
        
        internal static string rsWriteSuccess {
            get {
                return ResourceManager.GetString("rsWriteSuccess", resourceCulture);
            }
        }
    }
}
