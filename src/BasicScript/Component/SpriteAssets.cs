using UnityEngine;

namespace BasicScript.Component
{
    /// <summary>
    /// The sprites an item swaps between, found by name.
    /// </summary>
    public class SpriteAssets : MonoBehaviour
    {
        public Sprite[] sprites;

        public Sprite GetSprite(string name)
        {
            if (sprites != null)
            {
                for (int i = 0; i < sprites.Length; i++)
                {
                    if (sprites[i] != null && sprites[i].name == name)
                        return sprites[i];
                }
            }
            return null;
        }
    }
}
