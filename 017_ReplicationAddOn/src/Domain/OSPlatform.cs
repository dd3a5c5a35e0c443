/*
 * Operating systems by which compilers, serializers and catalog paths are chosen.
 */
namespace ReplicationAddOn.Domain
{
    public enum OSPlatform { Windows, Linux }
}
