/*
 * Rebuilds a transition from its snapshot as a locked group, with interaction off and protection
 * set on every ability. The group holds a step connector carrying the snapshot's name, points and
 * middle control-point offset, plus an image shape centered on that connector.
 */
using System.Drawing;
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Elements.Transitions;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Elements.Elements.Transitions
{
  public static class NGroupExtensions
  {
    internal static NGroup FromSnapshot(ConnectorSnapshot snapshot)
    {
      var group = new NGroup()
      {
        InteractionStyle = new NInteractionStyle(InteractionStyleMask.None)
      };
      group.Protection = new NAbilities(AbilitiesMask.All);

      var connector = new NStep3Connector(false, 50f, snapshot.MiddleControlPointOffset, false)
      {
        Name = snapshot.Name,
        StyleSheetName = NDR.NameConnectorsStyleSheet,
        InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
        Protection = new NAbilities(AbilitiesMask.All),
        Points = snapshot.Points
      };
      group.Shapes.AddChild(connector);

      var bitmap = Resources.Screens_32;
      // Needs at least two points. A 24×24 bitmap with the second point's X at 100 and the pin Y
      // at 50 is placed at (88, 38).
      var shapePosition = new NPointF(connector.Points[1].X - bitmap.Width / 2f, connector.ModelPinPoint.Y - bitmap.Height / 2f);
      var shape = TransitionImageShapeFactory.Create(bitmap, shapePosition, "Rectangle");
      group.Shapes.AddChild(shape);

      return group;
    }
  }
}
