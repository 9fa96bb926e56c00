using System.Configuration;

namespace Mars.inPhoto.PS.Gui.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono writes a setting still at its default as an empty value, which reads back empty:
        /// each value is set again so that it is written as it is.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
