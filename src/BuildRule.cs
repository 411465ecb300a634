/*
 * Singleton row generator that decides what each map row holds: blocks with point values, sugar
 * balls and sometimes a star. Each row has five lanes, and lane i sits at x = 2 - i. Row 0 and
 * below is five low-value blocks. Later rows are either a scheduled "full" row of five blocks, or
 * a random mix of up to three blocks and up to two sugars. The running totals allFixBallNum and
 * allFixBlockPoint set the value of the cheapest block in the next full row. Instance must run
 * before GetCreateRule, because it loads the prefabs into the static EntityManagers.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildRule
{
    /// <summary>
    /// Set only by Instance, each one built from a prefab loaded from Resources under ObjGrid.
    /// </summary>
    private static EntityManager sugarManager;
    private static EntityManager blockManager;
    private static EntityManager starManager;
    /// <summary>
    /// 保存所有之前创建物体的最大值
    /// </summary>
    int allFixBallNum = 0;
    /// <summary>
    /// 保存所有之前创建块的数值的最大值
    /// </summary>
    int allFixBlockPoint = 0;

    /// <summary>
    /// The row index at which the next full row appears; the LastFullBlockIndex setter recomputes
    /// it.
    /// </summary>
    int nextFullBlockIndex = 0;
    int lastFullBlockIndex = 0;
    public int LastFullBlockIndex
    {
        get
        {
            return lastFullBlockIndex;
        }
        set
        {
            lastFullBlockIndex = value;
            // Random.Range with integers excludes its maximum, so the +1 makes RanCountMax
            // reachable. For example, with a last index of 10, RanCountMin 3 and RanCountMax 5,
            // the next full row is 13, 14 or 15.
            nextFullBlockIndex = lastFullBlockIndex + Random.Range(GameDefine.RanCountMin, GameDefine.RanCountMax + 1);
        }
    }

    /// <summary>
    /// The number of blocks in the previous row; it chooses which probability table the next row
    /// uses.
    /// </summary>
    int lastLineBlockCount = 0;
    /// <summary>
    /// The point value given to every star; ResetData restores it to GameDefine.BaseStarNum.
    /// </summary>
    public static int StarNum = 0;


    private static BuildRule instance;
    /// <summary>
    /// 获取一个生成规则
    /// </summary>
    /// <returns></returns>
    public static BuildRule Instance()
    {
        // Built lazily; the prefabs are loaded and the managers created only on the first call.
        if (instance == null)
        {
            instance = new BuildRule();
            Sugar sugar = Resources.Load<Sugar>("ObjGrid/Sugar");
            sugarManager = new EntityManager(sugar);
            Block block = Resources.Load<Block>("ObjGrid/block");
            blockManager = new EntityManager(block);
            Star star = Resources.Load<Star>("ObjGrid/star");
            starManager = new EntityManager(star);
        }
        return instance;
    }

    /// <summary>
    /// Creates the row's entities under root and returns them in creation order; the list holds one
    /// entity per filled lane, at most five.
    /// </summary>
    public List<AEntity> GetCreateRule(int index, Transform root)
    {
        List<AEntity> objs = new List<AEntity>();
        // Handles index 0 and every negative index the same way.
        if (index < 1)
        {
            int fixPoint = 1;
            for (int i = 0; i < 5; i++)
            {
                AEntity AEntity = blockManager.Create(root, Vector3.left * 1 * (i - 2), Vector3.zero);
                // Gives 1 to 3. Every blockPoint is at least 1 and fixPoint starts at 1, so
                // fixPoint stays 1 and allFixBlockPoint grows by exactly 1 for each such row.
                int blockPoint = Random.Range(1, 4);
                fixPoint = Mathf.Min(fixPoint, blockPoint);
                ((Block)AEntity).SetPoint(blockPoint);
                objs.Add(AEntity);
            }
            lastLineBlockCount = 5;

            allFixBlockPoint += fixPoint;

            // Schedules the first full row relative to this index.
            LastFullBlockIndex = index;
        }
        else
        {
            bool full = false;//是否吃满整个地图
            int fullBlockPoint = 0;//满块的数值
            int spawnBallNumPoint = 0;//生成球的数值
            int zeroNum = 0;//地图上有多少个空块
            List<int> sugars = new List<int>();
            //每行有几个空格，是否生成球的规则
            //暂时来说，now只有几率为0或1
            if (nextFullBlockIndex == index)
            {
                //吃满
                full = true;
                LastFullBlockIndex = index;

                // For example, with allFixBallNum 6 and allFixBlockPoint 2 this draws from
                // Random.Range(1, 5), giving 1 to 4; Mathf.Max keeps the result at least 1.
                fullBlockPoint = Mathf.Max(1, Random.Range(1, 1 + this.allFixBallNum - allFixBlockPoint));
                allFixBlockPoint += fullBlockPoint;

                // A full row places five blocks and no sugar, because sugars are only added in the
                // other branch.
                zeroNum = 5;
            }
            else
            {

                //球全部创建出来至少有1行
                //3-6个球
                if (Random.Range(0, 101) > GameDefine.AddBallNum1)
                {
                    spawnBallNumPoint = Random.Range(1, 3);
                    sugars.Add(spawnBallNumPoint);
                    if (Random.Range(0, 101) > GameDefine.AddBallNum2)
                    {
                        sugars[0] += Random.Range(1, 4);
                        // The second sugar gets the unboosted base value. For example, a base of 2
                        // and a bonus of 3 give the sugars [5, 2].
                        sugars.Add(spawnBallNumPoint);
                    }
                }

                // Draws 0 to 99 and compares it with cumulative thresholds. In the L0 table the
                // third band uses <=, and anything above it gives zero blocks.
                int last = Random.Range(0, 100);
                // Only the L0 table can give zero blocks, and it is used only after a row with
                // blocks. A row with no blocks is therefore always followed by a row with 1 to 3
                // blocks.
                if (lastLineBlockCount > 0)
                {
                    //在0-20的空格
                    if (last < GameDefine.CanBlockOneL0)
                    {
                        zeroNum = 1;
                    }
                    //在20-90的空格
                    else if (last < GameDefine.CanBlockTwoL0)
                    {
                        zeroNum = 2;
                    }
                    //在90-100的空格
                    else if (last <= GameDefine.CanBlockThreeL0)
                    {
                        zeroNum = 3;
                    }
                    else
                    {
                        zeroNum = 0;
                    }
                }
                else
                {
                    //在0-20的空格
                    if (last < GameDefine.CanBlockOneL1)
                    {
                        zeroNum = 1;
                    }
                    //在20-90的空格
                    else if (last < GameDefine.CanBlockTwoL1)
                    {
                        zeroNum = 2;
                    }
                    else
                    {
                        zeroNum = 3;
                    }
                }
            }
            // Full rows record 5 here, so the row after a full row uses the L0 table.
            lastLineBlockCount = zeroNum;

            //是否需要反悔球的数值
            if (sugars.Count > 0)
            {
                // Adds only the base value, not the bonus or the second sugar's value.
                allFixBallNum += spawnBallNumPoint;
            }
            // The pool of free lanes. Each pick is removed from it, so no two entities in a row
            // share a lane.
            List<int> blocks = new List<int>();
            blocks.Add(0);
            blocks.Add(1);
            blocks.Add(2);
            blocks.Add(3);
            blocks.Add(4);
            int blocksCount = zeroNum + sugars.Count;//每行的数量
            bool pointFull = false;
            for (int i = 0; i < blocksCount; i++)
            {
                int randIndex = blocks[Random.Range(0, blocks.Count)];
                blocks.Remove(randIndex);

                AEntity obj = null;
                // Lane 0 maps to x = 2 and lane 4 maps to x = -2.
                Vector3 position = Vector3.left * 1 * (randIndex - 2);

                // Blocks are created before sugars, but their lanes are random, so the types are
                // mixed across the row.
                if (zeroNum > 0)
                {
                    // On every 15th row the first block slot becomes a star, unless Player.wudi is
                    // set. The star uses up one of the zeroNum block slots.
                    if (i == 0 && index > 0 && index % 15 == 0 && !Player.wudi)
                    {
                        obj = starManager.Create(root, position, Vector3.zero);
                        ((ABlock)obj).SetPoint(StarNum);
                    }
                    else
                    {
                        // Exactly one block in a full row gets fullBlockPoint. If a star took slot
                        // 0, that block moves to the next slot.
                        if (full && !pointFull)
                        {
                            obj = blockManager.Create(root, position, Vector3.zero);
                            ((ABlock)obj).SetPoint(fullBlockPoint);
                            pointFull = true;
                        }
                        else
                        {
                            obj = blockManager.Create(root, position, Vector3.zero);
                            ((ABlock)obj).SetPoint(Random.Range(Mathf.Max(fullBlockPoint + 1, 1), 51));
                        }
                    }
                    zeroNum--;
                }
                else if (sugars.Count > 0)
                {
                    // Sugars sit 0.3 units lower than blocks.
                    position += Vector3.up * -0.3f;
                    obj = sugarManager.Create(root, position, Vector3.zero);
                    ((Sugar)obj).SetPoint(sugars[0]);
                    sugars.RemoveAt(0);
                }
                objs.Add(obj);
            }
        }
        return objs;
    }

    public void ResetData()
    {
        allFixBlockPoint = 0;
        allFixBallNum = 0;
        StarNum = GameDefine.BaseStarNum;
        nextFullBlockIndex = 0;
        // Goes through the setter, so a new full row index is drawn from 0 right after
        // nextFullBlockIndex is cleared.
        LastFullBlockIndex = 0;
    }
}
