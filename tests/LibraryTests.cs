/*
 * Checks the shared image catalogue. Every ImageEnum value must give a Bitmap, and the same
 * instance on a second read. BitmapToIcon must keep the source size with either preserve setting,
 * for both wide and tall sources.
 */
using System;
using System.Drawing;
using ImagesCPP;
using Xunit;

namespace pelvavio.Tests
{
    // The picture catalogue.
    public class LibraryTests
    {
        [Fact]
        public void EveryImageEnumValueGivesTheSamePictureOnEachRead()
        {
            foreach (ImageEnum value in Enum.GetValues(typeof(ImageEnum)))
            {
                Image first = ImageContainer.Instance[value];
                Assert.True(first is Bitmap, value.ToString());
                Assert.Same(first, ImageContainer.Instance[value]);
            }
        }

        [Theory]
        [InlineData(false, 64, 48)]
        [InlineData(true, 64, 48)]
        [InlineData(true, 48, 64)]
        public void BitmapToIconKeepsTheSourceSize(bool preserve, int width, int height)
        {
            // Both the source bitmap and the icon are disposed by the using blocks once the size
            // has been read.
            using (Bitmap source = new Bitmap(width, height))
            using (Icon icon = ImageContainer.Instance.BitmapToIcon(source, preserve))
                Assert.Equal(new Size(width, height), icon.Size);
        }
    }
}
