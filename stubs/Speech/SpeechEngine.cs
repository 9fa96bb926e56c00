// Stand-in for the speech recognition engine, which can't be had here: the phrases it
// "recognises" are lines typed into a text file (INPHOTO_VOICE, by default voice.txt in the
// user's inPhoto data folder), e.g.  echo capture >> ~/.config/inPhoto/voice.txt
// Only lines of the grammar it was started with count, and only those written after the start.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Stubs.Speech
{
    public static class SpeechEngine
    {
        private static string[] grammar = new string[0];
        private static Timer timer;
        private static long offset;

        /// <summary>
        /// A phrase of the grammar was recognised; raised on the engine's thread.
        /// </summary>
        public static event Action<string> Recognized;

        public static string PhraseFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("INPHOTO_VOICE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "inPhoto", "voice.txt");
            }
        }

        public static void Start(string[] phrases)
        {
            grammar = phrases;
            if (timer != null)
                return;
            offset = File.Exists(PhraseFile) ? new FileInfo(PhraseFile).Length : 0;
            timer = new Timer(state => Listen(), null, 200, 200);
        }

        private static void Listen()
        {
            if (!File.Exists(PhraseFile))
                return;
            string text;
            using (FileStream stream = new FileStream(PhraseFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (stream.Length < offset)
                    offset = 0;
                stream.Seek(offset, SeekOrigin.Begin);
                text = new StreamReader(stream).ReadToEnd();
            }
            int end = text.LastIndexOf('\n') + 1;
            offset += System.Text.Encoding.UTF8.GetByteCount(text.Substring(0, end));
            foreach (string phrase in text.Substring(0, end).Split('\n').Select(l => l.Trim().ToLowerInvariant()).Where(grammar.Contains))
                Recognized?.Invoke(phrase);
        }
    }
}
