namespace Pabo.Calendar
{
	/// <summary>
	/// The week-number properties a WeeknumberPropertyEventArgs can name.
	/// </summary>
	public enum mcWeeknumberProperty
	{
		BorderColor
	}
}
