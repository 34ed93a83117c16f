/*
 * Checks ImageManager's format conversion, loading, thumbnails, rotation, saving and EXIF date
 * reading. A field initializer creates a fresh temporary folder for each test instance. The
 * constructor writes a 200 × 100 PNG with one red pixel into that folder, and Dispose deletes the
 * folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace WELVILIA.Tests
{
    public class ImageManagerTests : IDisposable
    {
        private readonly ImageManager m_objImage = new ImageManager();
        private readonly string m_strRoot = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welvilia-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string m_strSource;

        public ImageManagerTests()
        {
            m_strSource = Path.Combine(m_strRoot, "source.png");
            using (Bitmap objBitmap = new Bitmap(200, 100))
            {
                objBitmap.SetPixel(10, 10, Color.Red);
                objBitmap.Save(m_strSource, ImageFormat.Png);
            }
        }

        public void Dispose()
        {
            Directory.Delete(m_strRoot, true);
        }

        [Theory]
        [InlineData("jpg")]
        [InlineData("png")]
        public void ImageIsConvertedToFormat(string strFormat)
        {
            // The target path has no extension. The file is expected to appear as out.jpg or
            // out.png, in that format and at the source size.
            m_objImage.ConvertImageFormat(m_strSource, Path.Combine(m_strRoot, "out"), strFormat, 80);

            // Image.FromFile keeps the file locked until the image is disposed. The using block
            // releases it so Dispose can delete the folder.
            using (Image objImage = Image.FromFile(Path.Combine(m_strRoot, "out." + strFormat)))
            {
                Assert.Equal(strFormat == "jpg" ? ImageFormat.Jpeg : ImageFormat.Png, objImage.RawFormat);
                Assert.Equal(new Size(200, 100), objImage.Size);
            }
        }

        [Fact]
        public void ImagesAreLoadedRotatedThumbnailedAndSaved()
        {
            // A missing file must give null instead of throwing.
            Assert.Null(m_objImage.GetImage(Path.Combine(m_strRoot, "none.png")));

            // 다른 곳에서 읽기 전용으로 열어 둔 파일도 읽는다
            using (new FileStream(m_strSource, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Fitting 200 × 100 into a 60 × 60 box gives 60 × 30, so this overload keeps the
                // aspect ratio.
                Assert.Equal(new Size(60, 30), m_objImage.GetThumbnailImage(m_strSource, 60, 60).Size);
            }

            Image objImage = m_objImage.GetImage(m_strSource);
            // The Image overload must return exactly 40 × 30. Keeping the 2:1 ratio would give 40
            // × 20, so this overload is expected to stretch to the size given.
            Assert.Equal(new Size(40, 30), m_objImage.GetThumbnailImage(objImage, 40, 30).Size);

            // Rotating right is expected to change the same Image object, swapping 200 × 100 to
            // 100 × 200.
            m_objImage.RotateImage(objImage, "right");
            Assert.Equal(new Size(100, 200), objImage.Size);

            m_objImage.SaveImage(objImage, m_strSource, true);
            // Reloading the file shows the rotated size, so the rotation was written over the
            // source it was loaded from.
            Assert.Equal(new Size(100, 200), m_objImage.GetImage(m_strSource).Size);
        }

        [Fact]
        public void CreationDateIsReadFromExif()
        {
            // Reads data/exif.jpg from the test output folder and expects the date as yyyy-MM-dd.
            // The generated PNG has no EXIF data and must give the literal text 없음.
            Assert.Equal("2023-05-17", m_objImage.GetImageCreationDate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "exif.jpg")));
            Assert.Equal("없음", m_objImage.GetImageCreationDate(m_strSource));
        }
    }
}
