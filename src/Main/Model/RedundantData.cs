namespace Game.Main.Model
{
    public class RedundantData
    {
        /// <summary>
        /// CreateIndex: drop the index from a parent's createIndexs; CreateParentIndex: clear a
        /// child's createParentIndex.
        /// </summary>
        public enum DataType
        {
            CreateIndex,
            CreateParentIndex
        }
    }
}
