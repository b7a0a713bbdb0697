/*
 * Holds the classifier value and the Fb4HNewData flag; DeepCopy returns a new object with both
 * copied, for use by ActiveProgramInfo.DeepCopy.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo
{
    public class Classifier
    {
        public virtual int ClassifierValue { get; set; }

        public virtual bool Fb4HNewData { get; set; }

        internal Classifier DeepCopy()
        {
            return new Classifier()
            {
                ClassifierValue = ClassifierValue,
                Fb4HNewData = Fb4HNewData
            };
        }
    }
}
