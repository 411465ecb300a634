/*
 * Plays a short star animation from a given local point and reuses finished star images as a pool.
 * ShowStarUpgrade takes an entry whose timer has run out, or clones the hidden template, and
 * resets it to the start colour, position and scale. Update then counts each live timer down and
 * blends colour and scale toward their targets while moving the image to the local origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgrade : MonoBehaviour
{
	private class ImageDate
	{
		public ImageDate(Image _image)
		{
			this.image = _image;
		}

		public Image image;

		public float time;

		public Vector3 from;
	}

	public static UIUpgrade current;

	[SerializeField]
	public Image imageStar;

	public Color fromColor;

	public Color toColor;

	public Vector3 fromScale;

	public Vector3 toScale;

	public float timeLong = 0.5f;

	private List<ImageDate> datas = new List<ImageDate>();

	private void Awake()
	{
		// The template stays hidden, and only its clones are shown.
		this.imageStar.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		current = this;
	}

	public void ShowStarUpgrade(Vector3 startScreenPoint)
	{
		ImageDate imageDate = null;
		foreach (ImageDate item in this.datas)
		{
			if (item.time <= 0f)
			{
				imageDate = item;
				break;
			}
		}
		if (imageDate == null)
		{
			Image image = Instantiate(this.imageStar.gameObject, base.transform).GetComponent<Image>();
			image.gameObject.SetActive(true);
			imageDate = new ImageDate(image);
			this.datas.Add(imageDate);
		}
		imageDate.time = this.timeLong;
		imageDate.image.color = this.fromColor;
		imageDate.from = startScreenPoint;
		imageDate.image.transform.localPosition = startScreenPoint;
		imageDate.image.transform.localEulerAngles = Vector3.zero;
		imageDate.image.transform.localScale = this.fromScale;
	}

	private void Update()
	{
		foreach (ImageDate imageDate in this.datas)
		{
			if (imageDate.time > 0f)
			{
				imageDate.time -= Time.deltaTime;
				// Example: with timeLong 0.5, 0.2 seconds in leaves time 0.3, so progress is 1 -
				// 0.6 = 0.4; on the frame the timer passes zero, the clamp makes progress exactly
				// 1 and leaves the image on its targets.
				float progress = imageDate.time / this.timeLong;
				progress = 1f - Mathf.Max(0f, progress);
				imageDate.image.color = Color.Lerp(this.fromColor, this.toColor, progress);
				imageDate.image.transform.localPosition = Vector3.Lerp(imageDate.from, Vector3.zero, progress);
				imageDate.image.transform.localScale = Vector3.Lerp(this.fromScale, this.toScale, progress);
			}
		}
	}
}
