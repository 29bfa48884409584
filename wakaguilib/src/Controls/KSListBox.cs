/*
 * An owner-drawn ListBox for WTContent items. Each row's text is parsed into tagged runs and drawn
 * left to right, with bold where tagged. In KSDrawMode.MULTIL mode, superscript, subscript and
 * middle runs are drawn smaller, and ruby is drawn after its run. initListContent fills the rows,
 * setupDrawMode sets the mode that every later paint reads, and viewHonbunSelectedItem opens a
 * FormHonbun for each selected row from that row's fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using pelvodex.kihon;
using waka.lib.Models;
using waka.gui.lib.Models;
using waka.gui.lib.Form;

namespace waka.gui.lib.Controls {
	/// <summary>
	/// 独自ListBox.
	/// </summary>
	public class KSListBox : ListBox {
		private IContainer components = null;
		/// <summary>
		/// Holds the mode passed to setupDrawMode. drawText reads it for every run, so changing it
		/// affects the next repaint.
		/// </summary>
		KSDrawMode drawMode_;
		public KSListBox() {
			InitializeComponent();
			this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.drawItem);
			// Fixed owner drawing makes every row ItemHeight tall and routes all painting through
			// drawItem.
			this.DrawMode = DrawMode.OwnerDrawFixed;
		}
		public void setupDrawMode(KSDrawMode mode) {
			this.drawMode_ = mode;
		}
		public async Task viewHonbunSelectedItem(List<string> searchTexts) {
			// Forms open one after another, each awaiting showHonbun before the next is made. The
			// selection is copied first, so changing it meanwhile does not stop the loop.
			foreach (var sel in new System.Collections.ArrayList(SelectedItems)) {
				WTContent item = (WTContent)sel;
				FormHonbun frm = new FormHonbun(WakaKankyoUtil.get().FontSize);
				KSFormList.Instance.addForm(frm);
				frm.FileName = item["fname"];
				frm.SearchTexts = searchTexts;
				// The text "type" field wins. Only when it is empty is the numeric "app" field
				// converted to an app id.
				if (!String.IsNullOrEmpty(item["type"])) {
					frm.AppType = WakaUtil.GetAppTypeFromString(item["type"]);
				} else {
					int appId = ConvUtil.toInt(item["app"], 0);
					frm.AppType = WakaUtil.GetAppTypeFromAppId(appId);
				}
				frm.SelStt = ConvUtil.toInt(item["kumino"], 0);
				frm.SelEnd = ConvUtil.toInt(item["sel_e"], 0);
				await frm.showHonbun();
			}
		}
		public void initListContent(WTContentList lst) {
			// The row height follows the control's font and is set before the rows are added.
			ItemHeight = this.Font.Height;
			// BeginUpdate and EndUpdate keep the list from repainting once per added item.
			BeginUpdate();
			Items.Clear();
			foreach (WTContent c in lst) {
				Items.Add(c);
			}
			EndUpdate();
		}
		private void drawItem(object sender, DrawItemEventArgs e) {
			// An exception thrown anywhere while drawing a row is swallowed, so later rows still
			// paint.
			try {
				e.DrawBackground();
				// シングルかダブルかで描画
				if (e.Index > -1) {
					System.Drawing.Brush brs = null;
					// Unselected rows draw in black; selected rows use the state's fore color so
					// the text stands out on the highlight.
					if ((e.State & DrawItemState.Selected) != DrawItemState.Selected) {
						brs = new SolidBrush(Color.Black);
					} else {
						brs = new SolidBrush(e.ForeColor);
					}
					string txt = ((ListBox)sender).Items[e.Index].ToString();
					this.drawText(e, brs, txt);
				}
				e.DrawFocusRectangle();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// テキスト描画
		/// </summary>
		/// <param name="e">描画イベント引数</param>
		/// <param name="brs">ブラシ</param>
		/// <param name="txt">描画テキスト</param>
		private void drawText(DrawItemEventArgs e, System.Drawing.Brush brs, string txt) {
			// 普通に描画
			// インスタンスの作成
			TagList tagList = new TagList();
			// タグの参照値
			int idx = 0;
			string err = "";
			// テキストの解析
			TagTextUtil.parseText(txt, ref idx, ref tagList, false, ref err);

			// fontY, the list font size, is the base for shrinking. top stays fixed, and left
			// grows by the width that KSTextUtil.drawText returns for each piece.
			float fontY = e.Font.Size;
			float top = e.Bounds.Top;
			float left = e.Bounds.Left;
			foreach (var tag in tagList) {
				// 上付き＆下付き
				float vfSize = fontY;
				if (this.drawMode_ == KSDrawMode.MULTIL) {
					if (tag.Attrs.isValid("中付") || tag.Attrs.isValid("下付") || tag.Attrs.isValid("上付")) {
						// Example: with size 10 the run is drawn at 7 and vfTop becomes top + 3,
						// so smaller text is pushed down by the size difference.
						vfSize = fontY * 0.7f;
					}
				}

				// 太字の判定
				FontStyle fStyle = FontStyle.Regular;
				if (tag.Attrs.isValid("太字")) {
					fStyle = FontStyle.Bold;
				}

				// フォントサイズ／位置をセット
				var font = new Font(e.Font.Name, vfSize, fStyle);
				float vfTop = top + (fontY - vfSize);

				// テキスト描画
				string text = tag.getText();
				left += KSTextUtil.drawText(e.Graphics, text, left, vfTop, font, brs, true);
				font.Dispose();
				if (this.drawMode_ == KSDrawMode.MULTIL) {
					// ルビ描画
					if (tag.Attrs.isValid("ruby") && tag.Attrs["ruby"].Length > 0) {
						// Ruby uses the same 70% size and offset and is drawn after the base text,
						// advancing left again, so it sits inline after its run.
						vfSize = fontY * 0.7f;
						var vfont = new Font(e.Font.Name, vfSize);
						vfTop = top + (fontY - vfSize);
						text = tag.Attrs["ruby"];
						left += KSTextUtil.drawText(e.Graphics, text, left, vfTop, vfont, brs, true);
						vfont.Dispose();
					}
				}
			}
			// The brush is created in drawItem but disposed here, so drawText takes ownership of
			// it.
			brs.Dispose();
		}

		/// <summary>
		/// クリーンアップ
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
