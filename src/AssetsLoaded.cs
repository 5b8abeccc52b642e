/*
 * Once this component starts, tells GameManager.I that all assets have loaded.
 */
using UnityEngine;

public class AssetsLoaded : MonoBehaviour {

	void Start () {
		GameManager.I.OnAllAssetsLoaded();
	}
}
