/*
 * Reassigns the user-control fields for V6 after the base constructor has run and adds Slnf and
 * Nele. MixMode and DeviceLocked are not assigned here, so they keep whatever the V5 constructor
 * gave them.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class UserControlBlock : V5.UserControlBlock
    {
        public UserControlBlock(int startIndex, int length) : base(startIndex, length)
        {
            // Taken as start and width, the fields run with no gaps from Nele at 3 to
            // CurrentVcPosition at 28..31: Slnf 4..7, MicMuted 8, ReceiverMuted 9, IntelliZoom
            // 10..13, TinnitusVc 14..17, TCoilDetected 18, AudioShoeDetected 19, SoundBalance
            // 20..23, StandBy 24, CurrentProgram 25..27. Positions 0..2 are unused.
            CurrentVcPosition = new BlockInt(28, 4);
            CurrentProgram = new BlockInt(25, 3);
            StandBy = new BlockBool(24, 1);
            SoundBalance = new BlockInt(20, 4);
            AudioShoeDetected = new BlockBool(19, 1);
            TCoilDetected = new BlockBool(18, 1);
            TinnitusVc = new BlockInt(14, 4);
            IntelliZoom = new BlockInt(10, 4);
            ReceiverMuted = new BlockBool(9, 1);
            MicMuted = new BlockBool(8, 1);
            Slnf = new BlockInt(4, 4);
            Nele = new BlockBool(3, 1);
        }

        /// <summary>
        /// These overrides compile only while the matching V5 properties stay virtual.
        /// </summary>
        public override BlockInt CurrentVcPosition { get; set; }
        public override BlockInt CurrentProgram { get; set; }
        public override BlockBool StandBy { get; set; }
        public override BlockInt SoundBalance { get; set; }
        public override BlockBool AudioShoeDetected { get; set; }
        public override BlockBool TCoilDetected { get; set; }

        public override BlockInt TinnitusVc {get; set;}
        public override BlockInt IntelliZoom { get; set; }
        public override BlockBool ReceiverMuted { get; set; }
        public override BlockBool MicMuted { get; set; }

        public virtual BlockInt Slnf { get; set; }
        public virtual BlockBool Nele { get; set; }
    }
}
