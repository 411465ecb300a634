/*
 * Central MonoBehaviour that owns the current Player and drives the scene, task setup and per-mode
 * visuals. NewScene is the reset path: it clears the scene and build rules, zeroes the score,
 * builds a new scene and spawns a frozen player. Start_Game then attaches the joystick and allows
 * movement on the plane. Losing calls the one-shot gameOver callback that the play state installs.
 * ReBornPlayer respawns the player where it died and gives it temporary invulnerability.
 */
using StateMachine;
using StateMachine.Main;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager_Game : MonoBehaviour
{
    /// <summary>
    /// The first instance to run Awake becomes the shared one; later instances leave it unchanged.
    /// </summary>
    private static Manager_Game instance;
    public Manager_Scene manager_Scene;
    public CameraFollow cameraFollow;
    /// <summary>
    /// One-shot callback raised on player loss; OnPlayerLose clears it before invoking it.
    /// </summary>
    internal GameEvent gameOver;
    internal GameEvent gameOver2;
    GameModel gameModel;
    public static Manager_Game Instance { get { return instance; } }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;

        }
    }
    Vector3 reBornPosition;


    Player player;
    internal Player Player
    {
        get
        {
            return player;
        }
        set
        {
            // Detaches the old player's controller before replacing it, so the joystick no longer
            // drives a player that is being dropped.
            if(player!=null)
            {
                player.Movement.controller = null;
            }
            player = value;
          
        }
    }

    public GameModel GameModel
    {
        get
        {
            // Always reads through GameSave, so the mode comes from PlayerPrefs rather than the
            // local field.
            gameModel = GameSave.Instance().GameModel;
            return gameModel;
        }
        set
        {
            GameSave.Instance().GameModel = value;
            gameModel = GameSave.Instance().GameModel;
        }
    }

    internal void UpdateScene()
    {
        // Sets the player's base color and the floor texture for the mode, then has the scene
        // refresh its floor. Any other mode leaves the scene unchanged.
        switch (GameModel)
        {
            case GameModel.crazy:

                Player.defaultHSV = new HSV(40, 96, 67);
                Player.UpdateColor();
                manager_Scene.FloorRoot.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load<Texture>("Image/CrazyFloor");
                manager_Scene.UpdateFloor();
                break;
            case GameModel.ordnary:

                Player.defaultHSV = new HSV(350, 83, 67);
                Player.UpdateColor();
                manager_Scene.FloorRoot.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture = Resources.Load<Texture>("Image/DefaultFloor");
                manager_Scene.UpdateFloor();
                break;
            default:
                break;
        }
    }

    private void InitTask(IEventType eventType)
    {
        // Loads a task for the given event type and registers it with the daily task manager.
        ITask task = Config_Task.Instance().LoadTask(eventType);
        Manager_DailyTask.Instance().AddTask(task);
    }
    public void OnFinishTask(ITask task)
    {
        Manager_DailyTask.Instance().RemoveTask(task);
        // Replaces the finished task with a new one of the same event type, so each type stays
        // represented.
        InitTask(task.GetEvent().TermType);
    }
    public void OnReachedProperty(IReward reward)
    {
        Debug.Log("获得奖励——RewardName:" + reward.RewardName + "RewardValue:" + reward.Value + "RewardDescription:" +
            reward.Description);

        if (Player != null)
        {
            Player.StartWuDi(GameDefine.RewardWuDiTime);
        }
    }

    void OnPlayerLose(Player t)
    {
        // Runs once per installed callback: the death position is saved for ReBornPlayer, the
        // callback is cleared and then invoked. A second loss before a new callback is installed
        // does nothing.
        if (gameOver != null)
        {
            reBornPosition = Player.transform.position;
            GameEvent tempCall = gameOver;
            gameOver = null;
            tempCall();
        }
      
    }
    public void Start_Game()
    {
        Debug.Log("开始游戏");
        Player.Movement.controller = Joystick.Instance;
        // Replaces the full position lock set in CreatePlayer with a Y lock only, so the player
        // can move on the floor plane.
        Player.Movement.Rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        Player.Movement.Rigidbody.freezeRotation = true;
    }
    public void CreatePlayer(Vector3 position)
    {
        Debug.Log("CreatePlayer");
        // Starting length is StartBall, plus RateBallNum if the player has rated, plus
        // ShareBallNum while a share reward is still within its cooldown.
        int LengthValue =GameDefine.StartBall;
        if (GameSave.Instance().RateSuccess)
        {
            LengthValue += GameDefine.RateBallNum;
        }

        TimeSpan nowTime = new TimeSpan(System.DateTime.Now.Ticks);
        TimeSpan lastReward = new TimeSpan(GameSave.Instance().ShareRewardTime.Ticks);
        // Duration makes the gap absolute. For example, with a cooldown of 3600, a reward 600
        // seconds ago gives a span of 600 and earns the bonus. An unset ShareRewardTime (the
        // default DateTime) gives a very large span and no bonus.
        TimeSpan span = lastReward.Subtract(nowTime).Duration();
        if (span.TotalSeconds < GameDefine.ShareRewardCD)
        {
            LengthValue += GameDefine.ShareBallNum;
        }
        Player = Manager_Player.Instance.Create(0, LengthValue, position, Vector3.zero);

        // Wires loss handling for this player, so losing goes through OnPlayerLose.
        Player.OnLose = OnPlayerLose;
    
        // The player stays fully frozen until Start_Game loosens the lock.
        Player.Movement.Rigidbody.constraints = RigidbodyConstraints.FreezePosition;
        Player.Movement.Init();
    }
    public void ReBornPlayer()
    {
        Debug.Log("ReBornPlayer");
        // Spawns at the position saved in OnPlayerLose, then rebuilds the scene and grants
        // temporary invulnerability.
        CreatePlayer(reBornPosition);
        manager_Scene.InitScene();
        Player.StartWuDi(GameDefine.WudiTime);
    }


    public void Init()
    {
        Debug.Log("初始化场景");
        //清理场景分数
        GameSave.Instance().Score = 0;
        manager_Scene.NewScene();
    }
    public void NewScene()
    {
        // Order matters: ResetGame removes old objects and build data before Init zeroes the score
        // and builds the new scene, and the player is created last.
        ResetGame();
        Init();
        CreatePlayer(Vector3.up * -0.35f);
     
    }
    public void PlayOrdnaryGame()
    {
        Debug.Log("PlayOrdnaryGame");
        // Ordinary mode clears any tasks and registers none.
        Config_Task.Instance().ResetConfig();
        Manager_DailyTask.Instance().Clear();
    }

    private void InitTaskSystem()
    {
        Debug.Log("InitTaskSystem");
        Config_Task.Instance().ResetConfig();
        Manager_DailyTask.Instance().Clear();
        // Crazy mode starts with one task each for blocks, score and sugar.
        InitTask(IEventType.Event_Total_Block);
        InitTask(IEventType.Event_Total_Score);
        InitTask(IEventType.Event_Total_Sugar);
    }

    public void PlayCrazyGame()
    {
        Debug.Log("PlayCrazyGame");
        InitTaskSystem();
    }

    public void ResetGame()
    {
        Debug.Log("ResetGame");
        RenderSettings.fogColor = Color.HSVToRGB(0, 0, 0.8f);

        manager_Scene.DeleteAll();

        BuildRule.Instance().ResetData();
    }

    void Update()
    {
        if (Player != null)
        {
            // Each frame, the scene is updated around the player's position whenever a player
            // exists.
            manager_Scene.UpdateScene(Player.transform.position);
        }

    }
}
