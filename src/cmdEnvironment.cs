/*
 * Environment stages a command may run in, from the raw IDE environment through tool
 * initialization to build and runtime updates.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    public enum cmdEnvironment
    {
        AfterStart = 0,             // running in the raw VS environment
        AfterTckInit = 1,           // running after tck_init
        AfterTckProfile = 2,        // running after tckprofile
        buildtime = 3,              // tools environment update
        runtime = 4,                // runtime environment update
    }
}
