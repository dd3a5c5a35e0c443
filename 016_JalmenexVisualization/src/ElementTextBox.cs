/*
 * Draws a text box on a Nevron diagram as a rounded outline split into 40×60 cells, one text
 * primitive per symbol, and fills those cells from its property object. Initialize rebuilds every
 * primitive around the current location, and CreateMaster runs it before wrapping the element in a
 * master. OnInsertedToDocument gives the element its own parented property and hooks that
 * property's TextChanged event to Update, which writes one character into each cell. Resizing
 * rounds the width to whole cells through SetCountSymbols.
 */
namespace Jalmenex.Visualization
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using Nevron.Diagram;
  using Nevron.Dom;
  using Nevron.Filters;
  using Nevron.GraphicsCore;
  using Nevron.Licensing;

  [System.SerializableAttribute]
  internal sealed class ElementTextBox : SymbolsElement
  {
    #region Поля

    private PropertyTextBoxElement property;

    #endregion

    public override BasePropertyElement Property { get { return property; } }

    public ElementTextBox()
    {
      countSymbols = 3;

      // Each symbol takes a 40-unit-wide cell, so the default three symbols give a 120×60 box.
      // SetCountSymbols uses the same rule.
      this.desireSize = new NSizeF(40 * countSymbols, 60);
      this.groupName = Properties.Resources.String3;
      this.InteractionStyle = new NInteractionStyle((InteractionStyleMask)1);
      // Ports are removed, so the shape offers no connection points.
      this.DestroyShapeElements(ShapeElementsMask.Ports);
    }

    protected override void Initialize()
    {
      // Location is read before the primitives are cleared, and both the outline and the cells are
      // placed from this point.
      NPointF P = this.Location;

      this.Primitives.RemoveAllChildren();

      // The outline uses 10-unit corner arcs on a 60-high rectangle whose width comes from
      // desireSize.
      GraphicsPath path = new GraphicsPath();
      path.StartFigure();
      path.AddArc(0, 0, 10, 10, 180, 90);
      path.AddLine(10, 0, this.desireSize.Width - 10, 0);
      path.AddArc(this.desireSize.Width - 10, 0, 10, 10, 270, 90);
      path.AddLine(this.desireSize.Width, 10, this.desireSize.Width, 50);
      path.AddArc(this.desireSize.Width - 10, 50, 10, 10, 0, 90);
      path.AddLine(this.desireSize.Width - 10, 60, 10, 60);
      path.AddArc(0, 50, 10, 10, 90, 90);
      path.CloseFigure();

      NCustomPath shape = new NCustomPath(path, PathType.ClosedFigure);
      shape.Location = P;
      shape.CreateShape().Compose(this);

      for (int i = 0; i < countSymbols; i++)
      {
        // Cell i starts at X + i*40, so the cells tile the outline from left to right.
        NTextPrimitive textp = new NTextPrimitive(string.Empty, P.X + i * 40, P.Y, 40, 60);
        textp.CreateShape().Compose(this);
      }

      this.Protection = new NAbilities((AbilitiesMask)264);
      this.Style.TextStyle = new NTextStyle();
      this.Style.TextStyle.FontStyle.EmSize = new NLength(20.0f);
      this.UpdateModelBounds();
    }

    public override NMaster CreateMaster()
    {
      this.Initialize();

      return new NMaster(this, NGraphicsUnit.Pixel, "Поле ввода", "Текстовое поле ввода");
    }
    public override void CreateProperty()
    {
      this.property = new PropertyTextBoxElement();
    }

    private static void Update(ElementTextBox source)
    {
      var list = source.Primitives.Children(new NInstanceOfTypeFilter(typeof(NTextPrimitive)));

      switch (source.property.TextAlign)
      {
        case HorizontalAlignment.Right:
          {
            // Worked example with three cells and the text "ab": the first loop clears cell 0, and
            // the second loop writes 'a' to cell 1 and 'b' to cell 2.
            int count = source.property.Text.Length;
            var enumerator = source.property.Text.GetEnumerator();

            for (int j = 0; j < list.Count - count; j++)
            {
              ((NTextPrimitive)list[j]).Text = string.Empty;
            }

            for (int i = list.Count - count; i >= 0; i++)
            {
              if (!enumerator.MoveNext())
              {
                break;
              }

              ((NTextPrimitive)list[i]).Text = enumerator.Current.ToString();
            }

            break;
          }
      }

      source.Drawing.RefreshAllViews();
    }

    public override void OnInsertedToDocument()
    {
      // The property is replaced by a copy that has this element as its parent. The handler is
      // attached to the new instance because TextChanged handlers are not serialized.
      this.property = new PropertyTextBoxElement(this.property, this);
      this.property.TextChanged += (object e, EventArgs s) =>
      {
        ElementTextBox.Update(this);
      };
    }
    public override void OnBoundsChanged(NRectangleF newBounds)
    {
      this.Bounds = newBounds;
      // The width is rounded to the nearest whole cell. A width of 100 gives 2.5 + 0.5 = 3 cells,
      // and 90 gives 2.75, which truncates to 2.
      this.SetCountSymbols((int)(newBounds.Width / 40 + 0.5));
    }
  }
}
