/*
 * Holds one process-wide service that switches a host's modification tracking of Nevron drawing
 * documents on and off, and records whether tracking is Started or Paused. Initialize must run
 * before Current is read; otherwise Current throws NotSupportedException. Attach and Detach
 * subscribe and unsubscribe through the host. Signal also marks the document modified. Pause runs
 * an action with tracking off and then puts back the document's earlier IsModified flag, so the
 * action's changes do not leave the document dirty.
 */
namespace Jalmenex.Visualization
{
  using System;
  using System.Windows.Forms;
  using Nevron.Diagram;
  using Jalmenex.ExternalInterfaces;

  internal enum ModifiedStatus
  {
    Started, Paused
  }

  internal sealed class ModifiedService
  {
    /// <summary>
    /// Each call to Initialize replaces this instance.
    /// </summary>
    private static ModifiedService current = null;

    internal ModifiedStatus Status { get { return this.status; } }
    internal static ModifiedService Current
    {
      get
      {
        if (current == null)
        {
          throw new NotSupportedException("Сервис не был проинициализирован!");
        }

        return current;
      }
    }

    private IHostContract host = null;
    private ModifiedStatus status;

    private ModifiedService(IHostContract host)
    {
      this.host = host;
    }

    internal static void Initialize(IHostContract host)
    {
      current = new ModifiedService(host);
    }
    internal void Attach(NDrawingDocument document)
    {
      host.AttachToModifiedEvent(document);
      this.status = ModifiedStatus.Started;
    }
    internal void Signal(NDrawingDocument document)
    {
      host.AttachToModifiedEvent(document);
      document.IsModified = true;
      this.status = ModifiedStatus.Started;
    }
    internal void Detach(NDrawingDocument document)
    {
      host.DetachFromModifiedEvent(document);
      this.status = ModifiedStatus.Paused;
    }
    internal void Pause(NDrawingDocument document, MethodInvoker action)
    {
      host.DetachFromModifiedEvent(document);
      this.status = ModifiedStatus.Paused;

      // The flag is saved before the action runs, so a document that was clean stays clean
      // afterwards.
      bool modified = document.IsModified;
      action();
      document.IsModified = modified;

      host.AttachToModifiedEvent(document);
      this.status = ModifiedStatus.Started;
    }
  }
}
