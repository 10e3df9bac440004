/*
 * A panel that lays children out left to right and wraps to a new line when the next child's
 * desired width would overflow the available width. Each line is as tall as its tallest child.
 * Measure sums the lines into a desired size. Arrange repeats the same line-breaking pass over the
 * measured DesiredSize values and hands each finished line's index range to ArrangeLine, which
 * shifts the line by the horizontal content alignment. A child wider than the whole width gets a
 * line to itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Fentetia.Pcee.Selector.Controls
{
    public class CustomWrapPanel : Panel
    {
        /// <summary>
        /// AffectsArrange re-runs only the arrange pass, because alignment moves lines without
        /// changing their sizes.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
            DependencyProperty.Register(
                "HorizontalContentAlignment",
                typeof(HorizontalAlignment),
                typeof(CustomWrapPanel),
                new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.AffectsArrange));

        public HorizontalAlignment HorizontalContentAlignment
        {
            get
            {
                return this.GetValue(HorizontalContentAlignmentProperty) as HorizontalAlignment? ?? HorizontalAlignment.Left;
            }
            set
            {
                this.SetValue(HorizontalContentAlignmentProperty, value);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size line = new Size();
            Size boundSize = new Size();
          
            UIElementCollection children = this.InternalChildren;
            for (int i = 0; i < children.Count; i++)
            {
                UIElement child = children[i];
                child.Measure(constraint);

                Size sz = child.DesiredSize;
                // Example with width 100: children 40, 50 and 30 wide build a line of 90. Then 90
                // + 30 > 100 closes that line and starts a new one holding the 30-wide child. With
                // an infinite width constraint nothing ever wraps.
                if (line.Width + sz.Width > constraint.Width) //need to switch to another line
                {
                    boundSize.Width = Math.Max(line.Width, boundSize.Width);
                    boundSize.Height += line.Height;
                    line = sz;

                    // An oversized child is counted as its own full-width line and the running
                    // line is reset to empty, so the next child starts a fresh line.
                    if (sz.Width > constraint.Width) // if the element is wider then the constraint - give it a separate line
                    {
                        boundSize.Width = Math.Max(sz.Width, boundSize.Width);
                        boundSize.Height += sz.Height;
                        line = new Size();
                    }
                }
                else //continue to accumulate a line
                {
                    line.Width += sz.Width;
                    line.Height = Math.Max(sz.Height, line.Height);
                }
            }

            // the last line size, if any need to be added
            boundSize.Width = Math.Max(line.Width, boundSize.Width);
            boundSize.Height += line.Height;

            return boundSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            int firstInLine = 0;
            Size currentLineSize = new Size();
            Size currentLineArrangeSize = arrangeBounds;
            double accumulatedHeight = 0;
            UIElementCollection children = this.InternalChildren;

            for (int i = 0; i < children.Count; i++)
            {
                Size sz = children[i].DesiredSize;

                if (currentLineSize.Width + sz.Width > arrangeBounds.Width) //need to switch to another line
                {
                    // Closes the line built so far, which holds children firstInLine to i - 1.
                    // When the line was still empty this range is empty and adds zero height.
                    this.ArrangeLine(accumulatedHeight, currentLineSize, arrangeBounds.Width, firstInLine, i);

                    accumulatedHeight += currentLineSize.Height;
                    currentLineSize = sz;
                    currentLineArrangeSize.Width = arrangeBounds.Width;

                    if (sz.Width > arrangeBounds.Width) //the element is wider then the constraint - give it a separate line                    
                    {
                        this.ArrangeLine(accumulatedHeight, sz, currentLineArrangeSize.Width, i, i + 1);

                        accumulatedHeight += sz.Height;
                        currentLineSize = new Size();
                        currentLineArrangeSize = arrangeBounds;
                        firstInLine = i + 1;
                    }
                    else
                    {
                        firstInLine = i;
                    }
                }
                else //continue to accumulate a line
                {
                    currentLineSize.Width += sz.Width;
                    currentLineSize.Height = Math.Max(sz.Height, currentLineSize.Height);
                }
            }

            // Skipped when the last child was oversized, because firstInLine already points past
            // the end.
            if (firstInLine < children.Count) //arrange the leftover line
            {
                this.ArrangeLine(accumulatedHeight, currentLineSize, currentLineArrangeSize.Width, firstInLine, children.Count);
            }

            return arrangeBounds;
        }

        private void ArrangeLine(double y, Size lineSize, double boundsWidth, int start, int end)
        {
            double x = 0;
            // Determine x offset when right or center aligned.
            if (this.HorizontalContentAlignment == HorizontalAlignment.Center)
            {
                // Example: bounds of 100 and a 60-wide line give x = 20 when centered and x = 40
                // when right-aligned.
                x = (boundsWidth - lineSize.Width) / 2f;
            }
            else if (this.HorizontalContentAlignment == HorizontalAlignment.Right)
            {
                x = boundsWidth - lineSize.Width;
            }

            UIElementCollection children = this.InternalChildren;

            for (int i = start; i < end; i++)
            {
                UIElement child = children[i];
                // Each child's slot is as tall as the whole line, so shorter children are placed
                // vertically within that slot by their own alignment settings.
                child.Arrange(new Rect(x, y, child.DesiredSize.Width, lineSize.Height));
                x += child.DesiredSize.Width;
            }
        }
    }
}
