/*
 * Turns a chosen .bfn text file into 256-byte pages held in memory, then sends those pages over a
 * serial port. At load the user picks a port in a GetCom dialog. A successful parse fills pages,
 * sets page to the number of pages, and enables the start button. That button builds serialPort1
 * and runs updateFlarmNet on a background thread. Parser and uploader share pages and page, so the
 * upload always sends the result of the last parse.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Threading;

namespace RalleZo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each 259-byte page holds a two-byte address at 0 and 1, 256 data bytes at 2 to 257, and
        /// a checksum at 258. File data can fill 1024 slots, and the extra slot holds the 0xFF 0xFF
        /// end marker that the upload writes after the last page.
        /// </summary>
        private byte[][] pages = new byte[1025][];
        private StreamReader inputFile;
        private int page;
        private Thread updateFNThread;
        private GetCom getcom;

        public Form1()
        {
            // Lets updateFlarmNet set progressBar1 from its worker thread without the cross-thread
            // exception WinForms otherwise raises.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            openFileDialog1.Filter = "Butterfly FlarmNet Dateien (*.bfn)|*.bfn";
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            for (int i = 0; i < pages.Length; i++) pages[i] = new byte[259];
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            getcom = new GetCom();
            try
            {
                string[] _ports = SerialPort.GetPortNames();
                Array.Sort(_ports);
                foreach (string _port in _ports) getcom.comboBox1.Items.Add(_port);
                // With no ports the array is empty, so _ports[0] throws, the catch shows the error
                // and the program ends.
                getcom.comboBox1.Text = _ports[0];
            }
            catch (Exception)
            {
                MessageBox.Show("Error: Reading COM ports!", Text);
                Environment.Exit(0);
            }

            // The dialog is modal, so loading waits here until a port is chosen in
            // getcom.comboBox1, which buttonOpenFNet_Click reads later.
            getcom.ShowDialog();
        }

        private void updateFlarmNet()
        {
            byte[] request = { (byte)'<' };
            try { serialPort1.Open(); }
            catch (Exception u)
            {
                MessageBox.Show("Error: " + u.Message, Text);
                Environment.Exit(0);
            }
            serialPort1.ReadTimeout = 2000;
            serialPort1.DiscardInBuffer();
            bool acknowledged = false;
            do
            {
                // Waits with no limit for '>': timeouts are swallowed and the read repeats, and on
                // '>' a single '<' is sent back.
                while (true)
                {
                    try
                    {
                        if (serialPort1.ReadByte() == '>')
                        {
                            serialPort1.Write(request, 0, 1);
                            break;
                        }
                    }
                    catch (Exception) { }
                }

                // Waits for '#' as the reply; a read timeout after 2000 ms leaves acknowledged
                // false, so the outer loop goes back to waiting for '>'.
                while (true)
                {
                    try
                    {
                        if (serialPort1.ReadByte() == '#')
                        {
                            acknowledged = true;
                            break;
                        }
                    }
                    catch (Exception) { break; }
                }
            } while (!acknowledged);
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Maximum = page;
            progressBar1.Value = 0;
            try
            {
                int index = 0;
                // The slot after the last page gets 0xFF 0xFF as its address, and the loop sends
                // it as a lone two-byte record to end the transfer.
                pages[page][0] = 0xFF;
                pages[page][1] = 0xFF;
                while (true)
                {
                    // Set on the window's own thread: under Mono, a page-by-page update from this
                    // thread races the painting and breaks the upload of a long file.
                    progressBar1.Invoke((MethodInvoker)delegate { progressBar1.Value = index; });
                    // Each page is sent as its two address bytes, then 257 bytes of data and
                    // checksum, and the reply must be '#' before the next page; any other byte
                    // ends the program.
                    serialPort1.Write(pages[index], 0, 2);
                    if (pages[index][0] == 0xFF && pages[index][1] == 0xFF) break;
                    serialPort1.Write(pages[index++], 2, 257);
                    if (serialPort1.ReadByte() != '#')
                    {
                        MessageBox.Show("Error : Data upload" + ".\nPlease restart this program\nand Your Butterfly Display!", Text);
                        Environment.Exit(0);
                    }
                }
                try { serialPort1.Close(); }
                catch (Exception) { }
                progressBar1.Value = progressBar1.Maximum;
            }
            catch (Exception u)
            {
                MessageBox.Show("Error: " + u.Message, Text);
                Environment.Exit(0);
            }

            if (MessageBox.Show("Update erfolgreich abgeschlossen.",
                Text,MessageBoxButtons.OK,MessageBoxIcon.Information) == DialogResult.OK)
            {
                Application.Exit();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Before any upload updateFNThread is null, and that exception is swallowed like those
            // from closing a port or file that was never opened.
            try { if (updateFNThread.IsAlive) updateFNThread.Abort(); }
            catch (Exception) { }
            try { serialPort1.Close(); }
            catch (Exception) { }
            try { inputFile.Close(); }
            catch (Exception) { }
            Application.Exit();
        }

        private void buttonChooseFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.ShowDialog();
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                inputFile = new StreamReader(openFileDialog1.FileName);
                // Only names containing .BFN, in any case, are accepted, and the first line must
                // carry the header tag.
                if (openFileDialog1.FileName.ToUpper().Contains(".BFN"))
                {
                    string line = inputFile.ReadLine();
                    if (!line.Contains("#BFD_FN_1.0#"))
                    {
                        MessageBox.Show("FEHLER: Ungültige FlarmNet Datei!!", Text);
                        inputFile.Close();
                        return;
                    }
                    byte extAddress = 0, lineAddress = 0x0, lineCheckSum = 0;
                    byte data;
                    bool exit = false, endRecord = false;
                    int inArrayIndex = 0;
                    // A new file replaces the pages of a file chosen before.
                    page = 0;
                    buttonOpenFNet.Enabled = false;
                    do
                    {
                        // A file that ends without the end record makes line null, so StartsWith
                        // throws and the outer catch reports the file error.
                        line = inputFile.ReadLine();
                        if (line.StartsWith(":00000001FF"))
                        {
                            endRecord = true;
                        }
                        else
                        {
                            // Characters 7 and 8 hold the record type. 02 sets the high address
                            // byte from the single hex digit at 9 and restarts the low byte at 0.
                            // 00 carries data whose byte count is the hex pair at 1 and 2, so a
                            // count of 10 means 16 bytes read from 32 characters starting at 9.
                            // Other types are skipped, and characters 3 to 6 are not used.
                            if (line.Substring(7, 2).Equals("02"))
                            {
                                extAddress = Convert.ToByte(line.Substring(9, 1), 16);
                                lineAddress = 0;
                            }
                            else
                            {
                                if (line.Substring(7, 2).Equals("00"))
                                {
                                    string data00 = line.Substring(9, Convert.ToInt32(line.Substring(1, 2), 16) * 2);
                                    for (int i = 0; i < data00.Length; i += 2)
                                    {
                                        data = Convert.ToByte(data00.Substring(i, 2), 16);
                                        pages[page][inArrayIndex + 2] = data;
                                        // The checksum is the byte sum of the page's data and
                                        // wraps modulo 256: 0x80 plus 0x90 leaves 0x10.
                                        lineCheckSum += data;
                                        ++inArrayIndex;
                                        if (inArrayIndex == 256)
                                        {
                                            pages[page][258] = lineCheckSum;
                                            lineCheckSum = 0;
                                            inArrayIndex = 0;
                                            pages[page][0] = extAddress;
                                            // Pages get consecutive addresses, and when the low
                                            // byte wraps to 0 the high byte rises, so 0x03/0xFF is
                                            // followed by 0x04/0x00. Parsing stops at 1024 pages
                                            // or when the high byte wraps past 0xFF.
                                            pages[page][1] = lineAddress++;
                                            ++page;
                                            if (page == 1024) exit = true;
                                            if (lineAddress == 0)
                                            {
                                                ++extAddress;
                                                if (extAddress == 0) exit = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (endRecord)
                        {
                            // The partial page is padded with zeros and stored even when it is
                            // empty, so data ending exactly on a page boundary still gets an
                            // all-zero final page.
                            while (inArrayIndex < 256)
                            {
                                pages[page][inArrayIndex + 2] = 0x00;
                                ++inArrayIndex;
                            }
                            pages[page][258] = lineCheckSum;
                            pages[page][0] = extAddress;
                            pages[page][1] = lineAddress++;
                            ++page;
                            exit = true;
                        }
                    } while (!exit);
                }
                else
                {
                    MessageBox.Show("FEHLER: Ungültige FlarmNet Datei!", Text);
                    inputFile.Close();
                    return;
                }
                inputFile.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("FEHLER: Kann Datei nicht öffnen!", Text);
                try { inputFile.Close(); }
                catch (Exception) { }
                return;
            }
            // The start button is enabled only here, after a parse reaches its end.
            buttonOpenFNet.Enabled = true;
        }

        private void buttonOpenFNet_Click(object sender, EventArgs e)
        {
            // A new port is built on each click from the name chosen at load, using 38400 baud, 8
            // data bits, no parity, one stop bit and no handshake.
            serialPort1 = new SerialPort(getcom.comboBox1.Text, 38400, Parity.None, 8, StopBits.One);
            serialPort1.Handshake = Handshake.None;
            try { if (serialPort1.IsOpen) serialPort1.Close();  } catch (Exception) {}
            updateFNThread = new Thread(updateFlarmNet);
            updateFNThread.IsBackground = true;
            updateFNThread.Start();
            buttonOpenFNet.Enabled = false;
            buttonChooseFile.Enabled = false;
            // The marquee runs while the worker waits for the handshake, and updateFlarmNet
            // switches the bar to Continuous once '#' arrives.
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Value = 2;
            progressBar1.MarqueeAnimationSpeed = 100;

            // The worker is already waiting for '>' on the port while this prompt is shown.
            MessageBox.Show("Bitte schalten Sie das Display jetzt ein.", Text);
        }
    } //class
} //namespace
