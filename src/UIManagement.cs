/*
 * Drives the controls of an AR camera screen. Buttons switch between photo and record mode, toggle
 * the torch and the front/back camera, and hand navigation to the Android host activity through
 * static Java calls. Each frame, Update cycles the title text. Once the six-character code field
 * is full, Update reads the user id from the host and starts GetResponse, which queries the
 * server, parses the JSON into the shared data field, fills videoPath, videoURL and vodioNameStr,
 * and then downloads the video into persistent storage. UISavePW posts the code, user id, video
 * path and a fresh screenshot back to the server, and ResetFunction restores the id, entry panel,
 * camera direction, torch and tracked object before the screen is left.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using System.IO;
using MiniJSON;
using cn.sharerec;

public class UIManagement : MonoBehaviour
{
    public RawImage madeRawImage;
    public RawImage phoRawImage;
    public RawImage recRawImage;
    public RawImage pwSaveImage;
    public Texture2D madeTexture;
    public Texture2D madingTexture;
    public Texture2D phoTexture;
    public Texture2D recTexture;
    public Texture2D madeTextureOther;
    public Texture2D phoTextureOther;
    public Texture2D recTextureOther;
    public Texture2D savedPwTexture;
    public Texture2D defualtPwTexture;
    /// <summary>
    /// Host user id, where -1 means no logged-in user; ResetFunction sets it back to -1, and Update
    /// tests it before any server request.
    /// </summary>
    public int _id = -1;
    /// <summary>
    /// True selects photo mode and false selects record mode; UIMade branches on it, and Shanshuo
    /// restores the idle button texture only while it is false.
    /// </summary>
    private bool SelectPho = false;
    /// <summary>
    /// Set by UIEndPw and cleared in the same Update that handles it, so each full entry triggers
    /// one lookup.
    /// </summary>
    private bool pwPress = false;
    /// <summary>
    /// Becomes true only when the server status is the literal "true".
    /// </summary>
    public bool pwRight = false;
    /// <summary>
    /// Whether the current video counts as saved; it picks the save button texture through
    /// ChangeSavedImageTexture.
    /// </summary>
    private bool pwIsSaved = false;

    public CloudRecoTrackableEventHandler myHandler;
    public string[] titles;
    /// <summary>
    /// Title frames per second: DrawAnimation moves to the next entry of titles every 1/fps
    /// seconds, so 1.0 means once a second.
    /// </summary>
    private float fps = 1.0f;
    // Player provided title info onto images
    public UnityEngine.UI.Text titleText;

    //输入框
    public Text pwText;
    public InputField pwImputField;
    public Text pwEorrInfoText;
    public GameObject BackgroundObj;
    public GameObject FunctionObj;

    //帮助界面
    public UnityEngine.UI.RawImage HlepInfoRawImage;
    public Texture2D[] TexturesInfo;
    /// <summary>
    /// Static, so the help tap count lasts for the whole session and is shared by every instance of
    /// this component; it is used as the index into TexturesInfo.
    /// </summary>
    private static int HelpTimes = 0;

    //闪烁按钮
    private bool isFlashing = false;
    //镜头调整（0后 1前）
    private int cameraBack = 0;
    // Time count.
    private float time = 0;
    // Now player animation fram index
    private int nowFram;
    /// <summary>
    /// Half-period of the record-button blink in seconds: 0.8 s on the normal texture, then 0.8 s
    /// on the alternate texture, for a 1.6 s cycle.
    /// </summary>
    private float setTime = 0.8f;
    /// <summary>
    /// Raw text of the last lookup, or an empty string when the request did not finish.
    /// </summary>
    private string response;
    private WWW www;
    //回传视频id
    private string myPwStr;
    //解析数据
    private IDictionary data;
    //视频url
    public string videoURL;
    //视频地址
    private string videoPath;
    //视频名称
    public string vodioNameStr;
    //录像
    private bool isRecing;
    //录像计时器
    private float tempTime;

    /// <summary>
    /// Seconds since the current blink cycle began, as computed in Shanshuo.
    /// </summary>
    private float upTime;


    // Use this for initialization
    void Start()
    {
        // IsFirst stays 0 until the user pages past the last help image in UIHelpInfo; any nonzero
        // value hides the help overlay at startup.
        if(PlayerPrefs.GetInt("IsFirst",0) != 0)
        {
            HlepInfoRawImage.enabled = false;

        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame and indexes titles directly, so titles must hold at least one entry.
        DrawAnimation(titles);
        //连接服务器，匹配视频ID密码
        if (pwText.text.Length==6)
        {
           
            // UIEndPw only raises pwPress, and the block below handles it in this same frame.
            UIEndPw();
        }
      
        if (pwPress)
        {
            print("PW right or error");
            pwPress = false;
            // Attaches this thread to the Java VM before the AndroidJavaClass calls; getUserId
            // returns the host's logged-in id, and -1 shows the login prompt instead of querying
            // the server.
            AndroidJNI.AttachCurrentThread();
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    
                    AndroidJavaClass Plugin = new AndroidJavaClass("com.Fensabex.CardPlay.CardPlayUtil");
                    _id = Plugin.CallStatic<int>("getUserId");
                    
                }
            }

            if (_id==-1)
            {
                pwEorrInfoText.text = "请先登录";
                pwEorrInfoText.enabled = true;
            }
            else
            {
                // StartCoroutine runs GetResponse up to its first yield at once, so the coroutine
                // copies the code into myPwStr and builds the request before the field is cleared
                // below.
                StartCoroutine(GetResponse());
                
            }
            
            // Clearing the field drops its length below six, so the next frame does not raise
            // pwPress again.
            pwImputField.text = string.Empty;

        }
    }



    void OnGUI()
    {
        // OnGUI can run several times per frame, but Shanshuo only reads Time.time and state, so
        // repeated calls pick the same texture.
        Shanshuo(); 

    }

    //按下后重置，退出当前页面
    public void UIQuit()
    {

        print("Quit");
        // Resetting first means the next visit starts on the rear camera with the torch off and
        // the code panel showing; gotoMain then asks the host activity to switch pages.
        ResetFunction();
        //后退到主页面
        AndroidJNI.AttachCurrentThread();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass Plugin = new AndroidJavaClass("com.Fensabex.CardPlay.CardPlayUtil");
                Plugin.CallStatic("gotoMain");

            }
        }

    }
    //进入帮助界面
    public void UIHelp()
    {
        // Uses the same reset-then-host-call pattern as UIQuit, with gotoHelp.
        ResetFunction();
        print("Help");
        //进入帮助界面

        AndroidJNI.AttachCurrentThread();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass Plugin = new AndroidJavaClass("com.Fensabex.CardPlay.CardPlayUtil");
                Plugin.CallStatic("gotoHelp");

            }
        }
    }
    //摄像头转换
    public void UIExchange()
    {
        print("Exchange");
        // CameraFunction flips between the rear and front cameras on each press.
        CameraFunction();

    }
    //闪光 别的按钮会开始重置（开启闪光会关闭）
    public void UIShangguang()
    {
        print("Shangguang");
        // Each press flips the torch; ResetFunction also turns it off.
        FlashingFunction();

    }
    //存放，点击后直接跳转页面
    public void UICunfang()
    {
        // Uses the same reset-then-host-call pattern, with gotoShare.
        ResetFunction();
        print("Cunfang");
        //跳转页面到保存页面

        AndroidJNI.AttachCurrentThread();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                AndroidJavaClass Plugin = new AndroidJavaClass("com.Fensabex.CardPlay.CardPlayUtil");
                Plugin.CallStatic("gotoShare");

            }
        }
    }
    //拍照
    public void UIMade()
    {
        print("Made");
        // Photo mode saves a screenshot and shows it, while in record mode each press alternately
        // starts and stops recording.
        if(SelectPho)
        {
            print("MadePho");
            MyCaptureFunciton(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
        }
        else
        {
            print("MadeRec");
            RecFunction();
        }
        

    }
    //重置
    public void UIRest()
    {
        print("Rest");
        ResetFunction();
    }
    //选照片或视频
    public void UISelectPho()
    {
        print("SelectPho");
        // Acts only when the mode actually changes, setting the "Other" textures on the inactive
        // buttons.
        if(SelectPho==false)
        {
            SelectPho = true;
            madeRawImage.texture = madeTextureOther;
            phoRawImage.texture = phoTexture;
            recRawImage.texture = recTextureOther;
        }
    }
    public void UISelectRec()
    {
        print("SelectRec");
        // Mirror of UISelectPho: returns to record mode and restores the record button textures.
        if(SelectPho==true)
        {
            SelectPho = false;
            madeRawImage.texture = madeTexture ;
            phoRawImage.texture = phoTextureOther;
            recRawImage.texture = recTexture;
        }

    }
    //输入视频密码
    public void UIEndPw()
    {
      
            // Only raises the flag; Update performs the lookup.
            pwPress = true;
        
    }

    //保存视频密码
    public void UISavePW()
    {
        // Shows the saved state before the server answers; SetSavePW reverts both the flag and the
        // texture if the request fails.
        pwIsSaved = true;
        pwSaveImage.texture = savedPwTexture;
        StartCoroutine(SetSavePW());
    }

    //切换帮助页面
    public void UIHelpInfo()
    {
        // The count is incremented first, so tap 1 shows TexturesInfo[1] and tap 2 shows
        // TexturesInfo[2]; tap 3 hides the overlay and stores IsFirst=1, so TexturesInfo needs at
        // least three entries.
        HelpTimes++;
        if(HelpTimes < 3)
        {
            HlepInfoRawImage.texture = TexturesInfo[HelpTimes];
        }
        if(HelpTimes >=3)
        {
            HlepInfoRawImage.enabled = false;
            PlayerPrefs.SetInt("IsFirst", 1);
        }
    }

    //获取更多视频频道
    public void UIGetMore()
    {
        // Passes the name of myHandler's object as a query parameter and opens the page in the
        // system browser.
        Application.OpenURL("http://cardplay-server.example/Communication/CardPlay/ARVillage.ashx/servlet?name=" + myHandler.name);
    }

    //向服务器提交录像
    IEnumerator SetSavePW()
    { 
            // Uploads the current main-camera view as a PNG along with myPwStr and videoPath,
            // which an earlier successful lookup must have filled.
            byte[] myByte = MyImageByteFunciton(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
            string postURL = "http://cardplay-server.example/Communication/CardPlay/VideoHandler.ashx/cvideo/increase";
                            WWWForm form = new WWWForm();
                            form.AddField("bvideoId", myPwStr);
                            form.AddField("userId",_id);
                            form.AddField("videoPath",videoPath);
                            form.AddBinaryData("image",myByte);
                            print(myPwStr + "id"+_id+"video:"+videoPath);
                            WWW getData = new WWW(postURL, form);
                            yield return getData;

                            // Only a transport error reverts the saved state; any reply body is
                            // logged and the state stays saved.
                            if (getData.error != null)
                            {
                                //无网络
                                Debug.Log(getData.error);
                                pwIsSaved = false;
                                ChangeSavedImageTexture(pwIsSaved);
                            }
                            else
                            {
                                Debug.Log(getData.text);
                            }

   }

  
    //改变保存按钮图片状态
    private void ChangeSavedImageTexture(bool _save)
    {
        if (_save)
            pwSaveImage.texture = savedPwTexture;
        else
            pwSaveImage.texture = defualtPwTexture;
    }

    //管理手电功能
    private void FlashingFunction()
    {
        // The torch state is tracked locally in isFlashing rather than read back from the device.
        if(isFlashing == true)
        {
            CameraDevice.Instance.SetFlashTorchMode(false);
        }
        else if (isFlashing == false)
        {
            CameraDevice.Instance.SetFlashTorchMode(true);
        }
        isFlashing = !isFlashing;
    }
    //管理镜头
    private void CameraFunction()
    {
        // Switching needs the full stop, deinit, init with the new direction, start sequence;
        // cameraBack 0 means rear and 1 means front.
        if(cameraBack == 0)
        {
            cameraBack = 1;
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_FRONT);
            CameraDevice.Instance.Start();
            print("front");
        }
        else
        {
            cameraBack = 0;
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
            CameraDevice.Instance.Start();
            print("back");
        }
        print("Camera");

    }


    /// <summary>
    /// <使标题文字产生动态>
    /// </summary>
    // 标题动态
    void DrawAnimation(string[] title)
    {
        //titleText doAnimation
        time += Time.deltaTime;
        // time is reset to 0 rather than reduced by one period, so the leftover is dropped: with
        // fps 1 and 0.3 s frames, the title changes at 1.2 s.
        if (time >= 1.0 / fps)
        {
            nowFram++;
            time = 0;
            // Wraps after the last title, so three titles give the index sequence 0, 1, 2, 0.
            if (nowFram >= title.Length)
            {
                nowFram = 0;
            }
        }
        titleText.text = title[nowFram];
    }

    private void PWFunction()
    {

    }
    IEnumerator GetResponse()
    {
        // Repeats the length check because the coroutine reads pwText directly.
        if (pwText.text.Length == 6)
        {

            myPwStr = pwText.text;
            www = new WWW("http://cardplay-server.example/Communication/CardPlay/VideoHandler.ashx/video/show?password="+pwText.text +"&userId="+_id);
            print("http://cardplay-server.example/Communication/CardPlay/VideoHandler.ashx/video/show?password=******&userId=" + _id);
            // Polls once per frame; after more than 10 s of accumulated frame time it stops
            // waiting, and the check below treats the request as failed.
            float elapsedTime = 0.0f;

            // Wait until the download succeeds or fails
            while (!www.isDone)
            {
                elapsedTime += Time.deltaTime;
                if (elapsedTime > 10.0f)
                {
                    break;
                }

                yield return null;
            }
            //判断是否有网络
            if (!www.isDone || !string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(string.Format("Fail where! \n{0}", www.error));
            }

            // An unfinished request leaves response empty instead of reading partial text.
            response = www.isDone ? www.text : string.Empty;
            print(response);
            //解析数据
            GetData();
            // On success, hides the background and the input panel's parent so the AR view shows.
            if (GetStatus() == "true") {
                pwRight = true;
                BackgroundObj.SetActive(false);
                pwImputField.gameObject.transform.parent.gameObject.SetActive(false);
                // A message of "y" puts the save button in its saved state, and anything else puts
                // it in the default state.
                if (GetMessage() == "y")
                {
                    pwIsSaved = true;
                   
                }
                else
                {
                    pwIsSaved = false;
                }
                ChangeSavedImageTexture(pwIsSaved);
                // GetVideoPath must fill videoURL and vodioNameStr before DownLoadVideo starts,
                // because the download reads both.
                GetVideoPath();
                StartCoroutine(DownLoadVideo());
            } 
                else
                     {
                        pwRight = false;
                        pwEorrInfoText.enabled = true;
                     }
        }

    }


    /// <summary>
    /// /服务器下载数据
    /// </summary>
    IDictionary GetData()
    {
        // Caches the parsed object in data, which GetStatus, GetMessage and GetVideoPath all read;
        // the cast expects a top-level JSON object.
        data  = (IDictionary)Json.Deserialize(response);
        if (data != null)
        {
            MonoBehaviour.print(data["status"].ToString());
        }
        return data;
    }

    string GetStatus()
    {
        // Returns "false" when there is no response or it did not parse, so a failed lookup shows
        // the error text.
        if (response != null  )
        {
            print("111");
            if (data != null)
            {
                print(data["status"].ToString());
                return data["status"].ToString();
            }
            return "false";
        }
        return "false";
    }
    string GetMessage()
    {
        // Called only after status was "true", so data is already parsed.
        print(data["message"].ToString());
        return data["message"].ToString();
    }

    /// <summary>
    /// 视频
    /// </summary>
    void GetVideoPath()
    {
        // videoPath is split on '~', and the second part is treated as a server-relative path:
        // "a~/v/x.mp4" gives videoURL as the server host plus "/v/x.mp4" and vodioNameStr "x.mp4".
        IDictionary dat = (IDictionary)data["data"];
       
        print(dat["videoPath"].ToString());
        videoPath = dat["videoPath"].ToString();
        string[] tempVideoPath = videoPath.Split('~') ;
        // Any other part count leaves videoURL and vodioNameStr holding the values from the
        // previous lookup.
        if(tempVideoPath.Length==2)
        {
           print(tempVideoPath[1]);
            videoURL = "http://cardplay-server.example" + tempVideoPath[1];
            string[] tempStrs = tempVideoPath[1].Split('/');
            print(tempStrs[tempStrs.Length - 1]);
            vodioNameStr = tempStrs[tempStrs.Length - 1];
        }
        
        print(videoURL);
    }

    IEnumerator DownLoadVideo()
    {
        // Uses the same 10 s frame-time limit as GetResponse; on timeout, nothing is written.
        float elapsedTime = 0.0f;

        // Wait until the download succeeds or fails
        WWW videoResult = new WWW(videoURL);
        while (!videoResult.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 10.0f)
            {
                yield break;
            }

            yield return null;
        }
        string baseDir = Path.GetFullPath(Application.persistentDataPath);
        // Resolves the name inside the persistent data directory and refuses any result outside
        // it, so "../x" is rejected; the appended separator stops a sibling directory with the
        // same prefix from passing.
        string filePath = Path.GetFullPath(Path.Combine(baseDir, vodioNameStr));
        if (!filePath.StartsWith(baseDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
        {
            Debug.LogError(string.Format("Invalid video name: {0}", vodioNameStr));
            yield break;
        }
        // File.Create overwrites any existing file with this name, and the whole body is written
        // from memory at once.
        Stream outStream = File.Create(filePath);
        byte[] buffer1 = videoResult.bytes;
        outStream.Write(buffer1, 0, buffer1.Length);
        outStream.Close();
        
        print(Application.persistentDataPath + "/" + vodioNameStr);
    }

    private void ResetFunction()
    {
        // Setting -1 makes the next lookup read the id from the host again; the code panel is
        // shown again and the pending flags are cleared.
        _id = -1;
        BackgroundObj.SetActive(true);
        pwImputField.gameObject.transform.parent.gameObject.SetActive(true);
        pwPress = false;
        pwRight = false;
        // Destroys the object held by myHandler, if there is one.
        if(myHandler.obj!=null)
        {
            Destroy(myHandler.obj.gameObject);
        }
        
        // Returns to the rear camera only when the front camera is active, avoiding a needless
        // restart.
        if(cameraBack==1)
        {
            cameraBack = 0;
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
            CameraDevice.Instance.Start();
            print("back");
        }
        if(isFlashing==true)
        {
            CameraDevice.Instance.SetFlashTorchMode(false);
            isFlashing = false;
        }
    }



    #region 截图功能
    //截图保存
    private void MyCaptureFunciton(Camera camera, Rect rect)
    {
        // 创建一个RenderTexture对象
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
        camera.targetTexture = rt;
        // Renders the camera once into an off-screen target of the rectangle's size.
        camera.Render();

        // 激活这个rt, 并从中中读取像素。
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        // ReadPixels reads from RenderTexture.active, which is why rt is made active first.
        screenShot.ReadPixels(rect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素
        screenShot.Apply();

        // 重置相关参数，以使用camera继续在屏幕上显示
        camera.targetTexture = null;
        // Restores the screen as the camera's target and releases rt, so later frames draw
        // normally.
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        // 最后，将这点像素保存到png文件中
        byte[] bytes = screenShot.EncodeToPNG();
        // The name is stamped to the second, so two captures within the same second overwrite each
        // other.
        string filename = Application.persistentDataPath + "/Screenshot" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));
        // Destroys the previous preview texture before assigning the new one so old screenshots do
        // not pile up; ShowRawImage is looked up by name on every call.
        GameObject.Destroy(GameObject.Find("ShowRawImage").GetComponent<RawImage>().texture);
        GameObject.Find("ShowRawImage").GetComponent<RawImage>().texture = screenShot;
        GameObject.Find("ShowRawImage").GetComponent<RawImage>().enabled = true;
    }

    /// <summary>
    /// Same capture as MyCaptureFunciton but without writing a file; RecFunction uses it to show
    /// the last frame when recording stops.
    /// </summary>
    private void MyCaptureNotSaveFunciton(Camera camera, Rect rect)
    {
        // 创建一个RenderTexture对象
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
        camera.targetTexture = rt;
        camera.Render();

        // 激活这个rt, 并从中中读取像素。
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        screenShot.ReadPixels(rect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素
        screenShot.Apply();

        // 重置相关参数，以使用camera继续在屏幕上显示
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        GameObject.Destroy(GameObject.Find("ShowRawImage").GetComponent<RawImage>().texture);
        GameObject.Find("ShowRawImage").GetComponent<RawImage>().texture = screenShot;
        GameObject.Find("ShowRawImage").GetComponent<RawImage>().enabled = true;
    }

    private byte[] MyImageByteFunciton(Camera camera, Rect rect)
    {
        // 创建一个RenderTexture对象
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
        camera.targetTexture = rt;
        camera.Render();

        // 激活这个rt, 并从中中读取像素。
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        screenShot.ReadPixels(rect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素
        screenShot.Apply();

        // 重置相关参数，以使用camera继续在屏幕上显示
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        // The texture is destroyed after encoding because only the PNG bytes leave this method.
        GameObject.Destroy(screenShot);
        return bytes;
    }
    /// <summary>
    /// Reads the digits in the order 0, 2, 4, 3, 1, 5, subtracts 0, 6, 2, 3, 4, 1 from them in
    /// turn, weights them 100000 down to 1 and sums them: "123456" gives 100000 - 30000 + 3000 +
    /// 100 - 20 + 5 = 73085. Input must be at least six digit characters, and empty input returns
    /// 0.
    /// </summary>
    private int Jiami(string data)
    {
        if (data.Length > 0)
        {
            char[] newData = data.ToCharArray();
            string[] strings = new string[data.Length];
            strings[0] = newData[0].ToString();
            strings[3] = newData[3].ToString();
            strings[5] = newData[5].ToString();
            strings[4] = newData[1].ToString();
            strings[1] = newData[2].ToString();
            strings[2] = newData[4].ToString();
            int a = (int.Parse(strings[0])) * 100000;
            int b = (int.Parse(strings[1]) - 6) * 10000;
            int c = (int.Parse(strings[2]) - 2) * 1000;
            int d = (int.Parse(strings[3]) - 3) * 100;
            int e = (int.Parse(strings[4]) - 4) * 10;
            int f = (int.Parse(strings[5]) - 1) * 1;

            int getKey = a + b + c + d + e + f;
            print(getKey);
            return getKey;

        }
        return 0;
    }
    #endregion

    //录制时闪烁


    private void Shanshuo()
    {
        if(isRecing == true)
        {
            // For the first setTime seconds the normal texture shows, then the alternate one until
            // 2*setTime, after which the cycle restarts; upTime 1.0 shows madingTexture.
            upTime = Time.time - tempTime;
            if(upTime <= setTime)
            {
                madeRawImage.texture = madeTexture;
                
            }
            if(upTime <= 2 * setTime && upTime > setTime)
            {
                madeRawImage.texture = madingTexture;
            }
            if(upTime > 2 * setTime)
            {
                tempTime = Time.time;
            }


        }
        else
        {
            // When not recording in record mode, puts back the normal texture in case the blink
            // stopped on the alternate one; photo mode keeps the texture set by UISelectPho.
            if (SelectPho == false)
            {
                madeRawImage.texture = madeTexture;
            }
        }
    }


    #region 录像功能
    //录像
    private void RecFunction()
    {
        // Resetting tempTime starts the blink on the normal texture; starting hides FunctionObj,
        // and stopping shows it again and captures a preview frame before the recorder stops.
        tempTime = Time.time;
        isRecing = !isRecing;
        if (isRecing == true)
        {
            FunctionObj.SetActive(false);
            ShareREC.StartRecorder();
        }
        else if (isRecing == false)
        {
            FunctionObj.SetActive(true);
            MyCaptureNotSaveFunciton(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
            ShareREC.StopRecorder();
        }
    }
    #endregion

}
