namespace zunplex
{
    /// <summary>
    /// One song of the playlist, as the grid shows it and zunplex.xml keeps it.
    /// </summary>
    public class SongInfo
    {
        public SongInfo() { }

        public SongInfo(string fullSourcePath, int duration, int size)
        {
            FullSourcePath = fullSourcePath;
            Duration = duration;
            Size = size;
        }

        public string FullSourcePath { get; set; }
        public int Duration { get; set; }
        public int Size { get; set; }
        public string Status { get; set; }
        public string targetRelativePath { get; set; }
    }
}
