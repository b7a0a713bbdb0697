/*
 * Turns a quick-test result into one audiogram per ear. The raw result is read as JSON, each ear's
 * points are mapped by frequency, and each point's best and worst values are merged into one
 * threshold. Null comes back when the JSON cannot be read or holds neither ear.
 */
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Shoebox;
using MobileFitting.Core.ServiceAccessLayer.CloudDataExchange;


namespace MobileFitting.Core.BusinessLayer.Shoebox
{
    public class QuickTestResultDeserialization
    {
        #region Declaration

        /// <summary>
        /// These sentinels mean no best or no worst point was heard, and AverageHearingAbility then
        /// uses the other value on its own.
        /// </summary>
        private const int ShoeboxNotHeardBestPoint = -999;
        private const int ShoeboxNotHeardWorstPoint = 999;
        /// <summary>
        /// Averages outside -1 to 120 are replaced by DefaultThreshold, the same -1 that
        /// AudiogramValidator treats as unset.
        /// </summary>
        private const int MinThreshold = -1;
        private const int MaxThreshold = 120;
        private const int DefaultThreshold = -1;

        private readonly IJsonSerializerDeserializer _jsonSerializerDeserializer;

        #endregion

        #region Constructor

        public QuickTestResultDeserialization(IJsonSerializerDeserializer jsonSerializerDeserializer)
        {
            _jsonSerializerDeserializer = jsonSerializerDeserializer;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Deserializes the Quick Test Result
        /// </summary>
        public DataStructures.Audiogram.Audiogram[] Deserialize(object result)
        {
            // result must not be null, and its ToString() must yield the JSON text. The serializer
            // swallows parse errors and returns its default value, which the next line treats as
            // no result.
            ResultQuickTest resultQuickTest = _jsonSerializerDeserializer.DeserializeData<ResultQuickTest>(result.ToString());
            if (resultQuickTest == null) return null;
            ShoeboxAudiogramPoint[] shoeBoxLeftEarAudiogramPoint = resultQuickTest.leftEar;
            ShoeboxAudiogramPoint[] shoeBoxRightEarAudiogramPoint = resultQuickTest.rightEar;
            if (shoeBoxLeftEarAudiogramPoint == null && shoeBoxRightEarAudiogramPoint == null) return null;

            DataStructures.Audiogram.Audiogram leftEarAudiogram = null, rightEarAudiogram = null;
            if (shoeBoxLeftEarAudiogramPoint != null)
                leftEarAudiogram = MapShoeboxToAppData(shoeBoxLeftEarAudiogramPoint, EnumEarSide.Left);
            if (shoeBoxRightEarAudiogramPoint != null)
                rightEarAudiogram = MapShoeboxToAppData(shoeBoxRightEarAudiogramPoint, EnumEarSide.Right);
            // The array always has two elements, left at index 0 and right at index 1; an ear
            // missing from the JSON leaves null in its slot.
            return new[] { leftEarAudiogram, rightEarAudiogram };
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Map - Shoebox to AppData
        /// </summary>
        private DataStructures.Audiogram.Audiogram MapShoeboxToAppData(ShoeboxAudiogramPoint[] audiogramPoints, EnumEarSide earSide)
        {
            var audiogram = new DataStructures.Audiogram.Audiogram { EarSide = earSide };
            // Points at frequencies other than the four handled are ignored, and a repeated
            // frequency keeps the last point's value. Frequencies with no point keep the
            // Audiogram's initial value.
            foreach (var audiogramPoint in audiogramPoints)
            {
                switch (audiogramPoint.frequency)
                {
                    case PureToneEstimation.EnumFrequency.Freq500Hz:
                        audiogram.Frequency500Hz = AverageHearingAbility(audiogramPoint.best, audiogramPoint.worst);
                        break;
                    case PureToneEstimation.EnumFrequency.Freq1KHz:
                        audiogram.Frequency1KHz = AverageHearingAbility(audiogramPoint.best, audiogramPoint.worst);
                        break;
                    case PureToneEstimation.EnumFrequency.Freq2KHz:
                        audiogram.Frequency2KHz = AverageHearingAbility(audiogramPoint.best, audiogramPoint.worst);
                        break;
                    case PureToneEstimation.EnumFrequency.Freq4KHz:
                        audiogram.Frequency4KHz = AverageHearingAbility(audiogramPoint.best, audiogramPoint.worst);
                        break;
                }
            }
            return audiogram;
        }

        /// <summary>
        /// Average Hearing Ability
        /// </summary>
        public int AverageHearingAbility(int best, int worst)
        {
            // Traces: best 25 and worst 40 give 65/2 = 32. Best 110 and worst 140 give 125, which
            // is out of range, so the result is -1. Best -999 returns worst unchanged, even 999,
            // without the range check.
            if (best == ShoeboxNotHeardBestPoint)
                return worst;
            if (worst == ShoeboxNotHeardWorstPoint)
                return best;
            // Integer division truncates toward zero, so best -5 and worst 2 give -3/2 = -1.
            var value = (best + worst) / 2;
            if (value < MinThreshold || value > MaxThreshold)
                value = DefaultThreshold;
            return value;
        }

        #endregion
    }
}
