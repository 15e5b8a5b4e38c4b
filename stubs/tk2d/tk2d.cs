// Stand-in for 2D Toolkit (tk2d): sprites keep their colour, scale, sprite id and sprite name;
// a button is pressed by the host (Press), which sends the button's message to its target
// object as the scene wires it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection: the names of its sprites, in id order. Sprites share one by default.</summary>
public class tk2dSpriteCollectionData
{
    public static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();
    public List<string> spriteNames = new List<string>();

    public int GetSpriteIdByName(string spriteName)
    {
        int id = spriteNames.IndexOf(spriteName);
        if (id < 0) { spriteNames.Add(spriteName); id = spriteNames.Count - 1; }
        return id;
    }

    public string NameOf(int id) => id >= 0 && id < spriteNames.Count ? spriteNames[id] : "";
}

public class tk2dBaseSprite : MonoBehaviour
{
    tk2dSpriteCollectionData collection;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int spriteId;

    public tk2dSpriteCollectionData Collection
    {
        get => collection ?? tk2dSpriteCollectionData.Shared;
        set => collection = value;
    }

    /// <summary>The name of the sprite shown now.</summary>
    public string CurrentSpriteName => Collection.NameOf(spriteId);

    public void SetSprite(string spriteName) => spriteId = Collection.GetSpriteIdByName(spriteName);
    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        spriteId = newSpriteId;
    }
    public int GetSpriteIdByName(string spriteName) => Collection.GetSpriteIdByName(spriteName);
    public string GetTextureName() => CurrentSpriteName;
}

public class tk2dSprite : tk2dBaseSprite { }

/// <summary>A tap target: Press sends messageName to targetObject while the button is enabled and active.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    /// <summary>Stand-in only: the host's tap on this button.</summary>
    public bool Press()
    {
        if (!enabled || !gameObject.activeInHierarchy || targetObject == null || messageName == "") return false;
        targetObject.SendMessage(messageName);
        return true;
    }
}
