/*
 * Gives each component type T one shared instance. The first read of Instance searches the loaded
 * objects with FindObjectOfType and caches the result, and it logs an error if none is found.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour{
	
	private static T instance;
	
  /// <summary>
  /// This class's behavioral instance is referenced.
  /// </summary>
	public static T Instance{
		get{
			if(instance == null){
				instance = (T)FindObjectOfType(typeof(T));

				if(instance == null){
          Debug.LogError (typeof(T) + "is nothing");
				}
			}

			return instance;
		}
	}
}
