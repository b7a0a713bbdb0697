namespace FoundationUI.Core.Resources {
    using System.Reflection;
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen das VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FoundationUI.Core.Brands.BRIVIVIA.Resources.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcensuchvorgänge, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Program Information&quot; ab.
        /// </summary>
        public static string ActiveProgramInfoPage_Title {
            get {
                return ResourceManager.GetString("ActiveProgramInfoPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Status&quot; ab.
        /// </summary>
        public static string BluetoothPage_Title {
            get {
                return ResourceManager.GetString("BluetoothPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Hello.&quot; ab.
        /// </summary>
        public static string BluetoothPage_WelcomeText {
            get {
                return ResourceManager.GetString("BluetoothPage_WelcomeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Clear&quot; ab.
        /// </summary>
        public static string ClearButton {
            get {
                return ResourceManager.GetString("ClearButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Configuration&quot; ab.
        /// </summary>
        public static string ConfigurationPage_Title {
            get {
                return ResourceManager.GetString("ConfigurationPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Debug&quot; ab.
        /// </summary>
        public static string DebugPage_Title {
            get {
                return ResourceManager.GetString("DebugPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Info&quot; ab.
        /// </summary>
        public static string GeneralHIInfoPage_Title {
            get {
                return ResourceManager.GetString("GeneralHIInfoPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Log&quot; ab.
        /// </summary>
        public static string LogPage_Title {
            get {
                return ResourceManager.GetString("LogPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ruft eine lokalisierte Zeichenfolge vom Typ &quot;Diagnostic&quot; ab.
        /// </summary>
        public static string MockPage_Title {
            get {
                return ResourceManager.GetString("MockPage_Title", resourceCulture);
            }
        }
    }
}
