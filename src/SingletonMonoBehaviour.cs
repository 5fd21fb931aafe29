/*
 * Generic base that finds the scene object of type T on first use; in Awake, any other object of
 * that type is destroyed along with its GameObject. ShareInstance<TP> casts csGameManager's stored
 * instance, not T's.
 */
using UnityEngine;

[System.Serializable]
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
 
    private static T instance;
    protected static T getInstance { get { return instance; } }
 
    public static T Instance {
        get {
            if (instance == null) {
                instance = (T) FindObjectOfType (typeof(T));  
                // Logs an error and returns null when no object of T is found.
                if (instance == null) {
                    Debug.LogError (typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }
	
	protected virtual void Awake() {
		CheckInstance();
	}
	
	protected bool CheckInstance() {
		
		if( this==Instance ) {
			return true;
		}
		
		Destroy(this);
		
		Destroy(this.gameObject);
		return false;
	}
	public static T ShareInstance() {
		return getInstance;
	}
	public static TP ShareInstance<TP>() where TP : class {
		return csGameManager.getInstance as TP;
	}
}
