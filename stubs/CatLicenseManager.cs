/*
 * Stand-in for the licence service of the extension's interop part. The maker's licence check
 * tells internal users from the others; this machine has no licence service, so the stand-in
 * always refuses: no setting, key or start makes it answer true.
 */
namespace QuavaNex.VisualStudio.CATWSInterop
{
    public static class CatLicenseManager
    {
        /// <summary>
        /// True for internal users only; the stand-in always answers false.
        /// </summary>
        public static bool IsInternal()
        {
            return false;
        }
    }
}
