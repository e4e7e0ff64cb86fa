/*
 * House-ad banner: fetches an ad description, splits it into a click link and an image address,
 * downloads the image into a 300x250 texture and shows it through an added UITexture. Clicking
 * asks the click link for a destination and opens it only if it is an http or https address.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour {
	string bannerid = "YOUR_BANNER_ID";
	public int bwidth = 200;
	public int bheight = 166;
	public float bxp = 0.75f;
	public float byp = 0.4f;
	public int timer;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool destroyads;
	public static UIButton current;
	Texture2D bannerimg;
	string bannerurl;
	bool loadedinfo;
	float ratioscale;
	float newObjectWidth;
	float newObjectHeight;

	void Start(){
		Destroy(gameObject);
		transform.parent.parent.parent.parent.name = "housead";
		StartCoroutine(loadbanner());
	}
	void OnClick() {
		print ("click");
		StartCoroutine(makeclick());
	}	
	IEnumerator loadbanner() {
		print (" loadhttp://ads.example/md.request.php?s="+bannerid+"&o=YOUR_PUBLISHER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://ads.example/md.request.php?s="+bannerid+"&o=YOUR_PUBLISHER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;
		// Fields are separated by "-vg-"; index 1 is the click link and index 2 the image address,
		// and fewer than three fields or a non-web image address ends loading.
		string[] arr = www.text.Split (new string[] {"-vg-"},System.StringSplitOptions.None);
		if(arr.Length < 3 || !IsWebUrl(arr[2])) yield break;
		bannerurl = arr[1];
		www = new WWW (arr[2]);
		//create and initialise the texture
		bannerimg = new Texture2D(300,250, TextureFormat.RGB24,false); 
		yield return www;
		//Copies the downloaded images to bannerimg
		www.LoadImageIntoTexture(bannerimg);
		
		print ("start "+Screen.width);
		
		newObjectWidth = bwidth;
		newObjectHeight = bheight;
		
		loadedinfo = true;
		print ("loadbanner");
		// UITexture is added only once the image has arrived, using the tempmat material set in
		// the inspector.
		gameObject.AddComponent(typeof(UITexture));
		tempmat.mainTexture = bannerimg;
		gameObject.GetComponent<UITexture>().material = tempmat;
		gameObject.GetComponent<UITexture>().shader = null;
	}
	public Material tempmat;
	IEnumerator  makeclick() {
		if(!IsWebUrl(bannerurl)) yield break;
		// The response text is opened only if it parses as an absolute http or https address.
		WWW www = new WWW (bannerurl+"&givelink=1");
		yield return www;
		if(IsWebUrl(www.text))
			Application.OpenURL (www.text);
	}
	/// <summary>
	/// Trims before parsing; null, empty, relative or non-http(s) strings give false.
	/// </summary>
	private static bool IsWebUrl(string url) {
		System.Uri uri;
		return !string.IsNullOrEmpty(url)
			&& System.Uri.TryCreate(url.Trim(), System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
	void  OnDestroy() {
		print ("bye ads");
	}
}
