namespace Jalmenex.ExternalInterfaces {
	using System.Collections;
	using System.Collections.Generic;
	using Nevron.Diagram;

	/// <summary>
	/// Компаратор узлов, на основе расстояния от верхнего левого края.
	/// </summary>
	public sealed class NodeCoordinatesComparer : IComparer, IComparer<NModel> {
		/// <summary>
		/// The single instance is created lazily, and the check is not synchronized.
		/// </summary>
		private static NodeCoordinatesComparer _current;

		/// <summary>
		/// Возвращает экземпляр компаратора.
		/// </summary>
		/// <value>The instance.</value>
		public static NodeCoordinatesComparer Instance {
			get { return _current ?? (_current = new NodeCoordinatesComparer()); }
		}

		private NodeCoordinatesComparer() { }

		/// <summary>
		/// Выполняет сравнение двух объектов.
		/// </summary>
		/// <param name="a">Первый сравниваемый объект.</param>
		/// <param name="b">Второй сравниваемый объект.</param>
		/// <returns>
		/// Знаковое целое число, указывающее, какой объект больше –
		/// в соответствии с правилами типа.
		/// </returns>
		public int Compare(object a, object b) {
			// Arguments that are not NModel throw InvalidCastException here.
			return Compare((NModel)a, (NModel)b);
		}

		/// <summary>
		/// Compares the two <see cref="NModel"/>
		/// </summary>
		/// <param name="x">First <see cref="NModel"/></param>
		/// <param name="y">Second <see cref="NModel"/></param>
		public int Compare(NModel x, NModel y) {
			// A null on either side compares as equal to anything, so the ordering is not total
			// when nulls are present.
			if(x is null || y is null) {
				return 0;
			}
			int retval;

			// Compare Y coordinates first
			retval = x.Location.Y.CompareTo(y.Location.Y);

			// Nodes are ordered by row, top first, then left to right. For example (10,5) comes
			// before (0,20), and (3,20) comes before (8,20).
			if(retval != 0) return retval;

			// If they are equal then compare the X coordinates.
			return x.Location.X.CompareTo(y.Location.X);
		}
	}
}
