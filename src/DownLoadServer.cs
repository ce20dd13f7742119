using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps what DownAssetBundle and DownLoadImage fetched, keyed by the file name in the URL without
/// its extension: "http://host/test.txt" is read back with Load("test").
/// </summary>
public class DownLoadServer
{
	private Dictionary<string, string> texts = new Dictionary<string, string>();
	private Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

	public DownLoadServer()
	{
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
