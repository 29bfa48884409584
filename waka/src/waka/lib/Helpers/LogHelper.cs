/*
 * Appends each message as one line to a .log file named after the entry assembly, inside a logs
 * folder beside it; the file is opened and closed on every call.
 */
using System.IO;
using System.Reflection;
using pelvodex.kihon;

namespace waka.lib.Helpers
{
	public class LogHelper
	{
		/// <summary>
		/// ログファイル名を取得
		/// </summary>
		/// <returns></returns>
		private static string GetLogPath()
		{
			// GetEntryAssembly can return null outside a normal process start.
			var assemblyPath = Assembly.GetEntryAssembly().Location;

			return Path.Combine(Path.GetDirectoryName(assemblyPath).combine("logs").createDirIfNotExist(false),

				assemblyPath.getFileNameWithoutExtension() + ".log");
		}

		/// <summary>
		/// ログメッセージを書き込む
		/// </summary>
		/// <param name="msg"></param>
		public static void AddLog(string msg)
		{
			using (StreamWriter sw = File.AppendText(GetLogPath()))
			{
				sw.WriteLine(msg);
			}
		}
	}
}
