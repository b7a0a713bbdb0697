/*
 * Checks MobileFitting.Core calculations on containers built by
 * TestMobileFittingBootstrapper.Start. The calculations are shoebox JSON turned into left and
 * right audiograms, the average of best and worst thresholds, the four-band equalizer steps and
 * the acoustic mapper's value tables. Each theory row is one worked example. The equalizer steps
 * change the dictionary passed in and return that same object.
 */
using System;
using System.Collections.Generic;
using Autofac;
using MobileFitting.Core.BusinessLayer.AudiogramValidation;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.Shoebox;
using MobileFitting.Core.BusinessLayer.Fitting;
using MobileFitting.Core.BusinessLayer.Shoebox;
using MobileFitting.Core.BusinessLayer.Utilities;
using MobileFitting.Core.ServiceAccessLayer.CloudDataExchange;
using Xunit;

namespace Basic.Tests.MobileFittingCore
{
    [Collection("Global")]
    public class FittingAndShoeboxTests
    {
        /// <summary>
        /// A quick-test record with four left-ear frequencies and one right-ear frequency. The
        /// values -999 and 999 mark a best or worst level that was not heard, and 110 with 140 at 4
        /// kHz averages above 120.
        /// </summary>
        private const string ShoeboxJson = "{\"participant\":{\"id\":\"p1\",\"firstName\":\"Ann\",\"tosAccepted\":true}," +
            "\"resultType\":\"quickTestBracketing\",\"senderId\":\"s1\",\"createdAt\":\"2019-05-01\",\"createdBy\":\"c1\"," +
            "\"result\":{\"leftEar\":[{\"frequency\":500,\"best\":20,\"worst\":30},{\"frequency\":1000,\"best\":-999,\"worst\":40}," +
            "{\"frequency\":2000,\"best\":50,\"worst\":999},{\"frequency\":4000,\"best\":110,\"worst\":140}]," +
            "\"rightEar\":[{\"frequency\":500,\"best\":10,\"worst\":15}]}}";

        [Fact]
        public void Shoebox_QuickTestBecomesLeftAndRightAudiograms()
        {
            var container = TestMobileFittingBootstrapper.Start(EnumApplication.Basic);
            // As 005's ShoeboxIntergrator: the decrypted JSON, its result type, then the result.
            var data = container.Resolve<IJsonSerializerDeserializer>().DeserializeData<ShoeboxData>(ShoeboxJson);
            // Without its ignoreCase argument Enum.TryParse is case-sensitive, so resultType must
            // match an EnumHearingTestType name exactly; its return value is not checked.
            Enum.TryParse(data.resultType, out EnumHearingTestType type);
            var deserialization = container.Resolve<AudiogramResultDeserialization>();

            var audiograms = deserialization.Deserialize(type, data.result);
            var left = audiograms[0];
            var right = audiograms[1];

            Assert.Equal(("p1", "s1"), (data.participant.id, data.senderId));
            // Left ear traced: 500 Hz averages 20 and 30 to 25; 1 kHz has best -999, so worst 40
            // is used; 2 kHz has worst 999, so best 50 is used; 4 kHz averages to 125, outside the
            // range, giving -1.
            Assert.Equal((EnumEarSide.Left, 25, 40, 50, -1), (left.EarSide, left.Frequency500Hz, left.Frequency1KHz, left.Frequency2KHz, left.Frequency4KHz));
            // Right ear: 10 and 15 give 12, so the average uses integer division; 1 kHz is not in
            // the data and comes back as -1.
            Assert.Equal((EnumEarSide.Right, 12, -1), (right.EarSide, right.Frequency500Hz, right.Frequency1KHz));
            Assert.True(AudiogramValidator.IsInvalidShoeboxAudiogram(left));
            Assert.False(AudiogramValidator.IsDefaultAudiogram(right) || AudiogramValidator.IsAudiogramValid(right));
            Assert.Null(deserialization.Deserialize(EnumHearingTestType.Manual, data.result));
            // A test type other than the quick test, or a result with no ear data, gives null
            // instead of audiograms.
            Assert.Null(deserialization.Deserialize(type, "{}"));
        }

        [Theory]
        [InlineData(-999, 40, 40)] // best not heard: the worst
        [InlineData(50, 999, 50)] // worst not heard: the best
        [InlineData(-10, 5, -1)] // outside -1..120: not measured
        [InlineData(120, 121, 120)]
        public void Shoebox_AverageHearingAbility(int best, int worst, int expected)
        {
            var quickTest = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<QuickTestResultDeserialization>();

            // The range check applies to the average, not to the inputs: 120 and 121 average to
            // 120 and pass, while -10 and 5 average to -2 and give -1.
            Assert.Equal(expected, quickTest.AverageHearingAbility(best, worst));
        }

        [Theory]
        [InlineData("IncreaseSpeech", 0, 0, 0, 0, 0, 3, 3, 0)] // speech: bands 2 and 3, 3 dB steps
        [InlineData("FirstStep", 0, 0, 0, 0, 0, 0, 3, 0)] // the first speech step raises band 3 only
        [InlineData("IncreaseSpeech", 0, 9, 9, 0, 0, 9, 9, 0)] // at +9: no further
        [InlineData("IncreaseSpeech", 0, 1, 3, 0, 0, 1, 6, 0)] // off the 3 dB grid: left alone
        [InlineData("DecreaseSpeech", 0, -9, 0, 0, 0, -9, -3, 0)]
        [InlineData("IncreaseVoice", 0, 0, 9, 0, 3, 3, 9, 0)] // voice: bands 1 and 2
        [InlineData("DecreaseVoice", -9, -6, 0, 0, -9, -9, 0, 0)]
        [InlineData("ReduceFeedback", 3, 3, 3, 3, 3, 3, 0, 3)] // feedback: band 3
        [InlineData("ReduceFeedback", 0, 0, -9, 0, 0, 0, -9, 0)]
        public void FourBandEqualizer_Steps(string step, int b1, int b2, int b3, int b4, int e1, int e2, int e3, int e4)
        {
            var settings = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<ExtendedSettings>();
            var bands = new Dictionary<EnumFourBandEqualizer, int>
            {
                { EnumFourBandEqualizer.Band1, b1 }, { EnumFourBandEqualizer.Band2, b2 },
                { EnumFourBandEqualizer.Band3, b3 }, { EnumFourBandEqualizer.Band4, b4 }
            };

            // Each step name picks one ExtendedSettings method, and "FirstStep" is IncreaseSpeech
            // with its second argument true.
            var result = step switch
            {
                "IncreaseSpeech" => settings.IncreaseSpeech(bands),
                "FirstStep" => settings.IncreaseSpeech(bands, true),
                "DecreaseSpeech" => settings.DecreaseSpeech(bands),
                "IncreaseVoice" => settings.IncreaseVoice(bands),
                "DecreaseVoice" => settings.DecreaseVoice(bands),
                _ => settings.ReduceFeedback(bands)
            };

            Assert.Same(bands, result);
            // The values are compared in band order. For example, IncreaseSpeech with bands 2 and
            // 3 at 1 and 3 raises only band 3, to 6. IncreaseVoice from 0, 0, 9 lifts bands 1 and
            // 2 to 3.
            Assert.Equal(new[] { e1, e2, e3, e4 }, result.Values);
        }

        [Theory]
        [InlineData("Volume", 0, 15)]
        [InlineData("Volume", 15, 0)]
        [InlineData("Volume", 16, 11)] // out of range: the default
        [InlineData("Program", 1, 0)]
        [InlineData("Program", 6, 5)]
        [InlineData("Program", 7, 0)]
        [InlineData("SoundBalance", 0, 8)]
        [InlineData("SoundBalance", 15, 7)]
        [InlineData("SoundBalance", 16, 0)]
        public void AcousticMapper_MapsToCommandValues(string mapper, int value, int expected)
        {
            var acousticMapper = TestMobileFittingBootstrapper.Start(EnumApplication.Basic).Resolve<AcousticMapper>();

            // The rows show volume counted backwards, 0 to 15 and 15 to 0, with 16 giving 11.
            // Program 1 gives 0, 6 gives 5 and 7 gives 0. Sound balance 0 gives 8, 15 gives 7 and
            // 16 gives 0.
            var mapped = mapper == "Volume" ? acousticMapper.VolumeMapper(value)
                : mapper == "Program" ? acousticMapper.ProgramMapper(value) : acousticMapper.SoundBalanceMapper(value);

            Assert.Equal(expected, mapped);
        }
    }
}
