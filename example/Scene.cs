// The scene, as Unity would load it: the camera screen's objects, and UIManagement's public fields set on them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds every object before any frame runs, so UIManagement's Start, called on the first
    /// Engine.Run frame, finds each public field already set.
    /// </summary>
    public static UIManagement Build()
    {
        // Clears the previous scene first; otherwise its objects would still be found by name and
        // its behaviours would still get frames.
        Engine.NewScene();
        new GameObject("Main Camera").AddComponent<Camera>();
        UIManagement ui = new GameObject("UIManagement").AddComponent<UIManagement>();
        // Only fields of exactly type Texture2D match, so the TexturesInfo array is filled
        // separately below. Each texture is named after its field, so Describe prints, say, made:
        // madeTexture.
        foreach (FieldInfo field in typeof(UIManagement).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
            field.SetValue(ui, Texture(field.Name));
        ui.TexturesInfo = new[] { Texture("TexturesInfo0"), Texture("TexturesInfo1"), Texture("TexturesInfo2") };
        ui.titles = new[] { "AR卡片", "扫描卡片", "输入视频密码" };
        ui.titleText = Add<Text>("Title", null);
        ui.BackgroundObj = new GameObject("Background");
        GameObject panel = new GameObject("PwPanel");
        ui.pwImputField = Add<InputField>("PwInputField", panel);
        ui.pwText = Add<Text>("PwText", ui.pwImputField.gameObject);
        // InputField.text reads and writes this text component, so the link must exist before
        // Program types its first line into the field.
        ui.pwImputField.textComponent = ui.pwText;
        ui.pwEorrInfoText = Add<Text>("PwErrorText", panel);
        ui.pwEorrInfoText.text = "视频密码错误";
        ui.pwEorrInfoText.enabled = false;
        ui.FunctionObj = new GameObject("Function");
        ui.madeRawImage = Add<RawImage>("Made", ui.FunctionObj);
        ui.madeRawImage.texture = ui.madeTexture;
        ui.phoRawImage = Add<RawImage>("Pho", ui.FunctionObj);
        ui.phoRawImage.texture = ui.phoTextureOther;
        ui.recRawImage = Add<RawImage>("Rec", ui.FunctionObj);
        ui.recRawImage.texture = ui.recTexture;
        ui.pwSaveImage = Add<RawImage>("PwSave", ui.FunctionObj);
        ui.pwSaveImage.texture = ui.defualtPwTexture;
        // No field holds this image; Describe finds it by name.
        Add<RawImage>("ShowRawImage", null).enabled = false;
        ui.HlepInfoRawImage = Add<RawImage>("HelpInfo", null);
        ui.HlepInfoRawImage.texture = ui.TexturesInfo[0];
        ui.myHandler = Add<CloudRecoTrackableEventHandler>("Card", null);
        ui.myHandler.obj = new GameObject("CardObject");
        return ui;
    }

    private static Texture2D Texture(string name)
    {
        return new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = name };
    }

    /// <summary>
    /// Creating the object registers it for Find, and adding a MonoBehaviour such as Text or
    /// RawImage registers it for frames. The parent only matters to activeInHierarchy.
    /// </summary>
    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject.AddComponent<T>();
    }

    // One line of what the screen shows.
    public static string Describe(UIManagement ui)
    {
        RawImage show = GameObject.Find("ShowRawImage").GetComponent<RawImage>();
        // Find matches only objects active in their hierarchy, so a name drops out while that
        // object or a parent is inactive or destroyed. The error text likewise counts only while
        // PwPanel is active.
        string shown = string.Join(" ", new[] { "Background", "PwPanel", "Function", "CardObject" }.Where(n => GameObject.Find(n) != null));
        return "title: " + ui.titleText.text
            + " | help: " + (ui.HlepInfoRawImage.enabled ? ui.HlepInfoRawImage.texture.name : "hidden")
            + " | shows: " + shown + (show.enabled ? " ShowRawImage" : "")
            + " | error: " + (ui.pwEorrInfoText.enabled && GameObject.Find("PwErrorText") != null ? ui.pwEorrInfoText.text : "none")
            + " | made: " + ui.madeRawImage.texture.name + ", pho: " + ui.phoRawImage.texture.name
            + ", rec: " + ui.recRawImage.texture.name + ", save: " + ui.pwSaveImage.texture.name;
    }
}
