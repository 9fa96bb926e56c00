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
        private static readonly AppendedLines phraseLines = new AppendedLines();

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
            phraseLines.SkipExisting(PhraseFile);
            timer = new Timer(state => Listen(), null, 200, 200);
        }

        private static void Listen()
        {
            foreach (string phrase in phraseLines.Read(PhraseFile).Select(l => l.ToLowerInvariant()).Where(grammar.Contains))
                Recognized?.Invoke(phrase);
        }
    }
}
