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

		AudioService,

		AnM,

		Zalvovio,

		Vibe
	}
}
