using System.Collections.Generic;

namespace zunplex
{
    /// <summary>
    /// The songs read from a playlist; after a transfer it is written into the target as
    /// zunplex.xml with the zpl and the folder mode and number used.
    /// </summary>
    public class SongInfoList
    {
        public List<SongInfo> list = new List<SongInfo>();
        public string zplOriginPath;
        public int OneOfFiveSetting;
        public decimal FolderPathAmount;
    }
}
