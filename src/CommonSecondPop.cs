using UnityEngine;

/// <summary>
/// 通用saecond弹出框-----UIpopViewManager专用
/// </summary>
public abstract class CommonSecondPop : MonoBehaviour
{
    //返回按钮
    public GameObject backBtn;

    //背景skew tween
    public TweenPosition downTween;

    // 中央面板
    public GameObject centerPanel;

    // 当前显示 是中央面板还是其他的子界面
    protected GameObject currentShow;


    /// <summary>
    /// 接受协议处理--默认调这个方法
    /// </summary>
    /// <param name="protocolID">协议名称枚举</param>
    protected abstract void OnReceive(Opcodes protocolID);

    /// <summary>
    /// 执行动画等初始化
    /// </summary>
    protected virtual void Awake()
    {
        //playin弹入动画
        InAnim();

        //初始化显示中央界面
        currentShow = centerPanel;

        //返回事件
        UIEventListener.Get(backBtn).onClick += Close;
    }

    #region 退出动画 --页面由弹出界面弹出-----响应返回按钮事件-----需要重写方法就override   当前有弹入

    /* 当【中心面板界面显示】的时候点击左上角【返回按钮】
     * 中心弹出面板收回，
     * 弹出回与该界面相对应的【辅助弹出界面】
     * 然后再页面被收回
     * **/

    /// <summary>
    /// 弹入界面动画
    /// </summary>
    protected virtual void InAnim()
    {
        // The background tween is optional.
        if (downTween != null)
        {
            downTween.PlayForward();
        }

        PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f, null);
    }


    /// <summary>
    /// 退出界面！！！！！！！！！！！！
    /// 关闭按钮点击监听  判断状态是否是中心界面主动界面  动画删除自己 , 否则回到中心页面
    /// </summary>
    /// <param name="sender"></param>
    protected virtual void Close(GameObject sender)
    {
        //判断当前页面是不是中央弹出界面
        if (currentShow == centerPanel)
        {
            //中心弹出页面退出动画
            PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.5f, gameObject, "Destroy");
            //背景tween动画
            if (downTween != null)
            {
                downTween.PlayReverse();
            }
            //弹动主播放界面
            LobbyManager.Instance.ShowMenuScrollView(0.3f);

            //播放middle pop 退出音效
            AudioManager.Instance.PlayAudio(1005);
        }
        else //不是
        {
            //中间弹出页面对应界面退出动画
            OtherPlayOutAnim(currentShow);
            // Close has already played the sub-panel out. ShowMenu brings the centre back only if
            // it was not current.
            ShowMenu();
            //播放second pop页面退出音效
            AudioManager.Instance.PlayAudio(1015);
        }
    }

    /// <summary>
    /// 除中心界面之外的界面退出动画
    /// </summary>
    /// <param name="target"></param>
    public virtual void OtherPlayOutAnim(GameObject target)
    {
        // No callback object, so the sub-panel is only animated out and not destroyed here.
        PopViewAnimManager.PlayOut(target, PopViewInOutAnim.DownToUp, 0.5f, null);

    }

    #endregion

    /// <summary>
    /// 显示主菜单
    /// </summary>
    protected virtual void ShowMenu()
    {
        //需要显示主菜单的话
        if (IsNeedShow(centerPanel.gameObject))
        {
            // The back button is reactivated whenever the centre panel returns.
            backBtn.gameObject.SetActive(true);
            //动态效果显示主菜单
            PopViewAnimManager.PlayIn(centerPanel, PopViewInOutAnim.UpToDown, 0.5f, null);
        }

    }

    /// <summary>
    /// 隐藏主菜单
    /// </summary>
    protected virtual void HideMenu()
    {
        // Faster than the 0.5 s used elsewhere.
        PopViewAnimManager.PlayOut(centerPanel, PopViewInOutAnim.DownToUp, 0.1f, null);
    }

    /// <summary>
    /// 停止
    /// </summary>
    protected void Destroy()
    {
        // Close passes "Destroy" as a string to PlayOut, so renaming this method breaks that call.
        PopViewManager.ClosePopPanel(gameObject);//关闭
    }

    /// <summary>
    /// 设置按钮透明度
    /// </summary>
    /// <param name="mButton"></param>
    /// <param name="value"></param>
    protected void SetBtnAlpha(UIButton mButton, float value)
    {
        // Only alpha changes, on the normal, hover and pressed colours. The disabled colour is
        // left as it was.
        Color mColor = mButton.defaultColor;
        mColor.a = value;
        mButton.defaultColor = mColor;

        mColor = mButton.hover;
        mColor.a = value;
        mButton.hover = mColor;

        mColor = mButton.pressed;
        mColor.a = value;
        mButton.pressed = mColor;
    }

    /// <summary>
    /// 判断是否要显示该界面
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    protected bool IsNeedShow(GameObject target)
    {
        // Already current means no replay. Otherwise target becomes current, so callers must then
        // actually show it.
        if (currentShow == target)
        {
            return false;
        }

        currentShow = target;
        return true;

    }

    protected virtual void OnEnable()
    {
        // Subclasses that override these must call base, or OnReceive stops being subscribed or
        // unsubscribed.
        PacketManager.OnReceiveEvent += OnReceive;
    }

    protected virtual void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
}
