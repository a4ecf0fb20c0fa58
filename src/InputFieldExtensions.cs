/*
 * Adds an extension that registers a callback on an InputField's end-edit event, which receives
 * the entered text.
 */
using UnityEngine.UI;
using UnityEngine.Events;

public static class InputFieldExtensions
{
    /// <summary>
    /// 添加对输入栏编辑后的监听回调
    /// </summary>
    /// <param name="inputField">输入栏</param>
    public static void AddEndEditListener(this InputField inputField, UnityAction<string> call)
    {
        inputField.onEndEdit.AddListener(call);
    }
}
