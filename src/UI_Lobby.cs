/*
 * Drives the lobby menu: listeners wired in Start toggle the saved game mode, music and
 * sound-effect settings, open the leaderboard or start a game. Each toggle refreshes the button
 * sprites from the saved state. OnEnable resets the settings panel to closed, with both sound
 * buttons at the origin and the panel transparent, which is the state the closing animation ends
 * in. ShowSettingBtn flips the open flag and restarts OpenMenu, which moves the buttons and panel
 * one small step per pass toward the open or closed layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

internal class UI_Lobby : UI_Base
{
	[SerializeField]
	private Button btn_Start;

	[SerializeField]
	private Button btn_Music;

	[SerializeField]
	private Button btn_SFX;

	private Button btn_Shake;

	[SerializeField]
	private Button btn_Setting;

	[SerializeField]
	private Button btn_Rank;

	[SerializeField]
	private Button btn_Model;

	[SerializeField]
	private Text NowScore;

	[SerializeField]
	private Text BestScore;

	private Vector3 sfxPosition = new Vector3(0f, 514f, 0f);

	private Vector3 musicPosition = new Vector3(0f, 275f, 0f);

	[SerializeField]
	private CanvasGroup canvasGroup;

	internal GameEvent changeModel;

	internal GameEvent startGame;

	private bool openSetting;

	private IEnumerator menu;

	private void Start()
	{
		this.btn_Model.onClick.AddListener(this.ChangeModel);
		this.btn_Setting.onClick.AddListener(this.ShowSettingBtn);
		this.btn_Music.onClick.AddListener(this.Music);
		this.btn_SFX.onClick.AddListener(this.SFX);
		this.btn_Start.onClick.AddListener(this.StartGame);
		this.btn_Rank.onClick.AddListener(this.OpenRank);
	}

	private void UpdateModel()
	{
		if (changeModel != null)
		{
			changeModel.Invoke();
		}
	}

	private void ChangeModel()
	{
		// Only ordnary and crazy swap with each other; any other saved mode leaves everything, the
		// score texts included, unchanged.
		GameModel gameModel = GameSave.Instance().GameModel;
		if (gameModel != GameModel.crazy)
		{
			if (gameModel != GameModel.ordnary)
			{
				return;
			}
			GameSave.Instance().GameModel = GameModel.crazy;
		}
		else
		{
			GameSave.Instance().GameModel = GameModel.ordnary;
		}
		this.OnUpdateButtonImage();
		this.BestScore.text = GameSave.Instance().Best + string.Empty;
		this.NowScore.text = GameSave.Instance().Score + string.Empty;
		base.GetComponent<Animator>().enabled = true;
		base.GetComponent<Animator>().Play(0);
		this.UpdateModel();
	}

	private void OpenRank()
	{
		// ReportScoreBack receives the sign-in result through the callback registered here.
		GameCenterManager.Instance.SetGameCenterInitCallBack(this.ReportScoreBack);
		GameCenterManager.Instance.ShowLeaderboardUI();
	}

	private void ReportScoreBack(bool signed)
	{
		if (signed)
		{
			// The mode's enum value indexes both boardInfos and LeaderboardId. Example: a board
			// score of 120 against a local best of 100 adopts 120 as Best, while a board score of
			// 80 against 100 uploads 100.
			int boardBest = (int)GameCenterManager.Instance.boardInfos[(int)GameSave.Instance().GameModel].localScore;
			if (boardBest >= GameSave.Instance().Best)
			{
				Debug.Log("下载成功");
				GameSave.Instance().Best = boardBest;
				return;
			}
			GameCenterManager.Instance.ReportScore(GameSave.Instance().Best, GameCenterManager.Instance.LeaderboardId[(int)GameSave.Instance().GameModel], this.ReportCallBack);
		}
	}

	private void ReportCallBack(bool success)
	{
		if (success)
		{
			Debug.Log("上传分数成功");
		}
	}

	private void OnEnable()
	{
		// Entering the lobby marks play as stopped and removes the banner ad.
		ApplicatinMain.isGame = false;
		AndroidSDK.Instance.CAll_DestroyBannerAd();
		this.BestScore.text = GameSave.Instance().Best + string.Empty;
		this.NowScore.text = GameSave.Instance().Score + string.Empty;
		this.OnUpdateButtonImage();
		this.btn_Music.transform.localPosition = Vector3.zero;
		this.btn_SFX.transform.localPosition = Vector3.zero;
		this.canvasGroup.alpha = 0f;
		this.openSetting = false;
	}

	private void OnUpdateButtonImage()
	{
		if (GameSave.Instance().GameModel == GameModel.ordnary)
		{
			this.btn_Model.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_Ordnary");
		}
		else if (GameSave.Instance().GameModel == GameModel.crazy)
		{
			this.btn_Model.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_Crazy");
		}
		// Each sprite is chosen from the saved flag, so the button images follow GameSave rather
		// than any state held here.
		if (GameSave.Instance().Sound_SFX_Volume)
		{
			Debug.Log("SFX");
			this.btn_SFX.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_YinXiao");
		}
		else
		{
			this.btn_SFX.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_YinXiaoGuanBi");
		}
		if (GameSave.Instance().Sound_Music_Volume)
		{
			this.btn_Music.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_ShengYin");
			return;
		}
		this.btn_Music.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Common_JingYin");
	}

	private void Shake()
	{
		GameSave.Instance().Shake = !GameSave.Instance().Shake;
		this.OnUpdateButtonImage();
	}

	private void Music()
	{
		GameSave.Instance().Sound_Music_Volume = !GameSave.Instance().Sound_Music_Volume;
		this.OnUpdateButtonImage();
	}

	private void SFX()
	{
		GameSave.Instance().Sound_SFX_Volume = !GameSave.Instance().Sound_SFX_Volume;
		this.OnUpdateButtonImage();
	}

	private void UpdateTexture()
	{
	}

	private void ShowSettingBtn()
	{
		this.openSetting = !this.openSetting;
		// The running animation is stopped through the enumerator it was started with.
		if (this.menu != null)
		{
			// Stopping first keeps two animations from moving the same buttons in opposite
			// directions.
			base.StopCoroutine(this.menu);
		}
		this.menu = this.OpenMenu();
		base.StartCoroutine(this.menu);
	}

	private IEnumerator OpenMenu()
	{
		if (this.openSetting)
		{
			// Each pass raises alpha by 0.1 and each button by 40 until it reaches its target. The
			// music button therefore stops at 280 after seven steps and the SFX button at 520
			// after thirteen, slightly past 275 and 514.
			if (this.btn_Music.transform.localPosition.y < this.musicPosition.y || this.btn_SFX.transform.localPosition.y < this.sfxPosition.y || this.canvasGroup.alpha < 1f)
			{
				if (this.canvasGroup.alpha < 1f)
				{
					this.canvasGroup.alpha += 0.1f;
				}
				if (this.btn_Music.transform.localPosition.y < this.musicPosition.y)
				{
					this.btn_Music.transform.localPosition = new Vector3(0f, this.btn_Music.transform.localPosition.y + 40f, 0f);
				}
				if (this.btn_SFX.transform.localPosition.y < this.sfxPosition.y)
				{
					this.btn_SFX.transform.localPosition = new Vector3(0f, this.btn_SFX.transform.localPosition.y + 40f, 0f);
				}
				// The tiny wait resumes on a later frame, and yielding the nested OpenMenu makes
				// this coroutine wait for the next pass, which checks the flag again.
				yield return new WaitForSeconds(1E-06f);
				yield return this.OpenMenu();
			}
			else
			{
				yield return null;
			}
		}
		else if (this.btn_Music.transform.localPosition.y > 0f || this.btn_SFX.transform.localPosition.y > 0f || this.canvasGroup.alpha > 0f)
		{
			// Closing steps back down by the same amounts, and from the fully open 280 and 520,
			// both multiples of 40, each button lands exactly on zero.
			if (this.canvasGroup.alpha > 0f)
			{
				this.canvasGroup.alpha -= 0.1f;
			}
			if (this.btn_Music.transform.localPosition.y > 0f)
			{
				this.btn_Music.transform.localPosition = new Vector3(0f, this.btn_Music.transform.localPosition.y - 40f, 0f);
			}
			if (this.btn_SFX.transform.localPosition.y > 0f)
			{
				this.btn_SFX.transform.localPosition = new Vector3(0f, this.btn_SFX.transform.localPosition.y - 40f, 0f);
			}
			yield return new WaitForSeconds(1E-06f);
			yield return this.OpenMenu();
		}
		else
		{
			yield return null;
		}
		yield break;
	}

	private void StartGame()
	{
		this.startGame.Invoke();
	}

	private void Update()
	{
	}
}
