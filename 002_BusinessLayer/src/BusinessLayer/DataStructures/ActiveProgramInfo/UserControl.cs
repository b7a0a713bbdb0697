/*
 * Holds the user-control values from one ActiveProgramInfo packet, such as VC position, current
 * program, mute flags and sound balance, and can produce an independent copy of them.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class UserControl
    {
        #region Public Properties

        public virtual int CurrentVcPosition { get; set; }

        public virtual int CurrentProgram { get; set; }

        public virtual bool StandBy { get; set; }

        public virtual int SoundBalance { get; set; }

        public virtual bool AudioShoeDetected { get; set; }

        public virtual bool TCoilDetected { get; set; }

        public virtual int MixMode { get; set; }

        public virtual int TinnitusVc { get; set; }

        public virtual int IntelliZoom { get; set; }

        public virtual bool ReceiverMuted { get; set; }

        public virtual bool MicMuted { get; set; }

        public int Slnf { get; set; }

        public bool Nele { get; set; }

		#endregion

		#region Internal methods

		/// <summary>
		/// Usercontrol: deep copy 
        /// </summary>
        /// <returns>Copy of this user control</returns>
        internal UserControl DeepCopy()
		{
			// Every property is an int or a bool, so copying each one gives an object that shares
			// nothing with this one. A property added to the class must also be added here, or the
			// copy gets its default value.
			return new UserControl()
			{
				CurrentVcPosition = this.CurrentVcPosition,
				CurrentProgram = this.CurrentProgram,
				StandBy = this.StandBy,
				SoundBalance = this.SoundBalance,
				AudioShoeDetected = this.AudioShoeDetected,
				TCoilDetected = this.TCoilDetected,
				MixMode = this.MixMode,
				TinnitusVc = this.TinnitusVc,
				IntelliZoom = this.IntelliZoom,
				ReceiverMuted = this.ReceiverMuted,
				MicMuted = this.MicMuted,
                Slnf = this.Slnf,
                Nele = this.Nele
            };
		}

		#endregion

	}
}
