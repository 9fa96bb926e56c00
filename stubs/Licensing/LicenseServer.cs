// Stand-in for the licence/activation server, which can't be had here: it refuses every
// activation, so the program stays in demo mode.
namespace Stubs.Licensing
{
    public static class LicenseServer
    {
        public static bool IsActivated(int appCode)
        {
            return false;
        }

        public static bool Activate(int appCode)
        {
            return false;
        }
    }
}
