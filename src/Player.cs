/*
 * Drives the head of a snake, with colours given as HSV in degrees and percent. AddLength spawns
 * body segments, LateUpdate records the head's path at BodyRadius spacing and lays the segments
 * along it, and DownLength removes them until an empty snake raises OnLose. Collisions fill
 * blockCollider, and Update hits the touched blocks every 0.1 s, adding score and shrinking the
 * body. The static Player.wudi flag, shared with ABlock, sets the speed and colours and decides
 * whether hits cost length.
 */
using System.Collections.Generic;
using UnityEngine;

public struct HSV
{
    public float h;
    public float s;
    public float v;
    int v1;
    int v2;
    int v3;

    public HSV(float h, float s, float v) : this()
    {
        this.h = h;
        this.s = s;
        this.v = v;
    }
}
/// <summary>
/// 玩家
/// </summary>
public class Player : AEntity
{
    //背部火焰
    [SerializeField]
    private ParticleObject fireWork;
    //爆炸碎片
    [SerializeField]
    private FracturedObject blow;

    //失败事件
    public GameEvent<Player> OnLose;

    //身体管理者
    private EntityManager bodyManager;

   
    /// <summary>
    /// This flag is static, so ABlock.HitBlock reads it; StartWuDi sets it, and Init or the Update
    /// countdown clears it.
    /// </summary>
    public static bool wudi = false;

    /// <summary>
    /// 头经过的长路劲
    /// </summary>
    [SerializeField]
    private List<Vector3> headPathList = new List<Vector3>();

    /// <summary>
    /// 身体集合
    /// </summary>
    [SerializeField]
    private List<BodyUpdate> bodys = new List<BodyUpdate>();

    /// <summary>
    /// 烟花集合
    /// </summary>
    List<ParticleObject> fireWorks = new List<ParticleObject>();

    /// <summary>
    /// 爆炸集合
    /// </summary>
    Dictionary<FracturedObject, float> blows = new Dictionary<FracturedObject, float>();

    /// <summary>
    /// 主角碰撞冲突集合
    /// </summary>
    public List<ABlock> blockCollider = new List<ABlock>();

    /// <summary>
    /// The flashing colour index is wudiTime / cdColorTime, so it changes every 0.1 s of wudiTime.
    /// </summary>
    float cdColorTime = 0.1f;
    int nowWudiColor;
    /// <summary>
    /// num counts hit ticks and time counts down to the next one; both reset once no block is
    /// touched.
    /// </summary>
    int num = 0;
    float time = 0;
    float lastFireEffectTime;
    float lastBlowEffectTime;

    [SerializeField]
    /// <summary>
    /// 移动对象
    /// </summary>
    public Movement Movement
    {
        get { return movement; }
    }

    /// <summary>
    /// 无敌持续时间
    /// </summary>
    float wudiTime = 0;

    //移动对象
    public Movement movement;

    private void Awake()
    {
        fireWork.gameObject.SetActive(false);
    }

    public int GetLength()
    {
        // The length is kept apart from bodys.Count: AddLength raises it, and DownLength lowers it
        // only when a segment is removed.
        return value;
    }

    //长度
    private int value = 0;

    //增加无敌时间
    float increaseWudiTime=0;

    /// <summary>
    /// 头部初始化
    /// </summary>
    public override void Init()
    {
        Debug.Log("Init");

        // An empty path is reseeded by LateUpdate from the head's current position.
        headPathList.Clear();
        BodyUpdate bodyResources = Resources.Load<BodyUpdate>("ObjGrid/Body");
        bodyManager = new EntityManager(bodyResources);

        CameraFollow.Current.target = transform;
        CameraFollow.Current.Init();

        
        UpdateColor();

        blockCollider.Clear();
        wudi =false;
        wudiTime = 0;
        time = 0;
    }

    internal void UpdateColor()
    {
        SetColor(defaultHSV.h, defaultHSV.s, defaultHSV.v);
    }

    /// <summary>
    /// 增加身体
    /// </summary>
    /// <param name="value"></param>
    public void AddLength(int value)
    {
        this.value += value;
        for (int i = 0; i < value; i++)
        {
            // Each segment goes under Player/Body and takes head child 1's colour converted back
            // to degrees and percent, e.g. hue 0.5 becomes 180.
            BodyUpdate body = (BodyUpdate)bodyManager.Create(GameObject.Find("Player/Body").transform, Vector3.up * -0.35f, Vector3.zero);
            bodys.Add(body);

            Color color = transform.GetChild(1).GetComponent<MeshRenderer>().material.color;
            Color.RGBToHSV(color, out float h, out float s, out float v);
            SetBodyColor(body, 360 * h, 100 * s, 100 * v);
        }
        GetComponentInChildren<TextMesh>().text = GetLength()+ string.Empty;
    }

    internal void SetColor(float H, float S, float V)
    {

        foreach (var obj in GetComponentsInChildren<MeshRenderer>())
        {
            obj.materials[0].color = Color.HSVToRGB(H / 360, S / 100, V / 100);
            if (obj.materials.Length>1)
            {
                obj.materials[1].color = Color.HSVToRGB(H / 360, S / 100*0.7f, V / 100);
            }
        }
        if (wudi)
        {
            // While wudi, the first round(wudiTime / 0.2) segments flash and the rest keep
            // defaultHSV: wudiTime 1.0 with eight segments flashes five, and with five or fewer
            // segments all of them flash.
            int i = Mathf.RoundToInt(wudiTime / 0.2f);
            if(i <  bodys.Count)
            {
                for (int j = 0; j < i; j++)
                {
                    SetBodyColor(bodys[j], H, S, V);
                }
                for (int j = i; j < bodys.Count; j++)
                {
                    SetBodyColor(bodys[j],defaultHSV.h,defaultHSV.s,defaultHSV.v);
                }
            }
            else
            {
                for (int j = 0; j < bodys.Count; j++)
                {
                    SetBodyColor(bodys[j], H, S, V);
                }
            }
        }
        else
        {
            foreach (var body in bodys)
            {
                SetBodyColor(body,H,S,V);
            }
        }
      
    }

    private void SetBodyColor(BodyUpdate body,float H,float S,float V)
    {
        body.GetComponent<MeshRenderer>().material.color = Color.HSVToRGB(H / 360, S / 100, V / 100);
    }

    /// <summary>
    /// 减少身体
    /// </summary>
    /// <param name="Dvalue"></param>
    public void DownLength(int Dvalue)
    {
        ShowBlow();
        Manager_Sound.Instance.PlaySFXSound(1, transform.position);

        //移除身体

        if (bodys.Count > 0)
        {
            value -= Dvalue;
            var body= bodys[bodys.Count - 1];
            bodys.Remove(body);
            body.DestroyEntity();
        }
        else
        {
            // With no segments left, a length of zero or less raises OnLose and destroys the head,
            // skipping the label update.
            if (OnLose != null && GetLength() <= 0)
            {
                OnLose(this);
                DestroyEntity();
                return;
            }
            Debug.Log("玩家数据错误");
        }
        GetComponentInChildren<TextMesh>().text = GetLength()+string.Empty;
    }

    /// <summary>
    /// 头碰到方块
    /// </summary>
    void OnTriggerBlock()
    {
        // The head is pushed back along -z by BodyRadius × BackRate, then loses one segment.
        Movement.Rigidbody.MovePosition(Movement.Rigidbody.position + Vector3.back * GameDefine.BodyRadius * GameDefine.BackRate);
        DownLength(1);
    }

    /// <summary>
    /// 展示烟花
    /// </summary>
    private void ShowFireWorks()
    {
        // Reuses the first effect that is not playing; otherwise it clones the template under its
        // parent and keeps the clone.
        ParticleObject effect = null;
        foreach (var item in fireWorks)
        {
            Debug.Log("UseHAVE");
            if (!item.IsPlaying&&effect==null)
            {
                effect = item;
            }
        }
        if (effect == null)
        {
            Debug.Log("UseNULL");
            effect = Instantiate(fireWork.gameObject, fireWork.transform.parent).GetComponent<ParticleObject>();
            fireWorks.Add(effect);
        }
        effect.name = value + string.Empty;
        effect.gameObject.SetActive(true);
        effect.Play();
    }

    /// <summary>
    /// 展示爆炸
    /// </summary>
    private void ShowBlow()
    {
        FracturedObject effect = null;
        foreach (var item in blows.Keys)
        {
            // The first inactive explosion is reused; any other inactive ones are reset and kept
            // disabled.
            if (!item.gameObject.activeInHierarchy)
            {
                if (effect == null)
                {
                    effect = item;
                }
                else
                {
                    item.ResetChunks();
                    item.gameObject.SetActive(false);
                }
            }
        }

        if (effect == null)
        {
            effect = Instantiate(blow.gameObject, blow.transform.parent).GetComponent<FracturedObject>();
            blows.Add(effect, 0);
        }

        effect.gameObject.SetActive(true);
        effect.Explode(transform.position, 50);
        // The stamp lets Update reset and hide this explosion 0.3 s later so it can be reused.
        blows[effect]= lastBlowEffectTime = Time.time;
    }

   protected virtual void FixedUpdate()
    {
        Movement.Update();
    }

    /// <summary>
    /// Base colour for UpdateColor, for non-flashing segments and for Sugar items.
    /// </summary>
    [SerializeField]
    public static HSV defaultHSV=new HSV(350,83,67);

    private void OnCollisionEnter(Collision other)
    {
        SignCollider(other);
    }

    private void OnCollisionStay(Collision other)
    {
        SignCollider(other);
    }
    /// <summary>
    /// Enter and Stay both report contact, and the Contains check lists each block once.
    /// </summary>
    private void SignCollider(Collision other)
    {
        AEntity entity = other.collider.GetComponentInParent<AEntity>();
        if (entity is ABlock && !blockCollider.Contains((ABlock)entity))
        {
            blockCollider.Add((ABlock)entity);

            Debug.Log("加入block");
        }
    }

    private void LateUpdate()
    {
        if (headPathList.Count == 0)
        {
            headPathList.Add(transform.position);
        }

        Vector3 offset = transform.position - headPathList[0];

        // Adds a point one BodyRadius further toward the head for each full radius past the first:
        // with BodyRadius 1 and a gap of 2.5, points go at 1 and 2, and the 0.5 left over waits
        // for later frames.
        for (float i = GameDefine.BodyRadius; i < offset.magnitude; i += GameDefine.BodyRadius)
        {
            headPathList.Insert(0, headPathList[0] + offset.normalized * GameDefine.BodyRadius);
        }

        if (headPathList.Count > 2)
        {
            // rate is the head's distance past the newest point, measured in radii. Each segment i
            // slides from point i + 1 toward point i by that fraction, and segments beyond the
            // path sit on its last point.
            float rate = (transform.position - headPathList[0]).magnitude / GameDefine.BodyRadius;

            for (int i = 0; i < bodys.Count; i++)
            {
                //将轨迹上的点赋值对身体上
                if (i + 1 >= headPathList.Count - 1)
                {
                    bodys[i].transform.position = headPathList[headPathList.Count - 1];

                }
                else
                {
                    bodys[i].transform.position = Vector3.Lerp(headPathList[i + 1], headPathList[i], rate);
                }
            }

            if (bodys.Count + 1 < headPathList.Count)
            {
                // Keeps bodys.Count + 2 points: three segments with seven points drop two.
                headPathList.RemoveRange(bodys.Count + 2, headPathList.Count - bodys.Count - 2);
            }
        }
    }

    void ShowWudiColor(int i)
    {
        i %= 4;
        switch (i)
        {
            case 0:
                SetColor(355, 83, 67);
                break;
            case 1:
                SetColor(28, 83, 57);
                break;
            case 2:
                SetColor(45, 83, 67);
                break;
            case 3:
                SetColor(28, 83, 57);
                break;
        }
    }

    internal void StartWuDi(float starTime)
    {
        // New pending time replaces any left over, and the colour index resets only if wudi was
        // off; the special music plays on every call.
        increaseWudiTime = starTime;
        if (!wudi)
        {
            Player.wudi = true;
            nowWudiColor = 0;
        }
        Manager_Sound.Instance.PlaySpecialMusic();
    }

    private void Update()
    {

        // With wudi the speed is WudiSpeed; otherwise it grows with z, e.g. z 50 gives MinSpeed +
        // 5 × AcceleratedSpeed, capped at MaxSpeed.
        float speed = GameDefine.WudiSpeed;
        if (wudi)
        {
            if (increaseWudiTime > 0)
            {
                // Pending time moves in at four times the frame time while one frame time drains,
                // a net gain of three: StartWuDi(5) from zero feeds in over 1.25 s and leaves
                // wudiTime at 3.75.
                float t = Time.deltaTime * 4;
                wudiTime += t;
                increaseWudiTime -= t;
            }
            wudiTime -= Time.deltaTime;
            nowWudiColor = Mathf.RoundToInt(wudiTime / cdColorTime);
            ShowWudiColor(nowWudiColor);
            if (wudiTime <= 0)
            {
                UpdateColor();
                Player.wudi = false;
            }
            // With under 2 s left, the music fades using the time that remains.
            if (wudiTime <= 2)
            {
                Manager_Sound.Instance.FadeOutSpecialMusic(wudiTime);
            }
        }
        else
        {
            speed = Mathf.Min(GameDefine.MinSpeed + Movement.Rigidbody.position.z / 10 * GameDefine.AcceleratedSpeed, GameDefine.MaxSpeed);
        }

        movement.speed = speed;

        if (blockCollider.Count != 0)
        {

            // time starts at 0, so a contact hits at once and then every 0.1 s while any block is
            // touched.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                num++;
                time = 0.1f;
                // Iterates backwards because broken blocks are removed in the loop, and stops once
                // a hit has lost the snake and put it back in the pool.
                for (int i = blockCollider.Count - 1; i >= 0 && gameObject.activeSelf; i--)
                {
                    // The head's position in the block's local space must lie within 45° of the
                    // block's -z axis, so only contact on that face counts; broken blocks are
                    // skipped.
                    Vector3 rot = blockCollider[i].transform.InverseTransformPoint(transform.position);
                    if (Vector3.Angle(rot, Vector3.back) < 45 && blockCollider[i].Value > 0)
                    {
                        int add = blockCollider[i].HitBlock(this);

                        if (blockCollider[i].Value == 0)
                        {
                            Debug.Log("撞死" + blockCollider[i]);
                        }
                        GameSave.Instance().Score += add;
                        var list = Manager_DailyTask.Instance().GetTaskList();
                        // One score event goes out for each Task_Total_Score entry in the list.
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (list[j] is Task_Total_Score)
                            {
                                Manager_DailyTask.Instance().UpdateManagerTask(new Event_Total_Score(add));
                            }
                        }

                        // With wudi the head is neither pushed back nor shortened.
                        if (!wudi)
                        {
                            OnTriggerBlock();
                        }

                        if (blockCollider[i].Value <= 0)
                        {
                            blockCollider.RemoveAt(i);
                        }
                    }

                }
            }
        }
        else if (num > 0)
        {
            time = 0;
            num = 0;
        }


        foreach (var item in blows.Keys)
        {
            // Explosions older than 0.3 s are reset and disabled, which frees them for ShowBlow.
            if (Time.time - blows[item] > 0.3f)
            {
                item.ResetChunks();
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ending contact drops the block from the hit list.
    /// </summary>
    private void OnCollisionExit(Collision other)
    {
        AEntity entity = other.collider.GetComponentInParent<AEntity>();
        if (entity is ABlock && blockCollider.Contains((ABlock)entity))
        {
            blockCollider.Remove((ABlock)entity);
        }
    }
}
