/*
 * Maps the user-control settings onto fields inside a block that BaseBlock positions by startIndex
 * and length. The constructor fills every field except DeviceLocked, which nothing here assigns.
 * V6 subclasses this block and reassigns most of the shared fields with new numbers after this
 * constructor has run.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class UserControlBlock : BaseBlock
    {
        public UserControlBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Taken as start and width, the fields fill positions 0 to 23 with no gap or overlap:
            // StandBy 0, CurrentProgram 1..3, CurrentVcPosition 4..7, MixMode 8..9, TCoilDetected
            // 10, AudioShoeDetected 11, SoundBalance 12..15, IntelliZoom 16..19, TinnitusVc
            // 20..23. The two mute flags sit at 30 and 31.
            CurrentVcPosition = new BlockInt(4, 4);
            CurrentProgram = new BlockInt(1, 3);
            StandBy = new BlockBool(0, 1);
            SoundBalance = new BlockInt(12, 4);
            AudioShoeDetected = new BlockBool(11, 1);
            TCoilDetected = new BlockBool(10, 1);
            MixMode = new BlockInt(8, 2);
            TinnitusVc = new BlockInt(20, 4);
            IntelliZoom = new BlockInt(16, 4);
            ReceiverMuted = new BlockBool(31, 1);
            MicMuted = new BlockBool(30, 1);
        }

        public virtual BlockInt CurrentVcPosition { get; set; }
        public virtual BlockInt CurrentProgram { get; set; }
        public virtual BlockInt SoundBalance { get; set; }
        public virtual BlockInt MixMode { get; set; }
        public virtual BlockInt TinnitusVc { get; set; }
        public virtual BlockInt IntelliZoom { get; set; }
        public virtual BlockBool StandBy { get; set; }
        public virtual BlockBool AudioShoeDetected { get; set; }
        public virtual BlockBool TCoilDetected { get; set; }
        public virtual BlockBool ReceiverMuted { get; set; }
        public virtual BlockBool MicMuted { get; set; }
        /// <summary>
        /// This stays null until a caller sets it, because the constructor above never assigns it.
        /// </summary>
        public virtual BlockBool DeviceLocked { get; set; }
    }
}
