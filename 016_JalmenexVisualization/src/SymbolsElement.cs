/*
 * Abstract base for diagram elements built from fixed-width symbol cells. It keeps the symbol
 * count and derives the desired size as 40 units per symbol by 60 high. It also saves and restores
 * the count on the element's state stack.
 */
namespace Jalmenex.Visualization
{
  using System.Collections.Generic;
  using Nevron.Diagram;
  using Nevron.GraphicsCore;
  using Nevron.Licensing;

  [System.SerializableAttribute]
  internal abstract class SymbolsElement : BaseElement
  {
    protected int countSymbols;
    public abstract override BasePropertyElement Property { get; }
    public abstract override NMaster CreateMaster();
    public abstract override void CreateProperty();

    public abstract override void OnInsertedToDocument();
    public abstract override void OnBoundsChanged(NRectangleF newBounds);

    public int CountSymbols
    {
      get
      {
        return countSymbols;
      }
      set
      {
        // Setting an unchanged count does nothing.
        if (value == countSymbols)
        {
          return;
        }
        this.SetCountSymbols(value);
      }
    }

    protected SymbolsElement()
    {
    }

    /// <summary>
    /// The count is pushed after the base state, so SetState must pop it before calling the base.
    /// </summary>
    public override void GetState(Stack<object> stack)
    {
      base.GetState(stack);
      stack.Push(countSymbols);
    }
    public override void SetState(Stack<object> stack)
    {
      countSymbols = (int)stack.Pop();
      base.SetState(stack);
    }

    /// <summary>
    /// Only the count and the desired size change here; the primitives are not rebuilt.
    /// </summary>
    protected void SetCountSymbols(int count)
    {
      countSymbols = count;
      desireSize = new NSizeF(40 * countSymbols, 60);
    }
  }
}
