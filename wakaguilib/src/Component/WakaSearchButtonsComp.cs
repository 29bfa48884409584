/*
 * Builds the left-hand search panel: a collection selector created at run time in flowApp_ by
 * init, a body/commentary choice, and buttons that mostly forward clicks to the host through
 * events. The constructor stores the search type and fixes the body/commentary defaults, but the
 * collection buttons exist only after init has run, and GetAllCheckBoxes, GetAllCheckBox and
 * GetCurrentAppType look them up by name in flowApp_. For SEARCHTYPE.all the collections are check
 * boxes kept consistent by UpdateCheckBoxes; for other types they are radio buttons. The current
 * choices leave as AppTypes, ToStringPHP and the IniGroup entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.gui.lib.Controls;
using waka.gui.lib.Form;
using waka.gui.lib.Utils;
using waka.lib.kjlib;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
	public partial class WakaSearchButtonsComp : UserControl

	{
		/// <summary>
		/// Order matters: init adds buttons in this order, and in radio mode the last entry, すべて,
		/// starts selected. Each button is named from its enum value, so kota gives btnkota.
		/// </summary>
		private static Dictionary<string, WTLogin.AppType> AppTable = new Dictionary<string, WTLogin.AppType>
		{
			{ "国歌大観", WTLogin.AppType.kota },
			{ "私家集大成", WTLogin.AppType.kosi },
			{ "歌書集成", WTLogin.AppType.kshu },
			{ "連歌大観", WTLogin.AppType.renga },
			{ "すべて", WTLogin.AppType.all },
		};

		private readonly SEARCHTYPE _searchType;

		public event OnStartSearch eventStartSearch;
		public event OnOpenFormHistory eventOpenFormHistory;
		public event OnOpenFormShiori eventOpenFormShiori;
		public event OnOpenFormShioriAdd eventOpenFormShioriAdd;
		public event OnClearEdit eventClearEdit;
		public event OnViewResult eventViewResult;
		public event OnCloseForm eventCloseForm;
		public event OnEventAppTypeChanged eventAppTypeChanged;

		public WakaSearchButtonsComp(SEARCHTYPE searchType)
		{
			// Set before InitializeComponent so that init can read it later.
			_searchType = searchType;
			InitializeComponent();
			// Writes "0" into the count box and, because 0 is not above 0, disables btnViewList.
			TotalEdit = 0;

			// These tags are what GetSelectTagFromGroupBox returns for grpKashuKaidai, and hence
			// the honbunType value in ToStringPHP.
			rdoKashuOnly.Tag = "kashu";
			rdoKaidaiOnly.Tag = "kaidai";
			rdoKashuAll.Tag = "all";
			rdoKashuAll.Checked = true;

			btnShioriYobi.Enabled = false;
			btnShioriAdd.Enabled = false;
		}

		private CheckBox[] GetAllCheckBoxes(bool includeAll)
		{
			var list = new List<CheckBox>();

			var apps = includeAll 
				? AppTable 
				: AppTable.Where(m=>m.Value != WTLogin.AppType.all);

			foreach(var ap in apps)
			{
				// Find(...)[0] assumes init has already created the named button.
				var checkBox = flowApp_.Controls.Find(CreateButtonName(ap.Value), false)[0] as CheckBox;
				list.Add(checkBox);
			}
				
			return list.ToArray();
		}

		private CheckBox GetAllCheckBox()
		{
			return flowApp_.Controls.Find(CreateButtonName(WTLogin.AppType.all), false)[0] as CheckBox;
		}


		/// <summary>
		/// Keeps the context in its own auto-property instead of passing it to the base
		/// UserControl.
		/// </summary>
		public override BindingContext BindingContext
		{
			get;
			set;
		}
		/// <summary>
		/// Expects the all layout, where every collection button is a CheckBox. Handlers are
		/// detached first so the Checked changes made here do not raise eventAppTypeChanged once
		/// per box. They are reattached at the end.
		/// </summary>
		public void UpdateCheckBoxes(CheckBox targetCheckBox)
		{
			foreach (var m in GetAllCheckBoxes(true))
			{
				m.CheckedChanged -= appButton_CheckedChanged;
			}

			btnSearch.Enabled = true;
			// Toggling すべて copies its state to every box.
			if ((WTLogin.AppType)targetCheckBox.Tag == WTLogin.AppType.all)
			{
				foreach (var m in GetAllCheckBoxes(true))
				{
					m.Checked = targetCheckBox.Checked;
				}
			}
			else
			{
				// Unchecking any single collection also unchecks すべて; checking the last unchecked
				// one checks すべて. For example, with kota unchecked and the rest checked, checking
				// kota turns すべて on.
				if (!targetCheckBox.Checked)
				{
					GetAllCheckBox().Checked = false;
				}
				else
				{
					if (GetAllCheckBoxes(false).All(m => m.Checked))
					{
						GetAllCheckBox().Checked = true;
					}
				}
			}

			// Search stays disabled while no individual collection is checked, whatever すべて shows.
			if(GetAllCheckBoxes(false).All(m => !m.Checked))
			{
				btnSearch.Enabled = false;
			}


			foreach (var m in GetAllCheckBoxes(true))
			{
				m.CheckedChanged += appButton_CheckedChanged;
			}
		}

		private string CreateButtonName(WTLogin.AppType appType)
			=> "btn" + appType.ToString();

		public void init(WTLogin.LOGINTYPE type)
		{
			WakaKankyo kankyo = WakaKankyoUtil.get();

			this.Controls.Add(grpKuniShika);
			grpKuniShika.Location = new System.Drawing.Point(3, 3);
			grpKuniShika.Name = "grpKuniShika";
			grpKuniShika.Size = new System.Drawing.Size(97, 102);
			grpKuniShika.TabIndex = 0;
			grpKuniShika.TabStop = false;
			grpKuniShika.Text = "検索対象1";

			flowApp_.Dock = DockStyle.Fill;
			flowApp_.AutoScroll = true;
			flowApp_.BorderStyle = BorderStyle.None;
			flowApp_.FlowDirection = FlowDirection.TopDown;
			flowApp_.Location = new System.Drawing.Point(2, 218);
			flowApp_.Name = "flowApp";
			flowApp_.Size = new System.Drawing.Size(457, 379);
			flowApp_.TabIndex = 15;
			flowApp_.TabStop = true;
			flowApp_.WrapContents = false;
			flowApp_.Margin = new Padding(1);
			flowApp_.Padding = new Padding(0, 0, 0, 0);
			grpKuniShika.Controls.Add(flowApp_);

			// CLIENT mode gets 16 extra pixels, 114 instead of 98.
			grpKuniShika.Height = kankyo.AppMode == WakaKankyo.APPMODE.CLIENT ? 98+16 : 98;

			foreach (var item in AppTable.Select((v, i) => new { v, i }))
			{
				var entry = item.v;
				ButtonBase checkBox = null;
				if (_searchType == SEARCHTYPE.all)
				{
					// all allows several collections, all checked at first. Other search types
					// allow exactly one, through radio buttons.
					checkBox = new CheckBox { Checked = true };
				}
				else
				{
					checkBox = new RadioButton();
				}

				if (_searchType == SEARCHTYPE.renku)
				{
					var list = new[] { WTLogin.AppType.kota, WTLogin.AppType.kosi, WTLogin.AppType.kshu };
					// For renku, the three collections in this list are disabled, so only 連歌大観 and
					// すべて stay selectable.
					checkBox.Enabled = list.All(m => m != entry.Value);
				}

				checkBox.Tag = entry.Value;
				checkBox.Text = entry.Key;
				checkBox.AutoSize = true;
				checkBox.Location = new System.Drawing.Point(6, 82);
				checkBox.Name = CreateButtonName(entry.Value);
				checkBox.Size = new System.Drawing.Size(58, 16);
				checkBox.TabStop = true;
				checkBox.Visible = true;
				checkBox.UseVisualStyleBackColor = true;
				checkBox.Margin = new Padding(0, 0, 0, 0);
				checkBox.Padding = new Padding(0, 0, 0, 0);

				// Only radio buttons get this default; in check-box mode every box already starts
				// checked.
				if(item.i == AppTable.Count - 1)
				{
					if(checkBox is RadioButton rdo)
					{
						rdo.Checked = true;
					}
				}

				flowApp_.Controls.Add(checkBox);
			}
				

			foreach (var appit in AppTable)
			{
				var con = flowApp_.Controls.Find("btn" + appit.Value.ToString(), true)[0];

				if (_searchType == SEARCHTYPE.all)
				{
					var checkBox = con as CheckBox;
					checkBox.CheckedChanged += appButton_CheckedChanged;
				}
				else
				{
					var checkBox = con as RadioButton;
					checkBox.CheckedChanged += appButton_CheckedChanged;
				}

			}

			// Stacks the controls 2 pixels apart in this order. For example, grpKuniShika at top 3
			// with height 98 ends at 101, so grpKashuKaidai goes to 103; in CLIENT mode it goes to
			// 119.
			Control[] ctrls = { grpKuniShika, grpKashuKaidai, chkNotSearch, btnSearch, btnSansho, btnClear, edtTotalNum2, btnViewList,
											btnHist,btnShioriYobi,btnShioriAdd,btnHanrei,
											btnBack};

			for (int i = 1; i < ctrls.Length; i++)
			{
				ctrls[i].Top = ctrls[i - 1].Bottom + 2;
			}

			// The "件" label is placed beside the count box, 2 pixels below its top, and 戻る gets 5
			// pixels of extra gap.
			labelNum.Top = edtTotalNum2.Top + 2;
			btnBack.Top = btnBack.Top + 5;
		}

		public Controls.KSTextInput EdtTotalNum
		{
			get { return this.edtTotalNum2; }
			set { edtTotalNum2 = value; }
		}

		public Button BtnSansho
		{
			get { return this.btnSansho; }
			set { btnSansho = value; }
		}

		public Controls.KSTextInput SanshoYomiEdit
		{
			get { return sanshoYomiEdit_; }
			set { sanshoYomiEdit_ = value; }
		}

		public CheckBox ChkNotSearch
		{
			get { return this.chkNotSearch; }
		}

		public void writeReg(string regmain)
		{

		}

		public void readReg(string regmain)
		{

		}

		public void getIniGroupFromComp(ref kjlib.lib.Models.IniGroup grp)
		{
			// The flow panel is read but the value is stored under the group box's name,
			// "grpKuniShika".
			grp[grpKuniShika.Name] = WakaGroupBoxUtil.GetSelectTagFromGroupBox(flowApp_);
			grp[grpKashuKaidai.Name] = WakaGroupBoxUtil.GetSelectTagFromGroupBox(grpKashuKaidai);
		}

		public void setValueFromIniGroup(kjlib.lib.Models.IniGroup grp)
		{
			// Empty stored values are skipped, so the current selection stays.
			if (grp[grpKuniShika.Name].Length > 0)
			{
				GroupBoxUtil.setTagValueToGroupBox(grpKuniShika, grp[grpKuniShika.Name]);
			}

			if (grp[grpKashuKaidai.Name].Length > 0)
			{
				GroupBoxUtil.setTagValueToGroupBox(grpKashuKaidai, grp[grpKashuKaidai.Name]);
			}
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				// Disabled while the handlers run, so the search cannot be started twice. It is
				// enabled again on success or on any exception, and the exception's message is
				// then shown.
				btnSearch.Enabled = false;
				this.eventStartSearch(this, new EventArgs());
				btnSearch.Enabled = true;
			}
			catch (Exception ex)
			{
				btnSearch.Enabled = true;
				MessageBox.Show(ex.Message);
			}
		}

		public int TotalEdit
		{
			// Reads the number back from the box's text, with 0 passed as the fallback.
			get { return ConvUtil.toInt(edtTotalNum2.Text, 0); }
			set
			{
				edtTotalNum2.setText(value.ToString());
                btnViewList.setEnabled(value > 0);
			}
		}

		private void btnViewList_Click(object sender, EventArgs e)
		{
			eventViewResult(this, new EventArgs());
		}

		public string ToStringPHP()
		{
            WakaKankyo kankyo = WakaKankyoUtil.get();

            var builder = new System.Text.StringBuilder();
			try
			{
				var parts = new List<String>();
				// Empty selections are left out. With body only selected, for example, the result
				// begins "honbunType=kashu"; when both parts are present they are joined by "&".
				var honbunType = WakaGroupBoxUtil.GetSelectTagFromGroupBox(grpKashuKaidai);
				if (honbunType.Length > 0) parts.Add("honbunType=" + honbunType);
				var appType = WakaGroupBoxUtil.GetSelectTagFromGroupBox(flowApp_);
				if (appType.Length > 0) parts.Add("app=" + appType);
				
				for (var i = 0; i < parts.Count; i++)
				{
					if (i != 0) builder.Append("&");
					builder.Append(parts[i]);
				}
			}
			catch
			{

			}

			return builder.ToString();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show("検索項目をクリアしてよろしいですか？", "確認", MessageBoxButtons.OKCancel);
			if (result == DialogResult.OK) { eventClearEdit(this, new EventArgs()); }

			// Runs whether or not OK was chosen. It sets Text directly rather than TotalEdit, so
			// btnViewList keeps its enabled state.
			edtTotalNum2.Text = "";
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			eventCloseForm(this, new EventArgs());
		}

		private void btnSansho_Click(object sender, EventArgs e)
		{
			// The reference form needs the reading input that the host registered. Without one, a
			// hint is shown on the button for 2000 ms.
			if (SanshoYomiEdit == null)
			{
				toolTip1.Show("句検索の入力ボックスにカーソルを置くと句の参照ができます", btnSansho, 2000);
				return;
			}
			var appTypes = GetCurrentAppType();

			SanshoYomiEdit.showSanshoForm();
		}

		private void appButton_CheckedChanged(object sender, EventArgs e)
		{
			if (eventAppTypeChanged != null)
			{
				// Passes the clicked button as sender, so subscribers can read its Tag. A radio
				// selection change raises this once for the button that clears and once for the
				// one that sets.
				eventAppTypeChanged.Invoke(sender, e);
			}
		}

		public string GetShiboriHonbunType()
		{
			return WakaGroupBoxUtil.GetSelectTagFromGroupBox(grpKashuKaidai);
		}

		public List<WTLogin.AppType> AppTypes => GetCurrentAppType();

		private void btnHanrei_Click(object sender, EventArgs e)
		{
			FormHanrei.Instance.showHonbun();
		}

		private void btnShioriAdd_Click(object sender, EventArgs e)
		{
			// showEii runs before the host's handler for both bookmark buttons.
			WakaUtil.showEii();
			eventOpenFormShioriAdd(sender, e);
		}

		private void btnShioriYobi_Click(object sender, EventArgs e)
		{
			WakaUtil.showEii();
			eventOpenFormShiori(sender, e);
		}

		private void btnHist_Click(object sender, EventArgs e)
		{
            eventOpenFormHistory(sender, e);
		}

		public void setGroupEnabledRenku(bool enable)
		{
			// The body/commentary group and the NOT check box are switched together.
			grpKashuKaidai.Enabled = enable;
			chkNotSearch.Enabled = enable;
		}

		/// <summary>
		/// In all mode this returns every checked type, which includes all when すべて is
		/// checked. Otherwise it returns the single selected radio button's type.
		/// </summary>
		private List<WTLogin.AppType> GetCurrentAppType()
		{
			var appTypesList = new List<Control>(flowApp_.Controls.OfType<Control>());
			if (_searchType == SEARCHTYPE.all)
			{
				// Results follow the order of the controls. With every box checked this gives
				// kota, kosi, kshu, renga, all; in radio mode the list holds one type, or none if
				// nothing is selected.
				return appTypesList.Where(con => (con as CheckBox)?.Checked ?? false)
									.Select(m=> (WTLogin.AppType)((m as CheckBox).Tag))
									.ToList();
			}

			return appTypesList.Where(con => (con as RadioButton)?.Checked ?? false)
									.Select(m => (WTLogin.AppType)((m as RadioButton).Tag))
									.ToList();
		}
	}
}
