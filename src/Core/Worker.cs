using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Tools;
using Mars.inPhoto.Core.Processors;
using Mars.inPhoto.PSShared;

namespace Mars.inPhoto.Core
{
    /// <summary>
    /// Takes the camera's live-view frames through the processors to NewResult, and the captured
    /// images through them to their target.
    /// </summary>
    public class Worker<TCameraInfo, TImageInfo> where TImageInfo : ImageInfo, new()
    {
        private readonly List<IProcessor<TImageInfo>> processors = new List<IProcessor<TImageInfo>>();
        private AbstractCamera camera;

        /// <summary>
        /// Held while a frame goes through the processors; hold it to change a processor.
        /// </summary>
        public object SyncRoot { get; } = new object();

        /// <summary>
        /// A processed live-view frame, raised on the camera's thread; the frame is disposed after.
        /// </summary>
        public event Action<Bitmap, TImageInfo> NewResult;

        public void SetCamera(AbstractCamera newCamera)
        {
            lock (SyncRoot)
            {
                if (camera != null)
                    camera.NewFrame -= CameraOnNewFrame;
                camera = newCamera;
                if (camera != null)
                    camera.NewFrame += CameraOnNewFrame;
            }
        }

        public void AddProcessor(IProcessor<TImageInfo> processor)
        {
            lock (SyncRoot)
                processors.Add(processor);
        }

        private void Process(Bitmap image, TImageInfo info, ProcessorMode modes)
        {
            lock (SyncRoot)
            {
                foreach (IProcessor<TImageInfo> processor in processors.Where(p => (p.Mode & modes) != 0))
                    processor.Process(image, info);
            }
        }

        private void CameraOnNewFrame(Bitmap frame)
        {
            TImageInfo info = new TImageInfo { FrameSize = frame.Size };
            Process(frame, info, ProcessorMode.Show | ProcessorMode.Detector);
            NewResult?.Invoke(frame, info);
            frame.Dispose();
        }

        /// <summary>
        /// Runs the capture processors on the captured file, then saves the image into the capture
        /// folder (Standalone) or hands it to the TWAIN source (Twain). False when the capture
        /// brought no image or it could not be delivered.
        /// </summary>
        public bool ProcessCaptured(string fileName, ApplicationMode mode, IWin32Window owner)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;
            try
            {
                using (Bitmap image = LoadBitmap(fileName))
                {
                    Process(image, new TImageInfo { FrameSize = image.Size }, ProcessorMode.Capture);
                    if (mode == ApplicationMode.Twain)
                        return UnmanagedUtilities.TransferImage(image) && Delete(fileName);
                    string folder = CaptureFolder;
                    Directory.CreateDirectory(folder);
                    image.Save(Path.Combine(folder, string.Format("IMG_{0:yyyyMMdd_HHmmss_fff}.jpg", DateTime.Now)), ImageFormat.Jpeg);
                }
                return Delete(fileName);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ExternalException)
            {
                MessageBox.Show(owner, e.Message);
                return false;
            }
        }

        /// <summary>
        /// The Core setting, or the user's pictures folder when it is empty.
        /// </summary>
        public static string CaptureFolder
        {
            get
            {
                string folder = Properties.Settings.Default.CaptureFolder;
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "inPhoto")
                    : folder;
            }
        }

        private static bool Delete(string fileName)
        {
            File.Delete(fileName);
            return true;
        }

        private static Bitmap LoadBitmap(string fileName)
        {
            // A copy, so that the file is not held open while it is deleted.
            using (Image image = Image.FromFile(fileName))
                return new Bitmap(image);
        }
    }
}
