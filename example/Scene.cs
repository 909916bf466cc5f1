// The start's scene: the engine's part and no more. It builds in code the objects a scene would
// hold, steps frames, and turns typed commands into the player's clicks.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Logic.Tips;

public class Scene
{
    /// <summary>
    /// Only fields declared on the type itself, of any access, so Add and Field climb BaseType
    /// themselves to reach inherited fields.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// The objects the commands in Run act on; Bag is the grid inside the window's m_BagCtrl.
    /// </summary>
    public UIHitDuck_CoolDown CoolDown;
    public UISimpleGrid Goods;
    public TipsBoxControl Box;
    public StarLevelCtrl Window;
    public UISimpleGrid Bag;

    /// <summary>
    /// The game's start, the scene, and the game server stand-in holding that player file.
    /// </summary>
    public Scene(string[] player)
    {
        // GameStart.Init must come before the rest: it makes CommonLogicData.MainPlayer, whose bag
        // InitGrid reads below, and registers StarLevelData's processors before any the window may
        // add.
        Engine.Clear();
        GameStart.Init();
        UIAtlas atlas = Make<UIAtlas>("NumAtlas", null);
        // Inactive, so Print leaves it and its sprites out.
        atlas.gameObject.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            // Sprites num1 to num3 of growing size: i = 1 gives 24x32, i = 3 gives 32x36.
            atlas.spriteList.Add(new UIAtlas.Sprite { name = "num" + i, width = 20 + 4 * i, height = 30 + 2 * i });
        }
        CoolDown = Make<UIHitDuck_CoolDown>("HitDuckCoolDown", null);
        // The prefix matches the atlas sprite names above.
        Set(CoolDown, "m_SpritePrefix", "num");
        Get<UISprite>(CoolDown, "m_Num").atlas = atlas;
        Box = Make<TipsBoxControl>("TipsBox", null);
        // Made active first and hidden only afterwards; ShowOKTipsBox shows it again.
        Box.gameObject.SetActive(false);
        UIDraggablePanel panel = Make<UIDraggablePanel>("GoodsPanel", null);
        // The grid sits under the panel's object, and InitGrid below gets that same panel.
        Goods = Make<UISimpleGrid>("Grid", panel.transform);
        Prefab<Glob_DragGood>(Goods);
        Window = Make<StarLevelCtrl>("StarLevelWindow", null);
        Window.gameObject.SetActive(false);
        Get<ParticleSystem>(Window, "m_ScuessEffext").startLifetime = 1;
        // Moving the parts under their holder means hiding the holder also hides them, since Print
        // stops at an inactive object.
        Nest("m_LeftDes", "m_LeftName", "m_LeftAdd", "m_LeftStarGroup", "m_LeftActiveStarGroup");
        Nest("m_RightDes", "m_RightName", "m_RightAdd", "m_RightStarGroup", "m_RightActiveStarGroup");
        Nest("m_ProgressObj", "m_Progresslbl");
        Bag = Get<UISimpleGrid>(Get<StarLevelBagCtrl>(Window, "m_BagCtrl"), "m_Grid");
        // StarLevelBagItem becomes the bag grid's prefab, and its two tips labels start hidden.
        ItemTips_ViewCtrl tips = Get<ItemTips_ViewCtrl>(Prefab<StarLevelBagItem>(Bag), "m_TipsViewCtrl");
        Get<UILabel>(tips, "m_LeftTips").gameObject.SetActive(false);
        Get<UILabel>(tips, "m_RightTips").gameObject.SetActive(false);
        new GameServer(player).Connect();
        // Runs after Connect, so the bag it shows is whatever the player holds by then.
        Goods.InitGrid(panel, CommonLogicData.MainPlayer.RoleItem.m_Items);
        Engine.Step();
    }

    /// <summary>
    /// One command of the player, then one frame.
    /// </summary>
    public void Run(string line)
    {
        // Arguments are split on single spaces; a command missing its argument throws
        // IndexOutOfRangeException, and an unknown word does nothing but step the frame below.
        string[] words = line.Split(' ');
        switch (words[0])
        {
            case "countdown":
                CoolDown.StartCoolDown();
                break;
            case "goods":
                // Child 0 is the prefab, so entry N is child N.
                Goods.transform.GetChild(int.Parse(words[1])).SendMessage("OnClick");
                break;
            case "ok":
                Box.SendMessage("OnClickOK");
                break;
            case "open":
                UIMgr.ShowUI(Window, null);
                break;
            case "click":
                if (Clickable(words[1]))
                {
                    Window.SendMessage(words[1]);
                }
                break;
            case "slot":
                // Slot numbers start at 0 and skip the prefab: "slot 0 OnClick" sends to child 1.
                // A slot that is not active in the hierarchy gets nothing.
                Transform slot = Bag.transform.GetChild(int.Parse(words[1]) + 1);
                if (slot.gameObject.activeInHierarchy)
                {
                    slot.SendMessage(words[2]);
                }
                break;
            case "type":
                // Substring(5) drops "type " and keeps the rest with its spaces: "type 12 3" sets
                // "12 3". A bare "type" throws ArgumentOutOfRangeException.
                Get<UIInput>(Get<ItemBagMutipleUse>(Window, "m_MutipleUse"), "m_Input").text = line.Substring(5);
                break;
            case "wait":
                // Invariant culture, so "0.5" parses the same everywhere.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
        }
        // Every command, handled or not, is followed by exactly one frame.
        Engine.Step();
    }

    /// <summary>
    /// Puts the window's parts under one of its objects, as its scene holds them.
    /// </summary>
    void Nest(string holder, params string[] parts)
    {
        Transform parent = Get<GameObject>(Window, holder).transform;
        foreach (string part in parts)
        {
            object value = Get<object>(Window, part);
            // A field holds either one object or an array of the five Add makes, and every element
            // is moved.
            foreach (object one in value is Array ? (Array)value : new object[] { value })
            {
                (one is GameObject ? ((GameObject)one).transform : ((Component)one).transform).parent = parent;
            }
        }
    }

    /// <summary>
    /// The player reaches a control of the window only while it is shown and not blocked by the
    /// effect, and a button only while it is enabled.
    /// </summary>
    bool Clickable(string handler)
    {
        UIImageButton button = null;
        // Only these two handlers belong to a button whose enabled state is checked.
        if (handler == "OnClickFusion" || handler == "OnClickStarLevelUp")
        {
            button = Get<UIImageButton>(Window, handler == "OnClickFusion" ? "m_FusionBtn" : "m_StarLevelUpBtn");
        }
        // The confirm handler needs the m_MutipleUse panel shown in the hierarchy; every other
        // handler needs the window itself active.
        bool shown = handler == "OnConfirmClick" ? Get<ItemBagMutipleUse>(Window, "m_MutipleUse").gameObject.activeInHierarchy : Window.gameObject.activeSelf;
        // Example: "click OnClickFusion" goes through only with the window active, m_FusionBtn
        // enabled and m_EffectBlocking inactive.
        return shown && (button == null || button.isEnabled) && !Get<GameObject>(Window, "m_EffectBlocking").activeSelf;
    }

    /// <summary>
    /// Steps frames for that many real seconds.
    /// </summary>
    public void Wait(float seconds)
    {
        // Real time, not frame time: "wait 0.5" steps a frame about every 5 ms for half a second.
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
        {
            Engine.Step();
            Thread.Sleep(5);
        }
    }

    public void Print(TextWriter output)
    {
        foreach (GameObject root in Engine.Roots())
        {
            // Depth first, two spaces more per level.
            Print(root.transform, "", output);
        }
    }

    static void Print(Transform transform, string indent, TextWriter output)
    {
        GameObject obj = transform.gameObject;
        if (!obj.activeSelf)
        {
            // An inactive object's whole subtree is skipped.
            return;
        }
        string line = indent + obj.name;
        UILabel label = obj.GetComponent<UILabel>();
        UISprite sprite = obj.GetComponent<UISprite>();
        UITexture texture = obj.GetComponent<UITexture>();
        UIImageButton button = obj.GetComponent<UIImageButton>();
        UIInput input = obj.GetComponent<UIInput>();
        if (label != null)
        {
            line += " \"" + label.text + "\"";
        }
        if (sprite != null)
        {
            line += " sprite " + sprite.spriteName + " " + transform.localScale;
        }
        // A texture is printed only once one is set, such as after an icon has loaded.
        if (texture != null && texture.mainTexture != null)
        {
            line += " texture " + texture.mainTexture.name + " " + texture.mainTexture.width + "x" + texture.mainTexture.height;
        }
        if (input != null)
        {
            line += " input " + input.text;
        }
        if (button != null)
        {
            line += button.isEnabled ? " enabled" : " disabled";
        }
        output.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), indent + "  ", output);
        }
    }

    /// <summary>
    /// The grid's item prefab, an inactive first child that the grid copies.
    /// </summary>
    static T Prefab<T>(UISimpleGrid grid) where T : Component
    {
        GameObject prefab = Get<GameObject>(grid, "m_ItemPrefab");
        // The prefab object is renamed after T and deactivated before T is added, so Add fills its
        // references with children of that object.
        prefab.name = typeof(T).Name;
        prefab.SetActive(false);
        return (T)Add(prefab, typeof(T));
    }

    public static T Make<T>(string name, Transform parent) where T : Component
    {
        return (T)Make(typeof(T), name, parent);
    }

    static Component Make(Type type, string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return Add(obj, type);
    }

    /// <summary>
    /// Adds the component. Each null [SerializeField] reference gets a child object with the right
    /// component, or the component of that type above it, as a scene would link it; an array gets
    /// five.
    /// </summary>
    static Component Add(GameObject obj, Type type)
    {
        Component component = obj.AddComponent(type);
        // Stops at Component, so fields of MonoBehaviour and Behaviour are also searched.
        for (Type t = type; t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(Fields))
            {
                Type part = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                // Skipped: fields without [SerializeField], fields already set, and fields whose
                // type or element type is not a UnityEngine.Object.
                if (!field.IsDefined(typeof(SerializeField)) || field.GetValue(component) != null || !typeof(UnityEngine.Object).IsAssignableFrom(part))
                {
                    continue;
                }
                if (field.FieldType.IsArray)
                {
                    Array array = Array.CreateInstance(part, 5);
                    for (int i = 0; i < array.Length; i++)
                    {
                        // Elements get numbered names: m_LeftStarGroup gives m_LeftStarGroup0 to
                        // m_LeftStarGroup4.
                        array.SetValue(Part(part, field.Name + i, obj.transform), i);
                    }
                    field.SetValue(component, array);
                }
                else
                {
                    field.SetValue(component, Part(part, field.Name, obj.transform));
                }
            }
        }
        return component;
    }

    static object Part(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject))
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = parent;
            return obj;
        }
        // Searches the parent and then each ancestor, so a reference to a component that an
        // ancestor has links to that ancestor and no new object is made.
        for (Transform above = parent; above != null; above = above.parent)
        {
            if (above.gameObject.GetComponent(type) != null)
            {
                return above.gameObject.GetComponent(type);
            }
        }
        // A new child with the component, whose own null references Add fills in turn.
        return Make(type, name, parent);
    }

    public static void Set(object target, string name, object value)
    {
        Field(target, name).SetValue(target, value);
    }

    public static T Get<T>(object target, string name)
    {
        return (T)Field(target, name).GetValue(target);
    }

    static FieldInfo Field(object target, string name)
    {
        // Climbs from the runtime type to its bases. A name no type declares makes t null, and the
        // next GetField throws NullReferenceException.
        for (Type t = target.GetType(); ; t = t.BaseType)
        {
            if (t.GetField(name, Fields) != null)
            {
                return t.GetField(name, Fields);
            }
        }
    }
}
