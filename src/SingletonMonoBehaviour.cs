/*
 * Base component that registers the first awakened T as a singleton that lasts across scene loads
 * and destroys the GameObject of any later duplicate. Subclasses that override Awake must call the
 * base version to register.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : class
{
	//ここにシングルトンなインスタンス変数を置く
	static T instance;
	
	public static T Instance { get { return instance; } }
	
	//初回起動時にシングルトンの必要があるか確認、シングルトンなら諸々の処理
	protected virtual void Awake ()
	{
		Debug.Log (GetType ().Name + ".Awake");//処理のデバッグ用

		if (instance != null && this as T != instance) {
			Debug.LogWarning ("Destory for SingletonMonoBehaviour");//シーンの切り替え時などにシングルトンが重複する事があるので、そういった時にインスタンスを削除&警告を出して経緯をチェックできるようにする
			Destroy (gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad (gameObject);

	}
		
	//何もしないメソッド。シングルトンのコードから呼び出すことによって、モノビヘイビアがシングルトンかどうかチェックできる
	public void Idle ()
	{

	}
	
	public void Test ()
	{
		if (instance == null) {
			// With nothing registered, an existing T in the scene is adopted first; only if none
			// is found is a GameObject named after the type created with T added to it.
			instance = FindObjectOfType (typeof(T)) as T;
			
			if (instance == null) {
				string className = typeof(T).FullName;
				
				GameObject managerObject;
				managerObject = new GameObject (className);
				instance = managerObject.AddComponent (className) as T;
			}
		}
	}
}
