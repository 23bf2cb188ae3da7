namespace NorroRa.DeviceResources {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class de_DE {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal de_DE() {
        }
        
        /// <summary>
        ///   Gibt die für diese Klasse zwischengespeicherte ResourceManager-Instanz zurück.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorroRa.DeviceResources.de-DE", typeof(de_DE).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Zuordnungen der Ressourcensuche, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **ValreRia FS ComObject** ähnelt.
        /// </summary>
        internal static string COM_DEVICE_VALRERIA_FS_Description {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string COM_DEVICE_VALRERIA_FS_HelpIndex {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ValreRia FS ComObject ähnelt.
        /// </summary>
        internal static string COM_DEVICE_VALRERIA_FS_LongName {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die COM_ValreRia_FS ähnelt.
        /// </summary>
        internal static string COM_DEVICE_VALRERIA_FS_ShortName {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **DictaMike** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_DICTAMIKE_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_DICTAMIKE_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DictaMike ähnelt.
        /// </summary>
        internal static string USB_DEVICE_DICTAMIKE_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_DictaMike ähnelt.
        /// </summary>
        internal static string USB_DEVICE_DICTAMIKE_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **ValreRia FS USB** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_DDI_FS.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ValreRia FS USB ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_DDI_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **ValreRia FS USB** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_WR_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_DDI_FS.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_WR_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ValreRia FS USB ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_WR_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_DDI_FS_WR ähnelt.
        /// </summary>
        internal static string USB_DEVICE_VALRERIA_FS_WR_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Cordex** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_CORDEX_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_CORDEX_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Cordex ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_CORDEX_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_CORDEX ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_CORDEX_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Digta 415** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Digta 415 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_DIGTA_415 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Digta 420** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Digta 420 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_DIGTA_420 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Digta 7** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Digta 7 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Digta 7 Push** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Digta 7 Push ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_DIGTA_7_Push ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_DIGTA_7 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Digta 7 US** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_US_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_US_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_US_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_US_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Digta 7 US ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_US_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_US_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_DIGTA_7_US ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_US_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_US_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig FS536-USB 820** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_820_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_820_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig FS536-USB 820 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_820_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_FS536-USB_820 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_820_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig FS536-USB 830** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_830_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_830_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig FS536-USB 830 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_830_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_FS536-USB_830 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS536_830_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig GSM1700** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS540_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS540_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig GSM1700 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS540_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_FS540 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_FS540_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Promic** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_PROMIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_PROMIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Promic ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_PROMIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_PROMIC ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_PROMIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Sonicmic** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Sonicmic II Classic** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Sonicmic II Classic ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_MAIN_DICTATIONMIC ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Sonicmic II** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Sonicmic II ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_SONICMIC_II ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Grundig Sonicmic III** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Sonicmic III ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_SONICMIC_III ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundig Sonicmic ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_GRUNDIG_SONICMIC ähnelt.
        /// </summary>
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Infinity FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_INFINITY_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_INFINITY_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Infinity FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_INFINITY_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_INFINITY_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_INFINITY_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Logitech** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_LOGITECH_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_LOGITECH_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logitech ähnelt.
        /// </summary>
        internal static string USB_DEVICE_LOGITECH_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_LOGITECH ähnelt.
        /// </summary>
        internal static string USB_DEVICE_LOGITECH_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ... ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NONE_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NONE_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ... ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NONE_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NONE ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NONE_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Nuance Powermic 3** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NUANCE_POWERMIC3_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NUANCE_POWERMIC3_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nuance Powermic 3 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NUANCE_POWERMIC3_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUANCE_POWERMIC3 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_NUANCE_POWERMIC3_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR-1000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR-1000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR1000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR-1200** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR-1200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR1200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR1200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR-2000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR-2000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR2000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR-2100** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2100_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2100_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR-2100 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2100_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR2100 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2100_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR2200** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR2200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR2200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DR-2300** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DR-2300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DR2300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DR2300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-2400** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS2400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS2400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-2400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS2400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS2400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS2400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-3400** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-3400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS3400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-3500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-3500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS3500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS3500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-4000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS4000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS4000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-4000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS4000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS4000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS4000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-5000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-5000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS5000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-5500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-5500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS5500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS5500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-7000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS7000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS7000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-7000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS7000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS7000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS7000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-9000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-9000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS9000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus DS-9500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus DS-9500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_DS9500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_DS9500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RM-4010P** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4010P_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4010P_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RM-4010P ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4010P_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RM4010P ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4010P_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RM-4015P** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4015P_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4015P_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RM-4015P ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4015P_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RM4015P ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4015P_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RM-4110S** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4110S_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4110S_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RM-4110S ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4110S_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RM4110S ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RM4110S_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RS24FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS24FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS24FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RS24FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS24FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RS24FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS24FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RS26FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS26FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS26FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RS26FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS26FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RS26FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS26FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RS28Fs** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS28FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS28FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RS28Fs ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS28FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RS28FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS28FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Olympus RS31FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS31FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS31FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Olympus RS31FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS31FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_OLYMPUS_RS31FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_OLYMPUS_RS31FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips ACC2310 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips ACC2310 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_ACC2310_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips ACC2320 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips ACC2320 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_ACC2320_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips ACC2330 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips ACC2330 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_ACC2330_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM6000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM6000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM6000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM6000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM6000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM6000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM6000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM7000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM7000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM7000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM7200** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM7200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM7200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM7200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM8000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM8000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM8000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM8200** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM8200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM8200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM8300** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM8300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM8300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM8500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM8500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM8500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM8500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9400** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9400 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9450/52** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9450/52 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9450_52 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9450** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9450 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9450 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9450_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9520** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9520_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9520_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9520 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9520_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9520 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9520_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9600** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9600_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9600_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9600 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9600_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9600 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9600_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips DPM9620** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9620_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9620_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips DPM9620 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9620_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_DPM9620 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_DPM9620_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips LFH210 FS-A** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips LFH210 FS-A ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_LFH210_FS_A ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips LFH2210 FS-A** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips LFH2210 FS-A ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_LFH2210_FS_A ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips LFH2310 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips LFH2310 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_LFH2310_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips LFH2330 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips LFH2330 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_LFH2330_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips LFH6212 FS** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips LFH6212 FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_LFH6212_FS ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Philips SpeechOne** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Philips SpeechOne ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_PHILIPS_SPEECH_ONE ähnelt.
        /// </summary>
        internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **Plantronics CS60** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_Plantronics_CS60_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_Plantronics_CS60_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plantronics CS60 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_Plantronics_CS60_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_Plantronics_CS60 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_Plantronics_CS60_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3200** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3200 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3210** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3210_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3210_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3210 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3210_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3210 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3210_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3220** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3220_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3220_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3220 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3220_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3220 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3220_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3300** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3300 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3310** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3310_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3310_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3310 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3310_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3310 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3310_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3500** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3500 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3510** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3510_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3510_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3510 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3510_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3510 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3510_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3520** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3520_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3520_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3520 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3520_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3520 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3520_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3610** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3610_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3610_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3610 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3610_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3610 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3610_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3700** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3700_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3700_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3700 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3700_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3700 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3700_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3710** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3710_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3710_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3710 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3710_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3710 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3710_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3800** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3800_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3800_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3800 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3800_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3800 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3800_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 3810** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3810_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3810_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 3810 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3810_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE3810 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_3810_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5260** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5260_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5260_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5260 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5260_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5260 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5260_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5262** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5262_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5262_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5262 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5262_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5262 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5262_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5272** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5272_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5272_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5272 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5272_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5272 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5272_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5274** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5274_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5274_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5274 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5274_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5274 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5274_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5276** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5276_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5276_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5276 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5276_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5278 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5276_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 5282** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5282_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5282_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 5282 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5282_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE5282 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_5282_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 6264** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6264_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6264_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 6264 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6264_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE6264 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6264_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 6274** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6274_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6274_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 6274 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6274_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE6274 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6274_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE 6284** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6284_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6284_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE 6284 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6284_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE6284 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_6284_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SpeechMike Air 3000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SpeechMike Air 3000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE_AIR_3000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE AIR 3010** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE AIR 3010 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE_AIR_3010 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE AIR 3020** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE AIR 3020 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE_AIR_3020 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SPEECHMIKE SMP4000** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SPEECHMIKE SMP4000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE_SMP4000 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die **SpeechMike Premium** ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dnaddin.chm ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_HelpIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SpeechMike Premium ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_LongName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die USB_NUAN_SPEECHMIKE_SMP4010 ähnelt.
        /// </summary>
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_ShortName", resourceCulture);
            }
        }
    }
}
