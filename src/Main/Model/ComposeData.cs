namespace Game.Main.Model
{
    /// <summary>
    /// One compose rule: id1 together with id2 gives id3.
    /// </summary>
    public class ComposeData
    {
        public string id1;
        public string id2;
        public string id3;
    }
}
