/*
 * Undo/redo history; CanUndo and CanRedo report whether the matching operation is currently
 * available.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IHistoryService
{
	void Undo();

	void Redo();

	bool CanUndo();

	bool CanRedo();
}
