/*
 * Drives the camera screen's UIManagement through button calls and simulated time, then checks the
 * scene's text summary, CardPlayUtil.userId, the camera device and files under a per-test data
 * folder. Start builds the scene and runs a tenth of a second. Press calls a named button method,
 * runs another tenth, and returns the summary. Type starts a fresh screen and enters a code. The
 * server is started for only part of some tests, so the same input is checked with it both up and
 * down.
 */
using System;
using System.IO;
using System.Linq;
using cn.sharerec;
using com.Fensabex.CardPlay;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Vuforia;
using Xunit;

// One short test for each thing the camera screen does, through UIManagement in the scene that example/ builds.
// The stand-in engine is static: the tests of this one class run one at a time.
public class UIManagementTests
{
    private const string ServerUrl = "http://127.0.0.1:5081";
    /// <summary>
    /// Console output is captured so tests can search it for the host-page and OpenURL lines the
    /// screen writes.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    // The server's host name stays as the code writes it: the proxy setting points it at the stand-in server.
    static UIManagementTests()
    {
        Environment.SetEnvironmentVariable("http_proxy", ServerUrl);
    }

    public UIManagementTests()
    {
        // A new GUID folder for each test means downloads and screenshots from one test never
        // reach another.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cardplay-tests", Guid.NewGuid().ToString());
        Console.SetOut(output);
        // Minus one means no user, so a test that needs the server must set a positive id itself.
        CardPlayUtil.userId = -1;
    }

    private static UIManagement Start()
    {
        UIManagement ui = Scene.Build();
        // Running time here lets start-up code and the first frames run before anything is
        // checked.
        Engine.Run(0.1f);
        return ui;
    }

    private static string Press(UIManagement ui, string button)
    {
        Engine.Call(ui, button);
        // Time is run after the call so anything the button starts gets a step before the summary
        // is taken.
        Engine.Run(0.1f);
        return Scene.Describe(ui);
    }

    private static UIManagement Type(string code)
    {
        UIManagement ui = Start();
        ui.pwImputField.text = code;
        Engine.Run(0.1f);
        return ui;
    }

    [Fact]
    public void VideoCodeIsCheckedWithTheServerAndItsVideoDownloaded()
    {
        UIManagement ui = Type("123456");
        // With userId still at minus one the code is refused before any request, so the code panel
        // stays up and pwText remains empty.
        Assert.Contains("shows: Background PwPanel Function CardObject | error: 请先登录", Scene.Describe(ui));
        Assert.Equal("", ui.pwText.text);
        CardPlayUtil.userId = 7;
        using (WebApplication server = CardPlayServer.Start(ServerUrl))
        {
            // Only 123456 unlocks a video here, so 000000 is refused even when a user is set.
            Assert.Contains("shows: Background PwPanel Function CardObject | error: 视频密码错误", Scene.Describe(Type("000000")));
            ui = Type("123456");
            Assert.Contains("shows: Function CardObject | error: none", Scene.Describe(ui));
            Assert.EndsWith("save: defualtPwTexture", Scene.Describe(ui));
            Assert.Equal("http://cardplay-server.example/Upload/Video/card001.mp4", ui.videoURL);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "card001.mp4")));
        }
        // With the server stopped, the same good code gets the wrong-code error rather than the
        // login error.
        Assert.Contains("error: 视频密码错误", Scene.Describe(Type("123456")));
    }

    [Fact]
    public void SavedVideoCodeShowsAsSavedWhenTypedAgain()
    {
        CardPlayUtil.userId = 7;
        using (WebApplication server = CardPlayServer.Start(ServerUrl))
        {
            // A saved code belongs to its user: typing it again shows the saved texture for user 7
            // but the default texture for user 8.
            Assert.EndsWith("save: savedPwTexture", Press(Type("654321"), "UISavePW"));
            Assert.EndsWith("save: savedPwTexture", Scene.Describe(Type("654321")));
            CardPlayUtil.userId = 8;
            Assert.EndsWith("save: defualtPwTexture", Scene.Describe(Type("654321")));
        }
    }

    [Fact]
    public void FirstRunHelpShowsEachImageThenNeverAgain()
    {
        UIManagement ui = Start();
        Assert.Contains("help: TexturesInfo0", Scene.Describe(ui));
        Assert.Contains("help: TexturesInfo1", Press(ui, "UIHelpInfo"));
        Assert.Contains("help: TexturesInfo2", Press(ui, "UIHelpInfo"));
        Assert.Contains("help: hidden", Press(ui, "UIHelpInfo"));
        // A second screen in the same test starts with help hidden, because the data folder from
        // the constructor is kept.
        Assert.Contains("help: hidden", Scene.Describe(Start()));
    }

    [Fact]
    public void TitleShowsTheNextTitleEachSecondAndRoundAgain()
    {
        UIManagement ui = Start();
        Assert.Equal(ui.titles[0], ui.titleText.text);
        Engine.Run(1);
        Assert.Equal(ui.titles[1], ui.titleText.text);
        // Switches come once a second, so at 3.5 s three have happened; landing back on titles[0]
        // holds only when titles has three entries.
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
        // The default mode is video, so the first press starts recording and hides the Function
        // panel.
        Assert.Contains("shows: Background PwPanel CardObject | ", Press(ui, "UIMade"));
        Assert.True(ShareREC.recording);
        Engine.Run(1);
        Assert.Contains("made: madingTexture", Scene.Describe(ui));
        // At 1.1 s in, the button shows madingTexture; at 1.9 s it is back on madeTexture, which
        // is the blink.
        Engine.Run(0.8f);
        Assert.Contains("made: madeTexture,", Scene.Describe(ui));
        Assert.Contains("Function CardObject ShowRawImage", Press(ui, "UIMade"));
        Assert.False(ShareREC.recording);

        Press(ui, "UISelectPho");
        Press(ui, "UIMade");
        // Single throws if there is no screenshot or more than one, and the fresh folder makes one
        // the only valid count.
        string photo = Directory.GetFiles(Application.persistentDataPath, "Screenshot*.png").Single();
        // These four bytes open every PNG file.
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
        // This makes the screen look as if a card were shown, with an id set, panels hidden, and
        // the front camera and torch on, so UIRest has everything to undo.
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
        // Each host-page button first resets the screen as UIRest does, then writes a line naming
        // the page.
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
