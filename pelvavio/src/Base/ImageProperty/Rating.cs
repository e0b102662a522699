namespace pelvavio.Base.ImageProperty
{
    /// <summary>A photo's star rating; Without is a photo nobody rated.</summary>
    public enum Rating
    {
        Without = 0,
        OneStar = 1,
        TwoStars = 2,
        ThreeStars = 3,
        FourStars = 4,
        FiveStars = 5
    }

    /// <summary>The picture's own properties beyond its file: its pixel size.</summary>
    public class ImageProperties
    {
        public int Width;
        public int Height;
    }
}
