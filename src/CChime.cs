using System.Collections.Generic;
namespace チャイム専科
{
    // A chime that the program offers; List holds all of them.
    public class CChime
    {
        public static readonly List<CChime> List = new List<CChime>();

        public string Name { get; set; }
    }
}
