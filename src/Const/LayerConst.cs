/*
 * Unity layer indices used for scene objects and hit tests. 0 and 5 are Unity's built-in Default
 * and UI layers. 8 to 15 are user layers and must match the project's layer settings. A mask needs
 * 1 << index.
 */
namespace Game.Const
{

    public class LayerConst
    {
        //默认层
        public const int DEFAULT = 0;
        //UI层
        public const int UI = 5;
        //场景图片地板层
        public const int GROUND = 8;
        //图片照片层
        public const int ITEM = 9;
        //图片定位层
        public const int PLATFORM = 10;
        //图片定位检测层
        public const int PLATFORM_CHECK_AREA = 11;
        //图片组件层
        public const int ITEM_COMPONENT = 12;
        //图片存储盒层
        public const int STORAGE_BOX = 13;
        //图片存储盒按钮层
        public const int STORAGE_BOX_BTN = 14;
        //点击检测层
        public const int ITEM_CHECK_AREA = 15;

    }



}
