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

		void Initialize(IMainFrameFacade mainFrameFacade, IHostContract host, CommandProcessor.IEventAggregator eventAggregator);

		/// <summary>
		/// Добавление вьюх в контейнера библиотеки
		/// </summary>
		void InitializeScreensManager(bool firstScreenEdit = false);

		IEnumerable<byte> Serialize();
		void Deserialize(IEnumerable<byte> data);


		/// <summary>
		/// Console, DRAKON and listView
		/// </summary>
		/// <param name="buildingFacade"></param>
		/// <returns></returns>
		Jalmenex.General.Interfaces.IVisualObject Compiling(Jalmenex.General.Interfaces.IBuilderFacade buildingFacade);

		NCommandCollection GetCommands(NDockManager dockManager);


		//проверяем на битые ссылки на графические и всякие разные элементы
		System.Threading.Tasks.Task<IEnumerable<BaseReferenceToVariableDescriptor>> CheckVariableReferences (
										IEnumerable<BaseReferenceToVariableDescriptor> variableDescriptors,
										System.Threading.CancellationToken cancellationToken);
		#endregion
	}
}
