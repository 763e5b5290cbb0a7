/*
 * Generic MonoBehaviour base that gives each subclass T one shared instance, found in the scene on
 * demand; CheckInstance keeps the first one and destroys the GameObjects of later duplicates.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	protected static T instance;

	public static T Instance
	{
		get
		{
			if(instance==null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if(instance==null)
				{
					Debug.LogWarning(typeof(T)+" is nothing");
					return null;
				}
			}
			return instance;
		}
	}

	protected bool CheckInstance()
	{
		if(instance==null)
		{
			instance=(T)this;
			return true;
		}else
		if(Instance==this)
		{
			return true;
		}
		Destroy(this.gameObject);
		return false;
	}
}
