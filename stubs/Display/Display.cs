// Stand-in for the cockpit display, which these machines lack. It answers the upload of
// Form1.updateFlarmNet as the display does when it is switched on, and writes what it takes to a file.
// Run: mono Display.exe PORT OUTFILE
using System;
using System.IO;
using System.IO.Ports;

namespace RalleZo.Stubs
{
    public static class Display
    {
        public static void Main(string[] args)
        {
            SerialPort port = new SerialPort(args[0], 38400, Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.None;
            port.Open();
            // Switched on: send '>' every 200 ms until the program answers '<', then say '#'.
            port.ReadTimeout = 200;
            while (true)
            {
                try
                {
                    if (port.ReadByte() == '<') break;
                }
                catch (TimeoutException)
                {
                    port.Write(">");
                }
            }
            port.ReadTimeout = SerialPort.InfiniteTimeout;
            port.Write("#");

            byte[] image = new byte[256 * 65536];
            byte[] header = new byte[2];
            byte[] data = new byte[257];
            int pages = 0, end = 0;
            while (true)
            {
                Read(port, header);
                if (header[0] == 0xFF && header[1] == 0xFF) break;
                Read(port, data);
                byte sum = 0;
                for (int i = 0; i < 256; i++) sum += data[i];
                if (sum != data[256])
                {
                    port.Write("!");
                    break;
                }
                int offset = (header[0] * 256 + header[1]) * 256;
                Array.Copy(data, 0, image, offset, 256);
                end = Math.Max(end, offset + 256);
                ++pages;
                port.Write("#");
            }
            port.Close();

            using (FileStream output = File.Create(args[1])) output.Write(image, 0, end);
            Console.WriteLine(pages + " pages taken");
        }

        private static void Read(SerialPort port, byte[] buffer)
        {
            for (int done = 0; done < buffer.Length; )
                done += port.Read(buffer, done, buffer.Length - done);
        }
    } //class
} //namespace
