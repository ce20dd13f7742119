/*
 * Chains two downloads from Start: a text file through an added DownAssetBundle, then an image
 * through an added DownLoadImage. Each helper gets a one-item URL list and a callback before it
 * starts. The text callback launches the image download, and the image callback shows the texture
 * on the UITexture.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestDownLoad : MonoBehaviour {


	public UITexture teture;

	// Use this for initialization
	void Start () {

		DownText ();	

	


	}
	

	// Update is called once per frame
	void Update () {


	}

	void DownText()
	{
		List<string>downloadLists = new List<string>();
	
		downloadLists.Add (JFSocket.picUrl + "test.txt");

		DownAssetBundle mDownAssetBundle = gameObject.AddComponent<DownAssetBundle>();

		mDownAssetBundle.downloadLists = downloadLists;

		// The callback is set before SartDown so the completion result is not missed.
		mDownAssetBundle.downLoadAllAsseteCompeleteEvent = DownLoadTextCompelete;
		
		mDownAssetBundle.SartDown ();

		


	}

	void DownLoadTextCompelete(bool iscompelete)
	{
		if (iscompelete) {

			DownAssetBundle mdown = gameObject.GetComponent<DownAssetBundle>();

			GameObject.Destroy(mdown);

			string s = ServiceFactory.SharedFactory.GetDownLoadServer().Load("test");

			Debug.LogError(s);

		}


		// Runs whether or not the text download succeeded, so the image download always follows
		// the first callback.
		List<string>downloadLists = new List<string>();
		
		downloadLists.Add (JFSocket.picUrl + "saishiliebiao5_zi.png");
	
		DownLoadImage mDownAssetBundle = gameObject.AddComponent<DownLoadImage>();
		
		mDownAssetBundle.imagesDownLists = downloadLists;
		
		mDownAssetBundle.downLoadAllAsseteCompeleteEvent = DownLoadImagetCompelete;
		
		mDownAssetBundle.SartDownImages ();


	}

	void DownLoadImagetCompelete(bool isComplete)
	{

		// The helper is removed before the result is checked, on success and failure alike.
		DownLoadImage mdown = gameObject.GetComponent<DownLoadImage>();
		
		GameObject.Destroy(mdown);

		if (isComplete) {

		

			Texture2D texture = ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages("saishiliebiao5_zi");
			
			teture.mainTexture = texture;
	
		}

		else
		{
			Debug.LogError("download is error");
		}

	




	}
}
