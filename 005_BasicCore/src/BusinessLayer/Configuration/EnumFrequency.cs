namespace Basic.Core.BusinessLayer.Configuration
{
	/// <summary>
	/// No explicit values: Freq500Hz is 0, so a default value means 500 Hz.
	/// </summary>
	public enum EnumFrequency
    {
		/// <summary>
		/// Frequency 500 Hz.
		/// </summary>
		Freq500Hz,

		/// <summary>
		/// Frequency 1000 Hz.
		/// </summary>
		Freq1KHz,

		/// <summary>
		/// Frequency 2000 Hz.
		/// </summary>
		Freq2KHz,

		/// <summary>
		/// Frequency 4000 Hz.
		/// </summary>
		Freq4KHz
	}
}
