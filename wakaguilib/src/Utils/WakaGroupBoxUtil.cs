using wakalib.login.Models;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WTLogin = wakalib.login.Models.WTLogin;

namespace waka.gui.lib.Utils
{
    public class WakaGroupBoxUtil
    {
        /// <summary>
        /// Returns the Tag of the first checked radio button, after the Tags of any checked check
        /// boxes that come before it. ComboBoxes are ignored, and any other control type throws.
        /// </summary>
        public static String GetSelectTagFromGroupBox(Control grp)
        {
            var ret = new StringBuilder();
            var isGet = false;
            foreach (Control ctrl in grp.Controls)
            {
                // Matching on the exact type name means subclasses of these controls fall to the
                // default case and throw.
                switch (ctrl.GetType().Name)
                {
                    case "RadioButton":
                        if (((RadioButton)ctrl).Checked)
                        {

                            // An AppType tag is appended as its enum member name.
                            if (ctrl.Tag is WTLogin.AppType appType)
                            {
                                ret.Append(appType);
                                isGet = true;
                            }

                            if (ctrl.Tag is string tag )
                            {
                                ret.Append(tag);
                                isGet = true;
                            }
                        }
                        break;
                    case "CheckBox":
                        if (((CheckBox)ctrl).Checked)
                        {
                            if (ctrl.Tag is string tag)
                            {
                                ret.Append(tag);
                            }
                        }
                        break;
                    case "ComboBox":
                        break;
                    default:
                        throw new Exception("対応していないクラスです(getSelectTagFromGroupBox) Name=" + ctrl.GetType().Name);
                }
                // Only a checked radio button with a usable Tag ends the scan; check boxes never
                // set isGet.
                if (isGet)
                {
                    break;
                }
            }
            return ret.ToString();
        }
    }
}
