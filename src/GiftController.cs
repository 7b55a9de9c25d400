/*
 * Plays frame-by-frame gift effects on UGUISpriteAnimation objects under the host MonoBehaviour.
 * It can first fly a gift icon from one local position to another. MoveAndPlayEffect moves and
 * spins the icon with DOTween for defaultMoveTime seconds, then a coroutine on the host plays the
 * effect on that same object. Every PlayEffect overload ends in the six-parameter version, which
 * loads the frames and starts playback. BuildAnimation pools the objects, reusing an idle hidden
 * one before it makes a new one. Nothing happens while the host is null or inactive.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftController
{
    MonoBehaviour ctx;

    /// <summary>
    /// Holds every animation object ever made. It is created on first use and never shrinks.
    /// </summary>
    private List<UGUISpriteAnimation> animations;

    /// <summary>
    /// One second is used for the move, the spin and the coroutine wait, so the effect starts as
    /// the icon arrives.
    /// </summary>
    private const int defaultMoveTime = 1;
    /// <summary>
    /// With FastBeyond360, a target of 360 degrees on z gives one full turn. Without it, 360 would
    /// be treated as 0 and there would be no spin.
    /// </summary>
    private Vector3 defaultRotateV3 = new Vector3(0, 0, 360f);

    public GiftController(MonoBehaviour ctx)
    {
        this.ctx = ctx;
    }
    public void MoveAndPlayEffect(string path, int count, Vector3 from, Vector3 to, string autoSprite)
    {
        if (ctx == null || !ctx.isActiveAndEnabled)
        {
            return;
        }
        UGUISpriteAnimation anim = BuildAnimation(from);
        anim.gameObject.SetActive(true);
        anim.SetSprite(ResourcesUitls.GetInstance().LoadSprite(autoSprite));
        anim.SetNativeSize();

        anim.transform.DOLocalMove(to, defaultMoveTime);
        anim.transform.DOLocalRotate(defaultRotateV3, defaultMoveTime, RotateMode.FastBeyond360);

        if (ctx.isActiveAndEnabled)
        {
            // The coroutine runs on the host, so disabling the host also stops the delayed effect.
            ctx.StartCoroutine(Effect(path, count, anim));
        }
    }

    private IEnumerator Effect(string path, int count, UGUISpriteAnimation animation)
    {
        yield return new WaitForSeconds(defaultMoveTime);
        // The hide flag is true, so the flown icon is hidden when its frames finish, and
        // BuildAnimation can then reuse it.
        PlayEffect(path, count, true, animation);
    }

    public void PlayEffect(string path, int count, Vector3 v3)
    {
        PlayEffect(path, count, v3, true, null);
    }

    public void PlayEffect(string path, int count, bool onFinishNeedHide, Action onFinsh = null)
    {
        PlayEffect(path, count, Vector3.zero, onFinishNeedHide, null, onFinsh);
    }

    public void PlayEffect(string path, int count, bool onFinishNeedHide, UGUISpriteAnimation animation,
        Action onFinsh = null)
    {
        PlayEffect(path, count, Vector3.zero, onFinishNeedHide, animation, onFinsh);
    }

    public void PlayEffect(string path, int count, Vector3 v3, bool onFinishNeedHide, UGUISpriteAnimation animation,
        Action onFinsh = null)
    {
        if (ctx == null || !ctx.isActiveAndEnabled)
        {
            return;
        }
        if (animation == null)
        {
            animation = BuildAnimation(v3);
        }
        animation.gameObject.SetActive(true);
        // Frame names are path plus a 1-based index. For example, path "gift" with count 3 loads
        // "gift1", "gift2" and "gift3". The first frame also becomes the current sprite, so
        // SetNativeSize sizes to it. A count of zero or less adds no frames.
        animation.SetSprite(ResourcesUitls.GetInstance().LoadSprite(path + 1));
        for (int i = 1; i <= count; i++)
        {
            animation.SpriteFrames.Add(ResourcesUitls.GetInstance().LoadSprite(path + i));
        }
        animation.SetNativeSize();
        // Each call replaces OnFinish, so a reused object keeps only the latest callback. Hiding
        // here also makes the object pass BuildAnimation's reuse test again.
        animation.OnFinish = () =>
        {
            if (onFinishNeedHide)
            {
                animation.gameObject.SetActive(false);
            }
            if (onFinsh != null)
            {
                onFinsh();
            }
        };
        animation.IsPlaying = true;
    }

    private UGUISpriteAnimation BuildAnimation(Vector3 v3)
    {
        if (animations == null)
        {
            animations = new List<UGUISpriteAnimation>();
        }

        // The first idle animation is reused; entries that are null, still playing or still shown (a
        // gift icon on its way) are skipped.
        if (animations.Count > 0)
        {
            int count = animations.Count;
            for (int i = 0; i < count; i++)
            {
                UGUISpriteAnimation animation = animations[i];
                if (animation != null && !animation.IsPlaying && !animation.gameObject.activeSelf)
                {
                    animation.transform.localPosition = v3;
                    animation.transform.localScale = Vector3.one;
                    animation.Clear();
                    return animation;
                }
            }
        }
        GameObject ani = new GameObject("GiftEffect");
        UGUISpriteAnimation result = ani.AddComponent<UGUISpriteAnimation>();
        // The Image is expected to exist once UGUISpriteAnimation is added. Turning off
        // raycastTarget keeps the effect from catching clicks meant for controls beneath it.
        Image img = ani.GetComponent<Image>();
        img.raycastTarget = false;
        // Parenting to the host puts the localPosition set below in the host's space.
        result.transform.SetParent(ctx.transform);
        animations.Add(result);
        result.transform.localPosition = v3;
        result.transform.localScale = Vector3.one;
        result.Clear();
        return result;
    }
}
