/*
 * Holds one string in a dependency property whose default is null, so a string can be set in
 * markup or used as a binding target.
 */
using System.Windows;

namespace Update.Entry.Base
{
    public class StringEx : DependencyObject
    {
        public StringEx()
        {
        }

        public string String
        {
            get { return (string)GetValue(StringProperty); }
            set { SetValue(StringProperty, value); }
        }

        public static readonly DependencyProperty StringProperty =
            DependencyProperty.Register("String", typeof(string), typeof(StringEx), new PropertyMetadata(null));
    }
}
