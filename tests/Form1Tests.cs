using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalleZo;
using Xunit;

namespace RalleZo.Tests
{
    public class Form1Tests
    {
        // Mono's OpenFileDialog can be created once per process only, so all tests share one Form1,
        // and its page counter runs on across the files they choose, as in the program.
        private static readonly Form1 form = new Form1();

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

        // Chooses the file as the dialog does, and returns the index of its first page.
        private static int Choose(string path)
        {
            int first = (int)Field("page");
            ((OpenFileDialog)Field("openFileDialog1")).FileName = path;
            Call("openFileDialog1_FileOk", form, new CancelEventArgs());
            return first;
        }

        [Fact]
        public void ChoosingAFileCutsItIntoPagesWithHeaderAndChecksum()
        {
            // 257 whole pages and a part: lineAddress wraps after 256 pages into the next extAddress.
            byte[] data = new byte[257 * 256 + 10];
            new Random(7).NextBytes(data);
            int first = Choose(WriteBfn(1, data));

            byte[][] pages = (byte[][])Field("pages");
            Assert.Equal(first + 258, (int)Field("page"));
            for (int k = 0; k < 258; k++)
            {
                byte[] page = pages[first + k];
                byte[] expected = data.Skip(k * 256).Take(256).Concat(new byte[256]).Take(256).ToArray();
                Assert.Equal(1 + k / 256, page[0]);
                Assert.Equal(k % 256, page[1]);
                Assert.Equal(expected, page.Skip(2).Take(256).ToArray());
                Assert.Equal((byte)expected.Sum(b => b), page[258]);
            }
            Assert.True(((Button)Field("buttonOpenFNet")).Enabled);
        }
    } //class
} //namespace
