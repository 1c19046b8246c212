/*
 * Each test gets a new temporary directory and a shown Form1 from the constructor. It writes
 * synthetic map files there with Map and WriteMap, and reaches the form's controls by name through
 * reflection on its private fields. A click that opens a dialog blocks in that dialog's modal loop
 * until the timer presses its Open or OK button, and message box texts are kept in order in
 * messages. Images are checked by sampling two pixels and reducing them to red or blue, and
 * written maps by rebuilding the expected bytes around the JPEG found in them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives Form1 as Program starts it: the form is shown, its controls are set as a user sets them,
// and its buttons are clicked. A timer answers the modal file dialogs and message boxes.
public class Form1Tests : IDisposable
{
    /// <summary>
    /// A fresh folder with a random name for each test instance, so names such as Test.Map.Gbx
    /// never collide and GetFiles sees only what this test made.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    readonly Form1 form = new Form1();
    /// <summary>
    /// A Windows Forms timer ticks on the form's thread, so it still fires while ShowDialog is
    /// pumping messages inside a clicked button's handler.
    /// </summary>
    readonly System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// Message box texts in the order they were answered; tests compare the last one or the whole
    /// list.
    /// </summary>
    readonly List<string> messages = new List<string>();
    /// <summary>
    /// Map body: 300 bytes of i*7 cut to a byte, e.g. i=40 gives 280, stored as 24.
    /// AssertHoldsNewJpeg subtracts this length to find where the JPEG ends.
    /// </summary>
    readonly byte[] body = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

    public Form1Tests()
    {
        answer.Tick += (s, e) =>
        {
            // ToList copies the open forms first, because a click closes its dialog and changes
            // Application.OpenForms during the loop.
            foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                // All searches nested controls too, so a button inside one of the dialog's panels
                // is still found.
                Button button = All(modal).OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "OK");
                object gate = ThumbnailLock(modal);
                // A dialog whose button is not built yet, or whose thumbnail lock is busy, is left
                // for the next tick 50 ms later.
                if (button == null || !Monitor.TryEnter(gate)) continue;
                try
                {
                    // The text is read before the click, which closes the box.
                    if (modal.GetType().Name == "MessageBoxForm") messages.Add((string)Private(modal, "msgbox_text"));
                    button.PerformClick();
                }
                finally
                {
                    // Released even if reading the text or the click throws, so the dialog's
                    // thumbnail thread is not left blocked.
                    Monitor.Exit(gate);
                }
            }
        };
        // Later PerformClick calls that open a dialog return only after a tick has answered it.
        answer.Start();
        form.Show();
    }

    public void Dispose()
    {
        // Disposing the timer first stops further clicks on dialogs while the form closes.
        answer.Dispose();
        form.Close();
        Directory.Delete(dir, true);
    }

    [Fact]
    public void StartShowsPlaceholdersAndOptionDefaults()
    {
        Assert.Equal(new Size(256, 256), Get<PictureBox>("pictureMap").Image.Size);
        Assert.Equal(new Size(256, 256), Get<PictureBox>("pictureCustom").Image.Size);
        Assert.NotNull(form.Icon);
        Assert.True(Get<CheckBox>("BackupImageMap").Checked);
        Assert.True(Get<CheckBox>("BackupOriginalMap").Checked);
        Assert.Equal("CusThumb-", Get<TextBox>("BackupMapName").Text);
        Assert.Equal(65, Get<TrackBar>("CompressionTrackBar").Value);
        Assert.Equal(65, Get<NumericUpDown>("numericCompression").Value);
    }

    [Fact]
    public void LoadMapShowsTheThumbnailUprightAndBacksItUp()
    {
        // The backup checked below takes this name with .Gbx replaced by .jpg.
        LoadMap(WriteMap("Test.Challenge.Gbx"));

        AssertHalves(Get<PictureBox>("pictureMap").Image, Color.Red, Color.Blue);
        using (var backup = Image.FromFile(Path.Combine(dir, "Test.Challenge.jpg")))
            AssertHalves(backup, Color.Red, Color.Blue);
    }

    [Fact]
    public void LoadImageWarnsAndResizesTo256()
    {
        // 300 wide and 200 high, so one warning is expected per side: first the width above 256,
        // then the height below it.
        LoadImage(300, 200);

        Assert.Equal(new Size(256, 256), Get<PictureBox>("pictureCustom").Image.Size);
        Assert.Equal(2, messages.Count);
        Assert.Contains("greater than 256", messages[0]);
        Assert.Contains("smaller than 256", messages[1]);
    }

    [Fact]
    public void WriteCustomImageMakesThePrefixedMap()
    {
        string map = WriteMap("Test.Map.Gbx");
        byte[] original = File.ReadAllBytes(map);
        LoadMap(map);
        LoadImage(256, 256);

        ClickCustomPicture();

        Assert.Equal("Operation complete.", messages.Last());
        // With a backup kept, the source map must stay byte for byte as written and the new
        // thumbnail goes into the CusThumb- copy.
        Assert.Equal(original, File.ReadAllBytes(map));
        byte[] written = File.ReadAllBytes(Path.Combine(dir, "CusThumb-Test.Map.Gbx"));
        AssertHoldsNewJpeg(written);
    }

    [Fact]
    public void QualityControlsFollowEachOtherAndSetTheJpegQuality()
    {
        var trackBar = Get<TrackBar>("CompressionTrackBar");
        var number = Get<NumericUpDown>("numericCompression");
        string map = WriteMap("Test.Map.Gbx");
        string written = Path.Combine(dir, "CusThumb-Test.Map.Gbx");
        LoadMap(map);
        LoadImage(256, 256);

        // OnScroll is raised after setting Value, as a drag does; the number box is expected to
        // follow that event.
        trackBar.Value = 100;
        Raise(trackBar, "OnScroll");
        Assert.Equal(100, number.Value);
        ClickCustomPicture();
        long best = new FileInfo(written).Length;

        // The track bar must follow the number box back, and quality 1 must give a smaller file
        // than quality 100 for the same noisy image.
        number.Value = 1;
        Assert.Equal(1, trackBar.Value);
        ClickCustomPicture();
        Assert.True(new FileInfo(written).Length < best);
    }

    [Fact]
    public void WriteRefusesWithoutMapOrBackupName()
    {
        // With no map loaded the click is refused before anything is written, so the folder stays
        // empty.
        ClickCustomPicture();
        Assert.Equal(new[] { "No map loaded." }, messages);
        Assert.Empty(Directory.GetFiles(dir));

        LoadMap(WriteMap("Test.Map.Gbx"));
        // A name of spaces only counts as empty; the map and the JPEG backup made on loading are
        // the only files left.
        Get<TextBox>("BackupMapName").Text = "  ";
        ClickCustomPicture();
        Assert.Equal("The backup name is empty.", messages.Last());
        Assert.Equal(new[] { "Test.Map.Gbx", "Test.Map.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
    }

    [Fact]
    public void WriteWithoutBackupRewritesTheMapItself()
    {
        string map = WriteMap("Test.Map.Gbx");
        LoadMap(map);
        LoadImage(256, 256);
        Get<CheckBox>("BackupOriginalMap").Checked = false;

        ClickCustomPicture();

        AssertHoldsNewJpeg(File.ReadAllBytes(map));
        // The map and its JPEG backup; LoadImage has already deleted its PNG.
        Assert.Equal(2, Directory.GetFiles(dir).Length);

        // A second write reads the rewritten map, whose JPEG has another size.
        Get<NumericUpDown>("numericCompression").Value = 30;
        ClickCustomPicture();
        AssertHoldsNewJpeg(File.ReadAllBytes(map));
    }

    // The new map is laid out as a map built anew around the JPEG it holds, and that JPEG is the
    // red-over-blue custom image flipped to the stored orientation.
    void AssertHoldsNewJpeg(byte[] written)
    {
        // Map(empty) is 507 bytes: 17 of file header, 190 of user data, 300 of body. The JPEG
        // starts after 17 header bytes, 44 of count and chunk table, 82 of the first four chunks
        // and 23 of the thumbnail chunk's two ints and opening tag: 166.
        int jpegStart = Map(new byte[0]).Length - body.Length - 41;
        // What lies between that offset and the 41 trailing tag bytes plus the body is the JPEG.
        byte[] jpeg = written.Skip(jpegStart).Take(written.Length - body.Length - 41 - jpegStart).ToArray();
        // Equal bytes mean the length fields in the thumbnail chunk, the chunk table and the
        // header all match the new JPEG's size.
        Assert.Equal(Map(jpeg), written);
        using (var stored = Image.FromStream(new MemoryStream(jpeg)))
            AssertHalves(stored, Color.Blue, Color.Red);
    }

    // A map as the game lays it out: header, five header chunks whose last is the thumbnail
    // (its size entry has the top bit set), then the body.
    byte[] Map(byte[] jpeg)
    {
        var thumbnail = new MemoryStream();
        var t = new BinaryWriter(thumbnail);
        // Thumbnail chunk: the int 1, the JPEG length, the JPEG between Thumbnail.jpg tags, then a
        // Comments section holding a 0; 64 bytes plus the JPEG.
        t.Write(1);
        t.Write(jpeg.Length);
        t.Write(Encoding.ASCII.GetBytes("<Thumbnail.jpg>"));
        t.Write(jpeg);
        t.Write(Encoding.ASCII.GetBytes("</Thumbnail.jpg><Comments>"));
        t.Write(0);
        t.Write(Encoding.ASCII.GetBytes("</Comments>"));
        // The first four chunks are zero-filled, 82 bytes in all.
        byte[][] chunks = { new byte[57], new byte[4], new byte[9], new byte[12], thumbnail.ToArray() };

        var userData = new MemoryStream();
        var u = new BinaryWriter(userData);
        u.Write(chunks.Length);
        for (int i = 0; i < chunks.Length; i++)
        {
            u.Write(0x03043002 + i);
            // OR with int.MinValue sets bit 31 on the last size only; e.g. a 64-byte chunk gets
            // 0x80000040.
            u.Write(i == 4 ? chunks[i].Length | int.MinValue : chunks[i].Length);
        }
        foreach (byte[] chunk in chunks) u.Write(chunk);

        var file = new MemoryStream();
        var f = new BinaryWriter(file);
        f.Write(Encoding.ASCII.GetBytes("GBX"));
        f.Write((short)6);
        f.Write(Encoding.ASCII.GetBytes("BUCR"));
        f.Write(0x03043000);
        f.Write((int)userData.Length);
        f.Write(userData.ToArray());
        f.Write(body);
        return file.ToArray();
    }

    // The map's thumbnail is stored upside down: blue over red, shown as red over blue.
    string WriteMap(string name)
    {
        string path = Path.Combine(dir, name);
        // Halves seeds its noise with the width, so every 256-wide image gets the same noise.
        File.WriteAllBytes(path, Map(Jpeg(Halves(256, 256, Color.Blue, Color.Red))));
        return path;
    }

    void LoadMap(string path)
    {
        Get<OpenFileDialog>("openMap").FileName = path;
        Get<Button>("LoadMap").PerformClick();
    }

    void LoadImage(int width, int height)
    {
        string path = Path.Combine(dir, "Custom.png");
        Halves(width, height, Color.Red, Color.Blue).Save(path, ImageFormat.Png);
        Get<OpenFileDialog>("openCustomImage").FileName = path;
        Get<Button>("LoadImage").PerformClick();
        // Deleted after loading so that later file counts in dir see only maps and their backups.
        File.Delete(path);
    }

    void ClickCustomPicture()
    {
        // Clicking the custom picture is what writes the new map.
        Raise(Get<PictureBox>("pictureCustom"), "OnClick");
    }

    // Raises a control's event as a user's click or drag does, through its protected On… method.
    static void Raise(Control control, string onEvent)
    {
        // The method is found by name among the non-public instance methods of the control's
        // runtime type.
        control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    T Get<T>(string name)
    {
        return (T)Private(form, name);
    }

    static object Private(object owner, string field)
    {
        // Looks only at non-public instance fields of the runtime type; a wrong name gives a null
        // field and a NullReferenceException.
        return owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static IEnumerable<Control> All(Control parent)
    {
        // Depth first, each control after its own descendants; an empty Controls collection ends
        // the recursion.
        return parent.Controls.Cast<Control>().SelectMany(c => All(c).Concat(new[] { c }));
    }

    // Mono's file dialog makes image thumbnails on a thread that holds this lock while it waits on
    // the form's thread, and "Open" takes it too: the timer clicks only while it holds the lock.
    static object ThumbnailLock(Form dialog)
    {
        Control view = All(dialog).FirstOrDefault(c => c.GetType().Name == "MWFFileView");
        object creator = view == null ? null : Private(view, "thumbCreator");
        // Without a file view or thumbnail creator a new object is returned, which TryEnter always
        // gets, so message boxes are clicked at once.
        return creator == null ? new object() : Private(creator, "lockobject");
    }

    // Two halves, each with a little noise, so that the JPEG quality shows in the file's size.
    static Bitmap Halves(int width, int height, Color top, Color bottom)
    {
        var random = new Random(width);
        var bitmap = new Bitmap(width, height);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                // Rows above height / 2 take the top color: for 200 rows, rows 0 to 99.
                Color c = y < height / 2 ? top : bottom;
                // Red gives R from 216 to 255 and B 0, blue gives B from 216 to 255 and R 0, and G
                // is 0 to 39 in both.
                bitmap.SetPixel(x, y, Color.FromArgb(Math.Max(c.R - random.Next(40), 0), random.Next(40), Math.Max(c.B - random.Next(40), 0)));
            }
        return bitmap;
    }

    static byte[] Jpeg(Image image)
    {
        var stream = new MemoryStream();
        image.Save(stream, ImageFormat.Jpeg);
        return stream.ToArray();
    }

    static void AssertHalves(Image image, Color top, Color bottom)
    {
        var bitmap = new Bitmap(image);
        // Sampled in the middle column, 10 rows in from top and bottom, away from the seam where
        // JPEG blurs the halves together.
        Assert.Equal(top, Pure(bitmap.GetPixel(bitmap.Width / 2, 10)));
        Assert.Equal(bottom, Pure(bitmap.GetPixel(bitmap.Width / 2, bitmap.Height - 10)));
    }

    static Color Pure(Color c)
    {
        // Thresholds absorb noise and compression: e.g. (230, 20, 5) becomes Red. Any other color
        // is returned unchanged and fails the comparison showing its actual value.
        return c.R > 150 && c.B < 100 ? Color.Red : c.B > 150 && c.R < 100 ? Color.Blue : c;
    }
}
