/*
 * Records which content was shown: each UsedHonbun ties an app type and file name to an XML path,
 * and UsedHonbunList looks entries up by that pair.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using wakalib.login.Models;

namespace waka.lib.Models
{
    //表示したコンテンツを保存しておく
    public class UsedHonbun
    {
        public WTLogin.AppType appType;
        public string fileName;
        public string xmlpath;
        public UsedHonbun(WTLogin.AppType a, string f, string x)
        {
            appType = a;
            fileName = f;
            xmlpath = x;
        }
    }
    public class UsedHonbunList : List<UsedHonbun>
    {
        /// <summary>
        /// Matches on both app type and exact file name, and returns the first match in list order,
        /// or null (the default for a class) when there is none.
        /// </summary>
        public UsedHonbun find(WTLogin.AppType appType, string fileName) 
        {
            return this.Find(temp => temp.appType == appType && temp.fileName == fileName);
        }
    }
}
