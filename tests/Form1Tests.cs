using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalleZo.Stubs;
using Xunit;

namespace RalleZo.Tests
{
    public class Form1Tests
    {
        // Mono's OpenFileDialog can be created once per process only, so all tests share one Form1.
        // Its window lives on a thread that pumps messages, as the program's main thread does.
        private static readonly Form1 form = StartForm();

        private static Form1 StartForm()
        {
            Form1 started = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                started = new Form1();
                IntPtr window = started.Handle;
                ready.Set();
                Application.Run();
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            return started;
        }

        private static object Field(string name)
        {
            return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(string name, params object[] args)
        {
            typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static string Record(int type, byte[] data)
        {
            byte[] record = new byte[] { (byte)data.Length, 0, 0, (byte)type }.Concat(data).ToArray();
            byte check = (byte)(-record.Sum(b => b));
            return ":" + BitConverter.ToString(record).Replace("-", "") + check.ToString("X2");
        }

        // Writes data as a .bfn file behind a type 02 record for the 64 KB bank, in records of 16 bytes.
        private static string WriteBfn(int bank, byte[] data)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bfn");
            using (StreamWriter file = new StreamWriter(path))
            {
                file.WriteLine("#BFD_FN_1.0#");
                file.WriteLine(Record(2, new byte[] { (byte)(bank << 4), 0 }));
                for (int i = 0; i < data.Length; i += 16)
                    file.WriteLine(Record(0, data.Skip(i).Take(16).ToArray()));
                file.WriteLine(":00000001FF");
            }
            return path;
        }

        // Chooses the file as the dialog does.
        private static void Choose(string path)
        {
            ((OpenFileDialog)Field("openFileDialog1")).FileName = path;
            Call("openFileDialog1_FileOk", form, new CancelEventArgs());
        }

        // Clicks "Update Starten" for the port. Its handler waits in its MessageBox while the upload runs on.
        private static void StartUpdate(string port)
        {
            GetCom getcom = new GetCom();
            getcom.comboBox1.Text = port;
            typeof(Form1).GetField("getcom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, getcom);
            Thread click = new Thread(() => Call("buttonOpenFNet_Click", form, EventArgs.Empty));
            click.IsBackground = true;
            click.Start();
        }

        [Fact]
        public void ChoosingAFileCutsItIntoPagesWithHeaderAndChecksum()
        {
            // 257 whole pages and a part: lineAddress wraps after 256 pages into the next extAddress.
            // It replaces the pages of a file chosen before.
            byte[] data = new byte[257 * 256 + 10];
            new Random(7).NextBytes(data);
            Choose(WriteBfn(0, new byte[600]));
            Choose(WriteBfn(1, data));

            byte[][] pages = (byte[][])Field("pages");
            Assert.Equal(258, (int)Field("page"));
            for (int k = 0; k < 258; k++)
            {
                byte[] page = pages[k];
                byte[] expected = data.Skip(k * 256).Take(256).Concat(new byte[256]).Take(256).ToArray();
                Assert.Equal(1 + k / 256, page[0]);
                Assert.Equal(k % 256, page[1]);
                Assert.Equal(expected, page.Skip(2).Take(256).ToArray());
                Assert.Equal((byte)expected.Sum(b => b), page[258]);
            }
            Assert.True(((Button)Field("buttonOpenFNet")).Enabled);

            // A file cut off before its end record leaves nothing to upload. Its handler waits in
            // the error message.
            string cut = WriteBfn(0, new byte[600]);
            File.WriteAllLines(cut, File.ReadAllLines(cut).Take(20));
            Thread choose = new Thread(() => Choose(cut));
            choose.IsBackground = true;
            choose.Start();
            for (int i = 0; i < 100 && ((Button)Field("buttonOpenFNet")).Enabled; i++) Thread.Sleep(50);
            Assert.False(((Button)Field("buttonOpenFNet")).Enabled);
        }

        [Fact]
        public void UpdateStartenUploadsThePagesToTheDisplay()
        {
            // A file that fills all 1024 pages.
            byte[] data = new byte[1024 * 256];
            new Random(3).NextBytes(data);
            Choose(WriteBfn(0, data));

            // A serial line: a pair of pseudo-terminals, the program's end and the display's.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string program = Path.Combine(dir, "program"), display = Path.Combine(dir, "display");
            string image = Path.Combine(dir, "image");
            ProcessStartInfo line = new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + program + " pty,raw,echo=0,link=" + display);
            line.UseShellExecute = false;
            using (Process socat = Process.Start(line))
            {
                for (int i = 0; i < 100 && !(File.Exists(program) && File.Exists(display)); i++) Thread.Sleep(50);
                StartUpdate(program);
                Thread switchedOn = new Thread(() => Display.Main(new[] { display, image }));
                switchedOn.IsBackground = true;
                switchedOn.Start();
                bool done = switchedOn.Join(20000);
                socat.Kill();
                Assert.True(done);
            }

            Assert.Equal(data, File.ReadAllBytes(image));
        }

        [Fact]
        public void UpdateStartenOnAMissingPortShowsTheError()
        {
            Choose(WriteBfn(0, new byte[600]));
            StartUpdate(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // The upload waits in its error message; before, the process ended.
            Thread.Sleep(2000);
            Assert.True(((Thread)Field("updateFNThread")).IsAlive);
        }
    } //class
} //namespace
