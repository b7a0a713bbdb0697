namespace Basic.Core.BusinessLayer.Configuration
{
    public enum EnumEqualizerState
    {
        /// <summary>
        /// The zero value persisted in DBM for this particular state.
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// The 1 value persisted in DBM for this particular state.
        /// </summary>
        Supported = 1,
        
        /// <summary>
        /// The 2 value persisted in DBM for this particular state.
        /// </summary>
        NotSupported = 2,

        // Values 006 uses, appended so that stored numbers stay
        On,
        /// <summary>
        /// On took 3, so Off is 4 and None is 5.
        /// </summary>
        Off,
        None,
        // The equalizer test passed (ExtendedSettings) is the equalizer on (SoundComfortContent sends its bands)
        Yes = On,
        /// <summary>
        /// No is 7 (None 5 plus 2), which leaves 6 unnamed. Yes shares 3 with On, and UserNotActive
        /// is 8.
        /// </summary>
        No = None + 2,
        UserNotActive
    }
}
