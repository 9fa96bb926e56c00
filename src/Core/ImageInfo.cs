namespace Mars.inPhoto.Core
{
    /// <summary>
    /// What the worker knows of one live-view frame besides its pixels.
    /// </summary>
    public class ImageInfo
    {
        public System.Drawing.Size FrameSize { get; set; }
    }
}
