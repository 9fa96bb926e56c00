using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Mars.inPhoto.Core
{
    public class Language
    {
        public Language(string id)
        {
            Id = id;
            Name = CultureInfo.GetCultureInfo(id).NativeName;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The languages of the interface: English and each translation beside the program.
    /// </summary>
    public static class Languages
    {
        private static string selectedId;

        public static List<Language> List { get; private set; } = new List<Language>();

        /// <summary>
        /// Selecting a language makes it the interface language of the program; an unknown id
        /// selects English.
        /// </summary>
        public static string SelectedId
        {
            get { return selectedId; }
            set
            {
                selectedId = List.Any(l => l.Id == value) ? value : "en";
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(selectedId);
            }
        }

        public static Language SelectedLanguage
        {
            get { return List.First(l => l.Id == SelectedId); }
        }

        /// <summary>
        /// A translation is a folder named after its culture, holding the program's resources.
        /// </summary>
        public static void LoadList()
        {
            List = new List<Language> { new Language("en") };
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            foreach (string directory in Directory.GetDirectories(folder))
            {
                string id = Path.GetFileName(directory);
                if (!File.Exists(Path.Combine(directory, Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".resources.dll")))
                    continue;
                try
                {
                    List.Add(new Language(CultureInfo.GetCultureInfo(id).Name));
                }
                catch (CultureNotFoundException)
                {
                }
            }
        }
    }
}
