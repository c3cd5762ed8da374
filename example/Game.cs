// Does the engine's part for the game's scripts, as Unity would on a device: builds the two scenes
// in code as their scene files would, runs the frames, and takes the player's presses and the
// vehicle's triggers as typed commands, one a line (see the README).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    class Press
    {
        public string name;
        public System.Func<bool> can;
        public System.Action act;
    }

    static readonly List<Press> presses = new List<Press>();
    static readonly List<GameObject> inside = new List<GameObject>();

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = System.Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
    }

    /// <summary>Makes the kept SoundController and AdsManager, then loads the main menu.</summary>
    public static void Start()
    {
        GameObject sound = new GameObject("SoundController");
        SoundController soundController = sound.AddComponent<SoundController>();
        soundController.musicSource = Source(sound, "music", true);
        soundController.effectSource = Source(sound, "effects", false);
        soundController.buttonClick = new AudioClip { name = "buttonClick" };
        soundController.levelClear = new AudioClip { name = "levelClear" };
        soundController.gameOver = new AudioClip { name = "gameOver" };
        soundController.menuMusic = new AudioClip { name = "menuMusic" };
        soundController.gamePlayMusic = new AudioClip { name = "gamePlayMusic" };
        new GameObject("AdsManager").AddComponent<AdsManager>();
        SceneManager.builders["MainMenuScene"] = BuildMainMenu;
        SceneManager.builders["GamePlay"] = BuildGamePlay;
        Engine.physics = Stay;
        SceneManager.LoadScene("MainMenuScene");
        Engine.Frame(0.02f);
    }

    /// <summary>Runs one command line, then one frame.</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                Press press = presses.FirstOrDefault(p => p.name == arg && p.can());
                if (press != null) press.act();
                else System.Console.WriteLine("no button " + arg + " to press now");
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "enter":
            case "exit":
            case "hit":
                Touch(words[0], arg);
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                System.Console.WriteLine("unknown command: " + line);
                break;
        }
        Engine.Frame(0.02f);
    }

    static void Touch(string how, string tag)
    {
        PlayerController vehicle = UnityEngine.Object.FindObjectOfType<PlayerController>();
        GameObject target = Engine.Objects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        if (vehicle == null || target == null)
        {
            System.Console.WriteLine("no vehicle or no active " + tag);
            return;
        }
        if (how == "hit")
            Engine.Send(vehicle.gameObject, "OnCollisionEnter", new Collision { gameObject = target });
        else if (how == "enter" && !inside.Contains(target))
        {
            inside.Add(target);
            Engine.Send(vehicle.gameObject, "OnTriggerEnter", target.GetComponent<Collider>());
        }
        else if (how == "exit" && inside.Remove(target))
            Engine.Send(vehicle.gameObject, "OnTriggerExit", target.GetComponent<Collider>());
    }

    /// <summary>OnTriggerStay for each trigger the vehicle is in, while its object is active.</summary>
    static void Stay()
    {
        PlayerController vehicle = UnityEngine.Object.FindObjectOfType<PlayerController>();
        inside.RemoveAll(t => !t);
        foreach (GameObject trigger in inside.ToArray())
        {
            if (vehicle && trigger.activeInHierarchy)
                Engine.Send(vehicle.gameObject, "OnTriggerStay", trigger.GetComponent<Collider>());
        }
    }

    static void Show()
    {
        System.Console.WriteLine("scene " + SceneManager.current);
        foreach (GameObject go in Engine.Objects().Where(go => go.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Vector3 at = go.transform.position;
            System.Console.WriteLine("  " + go.name + (text != null ? " \"" + text.text + "\"" : "")
                + (image != null ? " fill " + image.fillAmount.ToString("0.00") : "")
                + (at.Equals(new Vector3()) ? "" : " at " + at));
        }
        System.Console.WriteLine("buttons: " + string.Join(" ", presses.Where(p => p.can()).Select(p => p.name).Distinct()));
    }

    static void BuildMainMenu()
    {
        presses.Clear();
        UIController ui = Make<UIController>("UIController", null);
        ui.mainCam = Make("Main Camera", null).transform;
        ui.vehiclePosList = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            ui.vehiclePosList[i] = Make("CameraSpot " + i, null).transform;
            ui.vehiclePosList[i].position = new Vector3(i * 10, 2, -8);
        }
        ui.mainCam.position = ui.vehiclePosList[0].position;
        GameObject menu = ui.mainMenuPanel = Make("MainMenuPanel", null);
        ui.title = Make<Text>("Title", null);
        ui.title.text = "MainMenu";
        ui.TotalCash = Make<Text>("TotalCash", null);
        ui.garagePanel = Make("GaragePanel", null, false);
        ui.producPrice = new int[] { 300, 600, 1000 };
        ui.priceList = new Text[3];
        for (int i = 0; i < 3; i++)
            ui.priceList[i] = Make<Text>("Price Vehicle " + (i + 2), ui.garagePanel);
        ui.settingsPanel = Make("SettingsPanel", null, false);
        ui.exitPanel = Make("ExitPanel", null, false);
        GameObject missions = Make("MissionsPanel", null, false);
        LevelSelection levels = Make<LevelSelection>("LevelSelectionPanel", null, false);
        ui.levelSelectionPanel = levels.gameObject;
        ConfirmationPanel popup = Make<ConfirmationPanel>("PurchasingPOPUP", null, false);
        ui.PurchasingPOPUP = popup.gameObject;
        popup.uiController = ui;
        popup.MSG = Make<Text>("MSG", popup.gameObject);
        popup.PopUpBtns = new GameObject[] { Make("PopUpButtons", popup.gameObject) };
        Loading loading = Make<Loading>("LoadingPanel", null, false);
        loading.loadingImg = Make<Image>("LoadingImg", loading.gameObject);
        loading.loadingImg.fillAmount = 0;
        loading.SceneName = "GamePlay";

        foreach (string value in new[] { "settings", "exit", "removeads", "privacypolicy" })
            Button(value, menu, () => ui.BtnClicked(value));
        foreach (string value in new[] { "rateus", "moregames", "facebook", "twitter" })
            Button(value, menu, () => ui.CommonBtnClicked(value));
        Button("RateUs", menu, ui.RateUs);
        Button("Removeads", menu, ui.Removeads);
        Button("missions", menu, () => { ui.BtnClicked("missions"); menu.SetActive(false); missions.SetActive(true); });
        Button("garage", menu, () => { ui.BtnClicked("garage"); menu.SetActive(false); ui.garagePanel.SetActive(true); });
        presses.Add(new Press { name = "back", can = () => missions.activeSelf || ui.garagePanel.activeSelf || levels.gameObject.activeSelf,
            act = () => { ui.BtnClicked("back"); missions.SetActive(false); ui.garagePanel.SetActive(false); menu.SetActive(true); } });
        Button("close", ui.settingsPanel, () => ui.BtnClicked("close"));
        Button("yes", ui.exitPanel, () => ui.BtnClicked("yes"));
        Button("no", ui.exitPanel, () => ui.BtnClicked("no"));
        Button("left", ui.garagePanel, () => ui.ArrowBtnClicked("left"));
        Button("right", ui.garagePanel, () => ui.ArrowBtnClicked("right"));
        Button("YesBtn", popup.PopUpBtns[0], popup.YesBtn);
        Button("NoBtn", popup.PopUpBtns[0], popup.NoBtn);
        for (int i = 1; i <= 4; i++)
        {
            int vehicle = i;
            Button("vehicle" + vehicle, ui.garagePanel, () => ui.VehiclePurchased(vehicle));
        }
        for (int i = 1; i <= 3; i++)
        {
            int mission = i;
            Button("mission" + mission, missions, () => ui.MissionBtnClicked(mission));
        }
        levels.levelList = new Button[10];
        levels.levelsLockImg = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            int level = i + 1;
            Button button = levels.levelList[i] = Make<Button>("Level " + level, levels.gameObject);
            levels.levelsLockImg[i] = Make("Lock " + level, button.gameObject);
            presses.Add(new Press { name = "level" + level, can = () => button.gameObject.activeInHierarchy && button.interactable,
                act = () => { levels.LevelClicked(level); loading.gameObject.SetActive(true); } });
        }
    }

    static void BuildGamePlay()
    {
        presses.Clear();
        GameObject hud = Make("HUD", null);
        Text timeText = Make<Text>("Timetext", hud);
        LevelManager levelManager = Make<LevelManager>("LevelManager", null);
        levelManager.CarList = new GameObject[4];
        levelManager.vehiclePosList = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject car = levelManager.CarList[i] = Make("Vehicle " + (i + 1), null, false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<PlayerController>().Blast = Make("Blast", car, false);
            levelManager.vehiclePosList[i] = Make("Spawn " + (i + 1), null).transform;
            levelManager.vehiclePosList[i].position = new Vector3(i * 4 + 2, 0, 5);
            levelManager.vehiclePosList[i].rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
        }
        levelManager.LevelList = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            Level level = Make<Level>("Level " + (i + 1), null, false);
            GameObject go = levelManager.LevelList[i] = level.gameObject;
            level.Timetext = timeText;
            level.Firstparkingpoint = Trigger("FirstPoint", go, true);
            level.FinalDestination = Trigger("FinalDestination", go, false);
            Trigger("Hurdle", go, true);
            level.Soldiers1st = Make("Soldiers1st", go);
            level.SoldiersSecond = Make("SoldiersSecond", go, false);
            level.CameraFirstPoint = Make("CameraFirstPoint", go, false);
            level.CameraSecond = Make("CameraSecond", go, false);
            level.PeopleArray = new GameObject[2];
            for (int p = 0; p < 2; p++)
            {
                GameObject person = level.PeopleArray[p] = Make("Person " + (p + 1), go);
                person.AddComponent<Animator>();
                person.AddComponent<SWS.splineMove>().enabled = false;
            }
        }
        UIManager uiManager = Make<UIManager>("UIManager", null);
        uiManager.Slider = Make("Slider", hud, false);
        uiManager.Progressbar = Make<Image>("Progressbar", uiManager.Slider);
        uiManager.Progressbar.fillAmount = 0;
        BaseUI pause = Make<BaseUI>("PausePanel", null, false);
        BaseUI gameOver = Make<BaseUI>("GameOverPanel", null, false);
        LevelCompelteUI complete = Make<LevelCompelteUI>("LevelCompletePanel", null, false);
        complete.batchesList = new GameObject[3];
        for (int i = 0; i < 3; i++)
            complete.batchesList[i] = Make("Badge " + (i + 1), complete.gameObject, false);
        complete.cashTxt = Make<Text>("Cash", complete.gameObject);
        uiManager.pauseUI = pause.gameObject;
        uiManager.gameOver = gameOver.gameObject;
        uiManager.levelComplete = complete.gameObject;
        uiManager.loadingPanel = Make("LoadingPanel", null, false);

        Button("pause", hud, uiManager.PauseBtnClicked);
        Button("Resme", pause.gameObject, pause.Resme);
        foreach (BaseUI panel in new[] { pause, gameOver })
        {
            Button("Replay", panel.gameObject, panel.Replay);
            Button("Home", panel.gameObject, panel.Home);
        }
        Button("NextLevel", complete.gameObject, complete.NextLevel);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject Trigger(string tag, GameObject level, bool active)
    {
        GameObject go = Make(tag, level, active);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    static AudioSource Source(GameObject go, string name, bool loop)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.name = name;
        source.loop = loop;
        return source;
    }

    /// <summary>A button on a panel: pressed only while the panel is active.</summary>
    static void Button(string name, GameObject panel, System.Action act)
    {
        presses.Add(new Press { name = name, can = () => panel.activeInHierarchy, act = act });
    }
}
