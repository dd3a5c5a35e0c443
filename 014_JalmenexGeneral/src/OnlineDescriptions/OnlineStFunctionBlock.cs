/*
 * Pins the online entity's component type to StFunctionBlock and discards assignments to Type;
 * unlike OnlineStFunction, this class is not sealed.
 */
using System;

namespace Jalmenex.General.OnlineDescriptions {
	[Serializable]
	public class OnlineStFunctionBlock : ComponentManagerOnlineEntity {
		public override ComponentTypesEnum Type {
			get => ComponentTypesEnum.StFunctionBlock;
			set { }
		}
	}
}
