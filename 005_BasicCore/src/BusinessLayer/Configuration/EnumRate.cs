namespace Basic.Core.BusinessLayer.Configuration
{
	/// <summary>
	/// Enumeration for EnumRate
	/// </summary>
	public enum EnumRate
	{
		/// <summary>
		/// State of app is not rated yet.
		/// </summary>
		NotRated=0,

		/// <summary>
		/// State of app is rated.
		/// </summary>
		Rated=1,

		/// <summary>
		/// User does not want to rate app.
		/// </summary>
		Never=2,

		// Values 006 uses, appended so that stored numbers stay
		Yes,
		/// <summary>
		/// Yes is 3, so No is 4 and AlreadyRated is 7. New members belong at the end.
		/// </summary>
		No,
		RemindLater,
		NeverRate,
		AlreadyRated
	}
}
