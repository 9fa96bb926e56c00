/*
 * Enumerations for the application's run modes, product types and device types.
 */
namespace Mars.inPhoto.Core
{
    public enum ApplicationMode
    {
        Standalone,
        Twain,
        Exit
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
