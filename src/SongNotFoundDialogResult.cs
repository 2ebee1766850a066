namespace zunplex
{
    /// <summary>
    /// The user's answer about one missing song.
    /// </summary>
    public class SongNotFoundDialogResult
    {
        public bool deleteSong;
        public bool quit;
        public bool doAlways;
    }
}
