/*
 * Plays a frame list on the sibling Image while IsPlaying is true. Callers fill the list that
 * SpriteFrames returns, set OnFinish, then set IsPlaying. Update advances frameIndex and, after
 * the last frame, clears the flag and calls OnFinish. Clear resets the index, timer, flag and
 * callback for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGUI 序列帧动画: IsPlaying 时按帧率依次显示 SpriteFrames, 最后一帧之后停止并调用 OnFinish.
/// </summary>
[RequireComponent(typeof(Image))]
public class UGUISpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// 每帧时长(秒), 每秒 10 帧
    /// </summary>
    private const float FRAME_TIME = 0.1f;

    private Image image;
    private List<Sprite> spriteFrames = new List<Sprite>();
    private int frameIndex = 0;
    private float frameTimer = 0;

    /// <summary>
    /// 播放结束回调
    /// </summary>
    public Action OnFinish;

    public List<Sprite> SpriteFrames
    {
        get { return spriteFrames; }
    }

    /// <summary>
    /// 是否在播放, 播放完自动置为 false
    /// </summary>
    public bool IsPlaying { get; set; }

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (!IsPlaying)
        {
            return;
        }
        frameTimer += Time.deltaTime;
        if (frameTimer < FRAME_TIME)
        {
            return;
        }
        // The time over FRAME_TIME is dropped, so each step waits at least 0.1 s. With 3 frames
        // they appear at about 0.1, 0.2 and 0.3 s, and OnFinish runs at about 0.4 s.
        frameTimer = 0;
        if (frameIndex < spriteFrames.Count)
        {
            SetSprite(spriteFrames[frameIndex]);
            frameIndex++;
        }
        else
        {
            IsPlaying = false;
            if (OnFinish != null)
            {
                OnFinish();
            }
        }
    }

    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void SetNativeSize()
    {
        image.SetNativeSize();
    }

    /// <summary>
    /// 清空帧并回到第一帧
    /// </summary>
    public void Clear()
    {
        spriteFrames.Clear();
        frameIndex = 0;
        frameTimer = 0;
        IsPlaying = false;
        OnFinish = null;
    }
}
