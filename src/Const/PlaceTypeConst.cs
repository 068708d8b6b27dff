/*
 * Integer place types, where 0 means none. CHARACTER, at 1024, sits far above the small values.
 */
namespace Game.Const
{
    /// <summary>
    /// PlaceType类型
    /// </summary>
    public class PlaceTypeConst
    {
        public const int NULL = 0;

        public const int NORMAL = 1;

        public const int TOPS = 3;

        public const int PANTS = 5;

        public const int ELEMENT = 9;

        //角色专用
        public const int CHARACTER = 1024;
    }
}
