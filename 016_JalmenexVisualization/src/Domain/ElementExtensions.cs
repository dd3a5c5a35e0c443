using System.ComponentModel;

namespace Jalmenex.Visualization;

/// <summary>
/// Adding to a tree's list without telling its listeners: the items are already in their
/// documents (loading, pasting).
/// </summary>
internal static class BindingListExtensions
{
    internal static void Add<T>(this BindingList<T> list, T item, bool silent)
        => list.AddRange(new[] { item }, silent);

    internal static void AddRange<T>(this BindingList<T> list, IEnumerable<T> items, bool silent)
    {
        var raise = list.RaiseListChangedEvents;
        list.RaiseListChangedEvents = !silent && raise;
        foreach (var item in items)
            list.Add(item);
        list.RaiseListChangedEvents = raise;
        if (silent && raise)
            list.ResetBindings();
    }
}

internal static class ServiceExtensions
{
    /// <summary>
    /// Pauses a working service and returns Running for it, so the caller knows to resume it
    /// after; a service that was not working is left as it was.
    /// </summary>
    internal static Nevron.Dom.ServiceStatus PauseEx(this Nevron.Dom.INService service)
    {
        var status = service.Status;
        if (status is not (Nevron.Dom.ServiceStatus.Running or Nevron.Dom.ServiceStatus.Started))
            return status;
        service.Pause();
        return Nevron.Dom.ServiceStatus.Running;
    }
}

internal static class HostExtensions
{
    /// <summary>
    /// A message with only the text and picture given; the buttons are OK.
    /// </summary>
    internal static System.Windows.Forms.DialogResult ShowMessage(this ExternalInterfaces.IShowingMessage host, string message,
        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK, System.Drawing.Image image = null)
        => host.ShowMessage(message, buttons, image);

    /// <summary>
    /// The message with an owner window, caption and details; the host shows text, buttons and picture.
    /// </summary>
    internal static System.Windows.Forms.DialogResult ShowMessage(this ExternalInterfaces.IShowingMessage host, string message,
        System.Windows.Forms.MessageBoxButtons buttons, System.Drawing.Image image, System.Windows.Forms.IWin32Window owner, string caption, string details)
        => host.ShowMessage(message, buttons, image);

    /// <summary>
    /// The open document tab whose editor shows the document of this id.
    /// </summary>
    internal static Nevron.UI.WinForm.Controls.NUIDocument FindAmongOpenedDocuments(this IEnumerable<Nevron.UI.WinForm.Controls.NUIDocument> tabs, Guid documentUniqueId)
        => tabs.FirstOrDefault(tab => tab.Client is ExternalInterfaces.IViewPanel panel && panel.GetAllViews().Any(view => view?.Document?.UniqueId == documentUniqueId));

    /// <summary>
    /// Pastes the clipboard's screens into the group the tree's selection names.
    /// </summary>
    internal static Task PasteTo(this General.Interfaces.IScreenCopyPasteService service, General.Interfaces.IVisualizationTree visualizationTree)
        => service is ApplicationLayer.CopyPaste.ScreenCopyPasteService screenCopyPasteService
            ? screenCopyPasteService.PasteTo(visualizationTree)
            : Task.Run(() => service.PasteToGroup(service.SelectGroupForPaste(visualizationTree.SelectedNodeDescriptions), visualizationTree));
}
