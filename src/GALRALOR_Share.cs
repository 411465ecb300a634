/*
 * Captures a still image for sharing and reports the share result through callbacks stored by
 * StartShotScreen. The ScreenShot coroutine writes either a frame read from the serialized render
 * texture or the fixed fallback texture as a PNG in the temporary cache, records its path, then
 * fires the shot callback. ShareCallBack later fires the ok or fail callback. Each callback is
 * cleared after one use. Start must run before a render-texture capture because it allocates the
 * buffer that ReadPixels fills.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GALRALOR_Share : MonoBehaviour
{
	private static GALRALOR_Share _instance;

	private GameEvent OkShareCallBack;

	private GameEvent FailShareCallBack;

	private GameEvent ShotSuccessCallBack;

	private int capWidth;

	private int capHeight;

	[SerializeField]
	private Texture2D noShootShare;

	[SerializeField]
	private RenderTexture targettexture;

	[SerializeField]
	private string shareTitle;

	private string imageUrl;

	[SerializeField]
	private string shareUrl;

	private Texture2D screenshot;

	public static GALRALOR_Share Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
	}

	public int CapWidth
	{
		get
		{
			return Screen.width;
		}
		set
		{
			this.capWidth = value;
		}
	}

	private void Start()
	{
		this.screenshot = new Texture2D(this.targettexture.width, this.targettexture.height, TextureFormat.ARGB32, false);
	}

	public int CapHeight
	{
		get
		{
			return Screen.height;
		}
		set
		{
			this.capHeight = value;
		}
	}

	internal void StartShotScreen(GameEvent ok, GameEvent fail, GameEvent shot)
	{
		this.OkShareCallBack = ok;
		this.FailShareCallBack = fail;
		this.ShotSuccessCallBack = shot;
		base.StartCoroutine(this.ScreenShot(true));
	}

	internal void StartShotScreen(GameEvent ok, GameEvent fail)
	{
		this.OkShareCallBack = ok;
		this.FailShareCallBack = fail;
		// With no caller-supplied shot callback, OnShareImage runs after the write, but ScreenShot
		// has already set imageUrl, so its capture branch is skipped.
		this.ShotSuccessCallBack = this.OnShareImage;
		base.StartCoroutine(this.ScreenShot(false));
	}

	private IEnumerator ScreenShot(bool ishoot)
	{
		// Waiting for the end of the frame lets rendering finish, so the render texture holds the
		// frame's complete image before it is read.
		yield return new WaitForEndOfFrame();
		string ssname = "lastss.png";
		string sspath = Path.Combine(Application.temporaryCachePath, ssname);
		if (File.Exists(sspath))
		{
			File.Delete(sspath);
			Debug.Log(ssname + " deleted first!");
		}
		Texture2D image = this.screenshot;
		if (ishoot)
		{
			// ReadPixels copies from whichever render texture is active, so the target is made
			// active for the read and the previous one is restored, leaving later rendering
			// unaffected.
			RenderTexture previous = RenderTexture.active;
			RenderTexture.active = this.targettexture;
			this.screenshot.ReadPixels(new Rect(0f, 0f, this.targettexture.width, this.targettexture.height), 0, 0);
			RenderTexture.active = previous;
		}
		else
		{
			// The fallback picture is shared as it is; the buffer stays the capture's own.
			image = this.noShootShare;
		}
		// Apply uploads the pixels just read before encoding, and the yields after it and after
		// the write spread the work over frames.
		image.Apply();
		yield return 0;
		byte[] bytes = image.EncodeToPNG();
		File.WriteAllBytes(sspath, bytes);
		this.imageUrl = sspath;
		yield return 0;
		// A later capture fires this again only if a StartShotScreen call has stored a new
		// callback.
		if (this.ShotSuccessCallBack != null)
		{
			this.ShotSuccessCallBack();
			this.ShotSuccessCallBack = null;
		}
		yield break;
	}

	public void ShareCallBack(string result)
	{
		// Any result other than the exact string "Success" goes down the failure path.
		if (result == "Success" && this.OkShareCallBack != null)
		{
			Debug.Log("分享成功");
			this.OkShareCallBack();
			this.OkShareCallBack = null;
			return;
		}
		if (this.FailShareCallBack != null)
		{
			Debug.Log("分享失败");
			this.FailShareCallBack();
			this.FailShareCallBack = null;
		}
	}

	public void OnShareImage()
	{
		Debug.Log("打开分享");
		if (string.IsNullOrEmpty(this.imageUrl))
		{
			ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/Screenshot.png", 0);
			this.imageUrl = Application.persistentDataPath + "/Screenshot.png";
			Debug.Log("*****截屏");
		}
	}

	public void OnShareUrl()
	{
		Debug.Log("打开分享");
		if (string.IsNullOrEmpty(this.imageUrl))
		{
			ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/Screenshot.png", 0);
			this.imageUrl = Application.persistentDataPath + "/Screenshot.png";
			Debug.Log("*****截屏");
		}
	}

	public void OpenComments(string appId)
	{
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
		{
			base.StartCoroutine(this.ScreenShot(true));
		}
	}
}
