namespace Jalmenex.Compiling.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => 
                resourceCulture;
            set => 
                resourceCulture = value;
        }

        internal static string FbVariableIsNotBeRAM =>
            ResourceManager.GetString("FbVariableIsNotBeRAM", resourceCulture);

        internal static string PidCanNotUseString =>
            ResourceManager.GetString("PidCanNotUseString", resourceCulture);

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Jalmenex.Compiling.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string String1 =>
            ResourceManager.GetString("String1", resourceCulture);

        internal static string String10 =>
            ResourceManager.GetString("String10", resourceCulture);

        internal static string String2 =>
            ResourceManager.GetString("String2", resourceCulture);

        internal static string String3 =>
            ResourceManager.GetString("String3", resourceCulture);

        internal static string String4 =>
            ResourceManager.GetString("String4", resourceCulture);

        internal static string String5 =>
            ResourceManager.GetString("String5", resourceCulture);

        internal static string String6 =>
            ResourceManager.GetString("String6", resourceCulture);

        internal static string String7 =>
            ResourceManager.GetString("String7", resourceCulture);

        internal static string String8 =>
            ResourceManager.GetString("String8", resourceCulture);

        internal static string String9 =>
            ResourceManager.GetString("String9", resourceCulture);
    }
}
