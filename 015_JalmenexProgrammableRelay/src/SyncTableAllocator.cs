/*
 * Copies the generator's global-variable starting address into the container's sync table,
 * recording where that table's global buffer begins.
 */
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
	internal sealed class SyncTableAllocator
	{
		public void CreateSyncTables(ContainerVisualLogic container, CompositeGenerator generator)
		{
			var table = container.GetSyncTable();

			//전역변수 메모리를 할당받은 시작번지
			table.AddressGlobalBuffer = generator.GlobalVariableDictionary.StartingAddress;
		}
	}
}
