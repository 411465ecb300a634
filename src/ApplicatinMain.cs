/*
 * Starts and runs the app. Start stamps GameSave's FirstStartTime with the current time, enters
 * State_Lobby in a new state machine, registers GameCenterSignBack with GameCenterManager and caps
 * the frame rate at 45. Update then ticks the state machine with each frame's delta time. On
 * resume, the length of the pause decides whether an ad is shown through AndroidSDK.
 */
using System;
using UnityEngine;
using StateMachine.Main;
using StateMachine;

public class ApplicatinMain : MonoBehaviour
{

    DateTime focusTime;
    StateMachine.StateMachine stateMachine;

    public static bool isGame;

    void Start()
    {
        GameSave.Instance().FirstStartTime = DateTime.Now; 
        stateMachine = new StateMachine.StateMachine();
        stateMachine.StartStateMachine(new State_Lobby());
        GameCenterManager.Instance.SetGameCenterInitCallBack(GameCenterSignBack);

        Application.targetFrameRate = 45;
    }

    void GameCenterSignBack(bool signed)
    {
        Debug.Log("登录成共");
        if (signed)
        {
            // handle is signed in success
            Debug.Log("登录成共");
        }
    }

    private void Update()
    {
        if (stateMachine != null)
        {
            stateMachine.Update(Time.deltaTime);
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus&& isGame)
        {
        }
        else
        {
            focusTime = DateTime.Now;
            Debug.Log(focusTime);
        }
    }
    void OnClose()
    {
    }

    void OnClick()
    {


    }

    DateTime dt = DateTime.Now;
    bool isPause_Android = true;
    private void OnApplicationPause(bool pause)
    {
        if (isPause_Android)
        {
            if (pause)
            {
                Debug.Log("挂起");

                dt = DateTime.Now;
            }
            else
            {
                // dt holds the pause time: a 15 s pause shows an interstitial, 25 s shows an open
                // ad, and 10 s or less shows nothing. dt is restamped after an ad.
                var t = DateTime.Now - dt;
                Debug.Log("挂起时间: " + t.TotalSeconds);
                if (t.TotalSeconds > 10 && t.TotalSeconds <= 20)
                {
                    Debug.Log("Android_挂起插屏");
                    AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
                    dt = DateTime.Now;
                }
                else if (t.TotalSeconds > 20)
                {
                    Debug.Log("Android_挂起开屏");
                    AndroidSDK.Instance.CAll_ShowOpenAd();
                    dt = DateTime.Now;
                }
            }
        }
        else
        {
            Debug.Log("1");
        }
    }

    public void OpenPause(string str)
    {
        // Only "1" sets the flag; any other string leaves it unchanged.
        if (str.Equals("1"))
        {
            isPause_Android = true;
        }
    }
}
