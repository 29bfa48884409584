/*
 * Reads and sets the choice shown by radio buttons and check boxes. A control is addressed by its
 * position in an array or in a GroupBox's Controls collection, or by the string stored in its Tag.
 * Controls are matched by exact type name, so subclasses of RadioButton or CheckBox are not
 * recognised.
 */
using System;
using System.Text;
using System.Windows.Forms;
using pelvodex.kihon;

namespace waka.lib.kjlib
{
	/// <summary>
	/// グループボックスにおけるラジオボタンの処理
	/// </summary>
	public class GroupBoxUtil
	{
        /// <summary>
        /// グループインデックス選択
        /// </summary>
        public static void checkGroupIndex(RadioButton[] rdos, int idx)
        {
            // Only rdos[idx] is checked, and an idx outside the array changes nothing; other
            // buttons are not unchecked here.
            for (int ii = 0; ii < rdos.Length; ii ++)
            {
                if (ii == idx)
                {
                    rdos[ii].Checked = true;
                    break;
                }
            }

        }
        /// <summary>
        /// グループインデックス取得
        /// </summary>
        public static int getGroupIndex(RadioButton[] rdos)
        {
            for (int ii = 0; ii < rdos.Length; ii ++)
            {
                if (rdos[ii].Checked)
                {
                    return ii;
                }
            }
            // 0 is also returned when no button is checked, so an empty selection reads the same
            // as the first button.
            return 0;
        }

        /// <summary>
        /// index follows the order of grp.Controls, and the cast throws if that control is not a
        /// RadioButton.
        /// </summary>
        public static void checkRadioGroupBox(GroupBox grp, int index)
		{
			// index番目のラジオボタンを選択
			((RadioButton)grp.Controls[index]).Checked = true;			
		}

		/// <summary>
		/// グループボックス内のラジオあるいはチェックボックスのチェックを設定する
		/// </summary>
		/// <param name="grp"></param>
		/// <param name="value"></param>
		public static void setTagValueToGroupBox(GroupBox grp, string value)
		{
			// An empty value leaves every control as it is.
			if (value.Length == 0)
			{
				return;
			}
            foreach (Control con in grp.Controls)
			{
				bool bLoopEnd = false;
                switch (con.GetType().Name)
				{
					case "RadioButton":
						// Radios need an exact Tag match; the first match ends the loop, so check
						// boxes after it keep their state.
						if ((string)con.Tag == value)
						{
							((RadioButton)con).Checked = true;
							bLoopEnd = true;
						}
						break;
					case "CheckBox":
						bool bChk = false;
						if (con.Tag != null) 
						{
							// A check box is checked when its Tag occurs anywhere in value, so
							// value "ac" checks tags "a" and "c"; a null Tag unchecks it.
							if (value.Contains((string) con.Tag)) 
							{
								bChk = true;
							}
						}
						((CheckBox)con).Checked = bChk;
						break;
					default:
						break;
				}
				if (bLoopEnd) 
				{
					break;
				}
			}
		
		}

		/// <summary>
		/// グループボックス内でCheckされたタグ文字列を返す。
		/// </summary>
		/// <param name="grp"></param>
		/// <returns></returns>
		public static string getSelectTagFromGroupBox(Control grp)
		{
			StringBuilder sb = new StringBuilder();
			bool bLoopEnd = false;
			foreach (Control con in grp.Controls)
			{
				// The first checked radio ends the walk, and check boxes add their Tag in Controls
				// order. ComboBoxes are ignored, and any other control type throws.
				switch (con.GetType().Name)
				{
					case "RadioButton":
						if (((RadioButton)con).Checked)
						{
							sb.Append((string) con.Tag);
							bLoopEnd = true;
						}
						break;
					case "CheckBox":
						if (((CheckBox)con).Checked)
						{
							sb.Append((string) con.Tag);
						}
						break;
					case "ComboBox":
						break;
					default:
						throw new Exception("対応していないクラスです(getSelectTagFromGroupBox) Name=" + con.GetType().Name);
				}
				if (bLoopEnd) 
				{
					break;
				}
			}
			return sb.ToString();
		
		}
        /// <summary>
        /// グループボックス内のRadioのTagが設定されていないか確認する
        /// </summary>
        /// <param name="grp"></param>
        public static void checkGroupTag(GroupBox grpBox)
        {
            foreach (Control con in grpBox.Controls)
            {
                if (con.GetType().Name == "RadioButton")
                {
                    // Each radio whose Tag is not a non-empty string gets its own message box.
                    if (!(con.Tag is string) || ((string)con.Tag) == "")
                    {
                        MessageBox.Show("RadioButtonのTagに値を設定してください\n" +
                            "GROUP=" + grpBox.Name + " RADIO=" + con.Name
                            );
                    }
                }
            }


        }

        /// <summary>
        /// TAG値が一致するラジオボタンを選択する
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="tagValue"></param>
        public static void selectRadioTagForGroupBox(GroupBox grpBox, string tagValue)
        {
            foreach (Control con in grpBox.Controls)
            {
                if (con.GetType().Name == "RadioButton")
                {
                    // Only the first matching radio is checked; if none matches, nothing changes.
                    if ((string)((RadioButton)con).Tag == tagValue)
                    {
                        ((RadioButton)con).Checked = true;
                        return;
                    }

                }
            }
        }
    }
}
