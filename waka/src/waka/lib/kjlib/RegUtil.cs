using System;
using System.Windows.Forms;
using Microsoft.Win32;
using pelvodex.kihon;
using System.Drawing;

namespace waka.lib.kjlib
{
	/// <summary>
	/// Every value is written as a string under HKEY_CURRENT_USER\regName, with one value per name.
	/// </summary>
	public class RegUtil
	{

        /// <summary>
        /// 浮動小数点数を設定に書き込む
        /// </summary>
        /// <param name="regName"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int writeRegFloat(string regName, string name, float value)
        {
            // float.ToString uses the current culture, so a value round-trips only when it is read
            // back under the same culture.
            return writeReg(regName, name, value.ToString());
        }

		/// <summary>
		/// 矩形を作成して設定に保存する
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="rect"></param>
		public static void writeRegBounds(string regName, string name, Rectangle rect)
		{
            // Stored as "x,y,w,h". For example, Rectangle(10,20,300,200) becomes "10,20,300,200".
            string val = string.Format("{0},{1},{2},{3}", rect.Left, rect.Top, rect.Width, rect.Height);
			writeReg(regName, name, val);
		}
		/// <summary>
		/// 設定から矩形を作成する
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="rect"></param>
		/// <returns></returns>
		public static bool readRegBounds(string regName, string name, ref Rectangle rect)
		{
			// A missing value reads as "". Any token count other than four returns false and
			// leaves rect unchanged.
			Tokens tks = new Tokens(readReg(regName, name, ""), new char[] { ',' });
			if (tks.Count == 4)
			{
				try
				{
					int x = int.Parse(tks[0]);
					int y = int.Parse(tks[1]);
					int w = int.Parse(tks[2]);
					int h = int.Parse(tks[3]);
					// rect is assigned only after all four numbers parse, so any parse failure
					// keeps the caller's value.
					rect = new Rectangle(x, y, w, h);
					return true;
				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// 整数を設定に書き込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static int writeRegInt(string regName, string name, int value)
		{
			return writeReg(regName, name, value.ToString());
		}

		/// <summary>
		/// BOOLを設定に書き込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public static void writeRegBool(string regName, string name, bool value)
		{
			// Bools are stored as "1" or "0". readRegBool treats only 1 as true.
			string v = "0";
			if (value) v = "1";
			writeReg(regName, name, v);
		}
		/// <summary>
		/// 設定書き込み
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static int writeReg(string regName, string name, string value)
		{
			try
			{
				// null is turned into "" because RegistryKey.SetValue rejects a null value.
				if (string.IsNullOrEmpty(value))
					value = string.Empty;
				// レジストリキーを作る
				RegistryKey key = Registry.CurrentUser.CreateSubKey(regName);
				// 値を設定する
				key.SetValue(name, value);
				// レジストリを閉じる
				key.Close();
			}
			catch (Exception ex)
			{
				// Failures are shown to the user and return -1. Success returns 0, the same
				// numbers as ErrCode.hSuccess and hFailure.
				MessageBox.Show("regName: " + regName + ", name:" + name + ", value:" + value + " " + ex.ToString());
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// 設定から整数を読み込み
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		public static int readRegInt(string regName, string name, int def)
		{
			int value;
			string str;

			// The default is passed as text, so a missing value parses back to def. A stored value
			// that is not an integer also falls back to def.
			str = readReg(regName, name, def.ToString());

			if (int.TryParse(str, out value) == false)
			{
				value = def;
			}
			return value;
		}

		public static float readRegFloat(string regName, string name, float def)
		{
			float value;
			string str;

			str = readReg(regName, name, def.ToString());

			if (float.TryParse(str, out value) == false)
			{
				value = def;
			}
			return value;
		}


		/// <summary>
		/// BOOLの設定
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		public static bool readRegBool(string regName, string name, bool def)
		{
			int d = 0;
			if (def)
				d = 1;
			// Any stored integer other than 1, such as 2 or 0, reads as false.
			int value = readRegInt(regName, name, d);
			if (value == 1)
				return true;
			return false;
		}

		/// <summary>
		/// 文字列の読み込み
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string readReg(string regName, string name)
		{
			return readReg(regName, name, "");
		}

		public static string readRegBase(string regName, string name, string def, RegistryKey mainKey)
		{
			string val = def;
			// OpenSubKey only reads. A missing key or value returns def and creates nothing.
			RegistryKey key = mainKey.OpenSubKey(regName);
			if (key != null)
			{
				if (key.GetValue(name) != null)
				{
					// 値を取り出す
					val = key.GetValue(name).ToString();
				}
				// レジストリを閉じる
				key.Close();
			}
			return val;
		}
		/// <summary>
		/// 既定の設定から文字列を読み込み
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="name"></param>
		/// <param name="def"></param>
		/// <returns></returns>
		public static string readReg(string regName, string name, string def)
		{
			// The value comes through ToString, so a DWORD value stored by another writer reads as
			// decimal text.
			return readRegBase(regName, name, def, Registry.CurrentUser);
		}

		/// <summary>
		/// チエックボックスを設定に書き込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		public static void writeRegCheckBox(string regName, CheckBox obj)
		{
			string val;
			if (obj.Checked)
				val = "1";
			else
				val = "0";

			writeReg(regName, obj.Name, val);
		}

		/// <summary>
		/// In this overload regParent is the key, and regName is the value name in place of the
		/// control's Name.
		/// </summary>
		public static void writeRegCheckBox(string regParent,string regName, CheckBox obj)
		{
			string val;
			if (obj.Checked)
				val = "1";
			else
				val = "0";

			writeReg(regParent, regName, val);
		}

		/// <summary>
		/// テキストボックスを設定に書き込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="edtBox"></param>
		public static void writeRegTextBox(string regName, TextBox edtBox)
		{
			writeReg(regName, edtBox.Name, edtBox.Text);
		}

		/// <summary>
		/// コンボボックスを設定に書き込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		public static void writeRegComboBox(string regName, ComboBox obj)
		{
			writeReg(regName, obj.Name, obj.Text);
		}

		/// <summary>
		/// 数値アップダウン
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		public static void writeRegNumericUpDown(string regName, NumericUpDown obj)
		{
			// The cast drops the fraction, so 2.7 is stored as 2.
			writeRegInt(regName, obj.Name, (int)obj.Value);
		}

		/// <summary>
		/// チエックボックスを設定から読み込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		/// <param name="def"></param>
		public static void readRegCheckBox(string regName, CheckBox obj, string def)
		{
			string val;

			val = readReg(regName, obj.Name, def);
			// Any value other than "1", including an empty default, unchecks the box.
			if (val == "1")
				obj.Checked = true;
			else
				obj.Checked = false;
		}

		public static void readRegCheckBox(string regParent, string regName, CheckBox obj, bool def)
		{
			string val;

			val = readReg(regParent, regName, def ? "1" : "0");
			if (val == "1")
				obj.Checked = true;
			else
				obj.Checked = false;
		}


		/// <summary>
		/// テキストボックスを設定から読み込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="edtBox"></param>
		/// <param name="def"></param>
		public static void readRegTextBox(string regName, TextBox edtBox, string def)
		{
			edtBox.Text = readReg(regName, edtBox.Name, def);
		}

		/// <summary>
		/// コンボの設定を読み込む
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		/// <param name="def"></param>
		public static void readRegComboBox(string regName, ComboBox obj, string def)
		{
			obj.Text = readReg(regName, obj.Name, def);
		}

		/// <summary>
		/// 数値アップダウン
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="obj"></param>
		/// <param name="def"></param>
		public static void readRegNumericUpDown(string regName, NumericUpDown obj, int def)
		{
			// Assigning Value outside Minimum..Maximum throws ArgumentOutOfRangeException.
			obj.Value = readRegInt(regName, obj.Name, def);
		}

		/// <summary>
		/// チェンクGroupの設定を書き込む
		/// </summary>
		/// <param name="regmain"></param>
		/// <param name="grp"></param>
		public static void writeRegGroup(string regmain, GroupBox grp)
		{
			RadioButton rb;

			foreach (Control ctl in grp.Controls)
			{
				// Every child of the group must be a RadioButton, or the cast throws. Only the
				// first checked button's Tag is saved, with a null Tag saved as "". When none is
				// checked, nothing is written and the old value stays.
				rb = (RadioButton)ctl;
				if (rb.Checked)
				{
					string tag = "";
					if (rb.Tag != null)
						tag = rb.Tag.ToString();
					writeReg(regmain, grp.Name, tag);
					break;
				}
			}

		}

		/// <summary>
		/// チェンクGroupの設定を読み込む
		/// </summary>
		/// <param name="regmain"></param>
		/// <param name="grp"></param>
		/// <param name="def"></param>
		public static void readRegGroup(string regmain, GroupBox grp, object def)
		{
			RadioButton rb;

			string ddef = "";
			if (def != null) ddef = def.ToString();
			string val = readReg(regmain, grp.Name, ddef);

			foreach (Control ctl in grp.Controls)
			{
                rb = (RadioButton)ctl;

                // Tags must be strings or null, since the cast to string throws for any other
                // type.
                if ((string)rb.Tag == val)
				{
					rb.Checked = true;
					return;
				}
			}
			//念のため
			foreach (Control ctl in grp.Controls)
			{
                rb = (RadioButton)ctl;

                if ((string)rb.Tag == ddef)
				{
					rb.Checked = true;
					break;
				}
			}

		}


	}
}
