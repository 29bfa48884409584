/*
 * List of tree nodes with helpers to clear and query their found flags.
 */
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class W2TreeList : List<W2TreeItem>
    {
        /// <summary>
        /// Clears found on each item and recurses into each non-null child list, so the whole
        /// subtree is reset.
        /// </summary>
        public void resetFlag()
        {
            foreach (var item in this)
            {

                item.setFound(false);
                if (item.getChildList() != null)
                {
                    item.getChildList().resetFlag();
                }
            }
        }
        /// <summary>
        /// Checks only this level: a found flag set on a child does not make the parent list report
        /// true.
        /// </summary>
        public bool getFound()
        {
            foreach (var item in this)
            {
                if (item.getFound())
                {
                    return true;
                }
            }
            return false;
        }

    }
}
