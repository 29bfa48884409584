/*
 * Static helpers for list boxes of KijiItem rows: printing every item, opening page-image windows
 * for the selected items, copying or listing the selected text, and clearing the selection. Text
 * always comes from each item's ToString. getScaleTable supplies a fixed list of scale values.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using waka.lib.Models;

namespace pelvodex.meigetu
{
    public class MeigUtil
    {
        public const string RegMain = @"software\pelvodex\meigmenu";

        /// <summary>
        /// The same file name that MeigKankyo.JinmeiPath opens under the data folder.
        /// </summary>
        public const string FNAME_JINMEILST     = @"03人名索引一覧用.txt";
        public const string FNAME_JINMEILSTIDX  = @"03人名索引一覧用idx.txt";

        /// <summary>
        /// Returns a new array on every call, holding 19 ascending values from 50 to 500, so
        /// callers may change it freely.
        /// </summary>
        public static int[] getScaleTable()
        {
            return new int[] {
                50,
                60,
                70,
                80,
                90,
                100,
                110,
                120,
                130,
                140,
                150,
                180,
                200,
                250,
                300,
                350,
                400,
                450,
                500
            };
        }

        /// <summary>
        /// 印刷
        /// </summary>
        /// <param name="lstbox"></param>
        public static void printListBox(ListBox lstbox)
        {
            // Prints every item in the list, not only the selected ones, under the application
            // title.
            WakaPrintListCore core = new WakaPrintListCore( MeigKankyo.Title
                                                            , "(C)2017 (株)サンプル出版 All rights reserved"
                                                           );
            core.startProcess(getTextListBox(lstbox));
        }

        /// <summary>
        /// 本文画像を表示
        /// </summary>
        /// <param name="kiji"></param>
        /// <param name="idx"></param>
        private static void viewHonbun(KijiItem kiji , int idx)
        {
            Console.WriteLine("meigutil viewhbn 1 kan={0} page={1}" , kiji.kan , kiji.page);
            // A kan or page of 0 or less means there is no image, so no window opens.
            if (kiji.page <= 0 || kiji.kan <= 0) { return; }

            FormImage frmImage = new FormImage(kiji.kan, kiji.page, MeigKankyoUtil.get().PageList);

            // Windows cascade: the window for idx 2 is moved two caption heights right and down
            // from its default position.
            frmImage.Left = frmImage.Left + SystemInformation.CaptionHeight * idx;
            frmImage.Top = frmImage.Top + SystemInformation.CaptionHeight * idx;
            frmImage.Show();
        }

        /// <summary>
        /// 本文を表示
        /// </summary>
        /// <param name="lstbox"></param>
        public static void viewHonbun(ListBox lstbox)
        {
            // Every selected item must be a KijiItem, because the foreach cast throws for any
            // other type. The offset counter advances only for non-null items.
            if (lstbox.SelectedItems != null && lstbox.SelectedItems.Count > 0)
            {
                int i = 0;
                foreach (KijiItem kiji in lstbox.SelectedItems)
                {
                    if (kiji != null)
                    {
                        viewHonbun(kiji , i++);
                    }
                }
            }
        }

        public static void copyListBox(ListBox lstbox)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in lstbox.SelectedItems)
            {
                sb.AppendLine(item.ToString());
            }

            // A line break follows each selected item, including the last one. With no selection,
            // the clipboard receives an empty string.
            Clipboard.SetDataObject(sb.ToString());
        }

        public static void deselectListBox(ListBox lstbox)
        {
            for (int i = 0; i < lstbox.Items.Count; i++)
            {
                if (lstbox.GetSelected(i))
                {
                    lstbox.SetSelected(i, false);
                }
                lstbox.SetSelected(i, false);
            }
        }
        public static List<string> getSelectedTextListBox(ListBox lstbox)
        {
            List<string> lst = new List<string>();
            foreach (var item in lstbox.SelectedItems)
            {
                lst.Add(item.ToString());
            }

            return lst;
        }
        public static List<string> getTextListBox(ListBox lstbox)
        {
            List<string> lst = new List<string>();
            foreach (var item in lstbox.Items)
            {
                lst.Add(item.ToString());
            }
            return lst;
        }

    }
}
