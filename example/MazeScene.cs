// The host's part, as the Unity editor and player would do it: the scene built in code (objects,
// components, [SerializeField] values, button listeners; blank placeholder textures and clips),
// the frame loop at 60 frames a second, the typed commands, and the screen printed as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class MazeScene
{
    /// <summary>
    /// Fixed length of every frame that Run steps. Run(1) gives 60 frames, and Run(0.1f) rounds to
    /// 6 frames.
    /// </summary>
    public const float itsFrameTime = 1f / 60f;

    /// <summary>
    /// Objects by name, for the indexer, Listen, Command and Show. Make keeps only the first object
    /// of each name, so later duplicates cannot be reached by name. Examples are the toggles'
    /// Background children and the Digit children of every number display after the first; Show
    /// reaches these through their parent instead.
    /// </summary>
    private readonly Dictionary<string, GameObject> itsObjects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Every source made by MakeAudio, in creation order. Show reports and clears each one's played
    /// list.
    /// </summary>
    private readonly List<AudioSource> itsAudioSources = new List<AudioSource>();

    public MazeScene(string theDataPath)
    {
        EngineLoop.Reset();
        // The data path and resolution are set before any component exists.
        // ScreenSizeSelectorTg.Start compares Screen size with its list, so Size1280x720 starts
        // switched on.
        Application.persistentDataPath = theDataPath;
        Screen.SetResolution(1280, 720, false);

        //sprite provider를 먼저 (스크립트 실행 순서)
        Set(Make("UiSpriteProvider", null).AddComponent<UiSpriteProvider>(), "itsBaseTexture", new Texture2D(512, 512));
        Set(Make("DialogSpriteProvider", null).AddComponent<DialogSpriteProvider>(), "itsBaseTexture", new Texture2D(256, 128));
        Set(Make("GameSpriteProvider", null).AddComponent<GameSpriteProvider>(), "itsAlphaTexture", new Texture2D(256, 256));

        //메인 화면
        GameObject theCanvas = Make("Canvas", null);
        theCanvas.AddComponent<UiSpriteSetup>();
        foreach (string theName in new[] { "GameTitle", "GoalMark", "TimerLabel", "RecordLabel" })
        {
            Make(theName, theCanvas).AddComponent<Image>();
        }
        this["GoalMark"].GetComponent<Image>().enabled = false;
        this["GoalMark"].AddComponent<GoalMarkAction>();
        this["TimerLabel"].SetActive(false);
        this["RecordLabel"].SetActive(false);
        // RecordDisplay1 to RecordDisplay8 go to GameTimer as one array. Show reads them back by
        // these names.
        NumberDisplay[] theRecords = new NumberDisplay[8];
        for (int r = 0; r < 8; r++)
        {
            theRecords[r] = MakeNumberDisplay("RecordDisplay" + (r + 1), theCanvas);
        }
        // The buttons stack down one column, 80 px apart: StartButton is at y 660 and
        // WinSizeButton at 660 - 5 * 80 = 260.
        string[] theButtons = { "StartButton", "FlagButton", "QuitButton", "HelpButton", "AudioButton", "WinSizeButton" };
        for (int i = 0; i < theButtons.Length; i++)
        {
            MakeButton(theButtons[i], theCanvas, new Vector3(1180, 660 - i * 80, 0)).AddComponent<UiButtonSwitcher>();
        }
        // SelfRaycast2D.Test is true only when the front-most collider at the button's own
        // position belongs to the button, so any panel covering it makes the test false.
        this["StartButton"].AddComponent<SelfRaycast2D>();
        Make("VersionText", theCanvas).AddComponent<Text>();

        //게임
        GameObject theGame = Make("Game", null);
        GameMasterController theMaster = theGame.AddComponent<GameMasterController>();
        MazeManager theMaze = theGame.AddComponent<MazeManager>();
        GameTimer theTimer = theGame.AddComponent<GameTimer>();
        Set(theGame.AddComponent<UserDataManager>(), "itsFileName", "Records.dat");
        theGame.AddComponent<MouseClickDispatcher>();
        GameObject theCells = Make("MazeCells", theGame);
        GameObject theCell = Make("MazeCell", theCells);
        theCell.AddComponent<SpriteRenderer>();
        theCell.AddComponent<MazeCellController>();
        // Show finds MazeGuide by name. Its enabled state chooses between the link digit and the
        // wall or floor mark.
        Make("MazeGuide", theCell).AddComponent<SpriteRenderer>().enabled = false;
        GameObject theRunner = Make("MazeRunner", theCells);
        theRunner.AddComponent<SpriteRenderer>().enabled = false;
        theRunner.AddComponent<MazeRunnerController>();
        theRunner.AddComponent<ArrowKeyInput>();

        Set(theMaster, "itsSelfRaycast", this["StartButton"].GetComponent<SelfRaycast2D>());
        foreach (string theName in new[] { "Quit", "Help", "Start", "Audio", "WinSize" })
        {
            // Builds field names such as itsQuitButton from the button names.
            Set(theMaster, "its" + theName + "Button", this[theName + "Button"].GetComponent<UiButtonSwitcher>());
        }
        Set(theMaze, "itsFlagButton", this["FlagButton"].GetComponent<UiButtonSwitcher>());
        Set(theMaze, "itsGoalMark", this["GoalMark"].GetComponent<GoalMarkAction>());
        // TimerDisplay is made here, not in the record loop. Show reads it by this name.
        Set(theTimer, "itsTimerDisplay", MakeNumberDisplay("TimerDisplay", theCanvas));
        Set(theTimer, "itsTimerLabel", this["TimerLabel"]);
        Set(theTimer, "itsRecordDisplay", theRecords);
        Set(theTimer, "itsRecordLabel", this["RecordLabel"]);

        //효과음
        AudioClipPlayer thePlayer = MakeAudio("AudioClipPlayer", null, null).gameObject.AddComponent<AudioClipPlayer>();
        foreach (string theName in new[] { "Count", "Goal", "Flag" })
        {
            // The clips are named count, goal and flag. These lowercase names are what Show prints
            // under sounds.
            Set(thePlayer, "its" + theName + "Clip", new AudioClip(theName.ToLower()));
            Set(thePlayer, "its" + theName + "Volume", 1f);
        }

        //도움말
        GameObject theHelp = Make("Help", null);
        HelpManager theHelpManager = theHelp.AddComponent<HelpManager>();
        GameObject theHelpPanel = MakePanel("HelpPanel", theHelp, new Vector2(1200, 700));
        foreach (string theName in new[] { "HelpFrame", "HelpContent", "HelpLabel", "PageLabel1", "PageLabel2", "PageLabel3", "PageLabel4" })
        {
            Make(theName, theHelpPanel).AddComponent<Image>();
        }
        Button[] thePages = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // The page buttons are placed relative to the panel, at x -400, -300, -200 and -100.
            thePages[i] = MakeButton("PageButton" + (i + 1), theHelpPanel, new Vector3(-400 + i * 100, 300, -1)).GetComponent<Button>();
        }
        // UiTabButton.Awake wires these four buttons and selects the first one.
        Set(theHelp.AddComponent<UiTabButton>(), "itsTabButton", thePages);
        theHelpManager.itsAlphaTexture = new Texture2D(1024, 1024);
        theHelpManager.itsCloseButton = MakeButton("CloseButton", theHelpPanel, new Vector3(540, 300, -1)).AddComponent<UiButtonSwitcher>();

        //설정
        GameObject theSetting = Make("Setting", null);
        SettingManager theSettingManager = theSetting.AddComponent<SettingManager>();
        AudioVolumeManager theVolume = theSetting.AddComponent<AudioVolumeManager>();
        Set(theVolume, "itsPrefsKey", "AudioVolume");
        Set(theVolume, "itsDefaultPosition", 800);
        AudioVolumeSettingSd theAudioSetting = theSetting.AddComponent<AudioVolumeSettingSd>();
        // The AudioSource is added before LoopAudio, which fetches it with GetComponent. This
        // source is also listed in Show's sounds line.
        MakeAudio(null, theSetting, new AudioClip("test")).gameObject.AddComponent<LoopAudio>();
        ScreenSizeSelectorTg theSizeSelector = theSetting.AddComponent<ScreenSizeSelectorTg>();

        GameObject theSettingPanel = MakePanel("SettingPanel", theSetting, new Vector2(640, 400));
        GameObject theAudio = Make("AudioSetting", theSettingPanel);
        theAudio.AddComponent<Image>();
        theAudio.SetActive(false);
        Make("AudioLabel", theAudio).AddComponent<Image>();
        Slider theSlider = Make("AudioVolumeSlider", theAudio).AddComponent<Slider>();
        // The slide command sets values in 0..1000.
        theSlider.maxValue = 1000;
        // These child names must match the paths that UiSpriteUtil.SetupSliderT looks up.
        Make("Background", theSlider.gameObject).AddComponent<Image>();
        Make("Fill", Make("Fill Area", theSlider.gameObject)).AddComponent<Image>();
        Make("Handle", Make("Handle Slide Area", theSlider.gameObject)).AddComponent<Image>();
        Set(theAudioSetting, "itsAudioVolumeSlider", theSlider);
        Set(theAudioSetting, "itsAudioVolumeDisplay", Make("AudioVolumeText", theAudio).AddComponent<Text>());

        GameObject theWinSize = Make("WinSizeSetting", theSettingPanel);
        theWinSize.AddComponent<Image>();
        theWinSize.SetActive(false);
        Make("WinSizeLabel", theWinSize).AddComponent<Image>();
        ToggleGroup theGroup = theWinSize.AddComponent<ToggleGroup>();
        Vector2[] theSizes = { new Vector2(640, 360), new Vector2(960, 540), new Vector2(1280, 720) };
        Toggle[] theToggles = new Toggle[theSizes.Length];
        for (int i = 0; i < theSizes.Length; i++)
        {
            // The names come out as Size640x360, Size960x540 and Size1280x720, at x -150, 0 and
            // 150, each with a 60x60 collider.
            GameObject theObject = Make("Size" + theSizes[i].x + "x" + theSizes[i].y, theWinSize, new Vector3(-150 + i * 150, 0, -1), new Vector2(60, 60));
            theToggles[i] = theObject.AddComponent<Toggle>();
            theToggles[i].group = theGroup;
            // UiSpriteUtil.SetupTogglesT casts both graphics to Image, so they must be Images.
            theToggles[i].targetGraphic = Make("Background", theObject).AddComponent<Image>();
            theToggles[i].graphic = Make("Checkmark", theToggles[i].targetGraphic.gameObject).AddComponent<Image>();
        }
        Set(theSizeSelector, "itsSizeToggle", theToggles);
        Set(theSizeSelector, "itsSize", theSizes);

        // Index 0 closes the audio page and index 1 closes the window size page. This matches
        // OpenSetting(0) and OpenSetting(1) below.
        UiButtonSwitcher[] theCloseButtons = new UiButtonSwitcher[2];
        theCloseButtons[0] = MakeButton("CloseButtonA", theAudio, new Vector3(280, 160, -1)).AddComponent<UiButtonSwitcher>();
        theCloseButtons[1] = MakeButton("CloseButtonW", theWinSize, new Vector3(280, 160, -1)).AddComponent<UiButtonSwitcher>();
        Set(theSettingManager, "itsAudioVolumeSetting", theAudioSetting);
        Set(theSettingManager, "itsCloseButton", theCloseButtons);
        Set(theSettingManager, "itsWinSizeSelector", theSizeSelector);

        //fader (가장 앞)
        GameObject theFader = Make("Fader", null, new Vector3(640, 360, -10), new Vector2(1280, 720));
        theFader.AddComponent<Image>().color = Color.black;
        Set(theFader.AddComponent<GlobalFader>(), "itsDelayTime", 0.5f);

        //버튼 listener
        Listen("StartButton", theMaster.CommandStart);
        Listen("QuitButton", theMaster.CommandQuit);
        Listen("HelpButton", theHelpManager.OpenHelp);
        Listen("CloseButton", theHelpManager.CloseHelp);
        Listen("FlagButton", theMaze.WhiteFlag);
        Listen("AudioButton", () => { theSettingManager.OpenSetting(0); });
        Listen("WinSizeButton", () => { theSettingManager.OpenSetting(1); });
        Listen("CloseButtonA", theSettingManager.CloseSetting);
        Listen("CloseButtonW", theSettingManager.CloseSetting);
        theSlider.onValueChanged.AddListener(theAudioSetting.ChangeAudioVolume);

        EngineLoop.Load();
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown name. Command checks click and slide targets
    /// before using them.
    /// </summary>
    public GameObject this[string theName] { get { return itsObjects[theName]; } }

    public bool isRunning { get { return EngineLoop.isRunning; } }

    GameObject Make(string theName, GameObject theParent)
    {
        return Make(theName, theParent, Vector3.zero, null);
    }

    //collider는 화면 pixel 단위, z가 작을수록 앞
    GameObject Make(string theName, GameObject theParent, Vector3 thePosition, Vector2? theColliderSize)
    {
        GameObject theObject = new GameObject(theName);
        // A null parent makes a root object. Positions are local to the parent.
        theObject.transform.parent = theParent ? theParent.transform : null;
        theObject.transform.localPosition = thePosition;
        if (theColliderSize.HasValue)
        {
            theObject.AddComponent<BoxCollider2D>().size = theColliderSize.Value;
        }
        // TryAdd leaves an existing entry in place, so the first object made with a name keeps it.
        itsObjects.TryAdd(theName, theObject);
        return theObject;
    }

    GameObject MakeButton(string theName, GameObject theParent, Vector3 thePosition)
    {
        // Every button gets a 60x60 collider so that MouseClickDispatcher can hit it.
        GameObject theObject = Make(theName, theParent, thePosition, new Vector2(60, 60));
        theObject.AddComponent<Image>();
        theObject.AddComponent<Button>().interactable = false;
        return theObject;
    }

    GameObject MakePanel(string theName, GameObject theParent, Vector2 theSize)
    {
        // Panels sit at the screen centre, z -2, and start inactive. They show up in Show only
        // after game code activates them.
        GameObject theObject = Make(theName, theParent, new Vector3(640, 360, -2), theSize);
        theObject.AddComponent<Image>();
        theObject.SetActive(false);
        return theObject;
    }

    //자리수 Image는 Digit1(소수 첫째 자리)부터 Digit5까지, 그리고 Dot
    NumberDisplay MakeNumberDisplay(string theName, GameObject theParent)
    {
        GameObject theObject = Make(theName, theParent);
        Image[] theDigits = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            theDigits[i] = Make("Digit" + (i + 1), theObject).AddComponent<Image>();
            theDigits[i].enabled = false;
        }
        // Dot is made before NumberDisplay is added, because NumberDisplay.Awake finds it by name.
        Make("Dot", theObject).AddComponent<Image>().enabled = false;
        NumberDisplay theDisplay = theObject.AddComponent<NumberDisplay>();
        Set(theDisplay, "itsDigitImage", theDigits);
        return theDisplay;
    }

    AudioSource MakeAudio(string theName, GameObject theObject, AudioClip theClip)
    {
        // When theObject is null, a new root object named theName gets the source. Otherwise the
        // source goes on theObject and theName is unused.
        AudioSource theSource = (theObject ?? Make(theName, null)).AddComponent<AudioSource>();
        theSource.clip = theClip;
        itsAudioSources.Add(theSource);
        return theSource;
    }

    void Listen(string theButton, UnityEngine.Events.UnityAction theListener)
    {
        this[theButton].GetComponent<Button>().onClick.AddListener(theListener);
    }

    //Unity 직렬화처럼 [SerializeField] 필드에 값 설정
    static void Set(object theTarget, string theField, object theValue)
    {
        // A misspelled field name makes GetField return null, and SetValue then throws
        // NullReferenceException. A value of the wrong type throws ArgumentException.
        theTarget.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                 .SetValue(theTarget, theValue);
    }

    public void Run(float theSeconds)
    {
        // Frame count is theSeconds / (1/60), rounded. For example, 0.1 s gives 6 frames, and
        // anything under half a frame gives none. The loop stops early once the engine stops
        // running, such as after a quit.
        for (int i = Mathf.RoundToInt(theSeconds / itsFrameTime); 0 < i && EngineLoop.isRunning; i--)
        {
            EngineLoop.Step(itsFrameTime);
        }
    }

    //한 줄 명령; show는 화면을 글자로 돌려줌
    public string Command(string theLine)
    {
        // Empty entries are removed, so extra or leading spaces are harmless.
        string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (theWords.Length == 0)
        {
            return "";
        }
        // Since && binds tighter than ||, three cases are rejected. The first is any word other
        // than show or wait with no argument. The second is click or slide naming an unknown
        // object. The third is slide without a value. Other unknown words fall to the default
        // case.
        if (theWords[0] != "show" && theWords[0] != "wait" && theWords.Length < 2 ||
            (theWords[0] == "click" || theWords[0] == "slide") && !itsObjects.ContainsKey(theWords[1]) ||
            theWords[0] == "slide" && theWords.Length < 3)
        {
            return "unknown: " + theLine + "\n";
        }
        switch (theWords[0])
        {
            case "key":
                // All named keys go down in the same frame, stay held for exactly one frame, and
                // are then released.
                for (int i = 1; i < theWords.Length; i++) { Input.Press(theWords[i]); }
                Run(itsFrameTime);
                for (int i = 1; i < theWords.Length; i++) { Input.Release(theWords[i]); }
                break;
            case "click":
            case "slide":
                // MouseClickDispatcher tests this position with OverlapPoint on the frame mouse0
                // goes down.
                Input.mousePosition = this[theWords[1]].transform.position;
                Input.Press("mouse0");
                Run(itsFrameTime);
                if (theWords[0] == "slide")
                {
                    Slider theSlider = this[theWords[1]].GetComponent<Slider>();
                    // The value is set only on a slider that is interactable and active in the
                    // hierarchy, so a hidden or locked slider keeps its value.
                    if (theSlider.interactable && theSlider.gameObject.activeInHierarchy)
                    {
                        // A malformed number throws FormatException.
                        theSlider.value = float.Parse(theWords[2], CultureInfo.InvariantCulture);
                    }
                    // The mouse stays held for six more frames before release.
                    Run(0.1f);
                }
                Input.Release("mouse0");
                break;
            case "wait":
                // Without an argument, wait runs 1 s, which is 60 frames. It returns without the
                // extra settling time below.
                Run(theWords.Length < 2 ? 1f : float.Parse(theWords[1], CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            default:
                return "unknown: " + theLine + "\n";
        }
        // After key, click or slide, six more frames run so the effects settle before the next
        // command.
        Run(0.1f);
        return "";
    }

    public string Show()
    {
        StringBuilder theText = new StringBuilder();
        // Grid indexed [x, y]. A cell that is never written stays char 0 and prints as '.'.
        char[,] theMaze = new char[20, 20];
        Transform theCells = this["MazeCells"].transform;
        for (int i = 0; i < theCells.childCount; i++)
        {
            MazeCellController theCell = theCells.GetChild(i).GetComponent<MazeCellController>();
            if (theCell)
            {
                int theLinks = 0;
                // Bit d is set when TestLink(d) is true. For example, links at 0 and 2 give 1 + 4
                // = 5, which prints as '5'.
                for (int d = 0; d < 4; d++) { theLinks += theCell.TestLink(d) ? 1 << d : 0; }
                Vector3 thePosition = theCell.transform.localPosition;
                // A cell's local position is its grid coordinate, truncated to int. With the guide
                // on, the cell prints its link mask as a hex digit. Otherwise it prints '#' when
                // the red channel is above 0.5, and '.' when it is not.
                theMaze[(int)thePosition.x, (int)thePosition.y] = theCell.transform.Find("MazeGuide").GetComponent<SpriteRenderer>().enabled
                    ? "0123456789abcdef"[theLinks] : (0.5f < theCell.GetComponent<SpriteRenderer>().color.r ? '#' : '.');
            }
        }
        if (this["MazeRunner"].GetComponent<SpriteRenderer>().enabled)
        {
            Vector3 thePosition = this["MazeRunner"].transform.localPosition;
            // The runner's position is rounded to the nearest cell.
            theMaze[Mathf.RoundToInt(thePosition.x), Mathf.RoundToInt(thePosition.y)] = '@';
        }
        // Rows print from y 19 down to 0, so higher y appears nearer the top.
        for (int y = 19; 0 <= y; y--)
        {
            for (int x = 0; x < 20; x++) { theText.Append(theMaze[x, y] == 0 ? '.' : theMaze[x, y]); }
            theText.Append('\n');
        }

        theText.Append("timer: " + Digits("TimerDisplay") + "\nrecords:");
        for (int r = 1; r <= 8; r++) { theText.Append(" " + r + ":" + Digits("RecordDisplay" + r)); }

        theText.Append("\nclickable:");
        // Lists every live Selectable that is interactable, by object name.
        foreach (Selectable theSelectable in EngineLoop.Live<Selectable>())
        {
            if (theSelectable.interactable) { theText.Append(" " + theSelectable.gameObject.name); }
        }

        string thePanel = "none";
        if (this["HelpPanel"].activeSelf)
        {
            Sprite thePage = this["HelpContent"].GetComponent<Image>().sprite;
            // Page = x / 512 + (554 - y) / 470 * 2 + 1, all in integer division. For example, x 0
            // and y 554 give page 1, and x 512 and y 84 give 1 + 2 + 1 = 4.
            thePanel = "help, page " + (thePage ? ((int)thePage.rect.x / 512 + (554 - (int)thePage.rect.y) / 470 * 2 + 1).ToString() : "-");
        }
        else if (this["SettingPanel"].activeSelf)
        {
            // When the setting panel is open and its audio page is inactive, it is the window size
            // page.
            thePanel = this["AudioSetting"].activeSelf ? "audio volume" : "window size";
        }
        theText.Append("\npanel: " + thePanel);
        theText.Append(string.Format(CultureInfo.InvariantCulture, "\nslider: {0}, text {1}, volume {2:0.000}",
                       this["AudioVolumeSlider"].GetComponent<Slider>().value, this["AudioVolumeText"].GetComponent<Text>().text, AudioListener.volume));
        theText.Append("\nwindow: " + Screen.width + "x" + Screen.height + ", on:");
        // Passing true includes toggles under inactive objects, so the line still appears while
        // the settings panel is closed.
        foreach (Toggle theToggle in this["WinSizeSetting"].GetComponentsInChildren<Toggle>(true))
        {
            theText.Append(theToggle.isOn ? " " + theToggle.gameObject.name : "");
        }
        theText.Append("\nsounds:");
        foreach (AudioSource theSource in itsAudioSources)
        {
            // Equal names in a row are merged into name*count. For example, count, count, count,
            // goal prints as " count*3 goal".
            for (int i = 0, n; i < theSource.played.Count; i += n)
            {
                for (n = 1; i + n < theSource.played.Count && theSource.played[i + n] == theSource.played[i]; n++) { }
                theText.Append(" " + theSource.played[i] + (1 < n ? "*" + n : ""));
            }
            theText.Append(theSource.isPlaying ? " (" + theSource.clip.name + " playing)" : "");
            // Clearing the list means each show reports only the sounds since the previous show.
            theSource.played.Clear();
        }
        return theText.Append('\n').ToString();
    }

    //숫자 Image가 보이는 그대로 (공백, 숫자, 대시)
    string Digits(string theDisplay)
    {
        Transform theTForm = this[theDisplay].transform;
        StringBuilder theText = new StringBuilder();
        for (int i = 5; 1 <= i; i--)
        {
            Image theDigit = theTForm.Find("Digit" + i).GetComponent<Image>();
            int theIndex = Array.IndexOf(UiSpriteProvider.GetDigits(), theDigit.sprite);
            theText.Append(theDigit.enabled ? "0123456789-"[theIndex] : ' ');
            if (i == 2) { theText.Append(theTForm.Find("Dot").GetComponent<Image>().enabled ? '.' : ' '); }
        }
        return theText.ToString();
    }
}
