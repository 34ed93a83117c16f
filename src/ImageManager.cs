/*
 * Loads, converts, scales, rotates and saves images with System.Drawing (GDI+), and reads the EXIF
 * capture date of a photo. Format conversion picks a GDI+ encoder by matching the requested format
 * against each encoder's description, then saves with a quality parameter. The thumbnail built
 * from a file path gets its fitted size from getProportionalSize and is redrawn into a new Bitmap.
 * Overwrite prompts and conversion errors are shown in Windows Forms message boxes rather than
 * thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace WELVILIA
{
    class ImageManager
    {
        public ImageManager()
        {

        }

        /// <summary>
        /// 디지털 콘텐츠 이미지 파일의 포맷변경
        /// </summary>
        /// <param name="strFromImageName"></param>
        /// <param name="strNewName"></param>
        public void ConvertImageFormat(string strFromImageName, string strNewName, string strFormat, int qualiy)
        {
            // The output name keeps strFormat exactly as passed, so "jpg" gives name.jpg, while
            // the lookup below ignores case through ToUpper.
            string strNewImageName = strNewName + "." + strFormat;
            string strImageFormat = string.Empty;

            using (Image image = Image.FromFile(strFromImageName))
            {
                try
                {
                    switch (strFormat.ToUpper()) 
                    { 
                        case "JPG": 
                            // JPG maps to JPEG because JPEG is the word in the GDI+ JPEG encoder's
                            // FormatDescription; the other names already match their descriptions.
                            strImageFormat = "JPEG";
                            break;
                        case "PNG": 
                            strImageFormat = "PNG"; 
                            break; 
                        case "GIF": 
                            strImageFormat = "GIF"; 
                            break; 
                        case "BMP":
                            strImageFormat = "BMP"; 
                            break;
                        case "TIFF":
                            strImageFormat = "TIFF";
                            break;
                    }

                    // For JPEG the encoder reads Quality on a 0 to 100 scale, where higher values
                    // mean less compression.
                    EncoderParameter mQuality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualiy);

                    EncoderParameters mParam = new EncoderParameters(1);

                    mParam.Param[0] = mQuality;

                    ImageCodecInfo[] mEncoders = ImageCodecInfo.GetImageEncoders();

                    ImageCodecInfo mImageCodecInfo = null;

                    foreach (ImageCodecInfo x in mEncoders)
                    {
                        // A substring match on the description; the loop takes the first encoder
                        // whose description contains the name.
                        if (x.FormatDescription.Contains(strImageFormat))
                        {
                            mImageCodecInfo = x;
                            break;
                        }
                    }

                    image.Save(strNewImageName, mImageCodecInfo, mParam);

                    image.Dispose();
                }
                catch (Exception e)
                {
                    // Errors are shown to the user and not rethrown, so callers cannot tell
                    // whether the file was written.
                    MessageBox.Show("Error : " + e.Message);
                }
            }
        }

        //  Image 파일
        // 디렉토리에서 이미지를 읽어옴
        public Image GetImage(string fileName)
        {
            Image image = null;
 
            if (System.IO.File.Exists(fileName))
            {
                using (FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // GDI+ 는 이미지가 있는 동안 스트림이 열려 있어야 하므로 메모리로 옮겨 읽는다
                    MemoryStream ms = new MemoryStream();
                    fs.CopyTo(ms);
                    // The MemoryStream is not disposed here and stays alive with the returned
                    // image, while the file handle is released when the using block ends.
                    image = System.Drawing.Image.FromStream(ms);
                    fs.Dispose();
                    fs.Close();
                }
            }

            // Returns null when the file does not exist.
            return image;            
        }

        public string GetImageCreationDate(string ImagePath)
        {
            try
            {
                Image myImage = Image.FromFile(ImagePath);

                // DateTimeOriginal 정보를 추출

                PropertyItem propItem = myImage.GetPropertyItem(36867);

                // EXIF stores this tag as text in the form "YYYY:MM:DD hh:mm:ss".
                string dateTaken = System.Text.Encoding.UTF8.GetString(propItem.Value).Trim();

                string simagedate = dateTaken.Substring(dateTaken.IndexOf(" "),dateTaken.Length - dateTaken.IndexOf(" "));

                // The first ten characters hold the date, and swapping the colons gives
                // "YYYY-MM-DD".
                string simageCAptureDate = dateTaken.Substring(0, 10).Replace(":", "-"); ;

                myImage.Dispose();

                return simageCAptureDate;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or an image without this tag, gives the
                // fixed fallback text instead of throwing.
                return "없음";
            }
        }

        /// <summary>
        /// Fits szReal inside szMax, keeping its aspect ratio and never enlarging it. For example,
        /// with max 100x100 and real 400x200, maxProp 1 is less than realProp 2, so width =
        /// min(100,400) = 100 and height = round(100/2) = 50, giving 100x50.
        /// </summary>
        private Size getProportionalSize(Size szMax, Size szReal)
        {
            // A dimension below 1 would give a zero or infinite ratio, so Size.Empty is returned
            // instead.
            if ((szMax.Width < 1) || (szMax.Height < 1) || 
               (szReal.Width < 1) || (szReal.Height < 1))
                return Size.Empty;

            int width;
            int height;
            double maxProp = (double)szMax.Width / szMax.Height;
            double realProp = (double)szReal.Width / szReal.Height;

            // An image wider in proportion than the box is bounded by its width, and any other
            // image by its height. With max 100x100 and real 200x400, height is 100 and width is
            // round(100*0.5) = 50.
            if (maxProp < realProp)
            {
                //Width부터 최대 사이즈에 맞추기 
                width = Math.Min(szMax.Width, szReal.Width);
                height = (int)Math.Round(width / realProp);
            }
            else
            {
                //Height부터 최대 사이즈에 맞추기 
                height = Math.Min(szMax.Height, szReal.Height);
                width = (int)Math.Round(height * realProp);
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Image의 출력비율을 이용하여 Thumbnail 이미지 생성
        /// </summary>
        /// <param name="pImage"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Image GetThumbnailImage(Image pImage, int width, int height)
        {
            // GDI+ stretches the image to exactly width by height here, so the aspect ratio is
            // kept only if the caller passes proportional sizes.
            return pImage.GetThumbnailImage(width, height, null, System.IntPtr.Zero);
        }

        /// <summary>
        /// Image 경로를 이용하여 Thumbnail 이미지 생성
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public Image GetThumbnailImage(string fileName, int width, int height)
        {
            FileStream pInStream  = new FileStream(fileName, FileMode.Open, FileAccess.Read);                	
            Image image = Image.FromStream(pInStream);

            Size szMax = new Size(width, height);

            Size sz = getProportionalSize(szMax, image.Size);            
            // The thumbnail is the source image drawn into a new Bitmap of the fitted size with
            // bicubic interpolation; the returned Bitmap belongs to the caller.
            Bitmap bit = new Bitmap(sz.Width, sz.Height);

            using (Graphics g = Graphics.FromImage(bit)) 
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                g.DrawImage(image,
                    new Rectangle(Point.Empty, sz),
                    new Rectangle(Point.Empty, image.Size),
                    GraphicsUnit.Pixel);                
            }

            image.Dispose();
            image = null;

            // The image is disposed before its stream is closed, because GDI+ may still read from
            // the stream while the image is alive.
            pInStream.Close();
            pInStream.Dispose();
            pInStream = null;

            return bit;
        }

        public void RotateImage(Image pImage, string direction)
        {
            if (pImage != null)
            {
                switch (direction.ToUpper())
                {
                    case "RIGHT":
                        // RIGHT turns the image 90° clockwise and LEFT turns it 270° clockwise,
                        // both in place on the passed image. Direction ignores case, and any other
                        // value does nothing.
                        pImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case "LEFT":
                        pImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }
        }

        public void SaveImage(Image pImage, string imagePath, bool overWrite)
        {
            // When overWrite is true or the file does not exist, Save writes at once; otherwise
            // the user is asked, and answering No leaves the existing file as it is.
            if (System.IO.File.Exists(imagePath) && overWrite == false)
            {

                if (System.Windows.Forms.MessageBox.Show(imagePath + " 파일이 존재합니다. 덮어쓰시겠습니까?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    System.IO.File.Delete(imagePath);
                    pImage.Save(imagePath);
                }
            }
            else
            {
                pImage.Save(imagePath);
            }
        }
    }
}
