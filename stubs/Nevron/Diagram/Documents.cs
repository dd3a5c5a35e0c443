// Stand-in for Nevron Diagram: documents holding layers, style sheets, services and events as data.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    public delegate void NNodeEventHandler(NNodeEventArgs args);
    public delegate void NNodeCancelEventHandler(NNodeCancelEventArgs args);
    public delegate void NNodeViewEventHandler(NNodeViewEventArgs args);
    public delegate void NNodePropertyEventHandler(NNodePropertyEventArgs args);
    public delegate void NDocumentEventHandler(NDocumentEventArgs args);

    public class NNodeEventArgs : EventArgs
    {
        public NNodeEventArgs(INNode node) { Node = node; }
        public INNode Node { get; }
    }

    public class NNodeCancelEventArgs : NNodeEventArgs
    {
        public NNodeCancelEventArgs(INNode node) : base(node) { }
        public bool Cancel { get; set; }
    }

    public class NNodeViewEventArgs : NNodeEventArgs
    {
        public NNodeViewEventArgs(INNode node, object view) : base(node) { View = view; }
        public object View { get; }
    }

    public class NNodePropertyEventArgs : NNodeEventArgs
    {
        public NNodePropertyEventArgs(INNode node, string propertyName) : base(node) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    public class NDocumentEventArgs : EventArgs
    {
        public NDocumentEventArgs(NDocument document, INNode node) { Document = document; Node = node; }
        public NDocument Document { get; }
        public INNode Node { get; }
    }

    public class NMouseEventArgs : EventArgs
    {
        public NMouseEventArgs(global::System.Windows.Forms.MouseEventArgs e, NPointF worldPoint) { Button = e.Button; X = e.X; Y = e.Y; WorldPoint = worldPoint; }
        public global::System.Windows.Forms.MouseButtons Button { get; }
        public int X { get; }
        public int Y { get; }
        public NPointF WorldPoint { get; }
    }

    /// <summary>The document's events; paused, it raises none.</summary>
    [Serializable]
    public class NEventSinkService : INService
    {
        public ServiceStatus Status { get; private set; } = ServiceStatus.Started;
        public void Start() => Status = ServiceStatus.Started;
        public void Stop() => Status = ServiceStatus.Stopped;
        public void Pause() => Status = ServiceStatus.Paused;
        public void Resume() => Status = ServiceStatus.Started;
        public void Restart() => Status = ServiceStatus.Started;

        [field: NonSerialized] public event NNodeCancelEventHandler NodeRemoving;
        [field: NonSerialized] public event NNodeViewEventHandler NodeDoubleClick;
        [field: NonSerialized] public event NNodeEventHandler NodeInserted;

        private bool Raising => Status == ServiceStatus.Started;
        internal bool OnNodeRemoving(INNode node)
        {
            var args = new NNodeCancelEventArgs(node);
            if (Raising) NodeRemoving?.Invoke(args);
            return !args.Cancel;
        }
        internal void OnNodeDoubleClick(INNode node, object view) { if (Raising) NodeDoubleClick?.Invoke(new NNodeViewEventArgs(node, view)); }
        internal void OnNodeInserted(INNode node) { if (Raising) NodeInserted?.Invoke(new NNodeEventArgs(node)); }
    }

    /// <summary>The document's services; they are not saved with it.</summary>
    [Serializable]
    public class NServiceManager
    {
        [NonSerialized] private List<INService> services;
        private List<INService> Services => services ?? (services = new List<INService>());
        public void AddService(INService service) { Services.Add(service); service.Start(); }
        public INService GetServiceOfType(Type type) => Services.FirstOrDefault(type.IsInstanceOfType);
    }

    [Serializable]
    public class NFrameStyle
    {
        public bool Visible { get; set; } = true;
    }

    [Serializable]
    public class NBackgroundStyle
    {
        public NFrameStyle FrameStyle { get; } = new NFrameStyle();
        public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.White);
    }

    public enum AutoBoundsMode { None, Vertical, Horizontal, AutoSizeToContent }

    /// <summary>A document: its active layer holds the shapes; views show it.</summary>
    [Serializable]
    public class NDocument : NElementCollection
    {
        [NonSerialized] private List<object> views;
        private bool isModified;

        public NDocument()
        {
            ActiveLayer = new NLayer { ParentNode = this };
            StyleSheets.ParentNode = this;
        }

        public NLayer ActiveLayer { get; }
        public NStyleSheetCollection StyleSheets { get; } = new NStyleSheetCollection();
        public NServiceManager ServiceManager { get; } = new NServiceManager();
        public NEventSinkService EventSinkService { get; } = new NEventSinkService();
        public NBackgroundStyle BackgroundStyle { get; } = new NBackgroundStyle();
        public string Title { get; set; }

        /// <summary>The views that show this document.</summary>
        public IList<object> Views => views ?? (views = new List<object>());

        public bool IsModified
        {
            get => isModified;
            set => isModified = value;
        }

        [field: NonSerialized] public event NDocumentEventHandler Modified;

        public INService GetServiceOfType(Type type) => ServiceManager.GetServiceOfType(type);

        /// <summary>Repaints every view of the document.</summary>
        public void RefreshAllViews() => SmartRefreshAllViews();

        public void SmartRefreshAllViews()
        {
            foreach (var view in Views.OfType<global::System.Windows.Forms.Control>())
                view.Invalidate();
        }

        internal void OnModified(INNode node)
        {
            if (EventSinkService.Status == ServiceStatus.Started)
                Modified?.Invoke(new NDocumentEventArgs(this, node));
            SmartRefreshAllViews();
        }

        internal void OnNodeInserted(INNode node)
        {
            EventSinkService.OnNodeInserted(node);
            OnModified(node);
        }

        internal bool OnNodeRemoving(INNode node) => EventSinkService.OnNodeRemoving(node);
    }

    [Serializable]
    public class NDrawingDocument : NDocument
    {
        public AutoBoundsMode AutoBoundsMode { get; set; }
    }

    [Serializable]
    public class NLibraryDocument : NDocument
    {
        public NDocumentInfo Info { get; } = new NDocumentInfo();
    }

    [Serializable]
    public class NDocumentInfo
    {
        public string Title { get; set; }
    }

    /// <summary>A library item: the shapes it makes, its images and texts.</summary>
    [Serializable]
    public class NMaster : NElementCollection
    {
        public NMaster() { }

        public NMaster(INNode node, NGraphicsUnit unit, string name, string prompt)
        {
            Name = name;
            Prompt = prompt;
            MeasurementUnit = unit;
            if (node != null) AddChild(node is ICloneable cloneable ? (INNode)cloneable.Clone() : node);
        }

        public string Prompt { get; set; }
        public NGraphicsUnit MeasurementUnit { get; set; }
        public Image IconImage { get; set; }
        public Image ThumbnailImage { get; set; }
    }

    /// <summary>What is dragged out of a library: its masters.</summary>
    public class NLibraryDataObject
    {
        public NLibraryDataObject(NNodeList masters) { Masters = masters; }
        public NNodeList Masters { get; }
    }

    /// <summary>Names of the standard tools, style sheets and transactions.</summary>
    public static class NDR
    {
        public const string NameConnectorsStyleSheet = "Connectors";
        public const string TransactionPaste = "Paste";
    }

    public enum DiagramSelectionMode { Single, Multiple }

    /// <summary>The outcome of an edit: its errors if any.</summary>
    public class NTransactionResult
    {
        public NTransactionResult(string name) { Name = name; }
        public string Name { get; }
        public List<string> ErrorLog { get; } = new List<string>();
        public bool Succeeded => Status != TransactionResultStatus.Error && ErrorLog.Count == 0;
        public TransactionResultStatus Status { get; set; } = TransactionResultStatus.Succeeded;
        public void LogError(string error) => ErrorLog.Add(error);
        public void LogError(Exception error) => ErrorLog.Add(error.Message);
        public void Add(NTransactionResult other) => Combine(other, false);
        public void Combine(NTransactionResult other, bool stopOnError)
        {
            ErrorLog.AddRange(other.ErrorLog);
            if (other.Status == TransactionResultStatus.Error) Status = TransactionResultStatus.Error;
        }
    }

    public enum TransactionResultStatus { Succeeded, Error }
}
