namespace NorroRa.DeviceResources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ItalianDeviceResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ItalianDeviceResources() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorroRa.DeviceResources.it-IT", typeof(ItalianDeviceResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite con questa classe di risorse fortemente tipizzata.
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
        
        internal static string COM_DEVICE_VALRERIA_FS_Description {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_Description", resourceCulture);
            }
        }
        
        internal static string COM_DEVICE_VALRERIA_FS_HelpIndex {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string COM_DEVICE_VALRERIA_FS_LongName {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_LongName", resourceCulture);
            }
        }
        
        internal static string COM_DEVICE_VALRERIA_FS_ShortName {
            get {
                return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_DICTAMIKE_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_DICTAMIKE_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_DICTAMIKE_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_DICTAMIKE_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_WR_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_WR_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_WR_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_VALRERIA_FS_WR_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_CORDEX_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_CORDEX_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_CORDEX_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_CORDEX_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_415_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_420_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_DIGTA_7_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_820_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_820_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_820_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_820_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_830_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_830_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_830_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS536_830_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS540_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS540_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS540_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_FS540_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_PROMIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_PROMIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_PROMIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_PROMIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_GRUNDIG_SONICMIC_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_INFINITY_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_INFINITY_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_INFINITY_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_INFINITY_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_LOGITECH_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_LOGITECH_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_LOGITECH_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_LOGITECH_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_LOGITECH_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NONE_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NONE_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NONE_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NONE_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NONE_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NUANCE_POWERMIC3_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NUANCE_POWERMIC3_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NUANCE_POWERMIC3_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_NUANCE_POWERMIC3_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR1200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2100_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2100_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2100_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2100_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DR2300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS2400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS2400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS2400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS2400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS3500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS4000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS4000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS4000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS4000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS5500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS7000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS7000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS7000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS7000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS9500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS9500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS9500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_DS9500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4010P_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4010P_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4010P_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4010P_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4015P_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4015P_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4015P_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4015P_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4110S_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4110S_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4110S_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RM4110S_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS24FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS24FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS24FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS24FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS26FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS26FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS26FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS26FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS28FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS28FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS28FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_OLYMPUS_RS28FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2310_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2320_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_ACC2330_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM6000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM6000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM6000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM6000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM7200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM8500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9400_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9400_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9400_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9400_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_52_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9450_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9520_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9520_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9520_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9520_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9600_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9600_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9600_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9600_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9620_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9620_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9620_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_DPM9620_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2310_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH2330_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_PHILIPS_LFH6212_FS_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_Plantronics_CS60_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_Plantronics_CS60_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_Plantronics_CS60_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_Plantronics_CS60_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3200_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3200_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3200_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3200_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3210_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3210_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3210_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3210_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3220_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3220_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3220_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3220_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3300_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3300_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3300_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3300_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3310_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3310_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3310_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3310_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3500_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3500_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3500_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3500_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3520_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3520_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3520_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3520_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3610_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3610_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3610_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3610_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3700_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3700_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3700_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3700_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3710_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3710_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3710_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3710_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3800_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3800_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3800_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3800_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3810_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3810_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3810_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_3810_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5260_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5260_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5260_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5260_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5262_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5262_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5262_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5262_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5272_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5272_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5272_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5272_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5274_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5274_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5274_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5274_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5276_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5276_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5276_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5276_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5282_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5282_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5282_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_5282_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6264_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6264_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6264_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6264_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6274_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6274_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6274_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6274_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6284_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6284_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6284_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_6284_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4000_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_ShortName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_Description {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_Description", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_HelpIndex {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_HelpIndex", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_LongName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_LongName", resourceCulture);
            }
        }
        
        internal static string USB_DEVICE_SPEECHMIKE_SMP4010_ShortName {
            get {
                return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_ShortName", resourceCulture);
            }
        }
    }
}
