/*
 * Runs the networked home features against a WebServer.Server started on a free loopback port for
 * each test, with GAME_WEB_BASE pointed at it so that the game's requests reach it. Tests advance
 * engine time with EngineHost.RunUntil until a condition holds or a limit passes. They then check
 * the scene, PlayerPrefs, the analytics counters or the log, or query the server's stored objects
 * through AVQuery. This constructor runs after GameTest's, so its base URL replaces the default
 * set there; Dispose restores the saved value, stops the server and then resets the engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using LeanCloud;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using ZXing;

// The update check, the QR licence (refused), SMS registration, analytics, the voice keyword
// tables and speech token, and the authorization codes upload and cloud test screen.
public class OnlineTests : GameTest, IDisposable
{
    private readonly WebServer.Server server = new WebServer.Server();
    /// <summary>
    /// Field initializers run before GameTest's constructor, so this holds the variable's value
    /// from before that constructor overwrote it.
    /// </summary>
    private readonly string savedBase = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
    private readonly string web;

    public OnlineTests()
    {
        int port = FreePort();
        server.Start(port);
        web = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", web);
    }

    /// <summary>
    /// The class re-implements IDisposable, so disposal calls this method instead of the hidden
    /// base one; it calls the base last, after the server has stopped.
    /// </summary>
    public new void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", savedBase);
        server.Stop();
        base.Dispose();
    }

    /// <summary>
    /// Port 0 lets the system pick an unused port. The listener is stopped at once, so the server
    /// or an HttpListener can bind that port afterwards.
    /// </summary>
    private static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static string Message
    {
        get { return GameObject.Find("MessageText").GetComponent<Text>().text; }
    }

    /// <summary>
    /// VersionController.isShow is static and survives scene loads, and in the update test a second
    /// home load makes no new check; it is cleared here so every test's first home load runs the
    /// check.
    /// </summary>
    private static GameObject Home()
    {
        VersionController.isShow = false;
        Scene(HomeScene.Name, HomeScene.Build);
        EngineHost.Step();
        return Object.FindObjectOfType<VersionController>().panels;
    }

    /// <summary>
    /// Blocks on the query task's Result, so the call waits for the server's reply outside the
    /// engine loop.
    /// </summary>
    private static AVObject[] Find(string className, string key, object value)
    {
        return new AVQuery<AVObject>(className).WhereEqualTo(key, value).FindAsync().Result.ToArray();
    }

    [Fact]
    public void UpdateCheckShowsNewerVersionOncePerRun()
    {
        GameObject panel = Home();
        // RunUntil with a limit of 10 reports whether the panel became active; the title and
        // contents come from the server's version reply.
        Assert.True(EngineHost.RunUntil(() => panel.activeSelf, 10));
        Assert.Equal("检测到 V2.0.0", GameObject.Find("UpdateTitle").GetComponent<Text>().text);
        Assert.Equal("新增恐龙与太空场景,修复已知问题。", GameObject.Find("UpdateContents").GetComponent<Text>().text);
        Object.FindObjectOfType<VersionController>().GengXin();
        Assert.Equal("http://dl.example", EngineHost.LastOpenedURL);

        // isShow is not cleared before this reload. One second with a never-true condition only
        // advances time: the panel stays hidden, and only one logged line starts with the version
        // JSON.
        Scene(HomeScene.Name, HomeScene.Build);
        EngineHost.RunUntil(() => false, 1);
        Assert.False(Object.FindObjectOfType<VersionController>().panels.activeSelf);
        Assert.Single(EngineHost.LogLines, l => l.StartsWith("{\"version\""));
    }

    [Fact]
    public void UpdateCheckHidesSameVersionAndLogsFailedRequest()
    {
        // A base under /missing makes the version request fail with 404, and the game logs that
        // status.
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", web + "/missing");
        Home();
        Assert.True(EngineHost.RunUntil(() => Logged("404 Not Found"), 10));

        string other = "http://127.0.0.1:" + FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add(other + "/");
        listener.Start();
        // BeginGetContext answers a single request with version 1.0; the game logs version and
        // description joined, as 1.0same, and treats this version as not newer.
        listener.BeginGetContext(r =>
        {
            HttpListenerResponse response = listener.EndGetContext(r).Response;
            response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"version\":\"1.0\",\"description\":\"same\"}"));
            response.Close();
        }, null);
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", other);
        GameObject panel = Home();
        // The panel is forced active first, so the check proves that the same-version reply hides
        // it and does not just leave it hidden.
        panel.SetActive(true);
        Assert.True(EngineHost.RunUntil(() => Logged("1.0same"), 10));
        Assert.False(panel.activeSelf);
        listener.Close();
    }

    [Fact]
    public void QrCodeIsScannedAndRefused()
    {
        Home();
        HomeManager.instance.Button_Verify();
        EngineHost.Step();
        Assert.Equal("请扫描授权二维码！", Message);
        GameObject camera = GameObject.Find("QRCamera");
        Assert.True(camera.activeSelf);

        // A 200 by 200 QR code rendered with ZXing is fed in as a camera frame. Decoding hides the
        // camera and stores the text as the user's authorization code, and a Step later the
        // loading panel is up while the code is checked.
        var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE };
        writer.Options.Width = writer.Options.Height = 200;
        ZXing.Rendering.PixelData qr = writer.Write("01_unknown-code");
        camera.GetComponent<QRCodeDecodeController>().ShowCameraFrame(qr.Pixels, qr.Width, qr.Height);
        EngineHost.Step();
        Assert.False(camera.activeSelf);
        Assert.Equal("01_unknown-code", HomeManager.instance.verifyUser.user.authorization_Code);
        EngineHost.Step();
        GameObject loading = Object.FindObjectOfType<LoadingPanel>().panel;
        Assert.True(loading.activeSelf);

        // The server rejects the code: the message is set, loading hides, no licence key is stored
        // and Authorization_WiKi has no record of the code.
        Assert.True(EngineHost.RunUntil(() => Message == "二维码无效" && !loading.activeSelf, 10));
        Assert.False(PlayerPrefs.HasKey("License-Dinosaurs"));
        Assert.Empty(Find("Authorization_WiKi", "authorization_Code", "01_unknown-code"));
    }

    [Fact]
    public void PhoneIsRegisteredBySmsCodeButHasNoLicence()
    {
        VerifySMS sms = null;
        VerifyButtonTextChange send = null;
        Scene(HomeScene.Name, () =>
        {
            HomeScene.Build();
            sms = Add<VerifySMS>("SMS");
            sms.text_phoneNO = Add<InputField>("Phone");
            sms.text_verifyCode = Add<InputField>("Code");
            sms.text_userAge = Add<InputField>("Age");
            sms.leanCloudInfo = Add<AVInitializeBehaviour>("LeanCloud");
            sms.leanCloudInfo.applicationID = "app";
            sms.leanCloudInfo.applicationKey = "key";
            send = sms.gameObject.AddComponent<VerifyButtonTextChange>();
            send.button = Add<Button>("Send");
            send.text = Add<Text>("SendText");
        });
        EngineHost.Step();
        // Ten digits fail the phone check, while the eleven-digit number below passes.
        sms.text_phoneNO.text = "1380013800";
        sms.VerifyPhoneNO();
        EngineHost.Step();
        Assert.Equal("请输入正确手机号", Message);

        const string phone = "13800138000";
        sms.text_phoneNO.text = phone;
        // The server writes the sent code to the console. Console.Out is captured while sending
        // and restored in finally even if the wait fails, and the regex then extracts the
        // six-digit code.
        TextWriter stdout = Console.Out;
        var captured = new StringWriter();
        Console.SetOut(captured);
        try
        {
            sms.VerifyPhoneNO();
            send.ClickButton();
            Assert.True(EngineHost.RunUntil(() => Message == "请输入验证码", 10));
        }
        finally
        {
            Console.SetOut(stdout);
        }
        string code = Regex.Match(captured.ToString(), "SMS code for " + phone + ": (\\d{6})").Groups[1].Value;
        // Ten seconds after the send the label shows a number from 48 to 50, so the countdown runs
        // from near 60. After 50 more seconds the send label returns and the button is usable
        // again.
        EngineHost.Run(10f);
        Assert.InRange(int.Parse(send.text.text), 48, 50);
        Assert.False(send.button.interactable);
        EngineHost.Run(50f);
        Assert.Equal("发送验证码", send.text.text);
        Assert.True(send.button.interactable);

        // Any six digits other than the real code give a wrong code; 111111 is used only when the
        // real one is 000000.
        sms.text_verifyCode.text = code == "000000" ? "111111" : "000000";
        sms.text_userAge.text = "9";
        sms.VerifyCode();
        Assert.True(EngineHost.RunUntil(() => Message == "注册失败", 10));
        sms.text_verifyCode.text = code;
        // A non-numeric age is rejected after a single Step.
        sms.text_userAge.text = "nine";
        sms.VerifyCode();
        EngineHost.Step();
        Assert.Equal("请输入正确年龄", Message);

        // With the right code and age the SMS panel hides and the phone and age are stored, yet
        // the registration that follows still fails and no userRegistered key is set.
        sms.text_userAge.text = "9";
        sms.VerifyCode();
        Assert.True(EngineHost.RunUntil(() => !sms.gameObject.activeSelf, 10));
        Assert.Equal(phone, PlayerPrefs.GetString("userPhone"));
        Assert.Equal(phone, HomeManager.instance.verifyUser.user.phoneNumber);
        Assert.Equal(9, HomeManager.instance.verifyUser.user.age);
        Assert.True(EngineHost.RunUntil(() => Message == "注册失败", 10));
        Assert.False(PlayerPrefs.HasKey("userRegistered"));
    }

    [Fact]
    public void AnalyticsFollowSessionScenesAndEvents()
    {
        ARManager ar = null;
        ScreenShot shot = null;
        EngineHost.RegisterScene("ARScene_Try", () =>
        {
            Add<UmengEventSceneName>("SceneEvent");
            ar = Add<ARManager>("ARManager");
            shot = Add<ScreenShot>("ScreenShot");
            shot.uiCamera = Add<Camera>("UICamera");
            shot.rawImage = Add<RawImage>("Photo");
            shot.waterMark = Obj("WaterMark", null, false);
        });
        EngineHost.RegisterScene("Other", () => { });
        Home();
        // Loading home starts analytics with this key and channel, counting one start and one
        // resume.
        Assert.Equal(("YOUR_UMENG_APP_KEY", "Android Store"), (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId));
        Assert.Equal(1, Umeng.Analytics.Starts);
        Assert.Equal(1, Umeng.Analytics.Resumes);
        // Unpause, pause, unpause: resumes go from 1 to 3, so every unpause call counts, even one
        // while already running.
        EngineHost.PauseApplication(false);
        EngineHost.PauseApplication(true);
        EngineHost.PauseApplication(false);
        Assert.Equal((1, 3), (Umeng.Analytics.Pauses, Umeng.Analytics.Resumes));

        // Choosing AR from home records the choice event; UmengEventSceneName begins a page named
        // after the scene, and leaving for Other ends it.
        HomeManager.instance.LoadARScene();
        EngineHost.Run(0.2f);
        Assert.NotNull(Object.FindObjectOfType<UmengManager>());
        Assert.Equal(("Scene_Name", "ARScene_Try"), Umeng.Analytics.Begun.Single());
        ar.SetNowTrackingObecjt(Obj("Dinosaur"));
        shot.CaptureScreen();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Other");
        EngineHost.Step();
        Assert.Equal(("Scene_Name", "ARScene_Try"), Umeng.Analytics.Ended.Single());
        // Events in order: the AR choice, the tracked object's name and the photo event carrying
        // the last tracked object's name.
        Assert.Equal(new[] { ("choose_AR_VRButton", "AR"), ("AR_TrackingObjectName", "Dinosaur"), ("AR_Photo", "Dinosaur") },
            Umeng.Analytics.Events);

        Application.Quit();
        Assert.Equal(1, Umeng.Analytics.Kills);
    }

    [Fact]
    public void KeywordTablesLoadAndTokenArrives()
    {
        // Both keyword tables and the token result are static and outlive a test, so they are
        // cleared first.
        ConvertKeyWords.errorKeyWords.Clear();
        GetKeyWordGameObject.errorKeyWords.Clear();
        GetToken.res = new TokenResult();
        Transform head = null, assistant = null;
        Scene("Voice", () =>
        {
            Add<ConvertKeyWords>("Convert");
            Add<GetKeyWordGameObject>("Models");
            Add<GetToken>("Token");
            head = Obj("Head").transform;
            AssistantLookAt look = Add<AssistantLookAt>("Assistant");
            look.Main = head;
            assistant = look.transform;
        });
        // At 0.9 seconds the tables are not yet loaded: Convert returns its input and Models
        // returns no. By 1.1 seconds both are loaded, so Convert maps the misheard name and Models
        // finds its object.
        EngineHost.Run(0.9f);
        Assert.Equal("八王龙", ConvertKeyWords.Query("八王龙"));
        Assert.Equal("no", GetKeyWordGameObject.Query("霸王龙"));
        EngineHost.Run(0.2f);
        Assert.Equal("霸王龙", ConvertKeyWords.Query("八王龙"));
        Assert.Equal("BaWangLong", GetKeyWordGameObject.Query(ConvertKeyWords.Query("八王龙")));
        Assert.Equal("恐龙蛋", ConvertKeyWords.Query("恐龙蛋"));
        Assert.Equal("no", GetKeyWordGameObject.Query("恐龙蛋"));

        Assert.True(EngineHost.RunUntil(() => GetToken.res.access_token != null, 10));
        Assert.Matches("^[0-9a-f]{32}$", GetToken.res.access_token);
        // A 32-character hex token; expires_in is 2592000 seconds, that is 30 days.
        Assert.Equal(2592000, GetToken.res.expires_in);

        // Three seconds lets the assistant's rotation settle within one degree of the expected
        // pose for each head yaw: a turned pose at 120 degrees, identity at 30.
        head.eulerAngles = new Vector3(0, 120, 0);
        EngineHost.Run(3f);
        Assert.True(Quaternion.Angle(assistant.rotation, Quaternion.Euler(335.89f, 298.09f, 9.35f)) < 1f);
        head.eulerAngles = new Vector3(0, 30, 0);
        EngineHost.Run(3f);
        Assert.True(Quaternion.Angle(assistant.rotation, Quaternion.identity) < 1f);
    }

    [Fact]
    public void CodesAreUploadedAndCloudTestScreenSavesAndQueries()
    {
        Scene("Cloud", () =>
        {
            Add<AddGUIDToLeanCloud>("Upload");
            Add<LeanCloudtest>("Test");
        });
        // The upload stores four codes with version name Demo, each 01_ followed by a 36-character
        // GUID string.
        Assert.True(EngineHost.RunUntil(() => Find("Authorization", "authorization_VersionName", "Demo").Length == 4, 10));
        foreach (AVObject code in Find("Authorization", "authorization_VersionName", "Demo"))
        {
            Assert.Matches("^01_[0-9a-f-]{36}$", code.Get<string>("authorization_Code"));
        }

        // The cloud test screen is an OnGUI screen, so its buttons are clicked by label and its
        // status is read from the drawn labels.
        EngineHost.ClickGUIButton("添加GameScore");
        Assert.True(EngineHost.RunUntil(() => EngineHost.GUILabels.Contains("保存成功"), 10));
        AVObject score = Find("GameScore", "playerName", "player.one").Single();
        Assert.Equal(1337, score["score"]);
        Assert.True(score.ACL.PublicReadAccess);

        EngineHost.ClickGUIButton("得到GameScore");
        // Reading the score back logs the same text that the QR test shows as a message.
        Assert.True(EngineHost.RunUntil(() => Logged("二维码无效"), 10));
    }
}
