/*
 * Loads a GameObject from an asset bundle, trying a file beside the application's data path first
 * and a fixed web location if that request errors. The loaded object goes to the callback given to
 * the constructor. Loading runs as a BCAdvanced coroutine started by the constructor, and Progress
 * reports on whichever WWW request is current.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class InstantiateAssetBundle
{
    /// <summary>
    /// Cache version passed to LoadFromCacheOrDownload; a cached bundle is reused only when its
    /// stored version matches.
    /// </summary>
    private const int    VERSION_NUMBER = 23;
    private const string UNITY_EXTENSION = ".unity3d";
    private const string BACKUP_URL      = "www.weltanix.com/games/";
    private const string PRODUCT_NAME    = "TALRELIADrunkParking";

    private readonly Action<GameObject> _functionOnGet;
    private readonly BCAdvanced       _get;
    private WWW                      _www;

    public InstantiateAssetBundle(string    assetName,
                                   Action<GameObject>    functionOnGet,
                                   Action onFail,
                                   bool getLocally = true) {
        _functionOnGet = functionOnGet;
        BCManager.Begin(ref _get, CR_Get(assetName, getLocally), null, null, onFail, "??");
    }

    public float Progress {
        // Reads 1 before any request exists and once the current one is done; it can drop back
        // toward 0 when the backup request replaces the first.
        get { return _www != null && !_www.isDone ? _www.progress : 1; }
    }

    private IEnumerator CR_Get(string assetName, bool getLocally) {        
		// Adds unity3d ending if it isn't there
		if(!assetName.Contains(UNITY_EXTENSION))
            assetName += UNITY_EXTENSION;

        // Adds the product name to the filename we are trying to get
        assetName = PRODUCT_NAME + assetName;
        // Example: asset name Car becomes the product prefix plus Car.unity3d, appended to the
        // data path after a slash.
        var url = Application.dataPath;
        url += "/" + assetName;

        // The backup enumerator is created here but only runs if CR_WWW sees an error; the backup
        // call has no onFail, so its error is thrown.
        yield return _get.Bcmb.StartCoroutine(CR_WWW(url, onFail: CR_GetBackUp(assetName)));
        
    }

    private IEnumerator CR_GetBackUp(string assetName) {
        yield return _get.Bcmb.StartCoroutine(CR_WWW(BACKUP_URL + assetName));
    }

    private IEnumerator CR_WWW(string url,
                                IEnumerator onSucceed = null,
                                IEnumerator onFail    = null) {
        Debug.Log("Fetching Asset Bundle: " + url);
        _www = WWW.LoadFromCacheOrDownload(url, VERSION_NUMBER);

        yield return _www;
        if (_www.error != null) {
            if (onFail != null) {
                Debug.Log("Asset Bundle not found!");
                yield return _get.Bcmb.StartCoroutine(onFail);
                yield break;
            }
            
            
            throw new Exception(_www.error);
        }

        yield return new WaitForSeconds(0.5f);

        AssetBundle bundle    = _www.assetBundle;
        // After a half-second wait, loads the bundle's main asset by name as a GameObject,
        // asynchronously, and passes it to the callback.
        AssetBundleRequest req = bundle.LoadAsync(bundle.mainAsset.name, typeof (GameObject));

        yield return req;
        _functionOnGet((GameObject) req.asset);

        if (onSucceed != null)
            yield return _get.Bcmb.StartCoroutine(onSucceed);
    }
}
