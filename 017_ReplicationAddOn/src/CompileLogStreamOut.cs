/*
 * Routes messages written through IMessageStreamOut to the System.Diagnostics trace listeners, and
 * reports the stream as a prompt.
 */
namespace ReplicationAddOn
{
    using System.Diagnostics;

    using Jalmenex.ExternalInterfaces.Interfaces;

    internal sealed class CompileLogStreamOut : IMessageStreamOut
    {
        public bool IsPrompt { get { return true; } }

        public void WriteMessage(string message)
        {
            // Calls to Trace.WriteLine are compiled only when the TRACE symbol is defined.
            System.Diagnostics.Trace.WriteLine(message);
        }

    }
}
