/*
 * Adds a public constructor and two handlers with empty bodies to the user-scoped settings class.
 */
namespace Jaldalin.Controls.Library.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        /// <summary>
        /// Leaves e.Cancel untouched, so a save is not stopped here.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
