/*
 * Builds the V6 layout by creating one block per section, each with its own startIndex and length,
 * after the V5 base constructor has run.
 */
using Plugin.BLE.Abstractions.Contracts;
using Autofac;
using BluetoothLE.Core.BusinessLayer;
using Foundation.Core.BusinessLayer;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class ActiveProgramInfoBlock : V5.ActiveProgramInfoBlock
    {
        public ActiveProgramInfoBlock()
            : base()
        {
            // Taken as start and length, the sections cover 3..19 with no gap or overlap: Arc 3,
            // TeleAudiology 4..6, OperationTime 7..9, AudioLevel 10, SystemSounds 11..12,
            // AudioStreamingSources 13, Classifier 14, PowerManagement 15, UserControl 16..19.
            // Each block's length matches the highest field position it uses at eight positions
            // per unit: UserControl has length 4 and fields up to 31.
            UserControl = new UserControlBlock(16, 4);
            PowerManagement = new PowerManagementBlock(15, 1);
            Classifier = new ClassifierBlock(14, 1);
            AudioStreamingSources = new AudioStreamingSourcesBlock(13, 1);
            SystemSounds = new SystemSoundsBlock(11, 2);
            AudioLevel = new AudioLevelsBlock(10, 1);
            OperationTime = new OperationTimeBlock(7, 3);
            TeleAudiology = new TeleAudiologyBlock(4, 3);
            ArcBlock = new ArcBlock(3, 1);
        }

        public UserControlBlock UserControl { get; set; }
        public PowerManagementBlock PowerManagement { get; set; }
        public ClassifierBlock Classifier { get; set; }
        public AudioStreamingSourcesBlock AudioStreamingSources { get; set; }
        public SystemSoundsBlock SystemSounds { get; set; }
        public OperationTimeBlock OperationTime { get; set; }
        public AudioLevelsBlock AudioLevel { get; set; }
        public TeleAudiologyBlock TeleAudiology { get; set; }
        public ArcBlock ArcBlock { get; set; }

    }
}
