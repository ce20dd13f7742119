using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Downloads every URL of downloadLists over HTTP, one after the other, and keeps each text in
/// the download server. downLoadAllAsseteCompeleteEvent gets true only when all of them arrived;
/// it is called from the coroutine, on the main thread.
/// </summary>
public class DownAssetBundle : MonoBehaviour
{
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	public List<string> downloadLists = new List<string>();
	public Action<bool> downLoadAllAsseteCompeleteEvent;

	public void SartDown()
	{
		StartCoroutine(DownAll());
	}

	IEnumerator DownAll()
	{
		bool allDone = true;
		for (int i = 0; i < downloadLists.Count; i++)
		{
			Task<string> request = client.GetStringAsync(downloadLists[i]);
			while (!request.IsCompleted)
			{
				yield return null;
			}
			if (request.Status == TaskStatus.RanToCompletion)
			{
				ServiceFactory.SharedFactory.GetDownLoadServer().SaveText(downloadLists[i], request.Result);
			}
			else
			{
				Debug.LogError("download failed: " + downloadLists[i]);
				allDone = false;
			}
		}
		if (downLoadAllAsseteCompeleteEvent != null)
		{
			downLoadAllAsseteCompeleteEvent(allDone);
		}
	}
}
