using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Downloads every URL of downloadLists over HTTP and keeps each text in the download server.
/// downLoadAllAsseteCompeleteEvent gets true only when all of them arrived.
/// </summary>
public class DownAssetBundle : MonoBehaviour
{
	public List<string> downloadLists = new List<string>();
	public Action<bool> downLoadAllAsseteCompeleteEvent;

	public void SartDown()
	{
		StartCoroutine(DownLoadServer.DownAll(downloadLists, (url, bytes) =>
			ServiceFactory.SharedFactory.GetDownLoadServer().SaveText(url, Encoding.UTF8.GetString(bytes)),
			downLoadAllAsseteCompeleteEvent));
	}
}
