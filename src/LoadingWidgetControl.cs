/*
 * Loading widget that registers itself as the static instance in Awake, survives scene loads and
 * holds the async load operation.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour {

	public AsyncOperation loadingProcess = null;

	private static LoadingWidgetControl instance = null;
	public static LoadingWidgetControl GetInstance() {
		return instance;
	}

	void Awake() {

		instance = this;
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
}
