/*
 * Compiler contract that writes its log output to a message stream.
 */
using ReplicationAddOn.Application;

namespace ReplicationAddOn
{
    public interface IUtiliteCompiler
    {
        void Compile(IMessageStreamOut logOutStream);
    }
}
