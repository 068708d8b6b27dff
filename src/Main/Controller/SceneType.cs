namespace Game.Main.Controller
{
    /// <summary>
    /// SCENE_n equals map id n.
    /// </summary>
    public enum SceneType
    {
        MAIN_VIEW = -2,
        MAP_VIEW = -1,
        SCENE_1 = 1,
        SCENE_2 = 2,
        SCENE_3 = 3,
        SCENE_4 = 4,
        SCENE_5 = 5,
        SCENE_6 = 6
    }
}
