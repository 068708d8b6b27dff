namespace Game.Constant
{
    /// <summary>
    /// Archive layers beside the literals 0 (scene), 1 (far), 9 (box) and 10 (ambulance template).
    /// A big ground item is kept in the shared storage save.
    /// </summary>
    public enum ItemLayerType
    {
        GROUND_BIG = 2
    }
}
