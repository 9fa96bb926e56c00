using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
    /// <summary>
    /// The links with other processes: the single-instance check and the TWAIN data source, a
    /// socket on 127.0.0.1 (port: app setting TwainPort). A TWAIN host connects and sends lines:
    /// OPEN, CLOSE, FOREGROUND; the source sends "IMAGE length" followed by a PNG image, and
    /// HIDDEN when the window was hidden.
    /// </summary>
    public static class UnmanagedUtilities
    {
        private static readonly object syncRoot = new object();
        private static TcpListener listener;
        private static TcpClient host;
        private static Thread listenerThread;

        /// <summary>
        /// Raised off the UI thread when the TWAIN source is opened by a host.
        /// </summary>
        public static event EventHandler OnOpenDS;

        /// <summary>
        /// Raised off the UI thread when the TWAIN host closes the source.
        /// </summary>
        public static event EventHandler OnCloseDS;

        /// <summary>
        /// Raised off the UI thread when the TWAIN host asks for the window.
        /// </summary>
        public static event EventHandler OnGoToForeground;

        public static int TwainPort { get; set; } = int.Parse(ConfigurationManager.AppSettings["TwainPort"] ?? "47811");

        /// <summary>
        /// True when another instance holds the program's port; otherwise this one takes it.
        /// </summary>
        public static bool IsAppAlreadyRunning(string name)
        {
            lock (syncRoot)
            {
                if (listener != null)
                    return false;
                try
                {
                    listener = new TcpListener(IPAddress.Loopback, TwainPort);
                    listener.Start();
                    return false;
                }
                catch (SocketException)
                {
                    listener = null;
                    return true;
                }
            }
        }

        public static void StartTWAINListener()
        {
            if (IsAppAlreadyRunning(null))
                return;
            listenerThread = new Thread(Listen) { IsBackground = true, Name = "TWAIN listener" };
            listenerThread.Start();
        }

        public static void StopTWAINListener()
        {
            lock (syncRoot)
            {
                if (listener != null)
                    listener.Stop();
                listener = null;
                if (host != null)
                    host.Close();
                host = null;
            }
        }

        private static void Listen()
        {
            TcpListener current = listener;
            while (true)
            {
                TcpClient client;
                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                lock (syncRoot)
                    host = client;
                Serve(client);
            }
        }

        /// <summary>
        /// One host at a time; a host that goes away with the source open closes it.
        /// </summary>
        private static void Serve(TcpClient client)
        {
            bool open = false;
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    switch (line.Trim().ToUpperInvariant())
                    {
                        case "OPEN":
                            open = true;
                            OnOpenDS?.Invoke(null, EventArgs.Empty);
                            break;
                        case "CLOSE":
                            open = false;
                            OnCloseDS?.Invoke(null, EventArgs.Empty);
                            break;
                        case "FOREGROUND":
                            OnGoToForeground?.Invoke(null, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            lock (syncRoot)
            {
                if (host == client)
                    host = null;
            }
            client.Close();
            if (open)
                OnCloseDS?.Invoke(null, EventArgs.Empty);
        }

        private static bool Send(string line, byte[] data = null)
        {
            lock (syncRoot)
            {
                if (host == null)
                    return false;
                try
                {
                    NetworkStream stream = host.GetStream();
                    byte[] header = Encoding.ASCII.GetBytes(line + "\n");
                    stream.Write(header, 0, header.Length);
                    if (data != null)
                        stream.Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Hands a captured image to the TWAIN host; false when no host is connected.
        /// </summary>
        public static bool TransferImage(Image image)
        {
            using (MemoryStream png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                return Send("IMAGE " + png.Length, png.ToArray());
            }
        }

        /// <summary>
        /// Tells the TWAIN source that the window was hidden.
        /// </summary>
        public static void NotifyDSClose()
        {
            Send("HIDDEN");
        }

        public static void BringAppToFront(IntPtr handle)
        {
            Form form = Control.FromHandle(handle) as Form;
            if (form == null)
                return;
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.BringToFront();
            form.Activate();
        }
    }
}
