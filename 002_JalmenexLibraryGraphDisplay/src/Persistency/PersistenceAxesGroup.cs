/*
 * Serializable pair of X and Y axis settings. Both are set through the constructor and can be
 * replaced afterwards.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class  PersistenceAxesGroup
    {
		public PersistenceAxis AxisX { get; set; }
		public PersistenceAxis AxisY { get; set; }

		public PersistenceAxesGroup(PersistenceAxis axisX, PersistenceAxis axisY)
		{
			AxisX = axisX;
			AxisY = axisY;
		}
    }
}
