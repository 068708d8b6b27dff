/*
 * Z positions and spacings for layering scene objects. One ITEM_GAP equals 100 ITEM_INSIDE_GAP
 * steps, and ITEM_INSIDE_EFC equals 40 inside steps. DRAG_ITEM, at -5, is lower than every other
 * value here.
 */
namespace Game.Const
{
    public class ZAxisConst
    {
        //场景物体之间的距离
        public const float ITEM_GAP = 0.001f;
        //场景物体里面的间隔
        public const float ITEM_INSIDE_GAP = 0.00001f;
        //魔术师换衣服效果
        public const float ITEM_INSIDE_EFC = 0.0004f;
        //拖拽物体z轴
        public const float DRAG_ITEM = -5f;
        //拖拽物体相对于角色z轴
        public const float DRAG_ITEM_GAP = 0.001f;
        //场景层的z深度
        public const float SCENE_LAYER_Z = 0.0f;
        //场景纹理的z深度
        public const float SCENE_LAYER_TEXTURE_Z = 5f;
        //弹窗层的z深度
        public const float DIST_LAYER_Z = 6f;
        //存储盒的z深度
        public const float STORAGE_BOX_Z = -1f;

    }
}
