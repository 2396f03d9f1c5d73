/*
 * Checks the value types that convert between text, fields and seconds at a given field rate,
 * together with their conversions to the Devices.CPLClientDotNet types, their operators, and
 * CPLClient.GetChannelID. The theories pass rates as ints cast to E_VideoFrameRate. The level-type
 * formatting test pins the invariant culture for its duration and restores the old culture
 * afterwards.
 */
using System.Globalization;
using System.Threading;
using CplClient;
using Xunit;
using Lib = Devices.CPLClientDotNet;

namespace Tests.CplClient
{
    /// <summary>
    /// The value types of CplClient/DataTypeClass.cs: their text and field/second conversions
    /// at a given field rate, their bridges to the library twins, and their arithmetic.
    /// </summary>
    public class DataTypeTests
    {
        static readonly E_VideoFrameRate Hz60 = E_VideoFrameRate.kHzDefault;
        /// <summary>
        /// Cast directly from 50; the theories cast their rate ints the same way.
        /// </summary>
        static readonly E_VideoFrameRate Hz50 = (E_VideoFrameRate)50;

        [Theory]
        [InlineData("7", 60, 7)]             // one part: raw fields
        [InlineData("1.05", 60, 70)]         // seconds.frames: 1*rate + 5*2
        [InlineData("1.05.1", 60, 71)]       // trailing half frame
        [InlineData("1.05.1", 50, 61)]       // the rate scales the seconds
        [InlineData("1.0.0.0", 60, 3600)]    // four parts: the first counts 60 seconds
        [InlineData("-1.05.1", 60, -71)]     // a minus sign negates
        [InlineData("x.05", 60, 10)]         // an unparsable part counts as 0
        [InlineData("1.2.3.4.5", 60, 0)]     // more than four parts gives 0
        public void CycleSecFrameParsesTextToFields(string text, int rate, int fields)
        {
            // The explicit int conversion yields the field count; for example "1.05.1" at 50 gives
            // 1 × 50 + 5 × 2 + 1 = 61.
            Assert.Equal(fields, (int)new CycleSecFrame(text, (E_VideoFrameRate)rate));
        }

        /// <summary>
        /// Example: 71 fields at 60 is 60 fields (one second) plus 11 fields, which is 5 frames and
        /// a half; the half shows as the trailing f, or as ".1" when IsInput is set. 84 fields is
        /// an exact 12 frames, so no f.
        /// </summary>
        [Theory]
        [InlineData(71, 60, false, "1:05f")]
        [InlineData(71, 60, true, "1.05.1")]
        [InlineData(84, 60, false, "1:12")]
        [InlineData(61, 50, false, "1:05f")]
        [InlineData(-71, 60, false, "-1:05f")]
        public void CycleSecFrameFormatsFieldsAsText(int fields, int rate, bool isInput, string text)
        {
            var value = new CycleSecFrame(fields, (E_VideoFrameRate)rate) { IsInput = isInput };
            Assert.Equal(text, value.ToString());
        }

        /// <summary>
        /// Example: "1.30.1" at 60 is 1 + 30.5 / 60 = 1.508333 seconds, and "30" alone is 30 / 60 =
        /// 0.5.
        /// </summary>
        [Theory]
        [InlineData("30", 60, 0.5)]          // one part: fields
        [InlineData("1.30", 60, 1.5)]        // seconds.fields
        [InlineData("1.25", 50, 1.5)]        // the rate scales the fields
        [InlineData("1.30.1", 60, 1.508333)] // trailing half field
        [InlineData("1.0.0.0", 60, 60.0)]    // four parts: the first counts 60 seconds
        [InlineData("-1.30", 60, -1.5)]
        public void SecFrameParsesTextToSeconds(string text, int rate, double seconds)
        {
            // The comparison uses 5 decimal places, because 1.508333 is not exact in float.
            Assert.Equal(seconds, (float)new SecFrame(text, (E_VideoFrameRate)rate), 5);
        }

        [Fact]
        public void SecFrameFormatsSecondsAsSecondsAndFields()
        {
            // At 60, 0.1 s is 6 fields, so 1.1 s shows as "1:06"; ToString uses ':' and the input
            // form uses '.'.
            Assert.Equal("1:06", new SecFrame(1.1f, Hz60).ToString());
            Assert.Equal("1.06", new SecFrame(1.1f, Hz60) { IsInput = true }.ToString());
            Assert.Equal("1.06", new SecFrame(1.1f, Hz60).SecToDisplay());
            Assert.Equal("-1:06", new SecFrame(-1.1f, Hz60).ToString());
            // At 50, 0.25 s is 12.5 fields, shown as 12 with the f for the half.
            Assert.Equal("0:12f", new SecFrame(0.25f, Hz50).ToString());
            Assert.Equal("0:37f", new SecFrame(0.75f, Hz50).ToString()); // a half unit rounds down
        }

        [Fact]
        public void LevelTypesFormatWithTheirUnit()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the decimal point as '.' for the expected strings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("150.0%", new Percent(150f).ToString());
                Assert.Equal("50.0%", new SPercent(50f).ToString());
                Assert.Equal("7.5 IRE", new IRE(7.5f).ToString());
                Assert.Equal("1.500", new Float(1.5f).ToString());
                Assert.Equal("359.5°", new Degree(359.5f).ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LibraryTwinsConvertBothWaysKeepingValueAndRate()
        {
            // Each level type is cast to its library type and back, and its float must survive
            // unchanged.
            Assert.Equal(42.5f, (float)(Percent)(Lib.Percent)new Percent(42.5f));
            Assert.Equal(42.5f, (float)(SPercent)(Lib.SPercent)new SPercent(42.5f));
            Assert.Equal(7.5f, (float)(IRE)(Lib.IRE)new IRE(7.5f));
            Assert.Equal(1.25f, (float)(Float)(Lib.Float)new Float(1.25f));
            Assert.Equal(90f, (float)(Degree)(Lib.Degree)new Degree(90f));

            SecFrame sec = (SecFrame)(Lib.SecFrame)new SecFrame(2.5f, Hz50) { IsInput = true };
            Assert.Equal(2.5f, (float)sec);
            Assert.Equal(Hz50, sec.LineRate);
            // Value and rate survive the round trip, but IsInput comes back false.
            Assert.False(sec.IsInput);

            CycleSecFrame cycle = (CycleSecFrame)new Lib.CycleSecFrame(61, Hz50);
            Assert.Equal(61, (int)cycle);
            Assert.Equal("1:05f", cycle.ToString());
        }

        [Fact]
        public void ArithmeticNeitherWrapsNorClampsAndPicksTheRate()
        {
            // The sum of 350° and 20° stays 370, not 10; percentages likewise go past 100 and
            // below 0.
            Assert.Equal(370f, (float)(new Degree(350f) + new Degree(20f)));
            Assert.Equal(250f, (float)(new Percent(150f) + new Percent(100f)));
            Assert.Equal(-5f, (float)(new SPercent(5f) - new SPercent(10f)));

            SecFrame sum = new SecFrame(1f, Hz50) + new SecFrame(0.5f, Hz50);
            Assert.Equal(1.5f, (float)sum);
            Assert.Equal(Hz50, sum.LineRate);

            // The rates differ, and the left operand's 50 is used: 61 + 10 = 71 fields, which is
            // one second plus 21 fields, or 10 frames and a half.
            CycleSecFrame cycles = new CycleSecFrame(61, Hz50) + new CycleSecFrame(10, Hz60);
            Assert.Equal("1:10f", cycles.ToString()); // 71 fields at the left rate, 50
        }

        /// <summary>
        /// Example: 0x2A gives 10 (its low four bits, 0xA) and 2 (the next four bits); the 0x100 in
        /// 0x12A is outside the low byte and changes nothing.
        /// </summary>
        [Theory]
        [InlineData(0x2A, 10, 2)]
        [InlineData(0x12A, 10, 2)]           // bits above the low byte are dropped
        [InlineData(0xFF, 15, 15)]
        [InlineData(0, 0, 0)]
        public void GetChannelIDSplitsTheLowByteOfTheDID(int did, int edpm, int channel)
        {
            CPLClient.GetChannelID((E_DID)did, out int e, out int c);
            Assert.Equal(edpm, e);
            Assert.Equal(channel, c);
        }
    }
}
