/*
 * Base class for MonoBehaviours that gives each subclass a static Instance, found in the scene the
 * first time it is needed. In Awake, any component that is not that instance destroys itself.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

    protected static T s_instance;

    public static T Instance {
        get {
            if (s_instance == null) {
                // The result is cached in s_instance. If nothing is found, the error is logged,
                // null is returned, and the search is repeated on the next access.
                s_instance = (T)FindObjectOfType(typeof(T));

                if (s_instance == null) {
                    Debug.LogError(typeof(T) + " is nothing");
                }
            }
			return s_instance;
        }
    }

	// Awakeを定義したい場合はオーバーライドして下さい
	protected void Awake()
	{
		CheckInstance();
	}

	/// <summary>
	/// 既に同シーンにインスタンスが存在するかをチェック
	/// </summary>
	/// <returns><c>true</c> if check instance; otherwise, <c>false</c>.
	protected bool CheckInstance()
	{
		var instance = SingletonMonoBehaviour<T>.Instance;

		if(this == instance) {
			return true;
		}

		// Destroys only this component, not its GameObject.
		Destroy(this);
		return false;
	}
}
