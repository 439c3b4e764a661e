/*
 * Page orientation values, with LANDSCAPE fixed at 0 and PORTRAIT at 1.
 */
namespace VALRELIO.Common
{
    public enum Orientation
    {
        LANDSCAPE = 0,
        PORTRAIT = 1
    }
}
