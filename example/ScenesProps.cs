/*
 * Builds the pickup templates and the boxes that hold them. Each pickup builder calls Prefab, so
 * its object lands under the inactive template root with a rigidbody, a collider and, for some, an
 * Animator and a SmartRectCollider2D. It then gets a sprite named after it and its script.
 * BuildBox makes a live box in the scene and calls all five builders, so every box gets its own
 * fresh set of templates.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;

/// <summary>
/// Prefab templates of the pickups, and the boxes that hand them out.
/// </summary>
public static partial class Scenes
{
    public static GameObject CoinPrefab()
    {
        GameObject coin = Prefab("Coin", typeof(Rigidbody2D), typeof(CircleCollider2D));
        coin.tag = Tags.Coins;
        Renderer(coin, 0.5f, 0.5f);
        coin.AddComponent<Coins>();
        return coin;
    }

    public static GameObject MushroomPrefab()
    {
        // Of these templates only the mushroom has an Animator; Program plays its Run state and
        // sets the ray contacts of its SmartRectCollider2D.
        GameObject mushroom = Prefab("Mushroom", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SmartRectCollider2D));
        Renderer(mushroom);
        mushroom.AddComponent<Mushroom>().walkSpeed = 2f;
        return mushroom;
    }

    public static GameObject FlowerPrefab()
    {
        GameObject flower = Prefab("Flower", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SmartRectCollider2D));
        Renderer(flower);
        flower.AddComponent<Flower>();
        return flower;
    }

    public static GameObject InvincibleStarPrefab()
    {
        GameObject star = Prefab("InvincibleStar", typeof(Rigidbody2D), typeof(PolygonCollider2D));
        star.tag = Tags.InvincibleStar;
        Renderer(star);
        star.AddComponent<InvincibleStar>().horizontalSpeed = 3f;
        return star;
    }

    public static GameObject ReviveMushroomPrefab()
    {
        GameObject mushroom = Prefab("ReviveMushroom", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SmartRectCollider2D));
        Renderer(mushroom);
        mushroom.AddComponent<ReviveMushroom>();
        return mushroom;
    }

    /// <summary>A box of the given type at the position, with every reward template set.</summary>
    public static Box BuildBox(BoxType type, Vector3 position)
    {
        // The object takes the enum value's name, so a box's name shows its type.
        GameObject go = Make(type.ToString());
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        Renderer(go);
        Box box = go.AddComponent<Box>();
        box.boxType = type;
        box.coin = CoinPrefab();
        box.mushroom = MushroomPrefab();
        box.flower = FlowerPrefab();
        box.invincibleStar = InvincibleStarPrefab();
        box.reviveMushroom = ReviveMushroomPrefab();
        // An empty array rather than null.
        box.Enemys = new GameObject[0];
        box.hardBoxSprite = Blank("HardBox");
        return box;
    }
}
