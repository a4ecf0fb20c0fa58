// The start: it does the engine's part, builds a small scene in code (blank art), sends the
// animation events and UI input, and prints one line per job.
using System;
using System.Collections.Generic;
using Nirvana;
using UnityEngine;
using UnityEngine.UI;
using static Scene;
using static UnityEngine.Object;

// Runs eighteen numbered checks in order in one shared scene and prints a line for each, after
// Boot has set up the host. Scene's helpers move time in 0.1 s frames, write private serialized
// fields and send animation events straight to an actor's dispatcher. The checks build on each
// other: animator is reused, and the ground, the registered resources, the label, own and done
// carry over from one check to the next. Values are read after a set number of frames, so changing
// a Frames count changes what a line reports.
PlayerHost.Boot();
// Probes append their names here, and labels are added between the sends, so the printed list
// reads phase by phase.
var fired = new List<string> { "hit/right:" };
// The dispatcher splits "hit/right" at the first slash into event "hit" and param "right"; every
// probe listens to "hit", and they differ only in the param they ask for, an empty one included.
Probe Listen(string name, string param) => new Probe { Fired = fired, Name = name, EventName = "hit", EventParam = param };
var probes = new[] { Listen("any", ""), Listen("left", "left"), Set(Listen("late", ""), "delay", 0.2f), Listen("gone", "") };
var animator = Actor(probes);
// Destroyed after Actor has initialised it, so the list shows whether a destroyed trigger still
// answers.
probes[3].Destroy();
Send(animator, "hit/right");
fired.Add("| 0.3 s later:");
Frames(3);
fired.Add("| hit/left:");
Send(animator, "hit/left");
Console.WriteLine("1 event trigger: " + string.Join(" ", fired) + " (gone: destroyed)");

var halt = Set(new ActorHaltTrigger { EventName = "halt" }, "haltTime", 0.2f, "slowDown", 0.1f);
var shake = new ActorCameraShakeTrigger { EventName = "shake" };
animator = Actor(halt, shake);
halt.SetMainRole(true);
shake.SetMainRole(true);
Send(animator, "halt");
float scale = Time.timeScale;
// Passing halt makes Frames call its Update after each frame, so 0.3 s passes against its 0.2 s
// halt time.
Frames(3, halt);
Console.WriteLine($"2 hit-stop: time scale {scale} in the halt, {Time.timeScale} 0.3 s later");

// The stub's Camera.main looks for an enabled camera with this tag.
var camera = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
Send(animator, "shake");
Frames(1);
var offset = camera.transform.localPosition;
Frames(3);
Console.WriteLine($"3 camera shake: offset {offset} in the shake, back at {camera.transform.localPosition}");

new GameObject("Ground", typeof(BoxCollider)) { layer = GameLayers.Walkable }.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
// AssetPool loads bundle + "/" + asset, so AssetID("effects", "spark") below finds this path.
PlayerHost.AddResource("effects/spark", Prefab<EffectControl>().gameObject);
var effect = Set(new ActorEffectTrigger { EventName = "fx" }, "effectPrefab", Prefab<EffectControl>(), "offset", Vector3.forward);
var asset = Set(new ActorEffectTrigger { EventName = "asset" }, "effectAsset", new AssetID("effects", "spark"));
var foot = new GameObject().transform;
var step = Set(new ActorFootstepTrigger { EventName = "step" }, "footNode", foot, "footprint", Prefab<Footprint>(), "footsetpDust", Prefab<EffectControl>());
animator = Actor(effect, asset, step);
animator.transform.SetPositionAndRotation(new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 90, 0));
animator.transform.localScale = new Vector3(2, 2, 2);
Send(animator, "fx");
var spawned = FindObjectOfType<EffectControl>();
string effects = $"prefab at {spawned.transform.position} scale {spawned.transform.localScale.x} speed {spawned.PlaybackSpeed}";
Frames(7);
Set(effect, "playAtTarget", true).TargetPos = new Vector3(3, 0, 3);
Send(animator, "fx");
effects += $"; finished, pooled, reused: {FindObjectOfType<EffectControl>() == spawned} at TargetPos on the ground {spawned.transform.position}";
Frames(7);
Send(animator, "asset");
// AssetPool's Resources.LoadAsync arrives on a later frame, so two frames pass before the instance
// is looked for.
Frames(2);
effects += $"; asset at {FindObjectOfType<EffectControl>().transform.position}";
Frames(7);
// Nothing is registered at "effects/missing", so the load yields null and SpawnAsset sets the
// error "can't load effects:missing"; Capture gathers the output of the next two frames.
Set(asset, "effectAsset", new AssetID("effects", "missing"));
Send(animator, "asset");
Console.WriteLine("4 effects: " + effects + "; " + Capture(() => Frames(2)));

foot.SetPositionAndRotation(new Vector3(0.2f, 0.45f, 0), Quaternion.Euler(10, 90, 30));
Send(animator, "step");
var print = FindObjectOfType<Footprint>().transform;
var dust = FindObjectOfType<EffectControl>().transform;
string steps = $"print at {print.position} facing {print.forward}, dust at {dust.position} turned {dust.rotation.eulerAngles}";
// Sixty frames are 6 s, more than Footprint's default 5 s lifeTime, after which FootprintManager
// frees the print into the pool.
Frames(60);
// The ground reaches only 50 units either side of its object's position, so nothing lies under x =
// 500.
foot.position = new Vector3(500, 0, 0);
Send(animator, "step");
Console.WriteLine($"5 footstep: {steps}; over empty space, anything: {FindObjectOfType<Footprint>() || FindObjectOfType<EffectControl>()}");

// UIAudioManager loads "audios/ui/" + name, so this clip answers to the name "1".
PlayerHost.AddResource("audios/ui/1", new AudioClip { name = "click" });
var button = new GameObject().AddComponent<Button>();
var toggle = new GameObject().AddComponent<Toggle>();
Console.WriteLine("6 button: added twice: " + Capture(() =>
{
    button.AddClickListener(() => Console.Write("call "));
    button.AddClickListener(() => Console.Write("call "));
    button.onClick.Invoke();
    Frames(2);
}));
Console.WriteLine("7 toggle: " + Capture(() =>
{
    toggle.AddValueChangedListener(on => Console.Write($"on={on} "));
    toggle.isOn = true;
    toggle.isOn = false;
    Console.Write("| silenced: ");
    toggle.AddValueChangedListenerSilence(on => { });
    toggle.isOn = true;
}));

var slider = new GameObject().AddComponent<Slider>();
var label = new GameObject("Label", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
string done = "";
// Both tweens last 1 s: five frames give 0.5 s and six more give 1.1 s, so done shows whether both
// callbacks ran.
slider.DoValueLiner(0, 1, 1, () => done += " slider complete;", false);
label.DoNumberTo(0, 100, 1, () => done += " text complete;");
Frames(5);
string half = $"{slider.value} and \"{label.text}\"";
Frames(6);
Console.WriteLine($"8 slider: {half} after 0.5 s, {slider.value} after 1.1 s;{done}");

var input = new GameObject().AddComponent<InputField>();
input.AddEndEditListener(text => Console.WriteLine($"9 input field: end edit got \"{text}\""));
input.onEndEdit.Invoke("hello");

PlayerHost.AddResource("icons/star", new Sprite { name = "star" });
var image = new GameObject().AddComponent<Image>();
image.LoadSprite("icons", "star", () => done = "complete");
image.LoadSprite("icons", "none", () => done = "missing complete");
Frames(2);
Console.WriteLine($"10 image: sprite {image.sprite}, {done}; a missing one left it so");

label.SetAlignmentUpperCenter();
label.CreateLink("#0000ff");
var underline = label.transform.GetChild(0).GetComponent<Text>();
Console.WriteLine($"11 text: \"{label.text}\" counted as above; {label.alignment}; {underline.name} {underline.text}");

var grass = new GameObject("Grass");
var own = new Material { name = "own" };
var lods = Prefab<MeshRenderer>();
var single = Prefab<MeshRenderer>();
lods.sharedMaterials = new[] { own, own };
single.sharedMaterial = own;
Set(lods.gameObject.AddComponent<QualityControl>(), "controls", new[] { new QualityControl.ControlItem { Target = grass, EnabledLevels = new[] { false, true } } });
Set(lods.gameObject.AddComponent<RendererQualityControlEx>(), "lowMaterials", new[] { new Material { name = "low" } }, "highMaterials", new Material[0]);
Set(single.gameObject.AddComponent<RendererQualityControl>(), "highMaterial", new Material { name = "high" });
lods.gameObject.SetActive(true);
single.gameObject.SetActive(true);
string[] quality = { "12 quality control:", "13 renderer quality control:", "14 renderer quality control ex:" };
// QualityLevel starts at 0, low, so the first pass sets no new value and no listener runs.
for (int level = QualityConfig.low; level <= QualityConfig.high; level++)
{
    QualityConfig.QualityLevel = level;
    quality[0] += $" {level}: grass {grass.activeSelf};";
    quality[1] += $" {level}: {single.sharedMaterial};";
    quality[2] += $" {level}: {string.Join(",", (object[])lods.sharedMaterials)};";
}
Array.ForEach(quality, Console.WriteLine);

var swapped = Prefab<MeshRenderer>();
swapped.materials = new[] { own };
// One element of the private nested Data type: mask value 1 << 5 selects layer 5, with one "ui"
// material.
Set(swapped.gameObject.AddComponent<MaterialControlByLayer>(), "datas", One(typeof(MaterialControlByLayer), "Data",
    "layer", new LayerMask { value = 1 << 5 }, "materials", new[] { new Material { name = "ui" } }));
swapped.gameObject.SetActive(true);
string layers = "15 material control by layer:";
foreach (int layer in new[] { 0, 5, 0 })
{
    swapped.gameObject.layer = layer;
    Frames(1);
    layers += $" layer {layer}: {swapped.sharedMaterial};";
}
Console.WriteLine(layers);

// names[0] stays null unless SetKeywordName filled it, and a null adds nothing to the string.
Console.WriteLine("16 shader keywords: rim keyword name " + ShaderKeywords.GetKeywordName(ShaderKeywords.enableRim));

var player = Set(new GameObject().AddComponent<AnimatorPlayer>(), "normalizedTime", 0.25f,
    "animators", One(typeof(AnimatorPlayer), "AnimatorInfo", "animator", animator, "stateName", "Attack"));
Frames(1);
// In the stub normalizedTime is state time over the 2 s clip length, so times 2 gives seconds:
// 0.25 is 0.5 s and 0.75 is 1.5 s.
float quarter = animator.GetCurrentAnimatorStateInfo(0).normalizedTime * 2;
Set(player, "normalizedTime", 0.75f);
Frames(1);
Console.WriteLine($"17 animator player: Attack at {quarter:0.##} s for 0.25, {animator.GetCurrentAnimatorStateInfo(0).normalizedTime * 2:0.##} s for 0.75");

Console.WriteLine("18 fit camera field of view: " + new GameObject().AddComponent<FitCameraFieldOfView>().UIFieldOfView);

class Probe : ActorEventTrigger
{
    public List<string> Fired;
    public string Name;

    protected override void OnEventTriggered(AnimatorStateInfo stateInfo) => Fired.Add(Name);
}
