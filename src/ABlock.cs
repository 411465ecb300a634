/*
 * Breakable block whose count shows on a TextMesh and whose FracturedObject shatters when the
 * count reaches zero. SetPoint stores the count and tints Obj's renderers by it through GetHSV,
 * which also keeps the colour that the Value setter later puts in the fog. Player calls HitBlock
 * on each hit tick to lower Value and get the score to add.
 */
using UnityEngine;

public abstract class ABlock : AEntity
{
    [SerializeField]
    private int value;
    Color color;
    private int maxValue;
    private Collider collider;
    public FracturedObject Obj;
    public TextMesh textMesh;

    public int Value
    {
        get => value;
        // Every write refreshes the label and keeps the collider on only while the count is
        // positive, so a broken block stops touching the player.
        set
        {
            this.value = value;
            textMesh.text = this.value + string.Empty;
            MyCollider.enabled = Value > 0;
            if (Value <= 0)
            {
                Debug.Log("消灭");
                Manager_Sound.Instance.PlaySFXSound(0, transform.position);
                Obj.Explode(Obj.transform.position, 500);
                // The fog gets the colour GetHSV last stored, which uses full brightness instead
                // of v.
                RenderSettings.fogColor = color;
                textMesh.gameObject.SetActive(false);
            }
        }
    }

    public Collider MyCollider
    {
        get
        {
            if(collider==null)
                collider = Obj.GetComponent<Collider>();
            return collider;
        }
    }

    void GetHSV(int value, float H1, float S1, float V1, float H2, float S2, float V2)
    {
        // Steps through the band by value % 6: SetPoint(8) passes 7, and 7 % 6 = 1, so h = 114 +
        // (108 − 114) / 6 = 113.
        float h = H1 + (value % 6) * (H2 - H1) / 6;
        float s = S1 + (value % 6) * (S2 - S1) / 6;
        float v = V1 + (value % 6) * (V2 - V1) / 6;
        color = Color.HSVToRGB(h / 360, s / 100, 1f);
        foreach (var obj in Obj.GetComponentsInChildren<MeshRenderer>())
        {
            obj.materials[0].color = Color.HSVToRGB(h / 360, s / 100, v / 100);
            if (obj.materials.Length > 1)
            {
                obj.materials[1].color = Color.HSVToRGB(h / 360, s / 100 * 0.7f, v / 100);
            }
        }
    }

    public override void Init()
    {
        Obj.ResetChunks();
        textMesh.gameObject.SetActive(true);
    }

    /// <summary>
    /// 如果修改Block，看这里！ 
    /// </summary>
    /// <param name="point"></param>
    public virtual void SetPoint(int point)
    {
        maxValue = point;
        Value = point;
        // There is one band per six points: 1–6 give case 0, 7–12 give case 1, and 49 or more fall
        // to default.
        switch ((value - 1) / 6)
        {
            case 0:
                GetHSV((value - 1),
                        56, 67, 100,
                        58, 100, 100);
                break;
            case 1:
                GetHSV((value - 1), 
                        114, 75, 93,
                        108, 99, 84);
                break;
            case 2:
                GetHSV((value - 1),
                        149, 58, 95,
                        157, 93, 78);
                break;
            case 3:
                GetHSV((value - 1),
                        191, 58, 99,
                        207, 100, 99);
                break;
            case 4:
                GetHSV((value - 1),
                        235, 56, 100,
                        239, 82, 100);
                break;
            case 5:
                GetHSV((value - 1),
                        294, 58, 90,
                        294, 94, 90);
                break;
            case 6:
                GetHSV((value - 1),
                        321, 71, 99,
                        328, 90, 86);
                break;
            case 7:
                GetHSV((value - 1),
                        13, 72, 96,
                        2, 88, 100);
                break;
            default:
                GetHSV((value - 1),
                        13, 72, 96,
                        2, 88, 100);
                break;
        }
    }

    /// <summary>
    /// return 加分
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public virtual int HitBlock(Player other)
    {
        // The Animator on Obj's last child is played only while Player.wudi is false.
        if (Obj.transform.GetChild(Obj.transform.childCount-1).GetComponent<Animator>()!=null&&!Player.wudi)
        {
            Obj.transform.GetChild(Obj.transform.childCount - 1).GetComponent<Animator>().Play(0);
        }


        // One point comes off per hit, or the whole Value with Player.wudi: a block of 5 then
        // drops to 0 and returns 5 + 10 = 15.
        int add=1;
        if (Player.wudi)
        {
            add = Value;
        }
        Value -= add;
        if (Value <= 0)
        {
            // Breaking adds a bonus of 10 and counts one block for the daily tasks, so a block of
            // 1 that is hit normally returns 11.
            add += 10;
            Debug.Log(gameObject.name + "被撞死了");
            Manager_DailyTask.Instance().UpdateManagerTask(new Event_Total_Block(1));
        }
        return add;
    }
}
