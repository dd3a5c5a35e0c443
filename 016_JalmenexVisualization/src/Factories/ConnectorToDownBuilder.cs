/*
 * Creates downward connectors with a middle offset step of 34. Each is an NStep3Connector named
 * DownConnectorName inside a locked, non-interactive group. It runs from the source's
 * "bottomright" port to the target's "topright" port. GetConnectorsFromDocument yields only
 * connectors with that name from groups on the active layer, so CorrectOffset for this builder
 * lays out down connectors alone.
 */
using Nevron.Diagram;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class ConnectorToDownBuilder : ConnectorBaseBuilder
    {
        public ConnectorToDownBuilder(NDrawingDocument document) : base(document, 34)
        {
        }
        protected override NShape CreateConnector()
        {
            var group = new NGroup()
            {
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None)
            };
            group.Protection = new NAbilities((AbilitiesMask)0xFFFFFF);

            var toDownConnector = new NStep3Connector(false, 50, _offset, false)
            {
                Name = DownConnectorName,
                StyleSheetName = NDR.NameConnectorsStyleSheet,
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities((AbilitiesMask)0xFFFFFF)
            };
            group.Shapes.AddChild(toDownConnector);

            return group;
        }

        public override void ConnectShapes(NStepConnector connector, NShape from, NShape to)
        {
            connector.StartPlug.Connect((NPort)from.Ports.GetChildByName("bottomright"));
            connector.EndPlug.Connect((NPort)to.Ports.GetChildByName("topright"));
        }

        protected override IEnumerable<NStepConnector> GetConnectorsFromDocument()
        {
            // Groups without a child named DownConnectorName, such as up connector groups, are
            // skipped.
            foreach (NGroup child in _document.ActiveLayer.Children(new Nevron.Filters.NInstanceOfTypeFilter(typeof(NGroup))))
            {
                var connector = child.Shapes.GetChildByName(DownConnectorName);
                if (connector != null)
                {
                    yield return (NStepConnector)connector;
                }
            }
        }
    }
}
