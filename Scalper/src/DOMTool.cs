/*
 * Holds a named, checkable tool entry with a button image and the name of a property it refers to;
 * the constructor copies its four arguments as given.
 */
using System.Windows.Forms;

namespace Scalper
{
    public class DOMTool
    {
        public bool IsChecked { get; set; }
        public string Name { get; set; }
        public string PropertyName { get; set; }
        public System.Drawing.Image ButtonImg { get; set; }

        public DOMTool(string PropertyName, string Name, bool IsChecked, System.Drawing.Image ButtonImg)
        {
            this.PropertyName = PropertyName;
            this.IsChecked = IsChecked;
            this.Name = Name;
            this.ButtonImg = ButtonImg;
        }
    }
}
