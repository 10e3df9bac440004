using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentetia.Pcee.Common
{
    /// <summary>
    /// Bar heights from 0 to 1, one per frequency band.
    /// </summary>
    public class SpectrumValues
    {
        /// <summary>
        /// The level, in dB below full scale, that gives an empty bar; full scale gives a full one.
        /// </summary>
        public const double FloorLevel = -60;

        private SpectrumValues(double[] heights)
        {
            this.Heights = heights;
        }

        public IList<double> Heights { get; private set; }

        public static SpectrumValues FromVisualizationData(float[] levels)
        {
            return new SpectrumValues(levels.Select(x => Math.Min(1, Math.Max(0, (x - FloorLevel) / -FloorLevel))).ToArray());
        }
    }
}
