// The engine's part of the start (what Unity's scene file and the game's Lua scripts did): lays
// out the start-up scene and starts a battle the way the game's Lua starts one.
using Scene;
using DG.Tweening;
using UI.Controller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;

public static class StartUp
{
    /// <summary>The start-up scene: the UI camera, the UI root (a canvas the UI camera sees) with the
    /// version-check panel, an EventSystem, and the "Scene" object.</summary>
    public static GameObject LayScene()
    {
        GameObject uiCamera = new GameObject("UICamera", typeof(Camera), typeof(CameraAjustor), typeof(JARUtilTools));
        uiCamera.transform.position = new Vector3(0, 0, -100);
        GameObject uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        Canvas canvas = uiRoot.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = uiCamera.GetComponent<Camera>();
        new GameObject("EventSystem", typeof(EventSystem));
        GameObject scene = new GameObject("Scene", typeof(StartUpScene));
        Object.Instantiate(Resources.Load<GameObject>("UI/VersionCheck"), uiRoot.transform).name = "VersionCheck";
        return scene;
    }

    static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    static T Load<T>(string path) where T : Object { return Resources.Load<T>(path); }

    /// <summary>The skill mounts on the plane ("Plane/Skills"): the black hole's bodies, the saws'
    /// wings and the shield's bind ("Plane/Skills/Shield"), handed to the skill system.</summary>
    static void MountSkills(SkillBulletSys skills, Transform plane)
    {
        Transform mount = Object.Instantiate(Load<GameObject>("UI/Battle/SkillMount"), plane).transform;
        mount.name = "Skills";
        skills.airBodyLeft = mount.Find("LeftBody");
        skills.airBodyRight = mount.Find("RightBody");
        skills.leftAnimation = skills.airBodyLeft.GetComponent<DOTweenAnimation>();
        skills.rightAnimation = skills.airBodyRight.GetComponent<DOTweenAnimation>();
        skills.leftWing = mount.Find("LeftWing");
        skills.rightWing = mount.Find("RightWing");
        skills.leftSawtooth = mount.Find("LeftWing/Sawtooth");
        skills.rightSawtooth = mount.Find("RightWing/Sawtooth");
    }

    /// <summary>
    /// Sets every battle system up with its templates, the plane at the bottom centre with its skill
    /// mounts, the helper plane waiting below, and starts the battle: what the game's Lua Battle
    /// script does. onCoinArrived hears of each silver coin
    /// that reaches the counter.
    /// </summary>
    public static BattleManager StartBattle(SliverCoinManager.MoveOverCallback onCoinArrived)
    {
        BattleManager bm = BattleManager.getInstance();
        Transform root = Child(UIManager.uiRoot.transform, "Battle");
        Transform background = Child(root, "Background");
        Transform virusRoot = Child(root, "Viruses"), bulletRoot = Child(root, "Bullets"), boomRoot = Child(root, "Booms");
        Transform buffRoot = Child(root, "Buffs"), coinRoot = Child(root, "Coins");
        Transform plane = Child(root, "Plane");
        plane.localPosition = new Vector3(0, -400, 0);

        bm.bulletCollisionDetection.Init();
        bm.virusSys.Init(virusRoot, bm.skillBulletSys, bm.bulletCollisionDetection, bm.bulletBoomSys);
        bm.bulletBoomSys.Init(Load<GameObject>("UI/Battle/Boom").transform, 20, boomRoot);
        bm.bulletBoomSys.InitDeadEffect(Load<GameObject>("UI/Battle/DeadBoom").transform, 4, boomRoot);
        bm.bulletBoomSys.InitDefinePool("Fire", Load<GameObject>("UI/Battle/Fire"), 2);
        bm.bulletSys.Init(bulletRoot, Load<GameObject>("UI/Battle/Bullet").transform, 40, 8, Load<SpriteAtlas>("UI/Battle/BulletAtlas"),
            bm.bulletCollisionDetection, bm.virusSys, bm.bulletBoomSys);
        bm.bulletSys.SetFireSpeed(6, 12f, 3, 0);
        bm.bulletSys.SetBulletPower(BigNumber.New("40"));
        bm.skillBulletSys.Init(bm.virusSys, bm.bulletBoomSys);
        bm.skillBulletSys.InitPool(Load<GameObject>("UI/Battle/SkillBullet").transform, 4);
        bm.skillBulletSys.InitExplodePool(Load<GameObject>("UI/Battle/SkillBlast").transform, 4, 1);
        MountSkills(bm.skillBulletSys, plane);
        bm.childAirBulletSys.Init(bulletRoot, bm.virusSys, bm.bulletBoomSys);
        bm.childAirBulletSys.InitPool(Load<GameObject>("UI/Battle/ChildBullet").transform, 8);
        bm.buffSys.Init(Load<GameObject>("UI/Battle/Buff").transform, 4, Load<SpriteAtlas>("UI/Battle/BuffAtlas"), buffRoot, 100f, 30f);
        SliverCoinManager.getInstance().InitSliverCoin(Load<GameObject>("UI/Battle/Coin").transform, coinRoot, 4, onCoinArrived);

        bm.InitBattleUIRoot(root);
        bm.InitShakeRoot(root, background);
        bm.SelectPlain(plane);
        Transform helper = Object.Instantiate(Load<GameObject>("UI/Battle/HelpPlane"), root).transform;
        helper.name = "HelpPlane";
        bm.InitHelpPlain(helper);
        bm.InitNumAtlas("UI/Battle/NumAtlas");
        bm.InitVirusColors(Color.green, Color.blue, Color.red, null);
        bm.InitVirusColorsLevel(BigNumber.New("100"), BigNumber.New("1000"), BigNumber.New("1000000"), null);
        bm.BattleStart();
        bm.BattlePause(false);
        return bm;
    }
}
