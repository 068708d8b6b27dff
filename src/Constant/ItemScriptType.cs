namespace Game.Constant
{
    /// <summary>
    /// Script types that Game.Const.ItemScriptTypeConst lacks; a bag is kept in the shared storage
    /// save.
    /// </summary>
    public enum ItemScriptType
    {
        BAG = 178
    }
}
