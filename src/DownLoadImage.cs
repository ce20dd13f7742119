using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Downloads every picture of imagesDownLists over HTTP, one after the other, and keeps each as a
/// Texture2D in the download server. downLoadAllAsseteCompeleteEvent gets true only when all of
/// them arrived; it is called from the coroutine, on the main thread.
/// </summary>
public class DownLoadImage : MonoBehaviour
{
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	public List<string> imagesDownLists = new List<string>();
	public Action<bool> downLoadAllAsseteCompeleteEvent;

	public void SartDownImages()
	{
		StartCoroutine(DownImages());
	}

	IEnumerator DownImages()
	{
		bool allDone = true;
		for (int i = 0; i < imagesDownLists.Count; i++)
		{
			Task<byte[]> request = client.GetByteArrayAsync(imagesDownLists[i]);
			while (!request.IsCompleted)
			{
				yield return null;
			}
			if (request.Status == TaskStatus.RanToCompletion)
			{
				Texture2D image = new Texture2D(2, 2);
				image.LoadImage(request.Result);
				image.name = DownLoadServer.KeyOf(imagesDownLists[i]);
				ServiceFactory.SharedFactory.GetDownLoadServer().SaveImage(imagesDownLists[i], image);
			}
			else
			{
				Debug.LogError("download failed: " + imagesDownLists[i]);
				allDone = false;
			}
		}
		if (downLoadAllAsseteCompeleteEvent != null)
		{
			downLoadAllAsseteCompeleteEvent(allDone);
		}
	}
}
