namespace Basic.Core.BusinessLayer.Configuration
{
	public enum EnumSetup
	{
		/// <summary>
		/// app information
		/// </summary>
		AppInfo = 0,                

		/// <summary>
		/// Legitimation and Verification.
		/// </summary>
		LegitimationAndVerification,                

		/// <summary>
		/// Brand selection
		/// </summary>
		BrandSelection,
        
		/// <summary>
		/// Custom molds
		/// </summary>
		CustomMolds,  
        
		/// <summary>
		/// Customer
		/// </summary>
		Customer,
        
		/// <summary>
		/// Set country
		/// </summary>
		CountrySelection,
        
		/// <summary>
		/// Hi Data List
		/// </summary>
		HiList,

		/// <summary>
		/// Single Sign On
		/// </summary>
		SingleSignOn,

		/// <summary>
		/// Cloud Opt In
		/// </summary>
		CloudOptIn,

		/// <summary>
		/// Consultant Login PIN  Setup
		/// </summary>		
		ConsultantLoginPinSetup,

		/// <summary>
		/// Consultant Login
		/// </summary>
		ConsultantLogin,

		// States 006 uses, appended so that stored numbers stay
		None,
		/// <summary>
		/// None is 11 (after ConsultantLogin at 10), so TermsAndCondition is 12 and SelectHIDone is
		/// 19.
		/// </summary>
		TermsAndCondition,
		Complete_Language,
		Complete_PatientLogin,
		Complete_ConsultantLogin,
		Legitimation,
		ImportantInformation,
		Email,
		SelectHIDone,
		// LocaleDone is the brand step's state (below); the states after it keep their numbers
		SingleSignOnFinished = SelectHIDone + 2,
		FinalisedNoCloud,
		FinalisedCloud,
		// One state under two names: terms accepted, the country step next (set by AppInfo, read by Country and Splash);
		// country chosen, the access code next (set by Country and read by Splash, read by AppInfo)
		Complete_County = TermsAndCondition,
		Termsofuse = Legitimation,
		// the brand step (set by the positive legitimation, read as below CustomMolds by the brand step) and the molds step
		// (set by the brand step, read by AppInfo)
		Brand = BrandSelection,
		/// <summary>
		/// Brand and LocaleDone both equal BrandSelection (2), and CustomMold equals CustomMolds
		/// (3).
		/// </summary>
		CustomMold = CustomMolds,
		// the brand step after the PIN setup (set by the PIN setup without cloud opt-in, read as below CustomMolds by the brand step)
		LocaleDone = BrandSelection
	}
}
