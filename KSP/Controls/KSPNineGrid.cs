/*
 * Draws an image as a nine-slice panel. Padding marks off fixed-size corners and edge strips; the
 * edges stretch along one axis and the center stretches both ways to fill the element. The Source
 * and Padding properties both re-render on change. OnRender clamps the padding against both the
 * image size and the element size. It then makes up to nine DrawImage calls, each mapping one
 * source region onto one target rectangle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Windows.Media;

namespace KSP.Controls
{
    public class KSPNineGrid : FrameworkElement
    {

        /// <summary>
        /// 获取或者设置图片
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Reuses Image.SourceProperty through AddOwner. AffectsRender makes any new image trigger
        /// OnRender again.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            System.Windows.Controls.Image.SourceProperty.AddOwner(
                typeof(KSPNineGrid),
                new FrameworkPropertyMetadata(
                    (ImageSource)null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// 获取或者设置内边距
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }


        /// <summary>
        /// Reuses Control.PaddingProperty. Here the four sides are the sizes of the unstretched
        /// border slices in image units, not space around content.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty =
            Control.PaddingProperty.AddOwner(typeof(KSPNineGrid),
                new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender));




        /// <summary>
        /// 绘制元素
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            ImageSource imageSource = this.Source;
            if (imageSource != null)
            {
                // The image's width and height are the units used for the source viewboxes below.
                double bw = imageSource.Width;
                double bh = imageSource.Height;
                double w = RenderSize.Width;
                double h = RenderSize.Height;

                Thickness padding = this.Padding;
                // Each left or top slice is capped by both the image and the element size, and the
                // opposite slice only gets what remains. For a 30-wide image with Left=40 and
                // Right=10, x1=30 and x2=0, so no negative middle width can come out.
                double x1 = Clamp(padding.Left, bw, w);
                double x2 = Clamp(padding.Right, bw - x1, w - x1);
                double y1 = Clamp(padding.Top, bh, h);
                double y2 = Clamp(padding.Bottom, bh - y1, h - y1);

                // w1 and h1 are the middle source size, and w2 and h2 the middle target size. For
                // a 30x30 image, padding 10 and a 100x50 element, a 10x10 source center is
                // stretched to 80x30.
                double w1 = bw - x1 - x2;
                double h1 = bh - y1 - y2;
                double w2 = w - x1 - x2;
                double h2 = h - y1 - y2;


                double[] xs = { 0, x1, w - x2, w };
                double[] ys = { 0, y1, h - y2, h };
                // The guidelines snap the slice seams to device pixels, so neighboring tiles meet
                // without blurred or gapped edges. Pop below must balance this push.
                GuidelineSet guidelines = new GuidelineSet(xs, ys);
                guidelines.Freeze();
                drawingContext.PushGuidelineSet(guidelines);

                // Rows go top, middle, bottom. In each row the left and right source rects keep
                // their width and are placed against the element edges (bw - x2 maps to w - x2).
                DrawImage(drawingContext, imageSource, new Rect(0, 0, x1, y1), new Rect(0, 0, x1, y1));
                DrawImage(drawingContext, imageSource, new Rect(x1, 0, w1, y1), new Rect(x1, 0, w2, y1));
                DrawImage(drawingContext, imageSource, new Rect(bw - x2, 0, x2, y1), new Rect(w - x2, 0, x2, y1));

                DrawImage(drawingContext, imageSource, new Rect(0, y1, x1, h1), new Rect(0, y1, x1, h2));
                DrawImage(drawingContext, imageSource, new Rect(x1, y1, w1, h1), new Rect(x1, y1, w2, h2));
                DrawImage(drawingContext, imageSource, new Rect(bw - x2, y1, x2, h1), new Rect(w - x2, y1, x2, h2));

                DrawImage(drawingContext, imageSource, new Rect(0, bh - y2, x1, y2), new Rect(0, h - y2, x1, y2));
                DrawImage(drawingContext, imageSource, new Rect(x1, bh - y2, w1, y2), new Rect(x1, h - y2, w2, y2));
                DrawImage(drawingContext, imageSource, new Rect(bw - x2, bh - y2, x2, y2), new Rect(w - x2, h - y2, x2, y2));

                drawingContext.Pop();
            }
        }

        /// <summary>
        /// Returns value limited to the smaller of both limits and never below 0.
        /// </summary>
        double Clamp(double value, double maxLimit1, double maxLimit2)
        {
            return Math.Max(0, Math.Min(Math.Min(value, maxLimit1), maxLimit2));
        }

        void DrawImage(
            DrawingContext drawingContext, ImageSource imageSource, Rect imageRect, Rect elementRect)
        {
            // Slices that came out zero-sized after clamping, such as zero padding on a side, are
            // skipped.
            if (imageRect.Width > 0 && imageRect.Height > 0 && elementRect.Width > 0 && elementRect.Height > 0)
            {
                ImageBrush imageBrush = new ImageBrush(this.Source);
                // An absolute viewbox cuts out the given region of the image, in image units, and
                // the brush stretches it over elementRect.
                imageBrush.Viewbox = imageRect;
                imageBrush.ViewboxUnits = BrushMappingMode.Absolute;
                imageBrush.Freeze();
                drawingContext.DrawRectangle(imageBrush, null, elementRect);
            }
        }
    }
}
