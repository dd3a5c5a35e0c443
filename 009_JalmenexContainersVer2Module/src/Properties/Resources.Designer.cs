namespace Jalmenex.ContainersVer2Module.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalmenex.ContainersVer2Module.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string CheckDeviceConnection {
            get {
                return ResourceManager.GetString("CheckDeviceConnection", resourceCulture);
            }
        }
        
        internal static string EmptyNameForbidden {
            get {
                return ResourceManager.GetString("EmptyNameForbidden", resourceCulture);
            }
        }
        
        internal static string EnumParameterHasTheSameValues {
            get {
                return ResourceManager.GetString("EnumParameterHasTheSameValues", resourceCulture);
            }
        }
        
        internal static string EnumParameterValueNotDefined {
            get {
                return ResourceManager.GetString("EnumParameterValueNotDefined", resourceCulture);
            }
        }
        
        internal static string EthernetSettings_ImportantNote {
            get {
                return ResourceManager.GetString("EthernetSettings_ImportantNote", resourceCulture);
            }
        }
        
        internal static string EthernetSettingsTreeNodeText {
            get {
                return ResourceManager.GetString("EthernetSettingsTreeNodeText", resourceCulture);
            }
        }
        
        internal static string InvalidStringPosition {
            get {
                return ResourceManager.GetString("InvalidStringPosition", resourceCulture);
            }
        }
        
        internal static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }
        
        internal static string MinValue {
            get {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }
        
        internal static string ModbusRegister {
            get {
                return ResourceManager.GetString("ModbusRegister", resourceCulture);
            }
        }
        
        internal static string NodeNotFound {
            get {
                return ResourceManager.GetString("NodeNotFound", resourceCulture);
            }
        }
        
        internal static string NodeWithDescriptorNotFoundInContainer {
            get {
                return ResourceManager.GetString("NodeWithDescriptorNotFoundInContainer", resourceCulture);
            }
        }
        
        internal static string OldPasswordIncorrectBold {
            get {
                return ResourceManager.GetString("OldPasswordIncorrectBold", resourceCulture);
            }
        }
        
        internal static string OldPasswordIncorrectDescription {
            get {
                return ResourceManager.GetString("OldPasswordIncorrectDescription", resourceCulture);
            }
        }
        
        internal static string ParameterWithIdNotFoundInContainer {
            get {
                return ResourceManager.GetString("ParameterWithIdNotFoundInContainer", resourceCulture);
            }
        }
        
        internal static string ParameterWithValueNotFoundInContainer {
            get {
                return ResourceManager.GetString("ParameterWithValueNotFoundInContainer", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PasswordChanged {
            get {
                return ResourceManager.GetString("PasswordChanged", resourceCulture);
            }
        }
        
        internal static string PasswordCheckFailedBold {
            get {
                return ResourceManager.GetString("PasswordCheckFailedBold", resourceCulture);
            }
        }
        
        internal static string PasswordCreated {
            get {
                return ResourceManager.GetString("PasswordCreated", resourceCulture);
            }
        }
        
        internal static string PasswordReset {
            get {
                return ResourceManager.GetString("PasswordReset", resourceCulture);
            }
        }
        
        internal static string PasswordsNotMatchValidationError {
            get {
                return ResourceManager.GetString("PasswordsNotMatchValidationError", resourceCulture);
            }
        }
        
        internal static string PasswordUsageDescription {
            get {
                return ResourceManager.GetString("PasswordUsageDescription", resourceCulture);
            }
        }
        
        internal static string PasswordWriteFailedBold {
            get {
                return ResourceManager.GetString("PasswordWriteFailedBold", resourceCulture);
            }
        }
        
        internal static string ReadParametersWithError {
            get {
                return ResourceManager.GetString("ReadParametersWithError", resourceCulture);
            }
        }
        
        internal static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }
        
        internal static string WriteParametersWithError {
            get {
                return ResourceManager.GetString("WriteParametersWithError", resourceCulture);
            }
        }
        
        internal static string WritePasswordTitle {
            get {
                return ResourceManager.GetString("WritePasswordTitle", resourceCulture);
            }
        }
        
        internal static string WrongIpAddressValue {
            get {
                return ResourceManager.GetString("WrongIpAddressValue", resourceCulture);
            }
        }
    }
}
