/*
 * A list of LinkItem entries that adds no members to List.
 */
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class LinkList : List<LinkItem>
    {
    }
}
