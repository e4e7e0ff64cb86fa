/*
 * Runs the start menu: on Start it reads the saved sound and music settings into GameData, plays
 * the main camera's music if music is on, and wires the start and help buttons to scene loads.
 * Escape quits the game.
 */
using UnityEngine;

public class StartSurfaceControl : MonoBehaviour
{
    public tk2dUIItem b_StartGame;
    public tk2dUIItem b_help;
    public GameObject loadingPlayerPrefs;   //加载PlayerPrefs时的画面
    void Start()
    {
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
        // Must run before the isOnBgm check below, because that flag is only set inside
        // ReadPlayerPrefs.
        ReadPlayerPrefs();
        if (GameData.isOnBgm) {
            Camera.main.audio.Play ();
        }
        b_help.OnClick += OnHelp;
        b_StartGame.OnClick += StartGame;
   }

    void Update()
    {
        // On Android the back key is reported as Escape, so it also quits.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Quit();
        }
    }

    //游戏开始按钮
    void StartGame()
    {
           Application.LoadLevel("ChooseLevel");
    }
    void OnHelp()
    {
        Application.LoadLevel("Help");
    }

    //退出按钮
    void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
    public void OnSetting()
    {
        Application.LoadLevel("Setting");
    }


    //读取PlayerPrefs数据
    void ReadPlayerPrefs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GameData.isPC = false;
        }

        GameData.soundValue = PlayerPrefs.GetFloat("SoundValue",1.0f);    //SoundValue是存储音效大小的字符串，如果获取不到这个字符串,就把1.0f作为默认值
        // Each saved volume is snapped to on or off: 0.7 becomes 1.0 and on, while 0.5 becomes 0.0
        // and off.
        if (GameData.soundValue > 0.5f)    //是否打开音效
        {
            GameData.isOnSound = true;
            GameData.soundValue = 1.0f;
        }
        else
        {
            GameData.isOnSound = false;
            GameData.soundValue = 0.0f;
        }

        GameData.bgmValue = PlayerPrefs.GetFloat("BgmValue", 1.0f);    //同音效
        if (GameData.bgmValue > 0.5f)
        {
            GameData.isOnBgm = true;
            GameData.bgmValue = 1.0f;
        }
        else
        {
            GameData.isOnBgm = false;
            GameData.bgmValue = 0.0f;
        }
        // Both mute and volume come from the snapped value, so music plays either at full volume
        // or not at all.
        Camera.main.audio.mute = !GameData.isOnBgm;    //设计是否静音
        Camera.main.audio.volume = GameData.bgmValue;    //设置bgm音量
    }
}
