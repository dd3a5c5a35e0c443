/*
 * Pins this online entity's component type to StFunction: the Type getter is fixed and the setter
 * discards any assigned value.
 */
using System;

namespace Jalmenex.General.OnlineDescriptions {
	[Serializable]
	public sealed class OnlineStFunction : ComponentManagerOnlineEntity {
		public override ComponentTypesEnum Type {
			get => ComponentTypesEnum.StFunction;
			set {
			}
		}
	}
}
