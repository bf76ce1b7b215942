using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named set of sprites, looked up by sprite name once InitializeDictionary has run.
/// </summary>
[System.Serializable]
public class SpriteSetData
{
    public string setName;
    public List<Sprite> sprites;
    public Dictionary<string, Sprite> partsD = new Dictionary<string, Sprite>();

    public void InitializeDictionary()
    {
        foreach (Sprite s in sprites)
        {
            partsD[s.name] = s;
        }
    }
}
