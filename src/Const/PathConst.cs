/*
 * Path prefixes for asset folders, all lowercase with a trailing slash so a file name can be
 * appended directly. They are static fields rather than const, so code can reassign them.
 */
namespace Game.Const
{
    public class PathConst
    {
        public PathConst()
        {
        }

        public static string UI = "assets/ui/";

        public static string EFFECT = "assets/effect/";

        public static string MODEL = "prefabs/model/";

        public static string AUDIO = "prefabs/audio/";

        public static string CONFIG = "prefabs/config/";

        public static string ORIGAMI = "prefabs/origami/";

        public static string PUZZLE = "prefabs/puzzle/";
    }
}
