/*
 * Groups the V6 section objects into one container, each property null until assigned; unlike the
 * top-level ActiveProgramInfo it has no FineTuning section and no copy or text methods.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.D10.V6
{
    public class ActiveProgramInfo
    {
        public UserControl UserControl { get; set; }
        public PowerManagement PowerManagement { get; set; }
        public Classifier Classifier { get; set; }
        public AudioStreamingSource AudioStreamingSource { get; set; }
        public SystemSounds SystemSounds { get; set; }
        public AudioLevels AudioLevel { get; set; }
        public OperationTime OperationTime { get; set; }
        public TeleAudiology TeleAudiology { get; set; }
        public Arc Arc { get; set; }
    }
}
