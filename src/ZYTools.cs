/*
 * Bridges game code and a static Java class on Android. Each public method checks
 * Application.isEditor first, returning early or with a neutral value there; otherwise it builds
 * an AndroidJavaClass and calls a static Java method, mostly of the same name. In the other
 * direction, private methods take an optional string message and relay it to a public delegate
 * field, or, for the review status, parse it and raise a private event. Init hands over this
 * GameObject's name, which is the key Unity's native messaging uses to reach those private
 * methods.
 */
using UnityEngine;

public class ZYTools : MonoBehaviour {

    /// <summary>
    /// Delegate types for the handler fields below; game code assigns each field, and a matching
    /// private message method invokes it.
    /// </summary>
    public delegate void GetParamBackEvent(string msg);

    public delegate void GetParamErrorEvent(string errorMsg);

    public delegate void GetAdGiftEvent(string msg);

    public delegate void RateBlockEvent();

    public delegate void BigPicCloseEvent();

    public delegate void BigPicOpenEvent();

    /// <summary>
    /// 获取参数事件
    /// </summary>
    public GetParamBackEvent kOnGetParamBack;

    /// <summary>
    /// 获取参数失败
    /// </summary>
    public GetParamErrorEvent kOnGetParamError;

    /// <summary>
    /// 广告 应用墙结果回调
    /// </summary>
    public GetAdGiftEvent kOnGetAdGift;

	/// <summary>
	/// 如果有做提示评价 什么的操作请使用这个回调后进行操作
	/// </summary>
	public RateBlockEvent kOnRateBlock;


	/// <summary>
	/// 传什么都没用 直接当成点击了YES按钮
	/// </summary>
	public RateBlockEvent kOnRateTipOkBlock;

	/// <summary>
    /// 传什么都没用 直接当成点击了NO按钮
	/// </summary>
	public RateBlockEvent kOnRateTipCancelBlock;

    /// <summary>
    /// Stays null until game code assigns it; while null, a BigPicClose message does nothing.
    /// </summary>
    public BigPicCloseEvent kOnBigPicClose;

    public BigPicOpenEvent kOnBigPicOpen;

    /// <summary>
    /// Forwards the received string unchanged; the null check keeps an unassigned handler from
    /// throwing NullReferenceException.
    /// </summary>
    void GetParamBack( string msg )
    {
		if (kOnGetParamBack != null)
            kOnGetParamBack ( msg );
    }

    void GetParamError( string errorMsg )
    {
		if (kOnGetParamError != null)
            kOnGetParamError ( errorMsg );
    }

    void GetAdGift( string msg )
    {
		if (kOnGetAdGift != null)
            kOnGetAdGift ( msg );
    }

	/// <summary>
    /// 安卓强制评价回调
	/// </summary>
	void RateBlock()
	{
		if (kOnRateBlock != null)
			kOnRateBlock();
	}

	/// <summary>
    /// 安卓做的是否完成这次评价 button1点击了,无参数
	/// </summary>
	void RateTipOkBlock()
	{
		if (kOnRateTipOkBlock != null)
			kOnRateTipOkBlock();
	}

	/// <summary>
    /// 安卓做的是否完成这次评价 取消按钮点击了,无参数
	/// </summary>
	void RateTipCancelBlock()
	{
		if (kOnRateTipCancelBlock != null)
			kOnRateTipCancelBlock();
	}

    void BigPicOpen()
    {
        if (kOnBigPicOpen != null)
            kOnBigPicOpen();
    }

    void BigPicClose()
    {
        if (kOnBigPicClose != null)
            kOnBigPicClose();
    }

    /// <summary>
    /// bool.Parse accepts only "True" or "False", in any case and with surrounding whitespace; any
    /// other text throws FormatException before the event is raised.
    /// </summary>
    void OnSecondReviewCallback( string isReviewStatusStr )
    {
        bool isReviewStatus = bool.Parse(isReviewStatusStr);
        if (kCheckSecondReviewStatusCallback != null)
        {
            kCheckSecondReviewStatusCallback(isReviewStatus);
        }
    }

    /// <summary>
    /// 评论阅读相关
    /// </summary>
    #region 评论阅读
    public void ReviewPort()
    {
        if (Application.isEditor)
            return;
    }
    #endregion

    /// <param name="zykey">ZyKey.</param>
    /// <param name="zyChannel">Zy channel.</param>
    /// <param name="appId">App identifier.</param>
    public  void Init(string zykey, string zyChannel, string appId)
	{
        // In the editor no JNI call is made, so initialization is skipped entirely.
        if (Application.isEditor)
            return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
		// The first argument is this GameObject's name, so messages sent back by name can reach
		// the private handler methods on this object.
		jc.CallStatic ("Init", new object[]{ gameObject.name, zykey, zyChannel});
    }

    public void InitAdsdk()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        jc.CallStatic("InitAdSdk");
    }

    public string GetParamOf(string key)
    {
        // The editor returns string.Empty rather than null, so every key reads as empty there.
        if (Application.isEditor)
            return string.Empty;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        return jc.CallStatic<string>("GetParamOf", new object[] { key });
    }

    public bool IsCanRate()
    {
        // The editor reports false, so any rating prompt gated on this stays off outside a device.
        if (Application.isEditor)
            return false;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        return jc.CallStatic<bool>("IsCanRate", new object[] { });
    }

    public void RateWithTip(string title, string message, string yesButton, string noButton, string rateSuccessMessage)
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
		// Arguments are positional and must match the Java method's parameter order; the sixth is
		// a fixed store package string, placed between the button labels and the success message.
		jc.CallStatic("RateWithTip", new System.Object[]{ gameObject.name , title, message, yesButton, noButton, "com.bbk.appstore", rateSuccessMessage });
    }

    public void RateWithUrl(string rateSuccessMessage)
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
		jc.CallStatic("RateWithUrl" ,new System.Object[]{gameObject.name, rateSuccessMessage });
    }

    public delegate void CheckSecondReviewStatusCallback(bool isReviewStatus);
    /// <summary>
    /// Raised only by OnSecondReviewCallback; as a private event it can be subscribed only from
    /// inside this class.
    /// </summary>
    private event CheckSecondReviewStatusCallback kCheckSecondReviewStatusCallback;

    public void CheckSecondReviewStatus(CheckSecondReviewStatusCallback callback)
    {
        // On both the editor and the device path, the callback runs synchronously with false
        // before the method returns; a null callback is ignored.
        if (Application.isEditor)
        {
            if(callback != null)
                callback(false);
            return;
        }

        if (callback != null)
        {
            callback(false);
        }
    }

    public void ShowAdCircle()
    {
        if (Application.isEditor)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        // The same three fixed float arguments go with every call; callers cannot change them.
        jc.CallStatic("ShowAdCircle", new System.Object[] { 0.8f, 0.85f, 1.0f });
    }
    public void HideAdCircle()
    {
        if (Application.isEditor)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        jc.CallStatic("HideAdCircle");
    }
    public void ShowAdTriangle()
    {
        if (Application.isEditor)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        jc.CallStatic("ShowAdTriangle", new object[] {1.0f});
    }
    public void HideAdTriangle()
    {
        if (Application.isEditor)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        jc.CallStatic("HideAdTriangle");
    }

    public void ShowBigPic()
    {
        if (Application.isEditor)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        jc.CallStatic("ShowBigPic");
    }

    /// <summary>
    /// Unity calls this whenever the application gains or loses focus; only a gain is forwarded, as
    /// OnResume, and a loss sends nothing.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (Application.isEditor)
            return;
        if (focus)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
            jc.CallStatic("OnResume");
        }
    }
}
