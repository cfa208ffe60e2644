using UnityEngine;

public class OpenUrl : MonoBehaviour {

	public void OpenUrll(string url){
		if (!url.Contains("http://") && !url.Contains("https://"))
			url = "http://" + url;

		Application.OpenURL(url);
	}
}
