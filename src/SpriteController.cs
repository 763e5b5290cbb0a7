/*
 * Swaps the sprite of the SpriteRenderer, picking it by name or by index from the serialized
 * sprites list. Awake copies each sprite's name into a list at the same index, which Change
 * searches and GetNowSpriteNum matches against the shown sprite's name.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteController : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer unity_sprite;
    
    public List<Sprite> sprites;
    
    //スプライト名のリスト
    private List<string> name = new List<string>();

    void Awake()
    {
        for(int i = 0; i < sprites.Count; i++)
        {
            name.Add(sprites[i].name);
        }
    }

    /// <summary>
    /// スプライトを変更する。
    /// </summary>
    /// <param name="sprite_name">変更対象のスプライト名</param>
	public void Change (string sprite_name)
    {
        // The first matching name wins, and an unknown name leaves the sprite unchanged and only
        // logs.
        for(int i = 0;i < name.Count;i++)
        {

            if(name[i] == sprite_name)
            {
                unity_sprite.sprite = sprites[i];
                return;
            }
        }

        Debug.Log("Error: " + sprite_name + " is not.");
    }

    public void ChangeNum(int num)
    {
        // num is used directly as an index, so it must lie between 0 and sprites.Count - 1.
        unity_sprite.sprite = sprites[num];
    }

    public string GetNowSprite()
    {
        return unity_sprite.sprite.name;
    }

    public int GetNowSpriteNum()
    {
        for(int i = 0; i < name.Count; i ++)
        {
            if(name[i] == unity_sprite.sprite.name)
            {
                return i;
            }
        }
        return -1;
    }
}
