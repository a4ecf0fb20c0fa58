/*
 * Extends Text with three helpers: a DOTween tween that counts the displayed integer between two
 * values, a null-tolerant alignment setter, and a link style that overlays a stretched child copy
 * of the text filled with underscores.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public static class TestExtensions
{
    /// <summary>
    /// 文本数值Tween到
    /// </summary>
    /// <param name="text">文本</param>
    /// <param name="from">起始值</param>
    /// <param name="to">目标值</param>
    /// <param name="duration">tween时长</param>
    /// <param name="complete">tween结束回调</param>
    public static Tweener DoNumberTo(this Text text, int from, int to, float duration, Action complete)
    {
        // Getter and setter share the captured local from, so OnUpdate prints its current value;
        // the tweener is returned so callers can control it further.
        Tweener result = DOTween.To(() => from, (x) => from = x, to, duration);
        result.OnUpdate(() =>
        {
            if (null != text)
            {
                text.text = from.ToString();
            }
        });
        result.OnComplete(() =>
        {
            if (null != complete)
            {
                complete();
            }
        });
        return result;
    }

    /// <summary>
    /// 设置组件内字体对齐方式为上中
    /// </summary>
    /// <param name="text">文本</param>
    public static void SetAlignmentUpperCenter(this Text text)
    {
        if (null != text)
        {
            text.alignment = TextAnchor.UpperCenter;
        }
    }

    /// <summary>
    /// 创建超链接样式
    /// </summary>
    /// <param name="text">文本组件</param>
    /// <param name="color_str">颜色（HTML字符串）</param>
    public static void CreateLink(this Text text, string color_str)
    {
        if (null != text)
        {
            Text underline = GameObject.Instantiate(text);
            underline.name = "Underline";
            underline.transform.SetParent(text.transform, false);
            RectTransform rt = underline.rectTransform;
            rt.anchoredPosition3D = Vector3.zero;
            rt.offsetMax = Vector2.zero;
            rt.offsetMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.anchorMin = Vector2.zero;
            underline.text = "_";
            float width = underline.preferredWidth;
            float tWidth = text.preferredWidth;
            // Underscores needed to span the text: a 100-wide text with 8-wide underscores gives
            // Mathf.Round(12.5) = 12 (halves round to even), and the loop adds count minus one to
            // the one already set.
            int count = (int)Mathf.Round(tWidth / width);
            for (int i = 1; i < count; i++)
            {
                underline.text += "_";
            }
            if (null != color_str)
            {
                underline.text = "<color=" + color_str + ">" + underline.text + "</color>";
            }
        }
    }
}
