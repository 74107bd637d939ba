// Stand-in for the FFImageLoading.Transformations package (RoundedTransformation, CornersTransformation).
// These only hold the settings XAML and code give them; reshaping the bitmap is a platform renderer's
// work, and there is none here.
using System;
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
        public double CropHeightRatio { get; set; } = 1;
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }

    public class CornersTransformation : ITransformation
    {
        public double TopLeftCornerSize { get; set; }
        public double TopRightCornerSize { get; set; }
        public double BottomLeftCornerSize { get; set; }
        public double BottomRightCornerSize { get; set; }
        public double CropWidthRatio { get; set; } = 1;
        public double CropHeightRatio { get; set; } = 1;
        public CornerTransformType CornersTransformType { get; set; }
    }

    // Which corners are rounded.
    [Flags]
    public enum CornerTransformType
    {
        TopLeftRounded = 16,
        TopRightRounded = 32,
        BottomLeftRounded = 64,
        BottomRightRounded = 128,
        AllRounded = TopLeftRounded | TopRightRounded | BottomLeftRounded | BottomRightRounded
    }
}
