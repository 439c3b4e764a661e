// Stand-in for FontAwesome.WPF (not served): the icon element and the icons this project names,
// written from its callers. It keeps the icon and the colour it is given; drawing the glyph is not
// rebuilt.
using System.Windows.Controls;

namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        Copy,
        Paste,
    }

    public class ImageAwesome : Control
    {
        public FontAwesomeIcon Icon { get; set; }
    }
}
