namespace Game.Main.Model
{
    /// <summary>
    /// A saved child link: the child's item index and its BaseItem.AttachType as an int.
    /// </summary>
    public class ChildNodeData
    {
        public uint index;
        public int attachType;

        public ChildNodeData(uint index, int attachType)
        {
            this.index = index;
            this.attachType = attachType;
        }
    }
}
