/*
 * Image editor for property editing that adds nothing to the base ImageEditor; its constructor is
 * empty.
 */
using System.Drawing.Design;
using System.Windows.Forms;

public class ImageEditorWithFileName : System.Drawing.Design.ImageEditor
{	
	public ImageEditorWithFileName()
	{
	}
}
