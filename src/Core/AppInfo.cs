namespace Mars.inPhoto.Core
{
    /// <summary>
    /// What the running program is: name, version, device and product, and the files that go into
    /// an error report.
    /// </summary>
    public static class AppInfo
    {
        public static string Name { get; private set; }

        public static string Version { get; private set; }

        public static DeviceType Device { get; private set; }

        public static ProductType Product { get; private set; }

        public static string[] ConfigFiles { get; private set; }

        /// <summary>
        /// The name shown to the user; set by LoadPersonalizeStrings.
        /// </summary>
        public static string ProductName { get; private set; }

        public static void Init(string name, string version, DeviceType device, ProductType product, string[] configFiles)
        {
            Name = name;
            Version = version;
            Device = device;
            Product = product;
            ConfigFiles = configFiles;
            ProductName = name;
        }

        /// <summary>
        /// Makes the shown name of the program and its product, e.g. "inPhoto PS3".
        /// </summary>
        public static void LoadPersonalizeStrings()
        {
            ProductName = Name + " " + Product;
        }
    }
}
