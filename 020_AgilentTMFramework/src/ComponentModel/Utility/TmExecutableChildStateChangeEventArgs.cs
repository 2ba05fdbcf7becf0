namespace Agilent.TMFramework.ComponentModel.Utility
{
    /// <summary>
	/// Note: this delegate is declared within Utility namespace to avoid a circular load dependency between State and ComponentModel.
	/// </summary>
	public delegate void TmExecutableChildStateChangeEventHandler(object sender, TmExecutableChildStateChangeEventArgs data);
}
