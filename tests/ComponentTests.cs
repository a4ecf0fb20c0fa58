/*
 * Drives the game's UI widget extensions and its rendering and animation components through
 * PlayerHost: tests invoke events or set values in place of input and call Frames so loads, tweens
 * and per-frame checks run. UI sounds are counted in console output gathered by Capture, and the
 * rendering tests switch the shared QualityConfig.QualityLevel and check what follows it.
 */
using Nirvana;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class UITests
{
    static UITests() => PlayerHost.AddResource("audios/ui/1", new AudioClip());

    /// <summary>
    /// Counts "(sound" in the output of the action plus two frames; the frames let loads finish, as
    /// an AsyncOperation here is done only from the frame after it was made.
    /// </summary>
    private static int Sounds(System.Action act) => Capture(() =>
    {
        act();
        Frames(2);
    }).Split("(sound").Length - 1;

    [Fact]
    public void ButtonPlaysTheSoundOncePerClick()
    {
        var button = new GameObject().AddComponent<Button>();
        int calls = 0;
        UnityEngine.Events.UnityAction call = () => calls++;
        // The same listener added twice runs twice per click, yet the sound plays only once.
        button.AddClickListener(call);
        button.AddClickListener(call);
        Assert.Equal((1, 2), (Sounds(button.onClick.Invoke), calls));
        // SetClickListener followed by RemoveClickListener leaves no listener: calls stays at 2,
        // while the click still plays its one sound.
        button.SetClickListener(call);
        button.RemoveClickListener(call);
        Assert.Equal((1, 2), (Sounds(button.onClick.Invoke), calls));
        Assert.Contains("Warning", Capture(() => Singleton<UIAudioManager>.Instance.PlayAudio("none")) + Capture(() => Frames(2)));
    }

    [Fact]
    public void ToggleSoundsOnlyWhenSwitchedOnAndNotWhenSilenced()
    {
        var toggle = new GameObject().AddComponent<Toggle>();
        toggle.AddValueChangedListener(on => { });
        Assert.Equal((1, 0), (Sounds(() => toggle.isOn = true), Sounds(() => toggle.isOn = false)));
        // With a silenced listener added too, switching on makes no sound.
        toggle.AddValueChangedListenerSilence(on => { });
        Assert.Equal(0, Sounds(() => toggle.isOn = true));
    }

    [Fact]
    public void SliderMovesLinearlyAndCompletesEvenWhenDestroyed()
    {
        var slider = new GameObject().AddComponent<Slider>();
        slider.value = 0.5f;
        int completed = 0;
        // slider starts from 0.5, and gone is destroyed before any frame; after five frames slider
        // is at 0.75 and no callback has run, and after eleven slider is at 1 and both have run,
        // the destroyed one's included.
        slider.DoValueLiner(0, 1, 1, () => completed++, true);
        var gone = new GameObject().AddComponent<Slider>();
        gone.DoValueLiner(0, 1, 1, () => completed++, false);
        Object.Destroy(gone.gameObject);
        Frames(5);
        Assert.Equal((0.75f, 0), (slider.value, completed));
        Frames(6);
        Assert.Equal((1f, 2), (slider.value, completed));
    }

    [Fact]
    public void InputFieldPassesTheTextWhenEditingEnds()
    {
        var input = new GameObject().AddComponent<InputField>();
        string edited = null;
        input.AddEndEditListener(text => edited = text);
        input.onEndEdit.Invoke("hello");
        Assert.Equal("hello", edited);
    }

    [Fact]
    public void ImageLoadsItsSpriteLaterAndKeepsItWhenMissing()
    {
        var star = new Sprite();
        PlayerHost.AddResource("icons/star", star);
        var image = new GameObject().AddComponent<Image>();
        int completed = 0;
        // star loads and runs its callback; none finds nothing, runs no callback and leaves star
        // in place, though it was asked for later.
        image.LoadSprite("icons", "star", () => completed++);
        image.LoadSprite("icons", "none", () => completed++);
        Frames(2);
        Assert.Equal((star, 1), (image.sprite, completed));
    }

    [Fact]
    public void TextCountsToItsNumberAndUnderlinesALink()
    {
        // The label sits under a canvas scaled by half; SetParent with false keeps its local scale
        // at 1.
        var label = new GameObject("Label", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        var canvas = new GameObject("Canvas").transform;
        canvas.localScale = Vector3.one * 0.5f;
        label.transform.SetParent(canvas, false);
        int completed = 0;
        label.DoNumberTo(0, 10, 1, () => completed++);
        Frames(5);
        Assert.Equal("8", label.text);
        Frames(6);
        Assert.Equal(("10", 1), (label.text, completed));
        label.SetAlignmentUpperCenter();
        label.text = "link";
        // CreateLink adds a child named Underline with one underscore per character of "link",
        // wrapped in the colour tag, at local scale 1 even under the half-scaled canvas.
        label.CreateLink("red");
        var underline = label.transform.GetChild(0).GetComponent<Text>();
        Assert.Equal(("Underline", "<color=red>____</color>", TextAnchor.UpperCenter), (underline.name, underline.text, label.alignment));
        Assert.Equal(Vector3.one, underline.transform.localScale);
    }
}

public class RenderingTests
{
    /// <summary>
    /// Each renderer starts with two copies of own, and high is the material the controls switch
    /// to.
    /// </summary>
    private static readonly Material own = new Material(), high = new Material();

    /// <summary>
    /// Fields are set before SetActive(true), so the added component's Awake and OnEnable see them.
    /// </summary>
    private static Renderer Renderer<T>(params object[] fields) where T : Component
    {
        var renderer = Prefab<MeshRenderer>();
        renderer.sharedMaterials = new[] { own, own };
        Set(renderer.gameObject.AddComponent<T>(), fields);
        renderer.gameObject.SetActive(true);
        return renderer;
    }

    [Fact]
    public void QualityControlFollowsTheLevelUntilDestroyed()
    {
        // At high, target is turned off and the camera on; at low, the reverse.
        QualityConfig.QualityLevel = QualityConfig.high;
        var target = new GameObject();
        var behaviour = new GameObject().AddComponent<Camera>();
        var control = Renderer<QualityControl>("controls", new[]
        {
            new QualityControl.ControlItem { Target = target, EnabledLevels = new[] { true, false } },
            new QualityControl.ControlItem { Target = behaviour, EnabledLevels = new[] { false, true, true } },
        }).GetComponent<QualityControl>();
        Assert.Equal((false, true), (target.activeSelf, behaviour.enabled));
        QualityConfig.QualityLevel = QualityConfig.low;
        Assert.Equal((true, false), (target.activeSelf, behaviour.enabled));
        Object.Destroy(control);
        QualityConfig.QualityLevel = QualityConfig.middle;
        Assert.Equal((true, false), (target.activeSelf, behaviour.enabled));
    }

    [Fact]
    public void RendererQualityControlPicksTheLevelsMaterialOrItsOwn()
    {
        QualityConfig.QualityLevel = QualityConfig.high;
        var renderer = Renderer<RendererQualityControl>("highMaterial", high);
        Assert.Same(high, renderer.sharedMaterial);
        QualityConfig.QualityLevel = QualityConfig.low;
        Assert.Same(own, renderer.sharedMaterial);
    }

    [Fact]
    public void RendererQualityControlExTakesAnEmptyArrayAsUnset()
    {
        QualityConfig.QualityLevel = QualityConfig.middle;
        // An empty middleMaterials counts as unset, so at middle the renderer keeps its own two
        // materials; at high it takes highMaterials.
        var renderer = Renderer<RendererQualityControlEx>("highMaterials", new[] { high }, "middleMaterials", new Material[0]);
        Assert.Equal(new[] { own, own }, renderer.sharedMaterials);
        QualityConfig.QualityLevel = QualityConfig.high;
        Assert.Equal(new[] { high }, renderer.sharedMaterials);
    }

    [Fact]
    public void MaterialControlByLayerFollowsTheLayerAndNeedsARenderer()
    {
        // The single Data entry maps layer 5, through the mask 1 << 5, to high.
        var renderer = Renderer<MaterialControlByLayer>("datas", One(typeof(MaterialControlByLayer), "Data",
            "layer", new LayerMask { value = 1 << 5 }, "materials", new[] { high }));
        renderer.gameObject.layer = 5;
        Frames(1);
        Assert.Equal(new[] { high }, renderer.sharedMaterials);
        renderer.gameObject.layer = 6;
        Frames(1);
        Assert.Equal(new[] { own, own }, renderer.sharedMaterials);
        // Without a renderer the component logs an error on its next frame and is destroyed, so it
        // then compares equal to null.
        var bare = new GameObject().AddComponent<MaterialControlByLayer>();
        Assert.Contains("Error: MaterialControlByLayer require renderer", Capture(() => Frames(1)));
        Assert.True(bare == null);
    }

    [Fact]
    public void BootNamesTheRimKeyword()
    {
        // Boot runs the RuntimeInitializeOnLoadMethod methods at most once per process, guarded by
        // its booted flag.
        PlayerHost.Boot();
        Assert.Equal("ENABLE_RIM", ShaderKeywords.GetKeywordName(ShaderKeywords.enableRim));
    }

    [Fact]
    public void AnimatorPlayerScrubsItsAnimatorsAndSkipsDisabledOnes()
    {
        var animator = Actor();
        var player = Set(new GameObject().AddComponent<AnimatorPlayer>(), "normalizedTime", 0.25f,
            "animators", One(typeof(AnimatorPlayer), "AnimatorInfo", "animator", animator, "stateName", "Attack"));
        Frames(1);
        Assert.Equal(0.25, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
        Set(player, "normalizedTime", 0.5f);
        Frames(1);
        Assert.Equal(0.5, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
        // A disabled animator is skipped, so its time stays at 0.5 after normalizedTime becomes
        // 0.75.
        animator.enabled = false;
        Set(player, "normalizedTime", 0.75f);
        Frames(1);
        Assert.Equal(0.5, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
    }
}
