/*
 * Base class of the tool services singleton; it holds no member of its own.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    public class SCATToolServices
    {
    }
}
