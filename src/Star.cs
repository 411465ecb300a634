using UnityEngine;
using VacuumShaders.CurvedWorld;

public class Star : ABlock
{
    public SpriteRenderer spriteRenderer;

    float timeCount;

    private void Update()
    {
        // timeCount runs from 0 to 1 every half second.
        timeCount += Time.deltaTime*2;
        if(timeCount>1)
        {
            timeCount--;
        }
        // The sine peaks at 0.5, so the first half blends toward mid, e.g. 0.25 gives about 71% of
        // the way, and the second half blends on from mid to the end colour.
        if (timeCount < 0.5)
        {
            spriteRenderer.color = Color.Lerp(from, mid, Mathf.Sin(Mathf.PI*timeCount));
        }
        else
        {
            spriteRenderer.color = Color.Lerp(mid, to, 1 - Mathf.Sin(Mathf.PI * timeCount));
        }
    }

    public Color from;
    public Color mid;
    public Color to;

    /// <summary>
    /// return 加分
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public override int HitBlock(Player other)
    {
        int add =base.HitBlock(other);
        // Only the breaking hit grants invincibility, a star effect and more stars.
        if (Value == 0)
        {
            other.StartWuDi(GameDefine.WudiTime);
            var rect = ((RectTransform)(UIManager.Instance.Canvas.transform)).sizeDelta;
            Vector3 pos = CurvedWorld_Controller.get.TransformPoint(transform.position, BEND_TYPE.Cylindrical_Z_Neg);
            Vector2 viewportPosition = Camera.main.WorldToViewportPoint(pos);
            // Converts the bent world position to viewport space and then to canvas coordinates
            // centred on the screen middle.
            UIUpgrade.current.ShowStarUpgrade(new Vector3(rect.x * (viewportPosition.x - 0.5f), rect.y * (viewportPosition.y - 0.5f), 0));

            // Star count is raised to at least AddStarNum, otherwise increased by it.
            if (BuildRule.StarNum< GameDefine.AddStarNum)
            {
                BuildRule.StarNum = GameDefine.AddStarNum;
            }
            else
            {
                BuildRule.StarNum += GameDefine.AddStarNum;
            }
        
        }
        return add;
    }
}
