/*
 * Describes one device component by its shared component metadata plus a list of variable
 * descriptions. The list can start empty, come from a variable sequence or come from a snapshot.
 * CreateSnapshot packs the base metadata and the list into a DeviceMetaDataSnapshot.
 * CreateMetaDataView builds a view that displays this instance. Device identity for uniqueness is
 * built from the component type, unique id and modification id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Views;

namespace Jalmenex.InterfaceRs485.Models
{
	[Serializable]
	public class DeviceMetaData : ComponentMetaDataBase, IViewableMetaData
	{

		/// <summary>
		/// The constructors fill this list with a copy of their input, but Variables hands out the
		/// list itself, so callers' edits change this instance.
		/// </summary>
		readonly List<DeviceMetaDataVariable> _variables;

		public override ComponentTypesEnum Type => ComponentTypesEnum.Device;
		/// <summary>
		/// The new modifier hides the base member rather than overriding it, so code reading Image
		/// through the base type does not get this icon.
		/// </summary>
		public new Image Image => Resources.netDevice64;
		public override ComponentUniquenessAttribute UniquenessAttribute => new DeviceUniquenessAttribute(UniqueId, ModificationId);

		public List<DeviceMetaDataVariable> Variables => _variables;

		/// <summary>
		/// Для формирования списка сводного(Компоненты имеющих много устройств (ОwenIO)) 
		/// необходимо указать null (в аргументах), иначе будут ошибки с интерфейсами и описанием
		/// </summary>
		public DeviceMetaData() : base(null, null, default(DateTime), default(DateTime))
		{
			_variables = new List<DeviceMetaDataVariable>();
		}

		public DeviceMetaData(IEnumerable<DeviceMetaDataVariable> variables) :
			base(null, null, default(DateTime), default(DateTime))
		{
			// A null sequence makes ToList throw ArgumentNullException.
			_variables = variables.ToList();
		}

		public DeviceMetaData(DeviceMetaDataSnapshot snapshot) : base(snapshot.ComponentMetaData)
		{
			_variables = snapshot.Variables.ToList();
		}

		/// <summary>
		/// The snapshot constructor turns _variables into an array, so later list edits do not
		/// reach the snapshot.
		/// </summary>
		public DeviceMetaDataSnapshot CreateSnapshot() => new DeviceMetaDataSnapshot(CreateMetaDataSnapshot(), _variables);

		public Control CreateMetaDataView() =>
			new Rs485SlaveDeviceMetaDataView() {Dock = DockStyle.Top}.Do(i => i.DisplayMetaData(this));
	}

	/// <summary>
	/// Two device metadata are the same component when id and modification match.
	/// </summary>
	sealed class DeviceUniquenessAttribute(Guid uniqueId, Guid modificationId) : ComponentUniquenessAttribute
	{
		protected override ComponentTypesEnum ComponentType => ComponentTypesEnum.Device;

		/// <summary>
		/// The equality values are the type, id and modification id; names, dates and variables do
		/// not take part.
		/// </summary>
		protected override IEnumerable<object> GetEqualityAttributes()
		{
			yield return ComponentType;
			yield return uniqueId;
			yield return modificationId;
		}
	}
}
