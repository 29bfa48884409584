/*
 * Declares the logging contract: an error counter, log and error file paths, and err/log overloads
 * taking a job type and message.
 */
using System.Windows.Forms;

namespace pelvodex.kihon
{
	/// <summary>
	/// 保存用のインターフェース
	/// </summary>
	public interface ILogger
	{
		int ErrorCount { get; set; }
		string LogPath { get; set; }
		string ErrorPath { get; set; }
		void err(string path, int gyono, string jobtype, string msg);
		void err(string jobtype, string msg);
		void log(string path, int gyono, string jobtype, string msg);
		void log(string jobtype, string msg);
	}
}
