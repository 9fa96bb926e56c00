namespace Mars.inPhoto.Core
{
    public enum ApplicationMode
    {
        Standalone,
        Twain,
        Exit,

        /// <summary>
        /// The TWAIN source was opened: the same mode as Twain.
        /// </summary>
        Connected = Twain,

        /// <summary>
        /// The TWAIN source was closed: the same mode as Standalone.
        /// </summary>
        Disconnected = Standalone
    }

    public enum ProductType
    {
        PS3,
        Corporate
    }

    public enum DeviceType
    {
        Camera
    }
}
