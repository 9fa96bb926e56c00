// Part of the stand-ins: the lines appended to a text file since the last read, as the camera
// bus and the speech engine take their input.
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs
{
    internal sealed class AppendedLines
    {
        private long offset;

        /// <summary>
        /// Reads from now on only what is appended after the file's present end.
        /// </summary>
        public void SkipExisting(string fileName)
        {
            offset = File.Exists(fileName) ? new FileInfo(fileName).Length : 0;
        }

        /// <summary>
        /// The complete, non-empty lines written since the last read, trimmed; a file that
        /// became shorter is read from its start.
        /// </summary>
        public string[] Read(string fileName)
        {
            if (!File.Exists(fileName))
                return new string[0];
            string text;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (stream.Length < offset)
                    offset = 0;
                stream.Seek(offset, SeekOrigin.Begin);
                text = new StreamReader(stream).ReadToEnd();
            }
            text = text.Substring(0, text.LastIndexOf('\n') + 1);
            offset += Encoding.UTF8.GetByteCount(text);
            return text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }
    }
}
