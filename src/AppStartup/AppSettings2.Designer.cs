#pragma warning disable 1591

namespace AppStartup {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.2.0.0")]
    internal sealed class AppSettings2 : global::System.Configuration.ApplicationSettingsBase {
        
        private static AppSettings2 defaultInstance = ((AppSettings2)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings2())));
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static AppSettings2 Default() {
                return defaultInstance;
        }
    }
}

#pragma warning restore 1591
