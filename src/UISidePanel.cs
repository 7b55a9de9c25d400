/*
 * Runs the slide-out side panel that shows the battle log and chat in a room. The panel tweens its
 * local x between 537 (folded) and 0 (open) with DOTween. It is opened or closed by ControleClick,
 * by a horizontal mouse or touch swipe detected in OnGUI, or by Exit; isUnfold tracks its state
 * and the shade overlay follows it. Log entries, gift notices and chat messages are built from
 * prefabs loaded on first use and cached in the item fields, then appended under content. The
 * scrollbar is set to 0 after each batch to show the newest entry. Sending chat only hands the
 * input text to OnSendClick.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISidePanel : MonoBehaviour, IBaseExit
{
    /// <summary>
    /// The folded x lies to the right of the open x, which is why a rightward swipe folds the panel
    /// and a leftward one opens it.
    /// </summary>
    private static float PACK_UP_X = 537;// 折叠时的x
    private static float UNFOLD_X = 0;// 展开时的x
    private static Color DEFAULT_COLOR = new Color(0.95f, 0.84f, 0.6f, 1);
    private static Color GIFT_COLOR = new Color(0.75f, 0f, 0f, 1);

    /// <summary>
    /// Set by the owner and called with the input text when Send is pressed; clearing the field is
    /// left to ClearInput.
    /// </summary>
    public Action<string> OnSendClick;

    public Image shade;// 阴影
    public Scrollbar scrollBar;
    public Transform content;
    /// <summary>
    /// These prefabs are loaded from Resources the first time they are needed and reused for every
    /// later instantiation.
    /// </summary>
    private GameObject linkItem;
    private GameObject seatNoItem;
    private GameObject messageItem;
    private GameObject tipItem;
    private GameObject timeItem;
    private GameObject chatMessageItem;
    /// <summary>
    /// Holds the minute of the last chat time header shown, kept across SetChatMessage calls.
    /// </summary>
    private string lastTime = string.Empty;
    public InputField input;

    private bool isUnfold = false;
    //定义当前触摸的手指触摸点位置、本次滑动其实位置
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

    //改变灵敏度
    //灵敏度设置有几种方式：
    //1--通过能手指移动的像素比率来比较，即手指至少得移动rate大小比例的像素才算滑动
    //2--通过固定值比较，
    float fingerActionSensitivity = Screen.width * 0.01f;

    //开始手指的位置
    private float fingerBeginX = 0;
    private float fingerBeginY = 0;

    //当前手指位置
    private float fingerCurrentX = 0;
    private float fingerCurrentY = 0;

    //手指移动的位置大小
    private float fingerSegmentX = 0;
    private float fingerSegmentY = 0;

    //触摸状态
    private int fingerTouchState;
    /// <summary>
    /// Left at its default 0, the idle state. The cycle is NULL to TOUCH on press, TOUCH to ADD
    /// once a swipe fires, and back to NULL on release, so each press yields at most one swipe.
    /// </summary>
    private int FINGER_STATE_NULL;
    private int FINGER_STATE_TOUCH = 1;
    private int FINGER_STATE_ADD = 2;


    /// <summary>
    /// 折叠动画
    /// </summary>
    private void PanckUpAnimation()
    {
        transform.DOLocalMoveX(PACK_UP_X, 0.3f);
        // Pops the panel from the back stack as it folds, so the back button no longer targets it.
        GameBackControl.ClearLastPanel();
        // Toggled, not assigned; ControleClick and the swipe handler call this only when the panel
        // is open.
        isUnfold = !isUnfold;
        CloseShade();
    }

    public void CloseSidePanel()
    {
        PanckUpAnimation();
    }

    /// <summary>
    /// 打开动画
    /// </summary>
    private void UnfoldAnimation()
    {
        transform.DOLocalMoveX(UNFOLD_X, 0.3f);
        isUnfold = !isUnfold;
        // The shade appears 0.25 s in, near the end of the 0.3 s slide, while folding hides it at
        // once.
        Invoke("OpenShade", 0.25f);
    }

    private void OpenShade()
    {
        shade.enabled = true;
    }

    private void CloseShade()
    {
        shade.enabled = false;
    }

    /// <summary>
    /// 展开点击时触发折叠动画
    /// 折叠点击时触发打开动画
    /// </summary>
    public void ControleClick()
    {
        
        if (isUnfold)
        {
            PanckUpAnimation();
        }
        else
        {
            UnfoldAnimation();
        }
    }

    public void SetMessage(BattleLog log)
    {
        // Type 1 entries are links that show only the title; every other type goes through the
        // coloured message path.
        if (log.Type == 1)
        {
            SetLink(log);
        }
        else
        {
            SetConcreteMessage(log, DEFAULT_COLOR);
        }
        scrollBar.value = 0;// 每次添加后都滑动到最下
    }

    public void SetGiftMessage(string log)
    {
        // Wraps the text in a BattleLog so it renders like a log line in GIFT_COLOR; the colour
        // only applies when the text has no '#'.
        BattleLog battleLog = new BattleLog(0, 2, 0, log, null);
        SetConcreteMessage(battleLog, GIFT_COLOR);
        scrollBar.value = 0;
    }

    /// <summary>
    /// 显示聊天记录
    /// </summary>
    public void SetChatMessage(List<ChatMessage> messageList)
    {
        if (chatMessageItem == null)
        {
            chatMessageItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/chatMessageItem");
        }
        if (timeItem == null)
        {
            timeItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/chatTimeItem");
        }
        int count = messageList.Count;
        for (int i = 0; i < count; i++)
        {
            string time = messageList[i].SendTime.ToString("HH:mm");
            // A time header is added only when the minute changes. For example, messages at 10:05,
            // 10:05 and 10:06 get headers before the first and third, and a batch that starts in
            // the same minute as the last shown message gets none.
            if(time != lastTime)
            {
                lastTime = time;
                GameObject timeGo = Instantiate(timeItem);
                // The time text sits on the chat time prefab's first child.
                Text timeText = timeGo.transform.GetChild(0).gameObject.GetComponent<Text>();
                timeText.text = time;
                timeGo.transform.SetParent(content);
                timeGo.transform.localScale = Vector3.one;
            }

            GameObject itemGo = Instantiate(chatMessageItem);
            UIChatMessageItem itemCom = itemGo.GetComponent<UIChatMessageItem>();
            itemCom.SetChatItem(messageList[i]);
            itemGo.transform.SetParent(content);
            itemGo.transform.localScale = Vector3.one;
            RectTransform rect = content.GetComponent<RectTransform>();
            rect.sizeDelta = Vector2.zero;
            ContentSizeFitter conSizeFit = itemGo.GetComponent<ContentSizeFitter>();
            conSizeFit.enabled = true;
        }
        scrollBar.value = 0;
    }

    /// <summary>
    /// 发送聊天信息
    /// </summary>
    public void SendClick()
    {
        string chat = input.text;
        if (OnSendClick != null)
        {
            // Nothing is sent when the text is empty or no handler is set.
            if (chat != string.Empty)
            {
                OnSendClick(chat);
            }
        }
    }

    /// <summary>
    /// 设置超链接item
    /// </summary>
    private void SetLink(BattleLog log)
    {
        if (linkItem == null)
        {
            linkItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/linkItem");
        }
        GameObject itemGo = Instantiate(linkItem);
        // The link prefab keeps its title Text on child index 1.
        Text title = itemGo.transform.GetChild(1).gameObject.GetComponent<Text>();
        title.text = log.Title;
        itemGo.transform.SetParent(content);
        itemGo.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 设置普通item
    /// </summary>
    private void SetConcreteMessage(BattleLog log, Color color)
    {
        if (messageItem == null)
        {
            messageItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/messageItem");
        }
        GameObject itemGo = Instantiate(messageItem);
        string title = log.Title;
        // A '#' marks seat-number placeholders, and such titles are split into pieces; a plain
        // title becomes one text item in the given colour.
        if (title.Contains("#"))
        {
            ReadSpecialMessage(log, itemGo.transform);
        }
        else
        {
            ReadNormalMessage(title, itemGo.transform, color);
        }
        itemGo.transform.SetParent(content);
        itemGo.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 读取特殊字符
    /// </summary>
    private void ReadSpecialMessage(BattleLog log, Transform trans)
    {
        // split holds the title's pieces as ParseLogUtils returns them, with each placeholder as
        // its own "#" piece; nos supplies the seat numbers in order.
        List<string> split = ParseLogUtils.GetLogList(log);
        List<int> nos = log.NoList;
        for (int i = 0; i < split.Count; i++)
        {
            if (split[i] == "#")
            {
                if (seatNoItem == null)
                {
                    seatNoItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/seatNoItem");
                }
                // A '#' that is the last piece prints every remaining number, while earlier ones
                // take one number each. Example: pieces [#, text, #] with nos [3,5,7] give badge
                // 3, then the text, then badges 5 and 7.
                if (i == split.Count - 1)
                {
                    for (int j = 0; j < nos.Count; j++)
                    {
                        GameObject itemGo = Instantiate(seatNoItem);
                        Text noText = itemGo.transform.GetChild(0).gameObject.GetComponent<Text>();
                        noText.text = nos[j].ToString();
                        itemGo.transform.SetParent(trans);
                        itemGo.transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    GameObject itemGo = Instantiate(seatNoItem);
                    Text noText = itemGo.transform.GetChild(0).gameObject.GetComponent<Text>();
                    noText.text = nos[0].ToString();
                    // Removing the number brings the next one to the front; this removes from the
                    // list NoList returned.
                    nos.RemoveAt(0);
                    itemGo.transform.SetParent(trans);
                    itemGo.transform.localScale = Vector3.one;
                }
            }
            else
            {
                if (tipItem == null)
                {
                    tipItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/tipItem");
                }
                // Text pieces keep the tip prefab's own colour; the colour passed to
                // SetConcreteMessage is not applied here.
                GameObject itemGo = Instantiate(tipItem);
                Text tipText = itemGo.GetComponent<Text>();
                tipText.text = split[i];
                itemGo.transform.SetParent(trans);
                itemGo.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// 读取普通字符
    /// </summary>
    private void ReadNormalMessage(string tip, Transform trans, Color color)
    {
        if (tipItem == null)
        {
            tipItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Message/tipItem");
        }
        GameObject itemGo = Instantiate(tipItem);
        Text tipText = itemGo.GetComponent<Text>();
        tipText.text = tip;
        tipText.color = color;
        itemGo.transform.SetParent(trans);
        itemGo.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 滑动点击初始
    /// </summary>
    void Start()
    {
        // The swipe threshold becomes 30% of screen width, e.g. 324 px on a screen 1080 px wide.
        fingerActionSensitivity = Screen.width * 0.3f;
        fingerBeginX = 0;
        fingerBeginY = 0;
        fingerCurrentX = 0;
        fingerCurrentY = 0;
        fingerSegmentX = 0;
        fingerSegmentY = 0;
        fingerTouchState = FINGER_STATE_NULL;
    }

    /// <summary>
    /// 滑动响应
    /// </summary>
    void OnGUI()
    {
        // Swipes count only while the room scene is active.
        if (GameBackControl.IsRoomScene())
        {
            // Tracking starts on a press only from the idle state, recording the start point.
            if (Input.GetKeyDown(KeyCode.Mouse0) && fingerTouchState == FINGER_STATE_NULL)
            {
                fingerTouchState = FINGER_STATE_TOUCH;
                fingerBeginX = Input.mousePosition.x;
                fingerBeginY = Input.mousePosition.y;
            }
            if (fingerTouchState == FINGER_STATE_TOUCH)
            {
                fingerCurrentX = Input.mousePosition.x;
                fingerCurrentY = Input.mousePosition.y;

                fingerSegmentX = fingerCurrentX - fingerBeginX;
                fingerSegmentY = fingerCurrentY - fingerBeginY;
            }
            if (fingerTouchState == FINGER_STATE_TOUCH)
            {
                // The squared distance is compared with the squared threshold, which avoids a
                // square root. With a threshold of 324, a drag of (-400, 50) gives 162500 >
                // 104976, so the swipe fires.
                float sensitivity = fingerSegmentX * fingerSegmentX + fingerSegmentY * fingerSegmentY;
                if (sensitivity > fingerActionSensitivity * fingerActionSensitivity)
                {
                    toAddFingerAction();
                }
            }
            // Release returns to idle from either TOUCH or ADD.
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                fingerTouchState = FINGER_STATE_NULL;
            }
        }
    }
    private void toAddFingerAction()
    {
        // Moving to ADD stops further checks until release, so one drag triggers at most one fold
        // or unfold.
        fingerTouchState = FINGER_STATE_ADD;

        //获得水平移动和垂直移动的绝对值，来判断是水平方向移动还是垂直方向上的移动
        if (Mathf.Abs(fingerSegmentX) > Mathf.Abs(fingerSegmentY))
        {
            //焦点转左右移动
            fingerSegmentY = 0;

        }
        else
        {
            //焦点转上下移动
            fingerSegmentX = 0;
        }

        //移动方向的判断
        if (fingerSegmentY == 0)
        {
            // The dominant axis was kept above, so only horizontal drags reach here: rightward
            // folds an open panel, leftward opens a folded one, and a drag toward the current
            // state does nothing.
            if (fingerSegmentX > 0)
            {
                if (isUnfold)
                {
                    PanckUpAnimation();
                }
            }
            else
            {
                if (!isUnfold)
                {
                    UnfoldAnimation();
                }
            }
        }
    }

    public void ClearInput()
    {
        input.text = string.Empty;
    }

    public void Exit()
    {
        // The back-button path folds the panel, which also pops it from the back stack.
        PanckUpAnimation();
    }
}
