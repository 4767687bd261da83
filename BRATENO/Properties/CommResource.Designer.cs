namespace BRATENO.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRATENO.Properties.CommResource", typeof(CommResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string rsBadName {
            get {
                return ResourceManager.GetString("rsBadName", resourceCulture);
            }
        }
        
        public static string rsCloseSystem {
            get {
                return ResourceManager.GetString("rsCloseSystem", resourceCulture);
            }
        }
        
        public static string rsConnected {
            get {
                return ResourceManager.GetString("rsConnected", resourceCulture);
            }
        }
        
        public static string rsDeleteFailLog {
            get {
                return ResourceManager.GetString("rsDeleteFailLog", resourceCulture);
            }
        }
        
        public static string rsDeleteSelect {
            get {
                return ResourceManager.GetString("rsDeleteSelect", resourceCulture);
            }
        }
        
        public static string rsDeleteSuccess {
            get {
                return ResourceManager.GetString("rsDeleteSuccess", resourceCulture);
            }
        }
        
        public static string rsEmptyData {
            get {
                return ResourceManager.GetString("rsEmptyData", resourceCulture);
            }
        }
        
        public static string rsExportFail {
            get {
                return ResourceManager.GetString("rsExportFail", resourceCulture);
            }
        }
        
        public static string rsExportSuccess {
            get {
                return ResourceManager.GetString("rsExportSuccess", resourceCulture);
            }
        }
        
        public static string rsFillName {
            get {
                return ResourceManager.GetString("rsFillName", resourceCulture);
            }
        }
        
        public static string rsImportFail {
            get {
                return ResourceManager.GetString("rsImportFail", resourceCulture);
            }
        }
        
        public static string rsImportSuccess {
            get {
                return ResourceManager.GetString("rsImportSuccess", resourceCulture);
            }
        }
        
        public static string rsInputName {
            get {
                return ResourceManager.GetString("rsInputName", resourceCulture);
            }
        }
        
        public static string rsNoData {
            get {
                return ResourceManager.GetString("rsNoData", resourceCulture);
            }
        }
        
        public static string rsOPFail {
            get {
                return ResourceManager.GetString("rsOPFail", resourceCulture);
            }
        }
        
        public static string rsOutputName {
            get {
                return ResourceManager.GetString("rsOutputName", resourceCulture);
            }
        }
        
        public static string rsSaveDBFail {
            get {
                return ResourceManager.GetString("rsSaveDBFail", resourceCulture);
            }
        }
        
        public static string rsSaveDBSuccess {
            get {
                return ResourceManager.GetString("rsSaveDBSuccess", resourceCulture);
            }
        }
        
        public static string rsSaveFailLogNo {
            get {
                return ResourceManager.GetString("rsSaveFailLogNo", resourceCulture);
            }
        }
        
        public static string rsTakeStockName {
            get {
                return ResourceManager.GetString("rsTakeStockName", resourceCulture);
            }
        }
    }
}
