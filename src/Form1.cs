using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing.Imaging;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        public static int HeaderSizePosition = 13;
        public static int ImageSizePosition = 57;
        public static int HeaderEnd = 41;
        public static byte[] MapHexBuffer;
        public static int HeaderIntSize;
        public static int ImageIntSize;
        public static int ImageStart;
        public static Int64 MapLength;
        public static FileStream Map;
        public static BinaryReader MapHex;
        public Form1()
        {
            InitializeComponent();
        }

        private void LoadMap_Click(object sender, EventArgs e)
        {
            openMap.Filter = "TM² Map|*.Map.Gbx|TMUF/TMNF Map|*.Challenge.Gbx";
            openMap.Title = "Choose your map.";

            if (openMap.ShowDialog() == DialogResult.OK)
            {
                // Open the map
                Map = new FileStream(openMap.FileName, FileMode.Open);
                MapHex = new BinaryReader(Map);
                MapLength = Map.Length;

                // Find total header size
                Map.Position = HeaderSizePosition;
                // The two bytes at offset 13 hold a little-endian count. Reversing them and
                // parsing them as hex gives the value, so bytes 34 12 read as "1234", which is
                // 4660. Only these two low bytes are read.
                byte[] HeaderLength = MapHex.ReadBytes(2).Reverse().ToArray();
                string HeaderLengthHex = BitConverter.ToString(HeaderLength).Replace("-", string.Empty);
                HeaderIntSize = int.Parse(HeaderLengthHex, System.Globalization.NumberStyles.HexNumber);

                // Find the size of the current image
                Map.Position = ImageSizePosition;
                byte[] ImageLength = MapHex.ReadBytes(2).Reverse().ToArray();
                string ImageLengthHex = BitConverter.ToString(ImageLength).Replace("-", string.Empty);
                // The stored image size field counts 64 extra bytes, so 600 here leaves 536 bytes
                // of actual JPEG data.
                ImageIntSize = int.Parse(ImageLengthHex, System.Globalization.NumberStyles.HexNumber) - 64; // We take away the 64 map information bytes

                // Find image position
                ImageStart = HeaderIntSize - HeaderEnd - ImageIntSize + 17;
                Map.Position = ImageStart;

                MapHexBuffer = MapHex.ReadBytes(ImageIntSize);

                // Close the map
                Map.Close();

                MemoryStream ms = new MemoryStream(MapHexBuffer);
                Image Thumbnail = Image.FromStream(ms);
                // The thumbnail is stored upside down, and Rotate180FlipX amounts to a vertical
                // flip. Saving must apply the same flip so the game shows it upright.
                Thumbnail.RotateFlip(RotateFlipType.Rotate180FlipX);
                pictureMap.Image = Thumbnail;

                // The preview is saved next to the map under the same base name with a .jpg
                // extension. Any existing file with that name is overwritten.
                if (BackupImageMap.Checked == true)
                {
                    // Save a JPG image of the map image
                    string MapPath = System.IO.Path.GetDirectoryName(openMap.FileName);
                    string MapFileName = System.IO.Path.GetFileNameWithoutExtension(openMap.FileName);
                    pictureMap.Image.Save(System.IO.Path.Combine(MapPath, MapFileName + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
        }

        private void LoadImage_Click(object sender, EventArgs e)
        {
            openCustomImage.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg";
            if (openCustomImage.ShowDialog() == DialogResult.OK)
            {
                // Warnings
                string RessizeBigger = "Your image is greater than 256 pixels by 256 pixels.\nIt will be resized to fit the ingame interface.";
                string RessizeSmaller = "Your image is smaller than 256 pixels by 256 pixels.\nIt will be streched to fit the ingame interface.";

                // Open the screenshot
                FileStream CusThumb = new FileStream(openCustomImage.FileName, FileMode.Open);

                try
                {
                    // Load the picture
                    pictureCustom.Image = Image.FromStream(CusThumb);

                    // Just do a little warning in case the picture is not 256x256
                    if (pictureCustom.Image.Height > 256 || pictureCustom.Image.Width > 256)
                    {
                        MessageBox.Show(RessizeBigger);
                    }
                    if (pictureCustom.Image.Height < 256 || pictureCustom.Image.Width < 256)
                    {
                        MessageBox.Show(RessizeSmaller);
                    }

                    // Resize the picture to fit the ingame interface
                    Bitmap Image256 = new Bitmap(pictureCustom.Image, 256, 256);
                    pictureCustom.Image = Image256;
                }
                finally
                {
                    // Close the screenshot
                    CusThumb.Close();
                }
            }
        }

        private void pictureCustom_Click(object sender, EventArgs e)
        {
            // Check if the map has been opened
            if (openMap.FileName.Length <= 0)
            {
                MessageBox.Show("No map loaded.");
                return;
            }

            byte[] HeaderBuffer;
            byte[] MapSection;
            byte[] EncodedImageBuffer;
            byte[] ImageSectionSize;
            byte[] NewHeaderSize;
            byte[] ImageSize;
            int EncodedImageLength;

            int NewHeaderLength;
            int NewImageLength;

            FileStream NewMap;


            string BackupEmptyMessage = "The backup name is empty.";
            string OperationCompleteMessage = "Operation complete.";

            // Open the map again
            Map = new FileStream(openMap.FileName, FileMode.Open);
            MapHex = new BinaryReader(Map);

            // Prepare the image buffer
            Image ManialinkAdjusted = (Image)pictureCustom.Image.Clone();
            // This flips the picture into the stored orientation, matching the flip done on load.
            // The clone keeps the on-screen preview upright.
            ManialinkAdjusted.RotateFlip(RotateFlipType.Rotate180FlipX);

            // Go to the start of the map
            Map.Position = 0;

            // Read the header section
            HeaderBuffer = MapHex.ReadBytes(ImageStart);

            // Go to the map section
            Map.Position = HeaderIntSize - HeaderEnd + 17;

            // Read the map section
            MapSection = MapHex.ReadBytes((int)MapLength);

            MemoryStream MemoryImage = new MemoryStream();
            ImageCodecInfo Encoder = GetEncoder(ImageFormat.Jpeg);
            System.Drawing.Imaging.Encoder JPGencoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters CompressionParameters = new EncoderParameters(1);
            // The quality value goes from 1 to 100, and it is kept equal to the number box.
            EncoderParameter CompressionParameter = new EncoderParameter(JPGencoder, CompressionTrackBar.Value);
            CompressionParameters.Param[0] = CompressionParameter;
            ManialinkAdjusted.Save(MemoryImage, Encoder, CompressionParameters);
            EncodedImageBuffer = MemoryImage.ToArray();

            // Find the length of the encoded image
            EncodedImageLength = EncodedImageBuffer.Length;

            // Calculate the complete new Header section length
            NewHeaderLength = HeaderIntSize - ImageIntSize + EncodedImageLength;

            // Prepare the bytes of the complete Header section length
            NewHeaderSize = BitConverter.GetBytes(NewHeaderLength);
            // After reversing, indexes 3 and 2 hold the low and high bytes. So 5164 (0x142C) is
            // written as 2C 14, in the same little-endian order that was read.
            NewHeaderSize = NewHeaderSize.Reverse().ToArray();

            // Calculate the new Image section length
            NewImageLength = EncodedImageLength + 64;

            // Prepare the bytes of the new Image section length
            ImageSize = BitConverter.GetBytes(NewImageLength);
            ImageSize = ImageSize.Reverse().ToArray();

            // Prepare the bytes of the encoded image length
            ImageSectionSize = BitConverter.GetBytes(EncodedImageLength);
            ImageSectionSize = ImageSectionSize.Reverse().ToArray();

            // Write the new bytes to the Header section
            HeaderBuffer[HeaderSizePosition] = NewHeaderSize[3];
            HeaderBuffer[HeaderSizePosition + 1] = NewHeaderSize[2];
            HeaderBuffer[ImageSizePosition] = ImageSize[3];
            HeaderBuffer[ImageSizePosition + 1] = ImageSize[2];
            // The raw JPEG length is stored 19 bytes before the image data.
            HeaderBuffer[ImageStart - 19] = ImageSectionSize[3];
            HeaderBuffer[ImageStart - 18] = ImageSectionSize[2];

            // Get the path of the map
            string MapPath = System.IO.Path.GetDirectoryName(openMap.FileName);
            String MapFileName = System.IO.Path.GetFileName(openMap.FileName);

            // Close the map
            Map.Close();

            // Save the backup settings
            if (BackupOriginalMap.Checked == true)
            {
                String BackupName = BackupMapName.Text.Trim();
                if (BackupName.Length > 0)
                {
                    // With a backup, the original file is left untouched and the edited map is
                    // written under the prefixed name. Without one, the map is overwritten in
                    // place.
                    NewMap = new FileStream(System.IO.Path.Combine(MapPath, BackupName + MapFileName), FileMode.Create);
                }
                else
                {
                    MessageBox.Show(BackupEmptyMessage);
                    return;
                }
            }
            else
            {
                NewMap = new FileStream(System.IO.Path.Combine(MapPath, MapFileName), FileMode.Create);

                // The map now holds the new image: a further write must read it with the new sizes
                HeaderIntSize = NewHeaderLength;
                ImageIntSize = EncodedImageLength;
            }

            // Create a new map
            NewMap.Write(HeaderBuffer, 0, HeaderBuffer.Length);
            NewMap.Write(EncodedImageBuffer, 0, EncodedImageBuffer.Length);
            NewMap.Write(MapSection, 0, MapSection.Length);

            // Close the new map
            NewMap.Close();

            MessageBox.Show(OperationCompleteMessage);
        }

        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // This returns the codec whose format GUID matches, or null if none is found.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        private void CompressionTrackBar_Scroll(object sender, EventArgs e)
        {
            // ValueChanged fires only on a real change, so these two handlers keep the controls in
            // step without looping.
            numericCompression.Value = CompressionTrackBar.Value;
        }

        private void numericCompression_ValueChanged(object sender, EventArgs e)
        {
            CompressionTrackBar.Value = (int)numericCompression.Value;
        }
    }
}
