using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.VisualStructures;

namespace Jalmenex.ExternalInterfaces
{
	/// <summary>
	/// Contract a visualization plug-in implements. It is IDisposable, so whoever creates an
	/// instance must dispose it.
	/// </summary>
	public interface IModuleVisualization : IDisposable
	{
		#region Свойства и методы

		void Initialize(IHostContract host);

		/// <summary>
		/// Добавление вьюх в контейнера библиотеки
		/// </summary>
		void InitializeManagerView(NDockManager manager, bool firstScreenEdit = false);

		/// <summary>
		/// Serialize and Deserialize exchange an untyped object, so both must agree on its concrete
		/// shape.
		/// </summary>
		object Serialize();
		void Deserialize(object data);

		//вызывается когда закончилась десериализация
		void InitializeAfterDeserialized(IEnumerable<IVariableDescriptor> references);


		/// <summary>
		/// Console, DRAKON and listView
		/// </summary>
		/// <param name="buildingFacade"></param>
		/// <returns></returns>
		VisualBaseObject Compiling(BuildingFacade buildingFacade);

		NCommandCollection GetCommands(NDockManager dockManager);


		//проверяем на битые ссылки на графические и всякие разные элементы
		System.Threading.Tasks.Task<IEnumerable<BaseReferenceToVariableDescriptor>> CheckVariableReferences (
										IEnumerable<BaseReferenceToVariableDescriptor> variableDescriptors,
										System.Threading.CancellationToken cancellationToken);
		#region Симуляция

		/// <summary>
		/// programItems is a non-generic IEnumerable, so each item arrives as object and must be
		/// cast.
		/// </summary>
		void StartVisualizationSimulate(IWin32Window owner, IEnumerable programItems);
		void StopVisualizationSimulate();
		#endregion
		#endregion
	}
}
