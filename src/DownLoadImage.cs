using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads every picture of imagesDownLists over HTTP and keeps each as a Texture2D in the
/// download server. downLoadAllAsseteCompeleteEvent gets true only when all of them arrived.
/// </summary>
public class DownLoadImage : MonoBehaviour
{
	public List<string> imagesDownLists = new List<string>();
	public Action<bool> downLoadAllAsseteCompeleteEvent;

	public void SartDownImages()
	{
		StartCoroutine(DownLoadServer.DownAll(imagesDownLists, KeepImage, downLoadAllAsseteCompeleteEvent));
	}

	void KeepImage(string url, byte[] bytes)
	{
		Texture2D image = new Texture2D(2, 2);
		image.LoadImage(bytes);
		image.name = DownLoadServer.KeyOf(url);
		ServiceFactory.SharedFactory.GetDownLoadServer().SaveImage(url, image);
	}
}
