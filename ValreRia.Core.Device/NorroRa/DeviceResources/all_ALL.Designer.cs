namespace NorroRa.DeviceResources {


	/// <summary>
	///   Eine stark typisierte Ressourcenklasse für Lookups.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class all_ALL {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal all_ALL() {
		}
		
		/// <summary>
		///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorroRa.DeviceResources.all-ALL", typeof(all_ALL).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
		///   Ressourcenlookups, die diese stark typisierte Ressourcenklasse verwenden.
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
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string COM_DEVICE_VALRERIA_FS_bigPicture {
			get {
				return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string COM_DEVICE_VALRERIA_FS_smallPicture {
			get {
				return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string COM_DEVICE_VALRERIA_FS_webaddress {
			get {
				return ResourceManager.GetString("COM_DEVICE_VALRERIA_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_DICTAMIKE_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_DICTAMIKE_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_DICTAMIKE_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_DICTAMIKE_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_WR_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_WR_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_VALRERIA_FS_WR_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_VALRERIA_FS_WR_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_CORDEX_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_CORDEX_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_CORDEX_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_CORDEX_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_415_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_415_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_415_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_415_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_420_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_420_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_420_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_420_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_Push_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_DIGTA_7_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_DIGTA_7_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_820_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_820_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_820_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_820_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_830_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_830_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS536_830_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS536_830_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS540_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS540_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_FS540_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_FS540_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_PROMIC_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_PROMIC_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_PROMIC_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_PROMIC_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_II_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_II_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_III_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_III_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_GRUNDIG_SONICMIC_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_GRUNDIG_SONICMIC_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_INFINITY_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_INFINITY_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_INFINITY_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_INFINITY_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_LOGITECH_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_LOGITECH_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_LOGITECH_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_LOGITECH_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_LOGITECH_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_LOGITECH_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NONE_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_NONE_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NONE_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_NONE_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NONE_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_NONE_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NUANCE_POWERMIC3_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NUANCE_POWERMIC3_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_NUANCE_POWERMIC3_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_NUANCE_POWERMIC3_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1200_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1200_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR1200_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR1200_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2100_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2100_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2100_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2100_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2200_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2200_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2200_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2200_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2300_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2300_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DR2300_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DR2300_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS2400_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS2400_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS2400_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS2400_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3400_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3400_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3400_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3400_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS3500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS3500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS4000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS4000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS4000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS4000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS5500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS5500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS7000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS7000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS7000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS7000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_DS9500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_DS9500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4010P_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4010P_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4010P_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4010P_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4015P_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4015P_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4015P_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4015P_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4110S_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4110S_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RM4110S_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RM4110S_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS24FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS24FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS24FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS24FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS26FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS26FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS26FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS26FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS28FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS28FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS28FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS28FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS31FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS31FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_OLYMPUS_RS31FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_OLYMPUS_RS31FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2310_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2310_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2310_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2310_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2320_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2320_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2320_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2320_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2330_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2330_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_ACC2330_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_ACC2330_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM6000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM6000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM6000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM6000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7200_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7200_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM7200_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM7200_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8200_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8200_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8200_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8200_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8300_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8300_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8300_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8300_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM8500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM8500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9400_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9400_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9400_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9400_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_52_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_52_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_52_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_52_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9450_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9450_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9520_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9520_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9520_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9520_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9600_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9600_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9600_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9600_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9620_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9620_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_DPM9620_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_DPM9620_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH210_FS_A_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH210_FS_A_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2210_FS_A_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2210_FS_A_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2310_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2310_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2310_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2310_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2330_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2330_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH2330_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH2330_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH6212_FS_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH6212_FS_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_LFH6212_FS_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_LFH6212_FS_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_PHILIPS_SPEECH_ONE_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_PHILIPS_SPEECH_ONE_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_Plantronics_CS60_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_Plantronics_CS60_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_Plantronics_CS60_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_Plantronics_CS60_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3200_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3200_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3200_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3200_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3210_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3210_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3210_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3210_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3220_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3220_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3220_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3220_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3300_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3300_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3300_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3300_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3310_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3310_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3310_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3310_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3500_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3500_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3500_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3500_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3510_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3510_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3510_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3510_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3520_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3520_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3520_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3520_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3610_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3610_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3610_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3610_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3700_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3700_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3700_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3700_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3710_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3710_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3710_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3710_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3800_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3800_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3800_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3800_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3810_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3810_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_3810_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_3810_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5260_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5260_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5260_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5260_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5262_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5262_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5262_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5262_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5272_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5272_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5272_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5272_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5274_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5274_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5274_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5274_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5276_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5276_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5276_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5276_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5282_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5282_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_5282_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_5282_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6264_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6264_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6264_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6264_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6274_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6274_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6274_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6274_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6284_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6284_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_6284_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_6284_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3010_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3010_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_AIR_3020_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_AIR_3020_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4000_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4000_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4000_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4000_webaddress", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4010_bigPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_bigPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4010_smallPicture {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_smallPicture", resourceCulture);
			}
		}
		
		/// <summary>
		///   Sucht eine lokalisierte Zeichenfolge.
		/// </summary>
		internal static string USB_DEVICE_SPEECHMIKE_SMP4010_webaddress {
			get {
				return ResourceManager.GetString("USB_DEVICE_SPEECHMIKE_SMP4010_webaddress", resourceCulture);
			}
		}
	}
}
