namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    /// <summary>
    ///     Interface for DeviceAudioManager.
    /// </summary>
    public interface IDeviceAudioManager
    {
        /// <summary>
        ///     Method to Initialize the audio manager.
        /// </summary>
        void InitializeDeviceAudioManager(object activityContext = null);

        /// <summary>
        ///     Method to check if device volume is already set.
        /// </summary>
        /// <returns>True if device is already set..</returns>
        bool IsVolumePureToneStandard();

        /// <summary>
        ///     Method to set the device volume to 50.
        /// </summary>
        void SetVolumeToPureToneStandard();

        /// <summary>
        ///     Method to set the device volume to 50.
        /// </summary>
        bool SetVolumeToAcousticStandard();

        /// <summary>
        ///     Method to set the device volume to default.
        /// </summary>
        void ResetToDeviceVolume();

        /// <summary>
        ///     Method to check whether headset is connected or not.
        /// </summary>
        /// <returns>True if connected.</returns>
        bool IsHeadsetConnected();

        /// <summary>
        ///     Method to check whether bluetooth streaming is connected or not.
        /// </summary>
        /// <returns>True if connected.</returns>
        bool IsBluetothStreamingConnected();

        /// <summary>
        ///     Method to set the device audio stream to headset or speaker for in app anounncement.
        /// </summary>
        /// <param name="audioStreamMode">Mode of audio ex headphone or bluetooth or speakerphone.</param>
        void SetDeviceAudioStream(EnumAudioStreamMode audioStreamMode);

        /// <summary>
        ///     Method to get the device current volume
        /// </summary>
        /// <returns>Device volume.</returns>
        float GetDeviceCurrentVolume();

        /// <summary>
        ///     Method to save the device initial volume
        /// </summary>
        void SaveInitialVolume();

        /// <summary>
        ///     Method to element state
        /// </summary>
        void Refresh();
    }
}
