/*
 * Runs the login screen and the load into the "Game" scene. Start finds the buttons under the
 * LoginButton child by name and wires the tourist and QQ handlers. Both login paths put a fresh
 * XRole into DataManager, hide the buttons, show jiazai and post a role request through HTTPDate.
 * The tourist path posts at once; the QQ path posts with the user id returned by ShareSDK
 * authorization. Init then loads the scene asynchronously with activation held back. Update moves
 * a displayed percentage one step per frame toward the real progress, slides paobu, dog and the
 * effect along the bar, and allows activation once the display reaches 100.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using UnityEngine.SceneManagement;
using UnityEngine.UI; 
using cn.sharesdk.unity3d;
using LitJson;

public class Logon : MonoSingletion<Logon>  {
    private  Button exitBtn; 
    private Button QQBtn;
    private Button weixinBtn;
    private Button TouristBtn;       //游客登录
    public      ShareSDK ssdk; 
    private     string   fileName;
    private     string   iconName;
    private PlatformType[] platforms;
    private Transform LoginButton;
    public GameObject progressBar;  //进度条
    //aync控制场景加载
    private AsyncOperation aync;
    public Image load;
    /// <summary>
    /// Percentage shown on the bar, from 0 to 100. It trails the real load progress and rises by at
    /// most one per frame.
    /// </summary>
    private int culload;
    public Text loadtext;
    public GameObject jiazai;
    //动画对象
    public GameObject paobu;
    public Transform note1;
    public Transform note2;
    public Transform note3;
    /// <summary>
    /// World-space horizontal distance that the runner and the effect travel between 0% and 100%.
    /// </summary>
    public float length;
    public GameObject dog;
    public GameObject texiao;
    public Transform UICanves;
    void Start() {
        // Every lookup is by child name, so renaming any of these objects in the scene makes Start
        // fail.
        LoginButton = transform.Find("LoginButton");
        TouristBtn = LoginButton.Find("TouristBtn").GetComponent<Button>();
        QQBtn = LoginButton.Find("QQBtn").GetComponent<Button>();
        weixinBtn = LoginButton.Find("weixinBtn").GetComponent<Button>();
        exitBtn = LoginButton.Find("exitBtn").GetComponent<Button>();
        TouristBtn.onClick.AddListener(TouristButtonHandle);
        QQBtn.onClick.AddListener(QQButtonHandle);
    }
    #region 加载场景
    public void Init() {

        // jiazai is shown by GetInfor while the role request is pending and is hidden again here.
        jiazai.gameObject.SetActive(false);

        progressBar.gameObject.SetActive(true);//开启进度条  
        //显示进度条 加载场景
        StartCoroutine(LoadScence());

    }
    IEnumerator LoadScence()
    {
        paobu.gameObject.SetActive(true);
        dog.gameObject.SetActive(true);
        dog.GetComponent<Animator>().SetBool("ismove", true);
        // The texiao field is replaced by a new instance of the Effects/loding prefab.
        texiao=GameObject.Instantiate(Resources.Load<GameObject>("Effects/loding"));
        texiao.transform.SetParent(UICanves);
        // SetParent keeps world scale by default, so the local scale is reset to one after
        // parenting under UICanves.
        texiao.transform.localScale = Vector3.one;//设置大小为1

        // The configs are loaded synchronously before the scene load begins.
        PureSingleton<ZTConfig>.instance.LoadAllConfigs();//加载xlsx数据


        aync = SceneManager.LoadSceneAsync("Game");
        // With activation held back, Unity stops the progress at 0.9, and the operation does not
        // complete until Update allows activation.
        aync.allowSceneActivation = false; //加载完毕不允许直接跳转场景
        // 异步加载场景
        yield return aync;
        // Reached only after the scene activates, that is, after Update has brought culload to
        // 100.
        GlobalManager.Instance.InitMusic();
    }
    /// <summary>
    /// 更新场景加载进度
    /// 接收异步加载场景进度的变化
    /// </summary>
    private void Update()
    {
        // Update does nothing until LoadScence has created the load operation.
        if (aync==null)
        {
            return; 
        }
        int AsyncProgress = 0;  
        // aync.progress(官方定义为进度的0到1范围(0.0-1.0))
        if (aync.progress < 0.9f)//加载场景的进度到了0.9目前为百分之90%
        {
            AsyncProgress = (int)(aync.progress * 100);//转换为百分比数显示
        }else //达到百分90目前进度
        {
            AsyncProgress = 100;//全部加载
        }
        #region  设置ui加载进度显示
        //如果比90小加进度如果为90的话直接加载
        //ui显示逐次加载到90
        if (culload < AsyncProgress)//判断真实加载进度与ui加载进度比较
        {
            // Because the display moves one percent per frame, even an instant load takes about
            // 100 frames to fill the bar.
            culload++;//表示进度每帧向前进一点
            load.fillAmount = culload / 100f;//image
            loadtext.text = culload.ToString() + "%";

            // Example: with culload at 50 and length 8, paobu sits 4 units right of note1, and the
            // effect sits 4 units right of note3.
            paobu.transform.position = note1.position+ new Vector3(length * culload / 100f, 0, 0);
            dog.transform.position = paobu.transform.position;
            texiao.transform.position = note3.position + new Vector3(length * culload / 100f, 0, 0);
        }
        #endregion
        // Activation is allowed only when the displayed bar is full, not when loading actually
        // finishes. The animation objects are destroyed at that point.
        if (culload == 100)
        {
            aync.allowSceneActivation = true;//到加载条达到后在激活，跳转场景。
            Destroy(paobu);
            Destroy(dog);
            Destroy(texiao);
        }
    }
    #endregion
    #region QQ登录
    void QQButtonHandle(){
        // A new XRole, with sound effects on, replaces any current role before authorization
        // starts.
        XRole role = new XRole();
        role.issoundeffect = true;
        PureSingleton<DataManager>.instance.CurRole = role; 
        AudioController.Instance.SoundPlay("按钮点击", 1);

        // The handler is assigned before Authorize so that the result arrives in Authhandler.
        ssdk.authHandler = Authhandler;
        ssdk.Authorize(PlatformType.QQ);  
    }
    #endregion
    #region 游客登录
    void TouristButtonHandle() {
        //游客登录(保存邀请人id)
        XRole role = new XRole();
        role.issoundeffect = true;
        PureSingleton<DataManager>.instance.CurRole = role;
        AudioController.Instance.SoundPlay("按钮点击", 1);

        // Hiding the buttons keeps a second tap from starting another request.
        LoginButton.gameObject.SetActive(false);
        //拉取协议
        GetInfor(HTTPDate.BaseUrl + "role/adds/",null);
    }
    /// <summary>
    /// accountid is null for the tourist path and the QQ user id for the QQ path. jiazai stays
    /// visible until Init hides it.
    /// </summary>
    void GetInfor(string url, string accountid)
    {
        jiazai.gameObject.SetActive(true);
        HTTPDate.Instance.PostRole(url, accountid);//(新注册/token)
    }
    #endregion
    #region QQ登录回调
    /// <summary>
    /// 點擊qq按鈕回调
    /// </summary>
    /// <param name="reqID">请求id</param>
    /// <param name="state">回傳狀態</param>
    /// <param name="type">分享類型</param>
    /// <param name="data">數據</param>
    void Authhandler(int reqID, ResponseState state, PlatformType type, Hashtable data) {
        #region 登录成功与失败拉取新游戏
        if(state == ResponseState.Success)
        {
            // The auth info is serialized with MiniJSON and parsed again with LitJson, only to
            // read its userID entry.
            var authInfo = ssdk.GetAuthInfo(PlatformType.QQ);
            var json = MiniJSON.jsonEncode(authInfo);
            var jsondata = JsonMapper.ToObject(json);//获取用户数据
            string UserId = jsondata["userID"].ToString();//登录的qq唯一标志用户id
            LoginButton.gameObject.SetActive(false);
            //QQ登录
            GetInfor(HTTPDate.BaseUrl + "role/qq/" + UserId, UserId);
            return;
        }
        #endregion
        #region 登录失败
        // States other than success and failure are ignored, and in those cases the login buttons
        // stay visible.
        if (state == ResponseState.Fail)
        {
            Debug.Log("\n授权失败！！！");
        }
        #endregion
    }
    #endregion
    #region QQ分享

    void ShareButtonHandle() {
        ShareContent content = new ShareContent();
        // iconName is added to persistentDataPath with no separator between them, so it has to
        // begin with its own path separator.
        if (iconName != null)
        {
            content.SetImagePath(Application.persistentDataPath + iconName);
        }
        content.SetTitle(" 分享 ");
        content.SetTitleUrl("https://www.baidu.com/");
        content.SetText(" wecome ");
        content.SetSite("Mob-ShareSDK");
        content.SetSiteUrl("https://www.baidu.com/");
        content.SetUrl("https://www.baidu.com/");
        content.SetComment("test description");
        content.SetMusicUrl("http://fjdx.sc.chinaz.com/Files/DownLoad/sound1/201807/10300.mp3");
        content.SetShareType(ContentType.Webpage);
        Debug.Log(" ******* 001 ");
        ssdk.shareHandler = ShareHandler;
        // The share handler is set before the platform list opens, so the result arrives in
        // ShareHandler.
        ssdk.ShowPlatformList(platforms, content, 0, 0);
    }

    /// <summary>
    /// 分享成功后的回调
    /// </summary>
    /// <param name="reqID">请求id</param>
    /// <param name="state">执行结果的状态</param>
    /// <param name="type"></param>
    /// <param name="data"></param>
    void ShareHandler(int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        // Only success and failure are logged; any other state passes silently.
        if (state == ResponseState.Success)
        {
            Debug.Log(" share is success ");
            Debug.Log(JsonMapper.ToJson(data));
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log(" share is fail ");
        }
    }
    #endregion


}
