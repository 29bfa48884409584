/*
 * Binds form controls to registry values: each RegItem pairs a control with a default string,
 * readReg fills every control from registry values and writeReg stores them back, both through
 * RegUtil. RegUtil uses the key under CurrentUser named by regName, with the control's Name as the
 * value name, so controls sharing a Name share one value.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace waka.lib.kjlib
{
	/// <summary>
	/// 設定保存用のクラス
	/// </summary>
	public struct RegItem
	{
		/// <summary>
		/// 設定対象
		/// </summary>
		public object obj;
		/// <summary>
		/// デフォルト値
		/// </summary>
		public string def;

		/// <summary>
		/// 設定対象クラスの作成
		/// </summary> 
		/// <param name="target"></param>
		/// <param name="defValue"></param>
		public RegItem(object target, string defValue)
		{
			obj = target;
			def = defValue;
		}
	}
	public class RegList : List<RegItem>
	{
		/// <summary>
		/// レジストリから読み込んで画面へ設定
		/// </summary>
		/// <param name="regName"></param>
		public void readReg(string regName)
		{
			// Each control type is handled by its own test; items of any other type are ignored.
			foreach (RegItem ri in this)
			{
				if (ri.obj is ComboBox)
				{
					RegUtil.readRegComboBox(regName, (ComboBox)ri.obj, ri.def);
				}
				if (ri.obj is TextBox)
				{
					RegUtil.readRegTextBox(regName, (TextBox)ri.obj, ri.def);
				}
				if (ri.obj is CheckBox)
				{
					RegUtil.readRegCheckBox(regName, (CheckBox)ri.obj, ri.def);
				}
				if (ri.obj is GroupBox)
				{
					RegUtil.readRegGroup(regName, (GroupBox)ri.obj, ri.def);
				}
				if (ri.obj is NumericUpDown)
				{
					// The default must parse as an integer, otherwise int.Parse throws; add(obj,
					// int) guarantees that.
					RegUtil.readRegNumericUpDown(regName, (NumericUpDown)ri.obj, int.Parse(ri.def));
				}

			}
		}
		/// <summary>
		/// 画面からレジストリへ設定
		/// </summary>
		/// <param name="regName"></param>
		public void writeReg(string regName)
		{
			foreach (RegItem ri in this)
			{
				if (ri.obj is TextBox)
				{
					RegUtil.writeRegTextBox(regName, (TextBox)ri.obj);
				}
				if (ri.obj is ComboBox)
				{
					RegUtil.writeRegComboBox(regName, (ComboBox)ri.obj);
				}
				if (ri.obj is CheckBox)
				{
					RegUtil.writeRegCheckBox(regName, (CheckBox)ri.obj);
				}
				if (ri.obj is GroupBox)
				{
					RegUtil.writeRegGroup(regName, (GroupBox)ri.obj);
				}
				if (ri.obj is NumericUpDown)
				{
					RegUtil.writeRegNumericUpDown(regName, (NumericUpDown)ri.obj);
				}
			}
		}

		/// <summary>
		/// True becomes "1" and false "", which readRegCheckBox reads as unchecked since only "1"
		/// checks the box.
		/// </summary>
		public void add(object obj, bool def)
		{
			if (def)
				this.Add(new RegItem(obj, "1"));
			else
				this.Add(new RegItem(obj, ""));
		}

		public void add(object obj, string def)
		{
			// Groups pass through GroupBoxUtil.checkGroupTag before being stored.
			if (obj is GroupBox)
				GroupBoxUtil.checkGroupTag((GroupBox)obj);
			this.Add(new RegItem(obj, def));
		}

		public void add(object obj, int def)
		{
			// E.g. 5 is stored as "5" and parsed back in readReg for NumericUpDown items.
			this.Add(new RegItem(obj, def.ToString()));
		}
	}

}
