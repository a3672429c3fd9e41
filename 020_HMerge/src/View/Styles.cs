/*
 * Creates a new style object on each call. PeachPuff marks rows whose sides differ, IndianRed
 * marks such a row when it is selected, and LightGreen marks rows that match after a merge.
 */
namespace HMerge.View
{
    public class Styles
    {
        public static DevComponents.DotNetBar.ElementStyle GetStyle()
        {
            DevComponents.DotNetBar.ElementStyle style = new DevComponents.DotNetBar.ElementStyle();
            style.BackColor = System.Drawing.Color.PeachPuff;
            return style;
        }
        public static DevComponents.DotNetBar.ElementStyle GetSelectedStyle()
        {
            DevComponents.DotNetBar.ElementStyle style = new DevComponents.DotNetBar.ElementStyle();
            style.BackColor = System.Drawing.Color.IndianRed;
            return style;
        }
        public static DevComponents.DotNetBar.ElementStyle GetMergedStyle()
        {
            DevComponents.DotNetBar.ElementStyle style = new DevComponents.DotNetBar.ElementStyle();
            style.BackColor = System.Drawing.Color.LightGreen;
            return style;
        }
    }
}
