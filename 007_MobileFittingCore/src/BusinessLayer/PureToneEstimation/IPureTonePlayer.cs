using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.PureToneEstimation
{
    /// <summary>
    ///     Interface of player.
    /// </summary>
    public interface IPureTonePlayer
    {
        /// <summary>
        ///     Event to send the callback for stopping the progress animation.
        /// </summary>
        event StopAnimation OnStop;

        /// <summary>
        ///     Event to send the callback for starting the progress animation.
        /// </summary>
        event StartAnimation OnStart;

        /// <summary>
        ///     Method to check whether generator for device and headset is correct or not.
        /// </summary>
        /// <param name="device">Name of device.</param>
        /// <param name="headphone">Name of headset.</param>
        void InitializePlayer(string device, string headphone);

        /// <summary>
        ///     Method to play tone.
        /// </summary>
        /// <param name="decibel">Deciible for tone.</param>
        /// <param name="frequency">Frequency of tone.</param>
        /// <param name="earSide">Left or right ear.</param>
        void Play(int decibel, EnumFrequency frequency, EnumEarSide earSide);

        /// <summary>
        ///     Method to stop tone.
        /// </summary>
        void Stop();

        /// <summary>
        ///     Method to stop the current playing task.
        /// </summary>
        void StopPlayerTask();
    }

    /// <summary>
    ///     Handler for progress events.
    /// </summary>
    public delegate void StartAnimation();

    /// <summary>
    ///     Handler for progress stop events.
    /// </summary>
    public delegate void StopAnimation();
}
