using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using waka.lib.Models;

namespace pelvodex.meigetu.example
{
    /// <summary>
    /// pelvodexmeigetu の例：同梱のデータを読んで一覧を出す。頁画像は設定 MainURL のサーバーから
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            WakaKankyoUtil.get().MainURL = ConfigurationManager.AppSettings["MainURL"];
            MeigKankyo k = MeigKankyoUtil.get();
            k.MainDir = AppDomain.CurrentDomain.BaseDirectory;   // data\ は exe の横
            k.Log = new WakaLogger(Path.Combine(Path.GetTempPath(), "MeigetuExample.log"));
            k.initData();

            Application.Run(new FormMeigetuExample());
        }
    }
}
