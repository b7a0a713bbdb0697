namespace Basic.Core.BusinessLayer.Configuration
{
	/// <summary>
	/// Define data state enums.
	/// </summary>
	public enum EnumStatus
	{  
		/// <summary>
		/// Data Modified
		/// </summary>
		Modified = 0,
		
		/// <summary>
		/// Data Added
		/// </summary>
		Added = 1,
		
		/// <summary>
		/// Data Deleted
		/// </summary>
	    Deleted = 2,

		/// <summary>
		/// Default Value.
		/// </summary>
		None = 3
	}
}
