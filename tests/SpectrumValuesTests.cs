using Fentetia.Pcee.Common;
using Xunit;

namespace Fentetia.Pcee.Tests
{
    public class SpectrumValuesTests
    {
        [Fact]
        public void LevelsMapAcrossTheRangeAndClampOutsideIt()
        {
            // Checks the dB-to-height mapping: -30 gives (-30 + 60) / 60 = 0.5. The value -96 is
            // clamped to 0 and 6 is clamped to 1.
            var values = SpectrumValues.FromVisualizationData(new[] { -60f, -30f, 0f, -96f, 6f });

            Assert.Equal(new[] { 0, 0.5, 1, 0, 1 }, values.Heights);
        }
    }
}
