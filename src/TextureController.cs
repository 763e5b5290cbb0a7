/*
 * Switches the main texture of one Material, picking it by name or by index from the textures
 * list. Awake builds a list of texture names at matching indexes for the name lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureController : MonoBehaviour
{
    [SerializeField]
    private Material unity_material;
    
    public List<Texture> textures;
    
    //テクスチャ名のリスト
    private List<string> name = new List<string>();

    void Awake()
    {
        for(int i = 0; i < textures.Count; i++)
        {
            name.Add(textures[i].name);
        }
    }

    /// <summary>
    /// テクスチャを変更する。
    /// </summary>
    /// <param name="texture_name">変更対象のテクスチャ名</param>
	public void Change (string texture_name)
    {
        for(int i = 0;i < name.Count;i++)
        {
            if(name[i] == texture_name)
            {
                unity_material.mainTexture = textures[i];
                return;
            }
        }

        Debug.Log("Error: " + texture_name + " is not.");
    }

    public void ChangeNum(int num)
    {
        // num is used directly as an index, so it must lie between 0 and textures.Count - 1.
        unity_material.mainTexture = textures[num];
    }

    public string GetNowTexture()
    {
        return unity_material.mainTexture.name;
    }

    public int GetNowTextureNum()
    {
        for(int i = 0; i < name.Count; i ++)
        {
            // Matching is by name, so a texture set from outside this list gives -1, and one
            // sharing an earlier entry's name gives that earlier index.
            if(name[i] == unity_material.mainTexture.name)
            {
                return i;
            }
        }
        return -1;
    }
}
