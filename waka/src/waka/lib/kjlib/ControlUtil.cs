/*
 * Runs a delegate on the thread that owns a WinForms control. It goes through Control.Invoke when
 * called from another thread, runs directly otherwise, and does not run at all before the
 * control's handle exists.
 */
using System;
using System.Windows.Forms;

namespace waka.lib.kjlib
{
    /// <summary>
    /// コントロール操作支援
    /// </summary>
    public static class ControlUtil
    {
        /// <summary>
        /// スレッド間セーフ処理を行う
        /// </summary>
        /// <param name="context">呼び出し元のコントロール</param>
        /// <param name="process">操作メソッドへのデリゲート</param>
        /// <returns>操作処理の戻り値</returns>
        public static object SafelyOperated(Control context, Delegate process)
        {
            // Passing null makes args null, which suits a delegate without parameters.
            return SafelyOperated(context, process, null);
        }

        /// <summary>
        /// スレッド間セーフ処理を行う
        /// </summary>
        /// <param name="context">呼び出し元のコントロール</param>
        /// <param name="process">操作メソッドへのデリゲート</param>
        /// <param name="args">操作処理に渡す引数</param>
        /// <returns>操作処理の戻り値</returns>
        public static object SafelyOperated(Control context, Delegate process, params object[] args)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // Without a handle, Invoke cannot marshal the call, so the delegate is skipped and
            // null is returned.
            if (!context.IsHandleCreated)
            {
                return null;
            }
            if (context.InvokeRequired)
            {
                // Invoke blocks until the delegate has run on the UI thread and returns its
                // result.
                return context.Invoke(process, args);
            }
            else
            {
                return process.DynamicInvoke(args);
            }
        }
    }
}
