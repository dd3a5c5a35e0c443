/*
 * Component description whose Type is always Device; assignments to Type are ignored.
 */
using System;

namespace Jalmenex.General.OnlineDescriptions
{
    [Serializable]
    public sealed class OnlineLibraryNetDevice : ComponentManagerOnlineEntity
    {
        public override ComponentTypesEnum Type { get => ComponentTypesEnum.Device; set{} }
    }
}
