namespace Pabo.Calendar
{
	/// <summary>
	/// The footer properties a FooterPropertyEventArgs can name.
	/// </summary>
	public enum mcFooterProperty
	{
		Align
	}
}
