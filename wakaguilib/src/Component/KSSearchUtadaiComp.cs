/*
 * Builds a search panel for the utadai search type from four child components and hands them to a
 * shared KSSearchCommon, through which init, readReg and writeReg all pass. InitializeComponent
 * must run first so the children exist before they are assigned and restacked vertically.
 * Construction errors are shown in a message box instead of being thrown.
 */
using System;
using System.Windows.Forms;
using wakalib.login.Models;
using waka.gui.lib.Component;
using waka.gui.lib.Controls;
using waka.gui.lib.Models;
using waka.lib.Extensions;
using waka.lib.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// KSSearchUtadaiComp の概要の説明です。
	/// </summary>
	public partial class KSSearchUtadaiComp : UserControl
	{
		WakaSearchButtonsComp SearchButtonsComp;
		KSShiboriComp ShiboriComp;
		Controls.KSSearchYomiComp YomiComp;
		KSSearchGoiOptComp SearchGoiOptComp;

		public Models.KSSearchCommon Common { get; set; }

		private waka.lib.Models.SEARCHTYPE SearchType { get; } =
			waka.lib.Models.SEARCHTYPE.utadai;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public KSSearchUtadaiComp()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			try
			{
				InitializeComponent();

				Common = new waka.gui.lib.Models.KSSearchCommon(SearchType);

				// Replaces the CODE search type set by the designer so the reading component
				// matches this panel.
				YomiComp.SearchType = SearchType;
				Common.YomiComp = YomiComp;
				Common.ShiboriComp = ShiboriComp;
				Common.SearchButtonsComp = SearchButtonsComp;
				Common.SearchGoiOptComp = SearchGoiOptComp;
				Common.SearchGoiOptComp.viewHaiku(false);

				// Runs after viewHaiku(false), so it uses the option panel's resulting Bottom; at
				// its designer height of 116 this gives a Top of 118.
				Common.YomiComp.Top = Common.SearchGoiOptComp.Bottom + 2;
				Common.ShiboriComp.Top = Common.YomiComp.Bottom + 2;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public void init(WTLogin.LOGINTYPE type)
		{
			Common.init(type);
		}

		public void readReg(string regmain)
		{
			Common.readReg(regmain);
		}

		public void writeReg(string regmain)
		{
			Common.writeReg(regmain);
		}

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
