using System;
using System.IO;
using System.Linq;
using cn.sharerec;
using com.Fensabex.CardPlay;
using UnityEngine;
using Vuforia;
using Xunit;

// One short test a job of ../shared/JOBS.md, through UIManagement in the scene that example/ builds.
// The stand-in engine is static: the tests of this one class run one at a time.
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cardplay-tests", Guid.NewGuid().ToString());
        Console.SetOut(output);
        CardPlayUtil.userId = -1;
    }

    private static UIManagement Start()
    {
        UIManagement ui = Scene.Build();
        Engine.Run(0.1f);
        return ui;
    }

    private static string Press(UIManagement ui, string button)
    {
        Engine.Call(ui, button);
        Engine.Run(0.1f);
        return Scene.Describe(ui);
    }

    [Fact]
    public void FirstRunHelpShowsEachImageThenNeverAgain()
    {
        UIManagement ui = Start();
        Assert.Contains("help: TexturesInfo0", Scene.Describe(ui));
        Assert.Contains("help: TexturesInfo1", Press(ui, "UIHelpInfo"));
        Assert.Contains("help: TexturesInfo2", Press(ui, "UIHelpInfo"));
        Assert.Contains("help: hidden", Press(ui, "UIHelpInfo"));
        Assert.Contains("help: hidden", Scene.Describe(Start()));
    }

    [Fact]
    public void TitleShowsTheNextTitleEachSecondAndRoundAgain()
    {
        UIManagement ui = Start();
        Assert.Equal(ui.titles[0], ui.titleText.text);
        Engine.Run(1);
        Assert.Equal(ui.titles[1], ui.titleText.text);
        Engine.Run(2.5f);
        Assert.Equal(ui.titles[0], ui.titleText.text);
    }

    [Fact]
    public void PhotoAndVideoModeSwapTheButtonTextures()
    {
        UIManagement ui = Start();
        Assert.Contains("made: madeTextureOther, pho: phoTexture, rec: recTextureOther", Press(ui, "UISelectPho"));
        Assert.Contains("made: madeTexture, pho: phoTextureOther, rec: recTexture", Press(ui, "UISelectRec"));
    }

    [Fact]
    public void ShootRecordsWithBlinkingButtonThenTakesAPhoto()
    {
        UIManagement ui = Start();
        Assert.Contains("shows: Background PwPanel CardObject | ", Press(ui, "UIMade"));
        Assert.True(ShareREC.recording);
        Engine.Run(1);
        Assert.Contains("made: madingTexture", Scene.Describe(ui));
        Engine.Run(0.8f);
        Assert.Contains("made: madeTexture,", Scene.Describe(ui));
        Assert.Contains("Function CardObject ShowRawImage", Press(ui, "UIMade"));
        Assert.False(ShareREC.recording);

        Press(ui, "UISelectPho");
        Press(ui, "UIMade");
        string photo = Directory.GetFiles(Application.persistentDataPath, "Screenshot*.png").Single();
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(photo).Take(4));
    }

    [Fact]
    public void ExchangeSwitchesBetweenBackAndFrontCamera()
    {
        UIManagement ui = Start();
        Press(ui, "UIExchange");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.direction);
        Press(ui, "UIExchange");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.direction);
    }

    [Fact]
    public void ShangguangTurnsTheTorchOnAndOff()
    {
        UIManagement ui = Start();
        Press(ui, "UIShangguang");
        Assert.True(CameraDevice.Instance.torch);
        Press(ui, "UIShangguang");
        Assert.False(CameraDevice.Instance.torch);
    }

    [Fact]
    public void RestShowsTheCodePanelDestroysTheCardObjectAndResetsTheCamera()
    {
        UIManagement ui = Start();
        ui._id = 7;
        ui.BackgroundObj.SetActive(false);
        GameObject.Find("PwPanel").SetActive(false);
        Press(ui, "UIExchange");
        Press(ui, "UIShangguang");
        Assert.Contains("shows: Background PwPanel Function | ", Press(ui, "UIRest"));
        Assert.Equal(-1, ui._id);
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.direction);
        Assert.False(CameraDevice.Instance.torch);
    }

    [Theory]
    [InlineData("UIQuit", "main")]
    [InlineData("UIHelp", "help")]
    [InlineData("UICunfang", "share")]
    public void HostPageButtonsResetThenOpenTheHostPage(string button, string page)
    {
        UIManagement ui = Start();
        Assert.Contains("shows: Background PwPanel Function | ", Press(ui, button));
        Assert.Contains("host app: " + page + " page", output.ToString());
    }

    [Fact]
    public void GetMoreOpensTheChannelPageOfTheCard()
    {
        Press(Start(), "UIGetMore");
        Assert.Contains("OpenURL http://cardplay-server.example/Communication/CardPlay/ARVillage.ashx/servlet?name=Card", output.ToString());
    }
}
