namespace Game.Constant
{
    /// <summary>
    /// Zone ids beside the map ids 1-6: items riding in the elevator or the ambulance.
    /// </summary>
    public enum MapType
    {
        ELEVATOR = 101,
        AMBULANCE = 102
    }
}
