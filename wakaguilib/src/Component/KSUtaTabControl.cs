/*
 * A tab control that can register itself in a designer container and, through init, replaces its
 * pages with two tabs that have fixed titles.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace waka.gui.lib.Component
{
    public class KSUtaTabControl : TabControl
    {
        private System.ComponentModel.IContainer components = null;

        public KSUtaTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container must not be null, since Add is called on it before InitializeComponent.
        /// </summary>
        public KSUtaTabControl(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
        private void init()
        {
            // Clearing first keeps repeated calls from adding the two tabs again.
            this.TabPages.Clear();
            TabPages.Add("国歌大観");
            TabPages.Add("私家集大成");
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is set only by InitializeComponent, so this null check guards disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
