/*
 * Polls a supplied function for bar heights on a timer and draws one bar per band from the latest
 * values. Start must run before any tick, since the tick handler calls the source it stores. Each
 * tick stores the result and invalidates the element, and the redraw reads those stored values.
 * Stop only halts polling, so the last bars stay drawn.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Fentetia.Pcee.Common.Controls
{
    /// <summary>
    /// Draws one bar per frequency band, from values it polls on the UI thread.
    /// </summary>
    public class SmallSpectrumVisualizer : FrameworkElement
    {
        /// <summary>
        /// Taken off each bar's width to leave a space between bars, and Math.Max keeps the width
        /// at zero or more when bars are narrower than this gap.
        /// </summary>
        private const double BarGap = 2;

        private readonly DispatcherTimer timer = new DispatcherTimer();
        private Func<SpectrumValues> source;
        private SpectrumValues values;

        public SmallSpectrumVisualizer()
        {
            this.timer.Tick += (s, e) =>
            {
                // DispatcherTimer raises Tick on the UI thread, so the source runs there and must
                // return quickly.
                this.values = this.source();
                this.InvalidateVisual();
            };
        }

        public void Start(TimeSpan period, Func<SpectrumValues> source)
        {
            this.source = source;
            this.timer.Interval = period;
            this.timer.Start();
        }

        public void Stop()
        {
            this.timer.Stop();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn before the first tick or for an empty list, which also avoids
            // dividing by a zero count.
            if (this.values == null || this.values.Heights.Count == 0)
            {
                return;
            }

            double barWidth = this.ActualWidth / this.values.Heights.Count;
            for (int i = 0; i < this.values.Heights.Count; i++)
            {
                // Heights are fractions of the element's height: with 0.5 and ActualHeight 100,
                // the bar runs from y 50 down to the bottom at 100.
                double height = this.values.Heights[i] * this.ActualHeight;
                drawingContext.DrawRectangle(
                    Brushes.SteelBlue,
                    null,
                    new Rect(i * barWidth, this.ActualHeight - height, Math.Max(0, barWidth - BarGap), height));
            }
        }
    }
}
