using System;


namespace Basic.Core.BusinessLayer.Configuration
{
	/// <summary>
	/// Enum to identify Hi Brand.
	/// </summary>
	/// <remark>Mandatory: New entry has to made in this enum when new Hi Brand gets added.</remark>
 	public enum EnumHiBrand
	{
		Siemens = 1, 

		Evvidor = 8, 

		/// <summary>
		/// Implicit values continue from Evvidor: AudioService is 9 and Vibe is 12. The appended
		/// names run from 13 (Bernafon) to 30 (Fitting), and inserting a member shifts every later
		/// number.
		/// </summary>
		AudioService,

		AnM,

		Zalvovio,

		Vibe,

		// Values 005 and 006 use, appended so that stored numbers stay
		Bernafon,
		Widex,
		Rexton,
		Prolink,
		Belmerex,
		BelmerexMedical,
		Mode3OpenDryMaster,
		VIBE_WW,
		VIBE_TW,
		ELROTO,
		Dorvenia,
		CallioS,
		WidexCiHx,
		Audeo_Pro_IX,
		Alralin,
		HI,
		C,
		Fitting
	}
}
