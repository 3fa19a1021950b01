namespace AppStartup
{
    using App.Localization;
    
    
    /// <summary>
    ///   Klasa zasobu wymagająca określania typu, do wyszukiwania zlokalizowanych ciągów itd.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager ResourceMan;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(ResourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppStartup.Resources", typeof(Resources).Assembly);
                    ResourceMan = temp;
                }
                return ResourceMan;
            }
        }
        
        /// <summary>
        ///   Nadpisuje właściwość CurrentUICulture aktualnego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy typu zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DoneImage() {
            object obj = ResourceManager.GetObject(StringTable.StringAt19(), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BitmapSecondary() {
            object obj = ResourceManager.GetObject(StringTable.StringAt20(), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon IconMain() {
            object obj = ResourceManager.GetObject(StringTable.StringAt21(), _resourceCulture);
            return ((System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg.
        /// </summary>
        internal static string NoSendOrderRightText() {
            return ResourceManager.GetString(StringTable.StringAt22(), _resourceCulture);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg.
        /// </summary>
        internal static string AgreementText() {
            return ResourceManager.GetString(StringTable.StringAt23(), _resourceCulture);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap LoadingImage() {
            object obj = ResourceManager.GetObject(StringTable.StringAt24(), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
