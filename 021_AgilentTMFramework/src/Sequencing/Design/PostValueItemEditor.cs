/*
 * A LimitCheckItemEditor variant that reports false from CheckingDefault and loads its layout from
 * LimitCheckItemEditor's resources.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.ComponentModel.LimitCheckers;

namespace Agilent.TMFramework.Sequencing.Design
{
	public class PostValueItemEditor : LimitCheckItemEditor
	{
		public PostValueItemEditor()
		{
			InitializeComponent();
		}

		// allow checking against the default
		override protected bool CheckingDefault()
		{
			// disable checkbox, must manually check it - default is assumed
			return false;
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LimitCheckItemEditor));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PostValueItemEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
	}
}
