/*
 * Programs the device from a stream of frames, writing errors to a message stream and returning a
 * bool.
 */
using System.IO;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IProgrammingController
    {
        bool Programming(Stream framesStream, IConfigurationLoader configurationLoader, IMessageStreamOut errorStreamOut);
    }
}
