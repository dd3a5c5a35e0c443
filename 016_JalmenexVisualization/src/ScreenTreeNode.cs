/*
 * Tree node that shows a ScreenDevice as HTML. The name is formatted through the FontScreen
 * resource, and a non-empty description follows on a second line in italics. The tooltip caption
 * also shows the name. A single handler, subscribed to both the name and the description events,
 * rebuilds the text and the tooltip. Setting Text renames the screen, and Dispose unsubscribes and
 * raises Disposed.
 */
namespace Jalmenex.Visualization
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using Nevron.Diagram;
  using Nevron.GraphicsCore;
  using Nevron.Licensing;
  using Nevron.UI;
  using Nevron.UI.WinForm.Controls;
  using Jalmenex.Visualization.Properties;

  [Serializable]
  public class ScreenTreeNode : NTreeNode
  {
    #region Поля

    private ScreenDevice screen;

    #endregion

    #region События

    [field: NonSerialized]
    public event EventHandler Disposed;

    #endregion

    #region Свойства

    public ScreenDevice Screen
    {
      get
      {
        return this.screen;
      }
    }
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        // An equal value under the current culture returns early, so the screen's name is not
        // rewritten.
        if (string.Equals(base.Text, value, StringComparison.CurrentCulture))
        {
          return;
        }

        base.Text = value;
        this.screen.Name = value;
      }
    }

    #endregion

    /// <summary>
    /// With this constructor the screen stays null.
    /// </summary>
    public ScreenTreeNode()
      : base()
    {
    }
    public ScreenTreeNode(ScreenDevice screen)
      : this()
    {
      this.screen = screen;
      this.TextProcessMode = ItemTextProcessMode.TextAndHtml;
      // FontScreen fills {0} with the name, and the appended {1} takes the description line. For a
      // description "Alarms", the text ends with "<br /><i>Alarms</i>".
      base.Text = string.Format(string.Concat(Resources.FontScreen, "{1}"), screen.Name,
        string.IsNullOrEmpty(screen.Description) ? string.Empty :
          string.Concat("<br /><i>", screen.Description, "</i>"));
      this.TooltipInfo.Padding = new NPadding(1, 0, 1, 3);
      this.TooltipInfo.CaptionText = string.Format(Resources.FontScreen, screen.Name);

      this.Image = global::Jalmenex.Visualization.Properties.Resources.indicator;
      this.ImageSize = new NSize(24, 24);
      this.ImageAlign = ContentAlignment.MiddleLeft;

      // One handler serves both events, so any change rebuilds the text and the tooltip together.
      screen.NameScreenChanged += screen_NameScreenChanged;
      screen.DescriptionScreenChanged += this.screen_NameScreenChanged;
    }

    /// <summary>
    /// Handles both name and description changes. Leading spaces are trimmed from the description.
    /// When the description is empty, the tooltip content is cleared.
    /// </summary>
    private void screen_NameScreenChanged(object sender, EventArgs e)
    {
      // A description made only of spaces trims to an empty string and counts as no description.
      string description = string.IsNullOrEmpty(this.screen.Description) ? null :
        this.screen.Description.TrimStart(new char[] { ' ' });

      bool empty = string.IsNullOrEmpty(description);

      base.Text = string.Format(string.Concat(Resources.FontScreen, "{1}"), this.screen.Name,
        empty ? string.Empty : string.Concat("<br /><i>", description, "</i>"));

      this.TooltipInfo.CaptionText = string.Format(global::Jalmenex.Visualization.Properties.Resources.FontScreen,
        this.screen.Name);

      if (!empty)
      {
        var info = this.TooltipInfo;

        info.ContentText = description;
        info.ContentImage = global::Jalmenex.Visualization.Properties.Resources.indicator;
        info.ContentImageSize = new NSize(16, 16);
      }
      else
      {
        this.TooltipInfo.ContentText = string.Empty;
        this.TooltipInfo.ContentImage = null;
      }
    }
    protected override void Dispose(bool disposing)
    {
      // Handlers are removed only on an explicit dispose. Disposed is raised before the base class
      // tears the node down.
      if (disposing)
      {
        this.screen.NameScreenChanged -= this.screen_NameScreenChanged;
        this.screen.DescriptionScreenChanged -= this.screen_NameScreenChanged;

        if (this.Disposed != null)
        {
          this.Disposed(this, EventArgs.Empty);
        }
      }

      base.Dispose(disposing);
    }
  }
}
