using System.ComponentModel;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// The interface for a Tm component that has a SequenceGuiHelper property.
	/// </summary>
	public interface ISequenceGuiControl
	{
		/// common display service to provide to controls on a sequence explorer gui, so that they all use the conn
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		SequenceGuiHelper Helper { set; }
	}
}
