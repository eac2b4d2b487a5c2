using UnityEngine;

/// <summary>
/// Puts bag icons (heroes, chips, items, equipment) on sprites from the bag atlas.
/// </summary>
public class KitBagAtlasManager : MonoBehaviour
{
    public static KitBagAtlasManager Instance;

    /// <summary>
    /// Atlas that holds every bag icon; when empty the sprite keeps its own atlas.
    /// </summary>
    public UIAtlas kitBagAtlas;

    void Awake()
    {
        Instance = this;
    }

    public void SetSprite(UISprite sprite, string spriteName)
    {
        if (kitBagAtlas != null)
        {
            sprite.atlas = kitBagAtlas;
        }
        sprite.spriteName = spriteName;
    }
}
