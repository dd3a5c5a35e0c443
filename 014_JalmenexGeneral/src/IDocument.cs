/*
 * Defines an editable document with an id, a title, a modified flag, a tooltip, undo and redo
 * history, and typed node enumeration.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.General
{
    public interface IDocument
    {
        Guid UniqueId { get; }

        bool IsModified { get; set; }

        string Title { get; }

        string GetTooltipDocument();

        IHistoryService GetHistoryService();

        IEnumerable<TNode> GetNodes<TNode>();
    }

    public interface IHistoryService
    {
        void Undo();

        void Redo();
    }
}
