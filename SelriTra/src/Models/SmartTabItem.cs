/*
 * Describes one tab entry: its icon, title, slot position, lookup key and whether it is disabled.
 */
namespace SelriTra.Models
{
    public class SmartTabItem
    {
        public string Icon { get; set; }

        public string Title { get; set; }

        public int Slot { get; set; }

        public string Key { get; set; }

        public bool Disabled { get; set; }
    }
}
