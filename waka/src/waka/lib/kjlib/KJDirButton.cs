using System;
using System.ComponentModel;
using System.Windows.Forms;
using pelvodex.kihon;

namespace waka.lib.kjlib
{
    /// <summary>
    /// リンクボタン
    /// </summary>
    public class KJDirButton : Button
	{
        /// <summary>
        /// Clicking opens this text box's dialog. With no box set, a click does nothing.
        /// </summary>
        private KJDirTextBox linkTextBox_;      // Directoryテキストボックス
        /// <summary>
        /// リンク先Directoryテキストボックス
        /// </summary>
        public KJDirTextBox LinkTextBox
        {
            get { return linkTextBox_; }
            set { linkTextBox_ = value; }
        }

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public KJDirButton()
		{
			/* This call is required by the Windows.Forms Designer. */
			InitializeComponent();
            // Wired in the constructor so every instance opens the linked dialog without designer
            // setup.
            this.Click += new EventHandler(onOpenLinkDialog);
		}

        /// <summary>
        /// ダイヤログ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onOpenLinkDialog(object sender, EventArgs e)
        {
            Console.WriteLine("{0} onOpenLinkDialog 1", this.Name);
            if (linkTextBox_ != null)
            {
                Console.WriteLine("{0} onOpenLinkDialog 2", this.Name);
                // The text box's DirType decides which dialog opens.
                linkTextBox_.openDirOrFile();
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

    }
}
