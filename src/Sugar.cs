/*
 * Pickup coloured with Player.defaultHSV that shows its point count. When a Player touches it, it
 * reports to the daily tasks, plays a sound, lengthens the player by its points and removes
 * itself. Init makes it available again.
 */
using UnityEngine;

public class Sugar : AItem
{
    private int point = 0;

    private bool available;

    protected override bool Available => available;

    public override void Init()
    {
        available = true;

        Color color =Color.HSVToRGB(Player.defaultHSV.h/360,Player.defaultHSV.s/100, Player.defaultHSV.v / 100);

        GetComponent<MeshRenderer>().material.color = color;
        GetComponentInChildren<TextMesh>().text = point + string.Empty;
    }

    public void SetPoint(int value)
    {
        point = value;
        GetComponentInChildren<TextMesh>().text = point + string.Empty;
    }

    protected override void ItemEffect(AEntity aEntity)
    {
        if (aEntity is Player)
        {
            var list = Manager_DailyTask.Instance().GetTaskList();
            for (int i = 0; i < list.Count; i++)
            {
                // One sugar event goes out for each Task_Total_Sugar entry in the list.
                if (list[i] is Task_Total_Sugar)
                {
                    Manager_DailyTask.Instance().UpdateManagerTask(new Event_Total_Sugar(1));
                }
            }
            Manager_Sound.Instance.PlaySFXSound(2, transform.position);
            // Availability is cleared first, so later trigger entries do nothing until the next
            // Init.
            available = false;
            Player player = (Player)aEntity;
            player.AddLength(point);
            DestroyEntity();
        }
    }
}
