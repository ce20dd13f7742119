using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Keeps what DownAssetBundle and DownLoadImage fetched, keyed by the file name in the URL without
/// its extension: "http://host/test.txt" is read back with Load("test").
/// </summary>
public class DownLoadServer
{
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
	private Dictionary<string, string> texts = new Dictionary<string, string>();
	private Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Downloads every URL over HTTP, one after the other, handing each one's bytes to keep. done gets
	/// true only when all of them arrived; both are called from the coroutine, on the main thread.
	/// </summary>
	public static IEnumerator DownAll(IList<string> urls, Action<string, byte[]> keep, Action<bool> done)
	{
		bool allDone = true;
		for (int i = 0; i < urls.Count; i++)
		{
			Task<byte[]> request = client.GetByteArrayAsync(urls[i]);
			while (!request.IsCompleted)
			{
				yield return null;
			}
			if (request.Status == TaskStatus.RanToCompletion)
			{
				keep(urls[i], request.Result);
			}
			else
			{
				Debug.LogError("download failed: " + urls[i]);
				allDone = false;
			}
		}
		if (done != null)
		{
			done(allDone);
		}
	}

	public static string KeyOf(string url)
	{
		return System.IO.Path.GetFileNameWithoutExtension(url);
	}

	public void SaveText(string url, string text)
	{
		texts[KeyOf(url)] = text;
	}

	public void SaveImage(string url, Texture2D image)
	{
		images[KeyOf(url)] = image;
	}

	/// <summary>
	/// The downloaded text, or null when nothing was fetched under that name.
	/// </summary>
	public string Load(string name)
	{
		string text;
		texts.TryGetValue(name, out text);
		return text;
	}

	/// <summary>
	/// The downloaded picture, or null when nothing was fetched under that name.
	/// </summary>
	public Texture2D LoadImages(string name)
	{
		Texture2D image;
		images.TryGetValue(name, out image);
		return image;
	}
}
