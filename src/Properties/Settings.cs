using System.Configuration;

namespace Mars.inPhoto.PS.Gui.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono's Reset sets back only the settings already read in this process: all are read
        /// first.
        /// </summary>
        public new void Reset()
        {
            foreach (SettingsProperty property in Properties)
            {
                object value = this[property.Name];
            }
            base.Reset();
        }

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
