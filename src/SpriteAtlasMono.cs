/*
 * Returns sprites by atlas name and sprite name from atlases assigned in the inspector and keyed
 * by asset name in Awake. SetSprite puts the sprite on an Image and logs an error naming both
 * atlas and sprite when either is missing. GetImageSprite returns null for an unknown atlas
 * without logging.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

[SLua.CustomLuaClass]
public class SpriteAtlasMono : MonoBehaviour
{
    public List<SpriteAtlas> atlasList = new List<SpriteAtlas>();
    private Dictionary<string, SpriteAtlas> _atlasMap = new Dictionary<string, SpriteAtlas>();

    void Awake()
    {
        for (int i = 0; i < atlasList.Count; i++)
        {
            // Dictionary.Add throws on a repeated name, so two atlases with the same name stop the
            // indexing at the second.
            _atlasMap.Add(atlasList[i].name, atlasList[i]);
        }
    }

    private void OnDestroy()
    {
        atlasList.Clear();
        _atlasMap.Clear();
    }

    public void SetSprite(Image image, string atlasName, string spriteName)
    {
        if (_atlasMap.ContainsKey(atlasName))
        {
            Sprite tmpSprite = _atlasMap[atlasName].GetSprite(spriteName);
            if(tmpSprite != null)
            {
                image.sprite = tmpSprite;
            }
            else
            {
                Debug.LogError("SpriteAtlasMono未找到精灵：" + atlasName + "." + spriteName);
            }
        }
        else
        {
            Debug.LogError("SpriteAtlasMono未找到图集：" + atlasName + "." + spriteName);
        }
    }

    public Sprite GetImageSprite(string atlasName,string spriteName)
    {
        if (_atlasMap.ContainsKey(atlasName))
        {
            return _atlasMap[atlasName].GetSprite(spriteName);
        }

        return null;
    }
}
