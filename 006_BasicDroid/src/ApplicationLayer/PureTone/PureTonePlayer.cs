/*
 * Wraps the mobile-fitting IPureTonePlayer. The constructor initialises it with the stored device
 * and headphone names, AddPureTone logs and plays a tone, and both stop methods end playback.
 */
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.PureToneEstimation;
using System;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.ApplicationLayer.PureTone
{
    public class PureTonePlayer
    {
        #region Fields

        private readonly ILogger _logger;
        private const string LogTag = "PureTonePlayer";

        private IPureTonePlayer _pureTonePlayer;
        private IConfigurationManager _configurationManager;

        #endregion

        #region Constructor

        public PureTonePlayer(ILogger logger, IPureTonePlayer pureTonePlayer,
            IConfigurationManager configurationManager)
        {
            _logger = logger;
            _pureTonePlayer = pureTonePlayer;
            _configurationManager = configurationManager;           
            // InitializePlayer is called only here, once per instance. Because the class is
            // registered as a single instance, a device or headphone name saved later is not
            // passed to the player by this class.
            _pureTonePlayer.InitializePlayer(_configurationManager.GetDeviceName(), _configurationManager.GetHeadphoneName());
        }

        #endregion

        #region Methods

        public void AddPureTone(EnumEarSide earSide, EnumFrequency frequency, int amplitude)
        {
            _logger.Log(LogTag, "Add Puretone");
            _pureTonePlayer.Play(amplitude, frequency, earSide);
        }
        /// <summary>
        /// Does exactly what StopPureTone does.
        /// </summary>
        public void StopPureToneTask()
        {
            StopPureTone();            
        }

        /// <summary>
        /// Any exception from StopPlayerTask is caught and dropped, so a stop call never throws to
        /// its caller.
        /// </summary>
        public void StopPureTone()
        {
            try
            {
                _pureTonePlayer.StopPlayerTask();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
