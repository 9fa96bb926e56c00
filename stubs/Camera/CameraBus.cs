// Stand-in for the USB bus as the camera maker's SDK sees it: the simulated cameras attached to
// this computer. They are driven by lines appended to a control file (INPHOTO_CAMERAS, by default
// cameras.txt in the user's inPhoto data folder):
//   plug ID [old|basic|busy]  attach a camera (old: an unsupported older model; basic: no manual
//                          exposure; busy: held by another program, it can't be opened)
//   unplug ID              detach it
//   dial ID MODE           turn its mode dial to a ShootingMode code (0 auto, 1 manual, 2 Av, 3 Tv, 4 super macro, ...)
//   battery ID PERCENT|dc  its power
//   shoot ID               press its shoot button
//   fail ID fatal|mode|disk  make it fail: fatal error, wrong mode, disk full
// At start the file's plug, unplug, dial and battery lines are replayed; shoot and fail act only
// when written while the program runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Stubs.Camera
{
    public static class CameraBus
    {
        private static readonly List<SimulatedCamera> cameras = new List<SimulatedCamera>();
        private static Timer timer;
        private static readonly AppendedLines controlLines = new AppendedLines();

        public static string ControlFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("INPHOTO_CAMERAS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "inPhoto", "cameras.txt");
            }
        }

        /// <summary>
        /// Raised on the bus's thread for a camera just plugged in.
        /// </summary>
        public static event Action<SimulatedCamera> Attached;

        public static SimulatedCamera[] Cameras
        {
            get
            {
                lock (cameras)
                    return cameras.ToArray();
            }
        }

        /// <summary>
        /// Replays the control file, then watches it for new lines.
        /// </summary>
        public static void Start()
        {
            lock (cameras)
            {
                if (timer != null)
                    return;
                foreach (string line in controlLines.Read(ControlFile))
                    Execute(line, true);
                timer = new Timer(state => Poll(), null, 200, 200);
            }
        }

        private static void Poll()
        {
            string[] lines;
            lock (cameras)
                lines = controlLines.Read(ControlFile);
            foreach (string line in lines)
                Execute(line, false);
        }

        private static void Execute(string line, bool replay)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
                return;
            SimulatedCamera camera = Cameras.FirstOrDefault(c => c.Id == words[1]);
            string argument = words.Length > 2 ? words[2] : string.Empty;
            switch (words[0])
            {
                case "plug":
                    if (camera != null)
                        return;
                    camera = new SimulatedCamera(words[1], argument) { IsAttached = true };
                    lock (cameras)
                        cameras.Add(camera);
                    if (!replay)
                        Attached?.Invoke(camera);
                    return;
            }
            if (camera == null)
                return;
            switch (words[0])
            {
                case "unplug":
                    lock (cameras)
                        cameras.Remove(camera);
                    camera.Detach();
                    break;
                case "dial":
                    camera.Set(DeviceProperty.ShootingMode, int.Parse(argument));
                    break;
                case "battery":
                    camera.Set(DeviceProperty.Battery, argument == "dc" ? -1 : int.Parse(argument));
                    break;
                case "shoot":
                    if (!replay)
                        camera.PressShootButton();
                    break;
                case "fail":
                    if (!replay)
                        camera.Fail(argument == "mode" ? DeviceError.WrongMode : argument == "disk" ? DeviceError.DiskFull : DeviceError.Fatal);
                    break;
            }
        }
    }
}
