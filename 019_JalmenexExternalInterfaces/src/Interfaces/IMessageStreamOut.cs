/*
 * Message sink that takes text messages and reports an IsPrompt flag.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IMessageStreamOut
    {
        bool IsPrompt {get;}
        void WriteMessage(string message);
    }
}
