/*
 * Fixes the layout of the active-program status record: the constructor places nine section blocks
 * at set start positions with set lengths, and each block then defines its own fields inside its
 * span. The properties are settable, so a caller can swap a section object, but the default
 * instances created here are what define the layout.
 */
using Foundation.Core.BusinessLayer.DataStructures;

namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V5
{
    public class ActiveProgramInfoBlock
    {
        public ActiveProgramInfoBlock()
        {
            // Sections are contiguous: 0+4=4, 4+1=5, 5+1=6, 6+1=7, 7+2=9, 9+1=10, 10+1=11,
            // 11+3=14, 14+3=17, so the record spans positions 0 to 16 with no gap or overlap, and
            // growing any length means shifting every later start index.
            this.UserControl = new UserControlBlock(0, 4);
            this.PowerManagement = new PowerManagementBlock(4, 1);
            this.Classifier = new ClassifierBlock(5, 1);
            this.AudioStreamingSources = new AudioStreamingSourcesBlock(6, 1);
            this.SystemSounds = new SystemSoundsBlock(7, 2);
            this.Finetuning = new FineTuningBlock(9, 1);
            this.AudioLevel = new AudioLevelsBlock(10, 1);
            this.OperationTime = new OperationTimeBlock(11, 3);
            this.TeleAudiology = new TeleAudiologyBlock(14, 3);
        }

        public UserControlBlock UserControl { get; set; }
        public PowerManagementBlock PowerManagement { get; set; }
        public ClassifierBlock Classifier { get; set; }
        public AudioStreamingSourcesBlock AudioStreamingSources { get; set; }
        public SystemSoundsBlock SystemSounds { get; set; }
        public OperationTimeBlock OperationTime { get; set; }
        public FineTuningBlock Finetuning { get; set; }
        public AudioLevelsBlock AudioLevel { get; set; }
        public TeleAudiologyBlock TeleAudiology { get; set; }
    }
}
