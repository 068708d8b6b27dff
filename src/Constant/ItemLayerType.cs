namespace Game.Constant
{
    /// <summary>
    /// Archive layers beside the literals 0 (scene), 1 (far) and 10 (ambulance template).
    /// GROUND_BIG is the storage box's layer 9: its items are kept in the shared storage save,
    /// which is what Scene.LoadModel reads back as the box contents.
    /// </summary>
    public enum ItemLayerType
    {
        GROUND_BIG = 9
    }
}
