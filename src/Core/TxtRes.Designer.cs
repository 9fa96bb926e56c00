namespace Mars.inPhoto.Core {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TxtRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal TxtRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mars.inPhoto.Core.TxtRes", typeof(TxtRes).Assembly);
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
        
        public static string DemoMode {
            get {
                return ResourceManager.GetString("DemoMode", resourceCulture);
            }
        }
        
        public static string DemoText {
            get {
                return ResourceManager.GetString("DemoText", resourceCulture);
            }
        }
        
        public static string Password_Title {
            get {
                return ResourceManager.GetString("Password_Title", resourceCulture);
            }
        }
        
        public static string Password_Password {
            get {
                return ResourceManager.GetString("Password_Password", resourceCulture);
            }
        }
        
        public static string Password_Confirm {
            get {
                return ResourceManager.GetString("Password_Confirm", resourceCulture);
            }
        }
        
        public static string Password_Old {
            get {
                return ResourceManager.GetString("Password_Old", resourceCulture);
            }
        }
        
        public static string Password_Mismatch {
            get {
                return ResourceManager.GetString("Password_Mismatch", resourceCulture);
            }
        }
        
        public static string Password_Empty {
            get {
                return ResourceManager.GetString("Password_Empty", resourceCulture);
            }
        }
        
        public static string Password_WrongOld {
            get {
                return ResourceManager.GetString("Password_WrongOld", resourceCulture);
            }
        }
        
        public static string Update_Newer {
            get {
                return ResourceManager.GetString("Update_Newer", resourceCulture);
            }
        }
        
        public static string Update_Newest {
            get {
                return ResourceManager.GetString("Update_Newest", resourceCulture);
            }
        }
        
        public static string Update_Failed {
            get {
                return ResourceManager.GetString("Update_Failed", resourceCulture);
            }
        }
        
        public static string About_Version {
            get {
                return ResourceManager.GetString("About_Version", resourceCulture);
            }
        }
    }
}
