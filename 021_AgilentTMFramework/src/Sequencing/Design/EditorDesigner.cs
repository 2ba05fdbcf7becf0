/*
 * Caches the designed component as an Editor when the designer is initialized, then on each
 * adornment paint draws a one-pixel dashed ControlDark outline over the control's bounds, after
 * the base adornments.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// EditorDesigner paints a dashed border around an Editor component
	/// at design time.
	/// </summary>
	public class EditorDesigner : ControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			m_editor = (Editor)component;
		}

		protected override void OnPaintAdornments(PaintEventArgs e)
		{
			base.OnPaintAdornments(e);

			Graphics gr = e.Graphics;

			using (Pen pen = new Pen(Color.FromKnownColor(KnownColor.ControlDark), 1.0f))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				// Width-1 and Height-1 keep the right and bottom edges inside the control, since
				// DrawRectangle includes its far edge.
				gr.DrawRectangle(pen, 0, 0, m_editor.Width-1, m_editor.Height-1);
			}
		}

		private Editor m_editor = null;
	}
}
