/*
 * Makes the grid's toolbar icons replaceable. The constructor takes the image list of its internal
 * ToolStrip, and each icon setter overwrites a fixed slot in it.
 */
namespace Jalmenex.ExternalInterfaces;
using System.Drawing;
using System.Windows.Forms;
public class PropertyGridEx : PropertyGrid
{
    private Bitmap _sortIcon;
    private Bitmap _categoryIcon;
    private Bitmap _pagesIcon;
    private readonly ImageList.ImageCollection _images;

    public PropertyGridEx()
    {
        // If several ToolStrips exist, the last one's images are kept.
        foreach(Control c in Controls)
            if(c is ToolStrip item)
                {_images = item.ImageList.Images;}
    }

    public Bitmap SortIcon
    {
        get => _sortIcon;
        set
        {
            _sortIcon = value;
            // Slots 0, 1 and 3 match the toolbar's sort, category and pages buttons.
            _images[0] = value;
        }
    }

    public Bitmap CategoryIcon
    {
        get => _categoryIcon;
        set
        {
            _categoryIcon = value;                
            _images[1] = value;
        }
    }

    public Bitmap PagesIcon
    {
        get => _pagesIcon;
        set
        {
            _pagesIcon = value;
            _images[3] = value;
        }
    }
}
