/*
 * Lazily created singleton that loads a SpriteAtlas from Resources by name on every LoadSprite
 * call and returns the named sprite from it. The atlas loaded last is kept in m_spriteAtlas.
 */
using UnityEngine;
using UnityEngine.U2D;

public class MyAtlasManager
{
    private static MyAtlasManager _instance;
    private SpriteAtlas m_spriteAtlas;
    public SpriteAtlas m_atlasHeroIcon; 

    public static MyAtlasManager Instance()
    {
        if (_instance == null)
        { 
            _instance = new MyAtlasManager();
        }
        return _instance;
    }

    private T LoadResouceOfType<T>(string _resPath) where T : Object
    {
        return Resources.Load<T>(_resPath);
    }

    public Sprite LoadSprite(string _atlasName,string _spriteName)
    {
        m_spriteAtlas = LoadResouceOfType<SpriteAtlas>(_atlasName);
        return m_spriteAtlas.GetSprite(_spriteName);
    }

}
