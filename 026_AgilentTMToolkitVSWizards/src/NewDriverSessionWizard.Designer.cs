namespace Agilent.TMToolkit.VSWizards
{
    public partial class NewDriverSessionWizard : Agilent.TMFramework.InternalUtils.WinForms.Wizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                    components.Dispose();
                if ( m_fileSysWatcher != null )
                {
                    m_fileSysWatcher.EnableRaisingEvents = false;
                    m_fileSysWatcher.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( NewDriverSessionWizard ) );
            this.SuspendLayout();
            // 
            // this
            // 
            this.AccessibleDescription = ( ( string )( resources.GetObject( "$this.AccessibleDescription" ) ) );
            this.AccessibleName = ( ( string )( resources.GetObject( "$this.AccessibleName" ) ) );
            this.Anchor = ( ( System.Windows.Forms.AnchorStyles )( resources.GetObject( "$this.Anchor" ) ) );
            this.AppendStepStatus = false;
            this.AutoScaleBaseSize = ( ( System.Drawing.Size )( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
            this.AutoScroll = ( ( bool )( resources.GetObject( "$this.AutoScroll" ) ) );
            this.AutoScrollMargin = ( ( System.Drawing.Size )( resources.GetObject( "$this.AutoScrollMargin" ) ) );
            this.AutoScrollMinSize = ( ( System.Drawing.Size )( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
            this.BackgroundImage = ( ( System.Drawing.Image )( resources.GetObject( "$this.BackgroundImage" ) ) );
            this.ClientSize = ( ( System.Drawing.Size )( resources.GetObject( "$this.ClientSize" ) ) );
            this.Dock = ( ( System.Windows.Forms.DockStyle )( resources.GetObject( "$this.Dock" ) ) );
            this.Enabled = ( ( bool )( resources.GetObject( "$this.Enabled" ) ) );
            this.Font = ( ( System.Drawing.Font )( resources.GetObject( "$this.Font" ) ) );
            this.ImeMode = ( ( System.Windows.Forms.ImeMode )( resources.GetObject( "$this.ImeMode" ) ) );
            this.Location = ( ( System.Drawing.Point )( resources.GetObject( "$this.Location" ) ) );
            this.MaximumSize = ( ( System.Drawing.Size )( resources.GetObject( "$this.MaximumSize" ) ) );
            this.MinimumSize = ( ( System.Drawing.Size )( resources.GetObject( "$this.MinimumSize" ) ) );
            this.Name = "NewDriverSessionWizard";
            this.RightToLeft = ( ( System.Windows.Forms.RightToLeft )( resources.GetObject( "$this.RightToLeft" ) ) );
            this.StartPosition = ( ( System.Windows.Forms.FormStartPosition )( resources.GetObject( "$this.StartPosition" ) ) );
            this.Text = resources.GetString( "$this.Text" );
            this.Visible = ( ( bool )( resources.GetObject( "$this.Visible" ) ) );
            this.ResumeLayout( false );

        }

        #endregion
    }
}
