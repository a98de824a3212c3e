/*
 * Holds a palette of three window colour values as strings, which the restart code reads by
 * property name through reflection.
 */
namespace Client.Controls.Themes
{
    public class PaletteManager
    {
        public Pallette Pallette { get; set; }
    }

    public class Pallette
    {
        public string ESWindowHeaderBack { get; set; }
        public string ESWindowNormalBack { get; set; }
        public string ESMainColor { get; set; }
    }
}
