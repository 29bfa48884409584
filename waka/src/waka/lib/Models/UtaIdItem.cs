/*
 * Holds an UtaId and an IsParent flag, which the constructor sets to true.
 */
namespace waka.lib.Models
{
    public class UtaIdItem
    {
        public UtaIdItem()
        {
            IsParent = true;
        }
        public int UtaId { get; set; }
        public bool IsParent { get; set; }
    }
}
