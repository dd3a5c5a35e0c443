/*
 * Document identified by a Guid, with title, tooltip, modified flag and access to its undo/redo
 * history.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDocument
{
	Guid UniqueId { get; }
	bool IsModified { get; set; }
	string Title { get; }

	string GetTooltipDocument();

	IHistoryService GetHistoryService();
}
