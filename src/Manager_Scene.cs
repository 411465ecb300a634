/*
 * Streams the track along z as the player moves. UpdateScene converts the player's z into a part
 * index (in units of partZ) and a floor index (in units of floorZ). Parts are clones of the "Line"
 * child, filled by BuildRule, keyed by index, and deleted once they fall far behind. Floors are
 * clones of "Down/Floor", kept in floors and parked in RecycleFloor for reuse. Start must have
 * found the "Down" and "Line" children before UpdateScene runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_Scene : MonoBehaviour
{

    private GameObject rootLine;
    public Transform FloorRoot;

    /// <summary>
    /// Holds the part created most recently.
    /// </summary>
    private SceneLinePart sceneLine;
    public Dictionary<int, SceneLinePart> parts = new Dictionary<int, SceneLinePart>();

    private Dictionary<int, GameObject> floors = new Dictionary<int, GameObject>();
    private List<GameObject> RecycleFloor = new List<GameObject>();

    /// <summary>
    /// -1 marks a cursor that has not been updated yet.
    /// </summary>
    private int nowPartZ = -1;
    private int nowFloorZ = -1;

    /// <summary>
    /// 单块组件的Z方面的长度
    /// </summary>
    public float partZ = 6;
    /// <summary>
    /// 单块地板Z方面的长度
    /// </summary>
    public float floorZ = 20;
    /// <summary>
    /// 地图大小
    /// </summary>
    int mapSizeZ = 8;
    // Use this for initialization
    void Start()
    {
        FloorRoot = transform.Find("Down");
        rootLine = transform.Find("Line").gameObject;
    }    // Update is called once per frame
    void Update()
    {
		
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    public void InitScene()
    {
        // Resets only the cursors; existing parts and floors stay until DeleteAll, and floors.Count
        // decides whether the full first fill runs.
        nowFloorZ = -1;
        nowPartZ = -1;
    }
    /// <summary>
    /// 将世界坐标转换为地图轨迹冲的序号
    /// </summary>
    /// <param name="point">角色的世界坐标</param>
    /// <param name="cellSize">地图冲 单块组件的长度</param>
    /// <returns></returns>
    private int GetPosInTile(float point, float cellSize)
    {
        // Rounds to the nearest index. With a cell of 6, a point of 8.9 gives 1 and 9.1 gives 2.
        // Mathf.RoundToInt sends exact halves to the even integer, so 15 gives 2.
        return Mathf.RoundToInt(point / cellSize);
    }

    #region Part

    /// <summary>
    /// 获取角色更新的Part
    /// </summary>
    /// <param name="z">角色所处地图组件的组序号</param>
    /// <returns></returns>
    private SceneLinePart GetPart(int z)
    {
        // Builds the part on demand, so callers always get an entry for z.
        if (!HavePart(z))
        {
            OnCreateLine(z);
        }
        return parts[z];
    }
    /// <summary>
    /// 是否存在该序号的组件
    /// </summary>
    /// <param name="z">序号</param>
    /// <returns></returns>
    private bool HavePart(int z)
    {
        if (!parts.ContainsKey(z))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 删除一组数据
    /// </summary>
    /// <param name="z">序号</param>
    private void RemovePartZ(int z)
    {
        if (parts.ContainsKey(z))
        {
            parts[z].DeleteAll();
            parts.Remove(z);
        }
    }
    #endregion

    internal void UpdateFloor()
    {
        foreach (var item in floors.Values)
        {
            // Copies the texture of FloorRoot's first child onto every floor in use; floors
            // waiting in RecycleFloor are not updated.
            item.GetComponent<MeshRenderer>().material.mainTexture = FloorRoot.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture;
        }
    }

    /// <summary>
    /// 根据角色当前位置更新场景
    /// </summary>
    /// <param name="viewWorldPosition">角色主球的</param>
    public void UpdateScene(Vector3 viewWorldPosition)
    {

        // Parts and floors use separate grids and cursors, so each is updated on its own.
        SetMapFromPart(GetPosInTile(viewWorldPosition.z, partZ));

        SetMapFromFloor(GetPosInTile(viewWorldPosition.z, floorZ));
    }

    private void SetMapFromFloor(int zPoint)
    {
        // The first fill after the floors are cleared places the keys zPoint - 2 through zPoint +
        // FloorMaps. For example, zPoint 0 with FloorMaps 5 gives the keys -2 to 5.
        if (floors.Count == 0)
        {
            for (int i = zPoint - 3; i < zPoint + GameDefine.FloorMaps; i++)
            {
                GameObject newFloor;
                if (RecycleFloor.Count != 0)
                {
                    newFloor = RecycleFloor[0];
                    RecycleFloor.RemoveAt(0);
                }
                else
                {
                    newFloor = Instantiate(FloorRoot.transform.Find("Floor").gameObject, FloorRoot);
                    newFloor.SetActive(true);
                }
                // A floor taken for a key that already exists is renamed but not placed or stored;
                // it stays live outside both floors and RecycleFloor.
                if (!floors.ContainsKey(i + 1))
                {
                    floors.Add(i + 1, newFloor);
                    newFloor.transform.position = GetFloorPosition(i + 1);
                }
                newFloor.name = (i + 1) + "";
            }
            // Later calls store the cursor as zPoint + FloorMaps, so a call with an unchanged
            // zPoint still differs from it and runs the branch below again. The ContainsKey check
            // keeps that from adding duplicates.
            nowFloorZ = zPoint;
        }
        else if (zPoint != nowFloorZ)
        {
            foreach (var item in new List<int>(floors.Keys))
            {
                // Recycles floors more than two indexes behind; for zPoint 5, keys 2 and below are
                // removed.
                if (item < zPoint - 2)
                {
                    floors[item].SetActive(false);
                    RecycleFloor.Add(floors[item]);
                    floors.Remove(item);
                }
            }
            // Only the key zPoint + FloorMaps is filled in each call; a recycled floor is reused
            // before a new one is cloned.
            if (!floors.ContainsKey(zPoint + GameDefine.FloorMaps))
            {
                GameObject newFloor;
                if (RecycleFloor.Count != 0)
                {
                    newFloor = RecycleFloor[0];
                    RecycleFloor.RemoveAt(0);
                    newFloor.name = (zPoint + GameDefine.FloorMaps) + "";
                    newFloor.SetActive(true);
                    floors.Add(zPoint + GameDefine.FloorMaps, newFloor);
                    newFloor.transform.position = GetFloorPosition(zPoint + GameDefine.FloorMaps);
                }
                else
                {
                    newFloor = Instantiate(FloorRoot.transform.Find("Floor").gameObject, FloorRoot);
                    newFloor.name = (zPoint + GameDefine.FloorMaps) + "";
                    newFloor.SetActive(true);
                    floors.Add(zPoint + GameDefine.FloorMaps, newFloor);
                    newFloor.transform.position = GetFloorPosition(zPoint + GameDefine.FloorMaps);
                }
            }

            nowFloorZ = zPoint + GameDefine.FloorMaps;
        }
    }

    private void SetMapFromPart(int zPoint)
    {
        if (zPoint != nowPartZ)
        {
            foreach (var item in new List<int>(parts.Keys))
            {
                // Drops parts more than mapSizeZ + 2 behind; for zPoint 20 and mapSizeZ 8, every
                // index below 10 is deleted.
                if (zPoint - mapSizeZ - 2 > item)
                {
                    RemovePartZ(item);
                }
            }
            //获取角色现在位置（或者主球的位置结合单块地图的长度），给出序号
            //如果已经存在，在update中修改参数
            //如果不存在，生成并初始化
            //更新角色所在组件及其前后平行组件的参数
            //同时删除前后不平行的过冬
            GetPart(zPoint).transform.position = GetPartPosition(zPoint + mapSizeZ);
            nowPartZ = zPoint;
        }
    }

    private Vector3 GetFloorPosition(int z)
    {
        // Key z is placed one slot further on, at floorZ × (z + 1), and 0.55 below. For example, z
        // = 2 with floorZ 20 lands at z = 60.
        return (Vector3.forward * floorZ * (z + 1)) + Vector3.up * (-0.55f);
    }
    private Vector3 GetPartPosition(int z)
    {
        return Vector3.forward * z * partZ;
    }

    internal void NewScene()
    {
        // Changes partZ, which affects both the index computed from the player's z and where parts
        // are placed.
        partZ = GameDefine.PartZ;
    }

    /// <summary>
    /// 创建单个轨道组件，并保存起始序号
    /// </summary>
    /// <param name="z">地图序号</param>
    internal void OnCreateLine(int z)
    {
        // Clones the "Line" template under this object; BuildRule creates the row's entities under
        // the clone, using the part index as the row index.
        GameObject obj = Instantiate(rootLine, transform);
        sceneLine = obj.GetComponent<SceneLinePart>();
        CreateLinePart(z, obj.transform);
        if (!parts.ContainsKey(z))
        {
            parts.Add(z, sceneLine);
        }
    }

    /// <summary>
    /// 创建一个地图组件
    /// </summary>
    /// <param name="index">组件的z轴序列/序号</param>
    private void CreateLinePart(int index, Transform root)
    {
        BuildRule.Instance().GetCreateRule(index, root);
    }

    /// <summary>
    /// 删除所有数据
    /// 重置游戏
    /// </summary>
    public void DeleteAll()
    {
        // Parts clean up their own contents through SceneLinePart.DeleteAll. Floors and pooled
        // floors are destroyed. The cursors are left for InitScene, and the empty floors
        // dictionary makes the next update do a full first fill.
        sceneLine = null;
        foreach (var item in parts.Values)
        {
            item.DeleteAll();
        }
        parts.Clear();

        foreach (var item in floors.Values)
        {
            Destroy(item);
        }
        foreach (var item in RecycleFloor)
        {
            Destroy(item);
        }

        floors.Clear();
        this.RecycleFloor.Clear();
    }
}
