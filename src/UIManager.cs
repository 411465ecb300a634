/*
 * Singleton UI registry keyed by GameObject name. On Awake it registers every child panel already
 * on the canvas and closes it. Panels that are not children are loaded from Resources
 * "UIRes/<name>" and instantiated on first request. GetUI activates a panel and orders it among
 * its siblings. The touch helpers report whether the mouse or the first touch is outside any UI.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

class UIManager : MonoBehaviour
{
    private static UIManager instance;
    public static UIManager Instance { get { return instance; } }

    private Dictionary<string, GameObject> loadedUI = new Dictionary<string, GameObject>();

    internal Canvas Canvas
    {
        get
        {
            return GetComponent<Canvas>();
        }
    }

    private void Awake()
    {
        // The first instance stays registered; later ones never replace it.
        if (instance == null)
        {
            instance = this;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            string uiName = transform.GetChild(i).gameObject.name;
            // Children that share a name are registered only once, under the first one found.
            if (!loadedUI.ContainsKey(uiName))
            {
                LoadUI(uiName);
                CloseUI(uiName);
            }
        }
    }

    /// <summary>
    /// 读取UI
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private UI_Base LoadUI(string name)
    {
        // Looks in the cache first, then among the canvas children, and last in Resources.
        if (!loadedUI.ContainsKey(name))
        {
            GameObject obj;
            if (transform.Find(name) == null)
            {
                obj = Resources.Load<GameObject>("UIRes/" + name);
                if (obj != null)
                {
                    obj = Instantiate(obj, transform);
                    obj.name = name;
                }
            }
            else
            {
                obj = transform.Find(name).gameObject;
            }
            if (obj != null)
            {
                loadedUI.Add(name, obj);
            }
            else
            {
                return null;
            }
        }
        // Returns null when the name cannot be found, or when the panel has no UI_Base.
        return loadedUI[name].GetComponent<UI_Base>();
    }

    /// <summary>
    /// 获取UI脚本
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    internal UI_Base GetUI(string name)
    {
        UI_Base ui = LoadUI(name);
        // A name that LoadUI cannot find has no entry here, so it throws KeyNotFoundException.
        if (!loadedUI[name].activeInHierarchy)
        {
            loadedUI[name].SetActive(true);
        }
        // UGUI draws later siblings on top, so this puts the panel behind the others unless the
        // onTop overload moves it last.
        loadedUI[name].transform.SetAsFirstSibling();
        return ui;
    }

    internal bool IsOpened(string name)
    {
        try
        {
            // An unknown name throws inside the try and is reported as not opened.
            return loadedUI[name].activeInHierarchy;
        }
        catch
        {
            return false;
        }
    }

    internal UI_Base GetUI(string name, bool onTop)
    {
        UI_Base ui = GetUI(name);
        TextFit(ui);
        if (onTop)
        {
            // Moving the panel to last sibling draws it above every other panel.
            loadedUI[name].transform.SetAsLastSibling();
        }
        return ui;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="name"></param>
    internal void CloseUI(string name)
    {
        if (loadedUI.ContainsKey(name))
        {
            // Only registered names are closed; how a panel closes is left to its own Close.
            loadedUI[name].GetComponent<UI_Base>().Close();
        }
    }

    /// <summary>
    /// 检查是否触碰UI
    /// </summary>
    /// <returns></returns>
    internal bool TouchUI()
    {
        // The call without an id checks the mouse pointer, and the loop checks each touch by its
        // fingerId.
        bool isUI = EventSystem.current.IsPointerOverGameObject();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))  //IsPointerOverGameObject(i)将触摸点作为参数传递 
            {
                isUI = true;
                break;
            }
        }
        return isUI;
    }

    /// <summary>
    /// 走操作摇杆
    /// </summary>
    /// <returns></returns>
    internal bool IsTouchDownOutUI()
    {
        // Counts a mouse press or the start of the first touch, but only when neither is over UI.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            if (!TouchUI())
                return true;
        }
        return false;
    }

    /// <summary>
    /// 走操作摇杆
    /// </summary>
    /// <returns></returns>
    internal bool IsTouchOutUI()
    {
        if (Input.GetMouseButton(0) || (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)))
        {
            if (!TouchUI())
                return true;
        }
        return false;
    }

    internal bool IsTouchUpOutUI()
    {
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)))
        {
            if (!TouchUI())
                return true;
        }
        return false;
    }

    private void TextFit(UI_Base ui)
    {
        var shadows = ui.GetComponentsInChildren<Shadow>(true);
        var outline = ui.GetComponentsInChildren<Outline>(true);
        // Matched against the device name, with iPhone checked before iPad. Shadows move down 5
        // and outlines move 5 along x on iPhone, 2 on iPad, and other devices keep their values.
        if (SystemInfo.deviceName.Contains("iPhone"))
        {
            foreach (var item in shadows)
            {
                item.effectDistance = new Vector2(0, -5);
            }

            foreach (var item in outline)
            {
                item.effectDistance = new Vector2(5, 0);
            }
        }
        else if (SystemInfo.deviceName.Contains("iPad"))
        {
            foreach (var item in shadows)
            {
                item.effectDistance = new Vector2(0, -2);
            }

            foreach (var item in outline)
            {
                item.effectDistance = new Vector2(2, 0);
            }
        }
    }
}
