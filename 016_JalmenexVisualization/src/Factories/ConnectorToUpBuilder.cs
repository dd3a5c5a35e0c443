/*
 * Creates upward connectors with a middle offset step of -34, so parallel runs spread to the
 * opposite side from down connectors. Each is an NStep3Connector named UpConnectorName in a
 * locked, non-interactive group. It runs from the source's "topleft" port to the target's
 * "bottomleft" port. GetConnectorsFromDocument yields only those named connectors from groups on
 * the active layer.
 */
using Nevron.Diagram;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class ConnectorToUpBuilder : ConnectorBaseBuilder
    {
        public ConnectorToUpBuilder(NDrawingDocument document) : base(document, -34)
        {
        }
        protected override NShape CreateConnector()
        {
            var group = new NGroup()
            {
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None)
            };
            group.Protection = new NAbilities((AbilitiesMask)0xFFFFFF);

            var toUpConnector = new NStep3Connector(false, 50, _offset, false)
            {
                Name = UpConnectorName,
                StyleSheetName = NDR.NameConnectorsStyleSheet,
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities((AbilitiesMask)0xFFFFFF)
            };
            group.Shapes.AddChild(toUpConnector);

            return group;
        }
        public override void ConnectShapes(NStepConnector connector, NShape from, NShape to)
        {
            connector.StartPlug.Connect((NPort)from.Ports.GetChildByName("topleft"));
            connector.EndPlug.Connect((NPort)to.Ports.GetChildByName("bottomleft"));
        }
        protected override IEnumerable<NStepConnector> GetConnectorsFromDocument()
        {
            // Groups without a child named UpConnectorName, including down connector groups, are
            // skipped.
            foreach (NGroup child in _document.ActiveLayer.Children(new Nevron.Filters.NInstanceOfTypeFilter(typeof(NGroup))))
            {
                var connector = child.Shapes.GetChildByName(UpConnectorName);
                if (connector != null)
                {
                    yield return (NStepConnector)connector;
                }
            }
        }
    }
}
