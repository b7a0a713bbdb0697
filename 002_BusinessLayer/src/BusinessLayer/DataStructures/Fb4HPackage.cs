/*
 * Carries one decoded package: an operation-time counter, raw own-voice and six class values,
 * wind, and maximum and mean levels. ToString renders every field on its own line as multi-line
 * text.
 */
namespace BluetoothLE.Core.BusinessLayer.DataStructures
{
    public class Fb4HPackage
    {
        public int OperationTimeCounter { get; set; }
        public int OwnVoiceRaw { get; set; }
        public double Wind { get; set; }
        public int Class6Raw { get; set; }
        public int Class5Raw { get; set; }
        public int Class4Raw { get; set; }
        public int Class3Raw { get; set; }
        public int Class2Raw { get; set; }
        public int Class1Raw { get; set; }
        public double LevelMax { get; set; }
        public double LevelMean { get; set; }

        /// <summary>
        /// Labels differ from the property names in three places: the header says Fb4HPackageDto,
        /// LevelMax prints as MaxLevel and LevelMean as AverageLevel. Classes print from Class6Raw
        /// down to Class1Raw, and the doubles are formatted with the current culture because
        /// ToString() is called without a format provider.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(
                "Fb4HPackageDto: ",
                "\nOperationTimeCounter = ", this.OperationTimeCounter.ToString(),
                "\nOwnVoiceRaw = ", this.OwnVoiceRaw.ToString(),
                "\nWind = ", this.Wind.ToString(),
                "\nClass6Raw = ", this.Class6Raw.ToString(),
                "\nClass5Raw = ", this.Class5Raw.ToString(),
                "\nClass4Raw = ", this.Class4Raw.ToString(),
                "\nClass3Raw = ", this.Class3Raw.ToString(),
                "\nClass2Raw = ", this.Class2Raw.ToString(),
                "\nClass1Raw = ", this.Class1Raw.ToString(),
                "\nMaxLevel = ", this.LevelMax.ToString(),
                "\nAverageLevel = ", this.LevelMean.ToString());
        }
    }
}
