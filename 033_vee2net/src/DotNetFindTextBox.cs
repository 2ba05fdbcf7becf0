/*
 * Text box that treats Enter as an input key, so the control's own key handling receives it
 * instead of the form's dialog-key processing.
 */
using System.Windows.Forms;

public class DotNetFindTextBox : System.Windows.Forms.TextBox
{
	private DotNetFindControl m_findControl;

	public DotNetFindControl FindControl {
		set { m_findControl = value; }
	}

	protected override bool IsInputKey(Keys keyData) {

		if (keyData == Keys.Enter) {
			return true;
		}
	    return base.IsInputKey(keyData);
	}
	
}
