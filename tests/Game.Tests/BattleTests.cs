/*
 * Battle tests, each run on a battle started by BattleTest (bm, plane, Spawn, Press, Frame) and
 * driven by stepping the host's clock. They cover the plane and its bullets against viruses, each
 * special virus type, weapon and hit effects with their pools, pickups and coins, the sprite and
 * rotation animators, the bullet collision grid, and the helper plane, shield and saws. Most tests
 * step frame by frame, then check positions, health strings from PrintString(2), and what reaches
 * UIManager.GetLuaFuncParam() or a callback the test sets.
 */
using System.Collections.Generic;
using UI.Controller;
using UnityEngine;
using Xunit;

public class BattleFlowTests : BattleTest
{
    [Fact]
    public void HeldPressFiresBulletsThatKillAVirus()
    {
        // A held press at the plane's own position fires bullets. hurt records a frame where
        // health was under 200 but the virus was alive, so it took more than one hit to die.
        VirusData v = Spawn(1, 1, "200", new Vector3(0, 100, 0), 0.1f);
        Press(plane.localPosition, true);
        bool hurt = false;
        for (int i = 0; i < 90 && !v.IsDead(); i++)
        {
            Host.Step(Frame);
            hurt |= v.blood.Compare(BigNumber.New("200")) < 0 && !v.IsDead();
        }
        Assert.True(hurt);
        Assert.True(v.IsDead());
        // The kill is reported with the virus's id 1 in the shared Lua parameter.
        Assert.Equal(1, UIManager.GetLuaFuncParam().Id);
        Host.Run(0.2f, Frame);
        Assert.Null(bm.virusSys.GetVirus(1));
        // Unity's == is used here, so a destroyed object counts as null.
        Assert.True(v.obj == null);
    }

    [Fact]
    public void PlaneFollowsTheDragAndStopsAtTheEdges()
    {
        Press(plane.localPosition, true);
        // Once a held press starts on the plane, the plane follows the pointer to (100, -300). It
        // then stops at x 300, and at y -548 and 548, however far the pointer overshoots.
        Press(new Vector3(100, -300, 0), true);
        Assert.Equal(new Vector3(100, -300, 0), plane.localPosition);
        Press(new Vector3(400, -300, 0), true);
        Assert.Equal(300f, plane.localPosition.x);
        Press(new Vector3(0, -567, 0), true);
        Assert.Equal(-548f, plane.localPosition.y);
        Press(new Vector3(0, 567, 0), true);
        Assert.Equal(548f, plane.localPosition.y);
        // Presses with false do not drag: the pointer moving 567 units down leaves the plane at
        // 548.
        Press(new Vector3(0, 567, 0), false);
        Press(new Vector3(0, 0, 0), false);
        Assert.Equal(548f, plane.localPosition.y);

        // Back to full speed mid-drag, the plane stays put under the pointer, whatever the scene camera sees
        Scene.StartUpScene._sceneCamera = new GameObject("SceneCamera", typeof(Camera)).GetComponent<Camera>();
        Scene.StartUpScene._sceneCamera.transform.position = new Vector3(300, 300, -10);
        Press(new Vector3(0, 500, 0), true);
        // With the rate lowered by 0.5, the same pointer drag moves the plane less than the
        // pointer, so it stays above 300. Raising the rate back and pressing at the same point
        // must not make it jump to catch up.
        bm.AddPlainSpeedRate(-0.5f);
        Press(new Vector3(0, 0, 0), true);
        Vector3 slowed = plane.localPosition;
        Assert.True(slowed.y > 300f);
        bm.AddPlainSpeedRate(0.5f);
        Press(new Vector3(0, 0, 0), true);
        Assert.Equal(slowed, plane.localPosition);
    }

    [Fact]
    public void VirusBouncesOffTheWalls()
    {
        VirusData v = Spawn(1, 1, "100", new Vector3(200, 0, 0), 5f);
        // Moving right at speed 5 from x 200, the virus turns back within 30 frames, and its rim's
        // furthest reach lies between 320 and 340.
        v.SetMoveDir(new Vector3(1, 0, 0));
        float maxX = 0f;
        for (int i = 0; i < 30; i++) { Host.Step(Frame); maxX = Mathf.Max(maxX, v.obj.localPosition.x); }
        Assert.True(v.GetMoveDir().x < 0);
        Assert.InRange(maxX + v.GetCurRadius(), 320f, 340f);

        v.SetMoveDir(new Vector3(0, 1, 0));
        // Set near the top moving up, it is heading down within 0.5 s.
        v.obj.localPosition = new Vector3(0, 450, 0);
        Host.Run(0.5f, Frame);
        Assert.True(v.GetMoveDir().y < 0);
    }

    [Fact]
    public void TouchingAVirusKillsThePlaneUnlessUndead()
    {
        // A virus spawned 60 above the plane touches it at once: iTouchVirus is 0 with no frame
        // stepped.
        Spawn(1, 1, "100", plane.localPosition + new Vector3(0, 60, 0));
        Assert.Equal(0, bm.iTouchVirus);

        bm.BattleRelive();
        // While SetUndeadState holds, iTouchVirus stays 88 after the relive at 0.3 s. The same
        // virus brings it back to 0 by 0.8 s.
        bm.SetUndeadState(1, 0.5f, 0f);
        Host.Run(0.3f, Frame);
        Assert.Equal(88, bm.iTouchVirus);
        Host.Run(0.5f, Frame);
        Assert.Equal(0, bm.iTouchVirus);
    }

    [Fact]
    public void BattleEndClearsEverySystem()
    {
        VirusData v = Spawn(1, 1, "100000", new Vector3(0, 100, 0));
        Spawn(2, 1, "100000", new Vector3(100, 200, 0));
        bm.buffSys.CreateBuff(1, 1, 0, 10f, new Vector3(200, 300, 0), Vector2.zero);
        Press(plane.localPosition, true);
        // One second of held fire leaves bullets under Bullets, so the end has live bullets, a
        // buff and viruses to clear.
        Host.Run(1f, Frame);
        Assert.True(GameObject.Find("Bullets").transform.childCount > 0);
        Spawn(3, 1, "100000", plane.localPosition + new Vector3(0, 60, 0));
        Assert.Equal(0, bm.iTouchVirus);
        // After KillAllVirusLocal and BattleEnd, a single frame empties the Bullets, Buffs and
        // Viruses roots and puts iTouchVirus back to 88.
        bm.virusSys.KillAllVirusLocal(-1, -1);

        bm.BattleEnd();
        Host.Step(Frame);
        Assert.Null(bm.virusSys.GetVirus(1));
        Assert.True(v.obj == null);
        foreach (string root in new[] { "Bullets", "Buffs", "Viruses" })
            Assert.Equal(0, GameObject.Find(root).transform.childCount);
        Assert.Equal(88, bm.iTouchVirus);

        // The next battle's viruses with the same ids are not hit by the last one's queued kills.
        bm = StartUp.StartBattle(null);
        // Assert.Same checks that the registry holds this new object, not a leftover from the
        // ended battle.
        VirusData again = Spawn(1, 1, "100", new Vector3(0, 100, 0));
        Host.Run(0.3f, Frame);
        Assert.Same(again, bm.virusSys.GetVirus(1));
        Assert.False(again.IsDead());
    }
}

public class VirusTypeTests : BattleTest
{
    [Fact]
    public void HealerLinksToADamagedVirusAndHealsAPercentOfItsHealth()
    {
        VirusData hurt = Spawn(1, 1, "1000", new Vector3(0, 200, 0));
        // The healer sits 160 from the hurt virus, inside its 300 cure distance, and heals every
        // 0.5 s by 10 percent.
        Spawn(2, (int)VirusType.VirusType_Blood, "500", new Vector3(160, 200, 0), 0f, h =>
        {
            h.cureMaxDistance = 300f; h.cureMaxTime = 5f; h.cureInterval = 0.5f; h.curePercent = 10;
        });
        bm.virusSys.UpdateBlood(hurt, BigNumber.New("500"));
        // Stepping stops at the first change, so exactly one heal is seen: 500 to 600 is 100, ten
        // percent of the hurt virus's full 1000.
        for (int i = 0; i < 60 && hurt.blood.PrintString(2) == "500"; i++) Host.Step(Frame);
        Assert.Equal("600", hurt.blood.PrintString(2));
        Assert.True(hurt.mono3.GetComponent<SpriteRenderer>().enabled);
        // The heal shows the healer's mono3 sprite and a LinkRotate1 object with a Line child.
        Assert.True(GameObject.Find("LinkRotate1/Line") != null);
    }

    [Fact]
    public void BloodBagDrainsANeighbour()
    {
        VirusData bag = Spawn(1, (int)VirusType.VirusType_BloodBag, "1000", new Vector3(0, 200, 0));
        VirusData victim = Spawn(2, 1, "800", new Vector3(160, 200, 0));
        bm.virusSys.UpdateBlood(bag, BigNumber.New("500"));
        // After 0.6 s one drain has run. It moves 100, a tenth of the bag's full 1000, from the
        // 800 victim to the bag at 500, and the victim's digit sprites read 7, 0, 0.
        bag.SuckeBlood(300f, 5f, 0.5f, 10);
        Host.Run(0.6f, Frame);
        Assert.Equal("700", victim.blood.PrintString(2));
        Assert.Equal("700", victim.bloodText.hundreds.sprite.name + victim.bloodText.tens.sprite.name + victim.bloodText.ones.sprite.name);
        Assert.Equal("600", bag.blood.PrintString(2));
        // The drained virus moves at half speed.
        Assert.Equal(0.5f, victim.GetSpeedRate());
    }

    [Fact]
    public void SlowDownVirusSlowsThePlaneWhileNear()
    {
        // 150 above the plane with slowDownValue -0.5, the plane's speed rate is 0.5 after one
        // frame. It is back to 1 one frame after the plane moves to (250, -500).
        Spawn(1, (int)VirusType.VirusType_CantTouch, "100", plane.localPosition + new Vector3(0, 150, 0), 0f, v =>
        {
            v.slowDownMaxDis = 100f; v.slowDownValue = -0.5f;
        });
        Host.Step(Frame);
        Assert.Equal(0.5f, bm.plainSpeedRate, 3);
        plane.localPosition = new Vector3(250, -500, 0);
        Host.Step(Frame);
        Assert.Equal(1f, bm.plainSpeedRate, 3);
    }

    [Fact]
    public void LauncherPulsesThroughItsSkillAndReportsItsEvents()
    {
        VirusData v = Spawn(1, (int)VirusType.VirusType_CanDie_HaveBoom, "100", new Vector3(0, 200, 0));
        List<int> events = new List<int>();
        // Over 40 frames the launcher reports events 1 then 2. Meanwhile mono1 swells to between
        // 1.15 and 1.2 in y and dips to between 0.75 and 1.
        v.DoSummoningAction((id, e) => events.Add(e));
        float min = 9f, max = 0f;
        for (int i = 0; i < 40; i++)
        {
            Host.Step(Frame);
            min = Mathf.Min(min, v.mono1.transform.localScale.y);
            max = Mathf.Max(max, v.mono1.transform.localScale.y);
        }
        Assert.Equal(new[] { 1, 2 }, events);
        Assert.InRange(max, 1.15f, 1.2f);
        Assert.InRange(min, 0.75f, 1f);

        // At half speed every key takes twice as long: the 0.8 s pulse lasts 1.6 s
        events.Clear();
        v.SetSpeedRate(0.5f);
        v.DoSummoningAction((id, e) => events.Add(e));
        Host.Run(1.4f, Frame);
        Assert.Equal(new[] { 1 }, events);
        Host.Run(0.4f, Frame);
        Assert.Equal(new[] { 1, 2 }, events);
    }

    [Fact]
    public void HarvesterSpinsItsSkillThenReportsItsEvents()
    {
        // Type 16 reports nothing in its first 1.9 s and both events by 2.5 s.
        VirusData v = Spawn(1, 16, "100", new Vector3(0, 200, 0));
        List<int> events = new List<int>();
        v.DoSummoningAction((id, e) => events.Add(e));
        Host.Run(1.9f, Frame);
        Assert.Empty(events);
        Host.Run(0.6f, Frame);
        Assert.Equal(new[] { 1, 2 }, events);
    }

    [Fact]
    public void ASummonedVirusCountsInTheHealthLeft()
    {
        bm.virusSys.SetTotalBlood(BigNumber.New("100"));
        VirusData parent = Spawn(1, 1, "100", new Vector3(0, 200, 0));
        // The child starts at 1 health. After 0.2 s, InitBloodByParentBlood and
        // ToShowSummoningVirus give it health that 150 damage kills.
        VirusData child = bm.virusSys.CreateVirus(2, 1, BigNumber.New("1"), 1, 90f, new Vector3(100, 200, 0), new Vector2(0, -1), 0f, 10, 1);
        Host.Run(0.2f, Frame);
        bm.virusSys.InitBloodByParentBlood(child, "200");
        bm.virusSys.ToShowSummoningVirus(child);
        bm.virusSys.UpdateBlood(child, BigNumber.New("150"));
        Assert.True(child.IsDead());
        // With the child dead, the share of total health left is 0.5; after the parent loses its
        // 100 it is 0.
        Assert.Equal(0.5f, bm.virusSys.GetLastBloodPercent());
        bm.virusSys.UpdateBlood(parent, BigNumber.New("100"));
        Assert.Equal(0f, bm.virusSys.GetLastBloodPercent());
    }

    [Fact]
    public void ExplodingVirusShakesBlowsUpAndReportsOneKill()
    {
        VirusData v = Spawn(1, 12, "100", new Vector3(0, 200, 0));
        bm.virusSys.UpdateBlood(v, BigNumber.New("200"));
        // 200 damage on 100 health puts this type in Booming rather than removing it.
        Assert.Equal(VirusState.Booming, v.state);
        // Id is zeroed so that the 1 read after 1.3 s is a new report of this kill.
        UIManager.GetLuaFuncParam().Id = 0;
        Host.Run(1.3f, Frame);
        Assert.Equal(1, UIManager.GetLuaFuncParam().Id);
        Host.Run(1f, Frame);
        // It is gone from the system by 2.3 s.
        Assert.Null(bm.virusSys.GetVirus(1));
    }
}

public class WeaponTests : BattleTest
{
    [Fact]
    public void HitEffectPlaysAndReturnsToItsPool()
    {
        Transform booms = GameObject.Find("Booms").transform;
        bm.bulletBoomSys.PlayBoom(new Vector3(10, 20, 0));
        // PlayBoom puts one effect under Booms. A single UpdatePerFrame already grows its Smoke1
        // past 0.5 in x, and by 0.3 s it is back in the pool with no child left.
        Assert.Equal(1, booms.childCount);
        Transform smoke = booms.GetChild(0).Find("Smoke1");
        bm.bulletBoomSys.UpdatePerFrame();
        Assert.True(smoke.localScale.x > 0.5f);
        Host.Run(0.3f, Frame);
        Assert.Equal(0, booms.childCount);

        // PlayDeadBoom with 2 is still shown at 0.5 s and gone by 1.2 s.
        bm.bulletBoomSys.PlayDeadBoom(Vector3.zero, 2f);
        Host.Run(0.5f, Frame);
        Assert.Equal(1, booms.childCount);
        Host.Run(0.7f, Frame);
        Assert.Equal(0, booms.childCount);
    }

    [Fact]
    public void TimedEffectLastsItsTimeOnEveryPlay()
    {
        Transform booms = GameObject.Find("Booms").transform;
        for (int play = 0; play < 3; play++)
        {
            // On each of three plays the effect is present at 0.4 s and gone by 0.7 s, so a reused
            // effect times its life afresh.
            bm.bulletBoomSys.PlayDefineBoom("Fire", booms, Vector3.zero, 1f, 0.5f, false);
            Host.Run(0.4f, Frame);
            Assert.Equal(1, booms.childCount);
            Host.Run(0.3f, Frame);
            Assert.Equal(0, booms.childCount);
        }
    }

    [Fact]
    public void BulletRowsHaveTheirCountAndTheExactPower()
    {
        BulletSys sys = new BulletSys();
        sys.Init(GameObject.Find("Bullets").transform, Resources.Load<GameObject>("UI/Battle/Bullet").transform, 2, 1,
            Resources.Load<UnityEngine.U2D.SpriteAtlas>("UI/Battle/BulletAtlas"), bm.bulletCollisionDetection, bm.virusSys, bm.bulletBoomSys);
        // GetBulletArray(5) hands back a row of five bullets.
        Assert.Equal(5, sys.GetBulletArray(5)._list.Count);

        VirusData v = Spawn(1, 1, "100000", new Vector3(0, 0, 0), 1f);
        bm.bulletSys.FireBulletArray(1, 1, BigNumber.New("1234"), new Vector3(0, -200, 0), Vector3.zero);
        Host.Run(0.5f, Frame);
        // One hit of exactly the fired power: 100000 - 1234 = 98766.
        Assert.Equal("98766", v.blood.PrintString(2));
    }

    [Fact]
    public void SkillBulletHitsTheVirusesItCrossesAndIsRecycled()
    {
        VirusData v = Spawn(1, 1, "500", new Vector3(0, 0, 0));
        SkillBulletData b = bm.skillBulletSys.GetOne();
        b.id = 77; b.nFlyType = 1; b.dir = Vector3.up; b.speed = 600f; b.radius = 20f; b.intervalTime = 0.5f;
        Host.Run(0.6f, Frame);
        b.power = BigNumber.New("100");
        b.obj.SetParent(GameObject.Find("Bullets").transform);
        b.obj.localPosition = new Vector3(0, -300, 0);
        // Placed 300 below the virus and flying up at 600, the bullet hits within 30 frames, and
        // the Lua parameter lists virus 1 as hit.
        bm.skillBulletSys.Add(b);
        for (int i = 0; i < 30 && v.blood.PrintString(2) == "500"; i++) Host.Step(Frame);
        Assert.Equal(new List<int> { 1 }, UIManager.GetLuaFuncParam().iParams);
        Host.Run(1.5f, Frame);
        // After 1.5 s more the virus has lost only 100, a single hit. Id 77 is no longer found, so
        // the bullet was recycled.
        Assert.Equal("400", v.blood.PrintString(2));
        Assert.Null(bm.skillBulletSys.GetByID(77));
    }

    [Fact]
    public void ExplodedHomingMissileIsRecycledOnce()
    {
        VirusData v = Spawn(1, 1, "500", new Vector3(0, 0, 0));
        SkillBulletData b = bm.skillBulletSys.GetOne();
        b.nFlyType = 2; b.state = 2; b.passTime = 1f; b.speed = 1f; b.AccelerationPeriod = 0f; b.dir = Vector3.up;
        b.tarGo = v.obj.gameObject;
        b.obj.localPosition = new Vector3(400, 0, 0);
        // The homing missile is set to state 2 and aimed at the virus. HashSet.Add fails on a
        // repeat, so six distinct objects from GetOne show it did not go back to the pool twice
        // after this frame.
        bm.skillBulletSys.Add(b);
        Host.Step(Frame);
        HashSet<SkillBulletData> handedOut = new HashSet<SkillBulletData>();
        for (int i = 0; i < 6; i++) Assert.True(handedOut.Add(bm.skillBulletSys.GetOne()));
    }

    [Fact]
    public void SkillFlyerTurnsAndMovesTowardsItsTarget()
    {
        Transform flyer = new GameObject("Flyer").transform;
        bm.skillBulletSys.FlyToTargetPos(flyer, new Vector3(0, 100, 0), 90f, 300f);
        Host.Step(0.1f);
        bm.skillBulletSys.FlyToTargetPos(flyer, new Vector3(0, 100, 0), 90f, 300f);
        // 300 a second over the 0.1 s step is 30 units, so more than 20 shows the flyer moved and
        // did not just turn.
        Assert.True(new Vector2(flyer.localPosition.x, flyer.localPosition.y).magnitude > 20f);
    }

    [Fact]
    public void ChildPlaneFliesToAVirusAndShootsIt()
    {
        VirusData v = Spawn(1, 1, "500", new Vector3(0, 200, 0));
        Transform child = new GameObject("Child").transform;
        child.SetParent(GameObject.Find("Bullets").transform.parent, false);
        child.localPosition = new Vector3(0, -300, 0);
        ChildAirPlainData c = bm.childAirBulletSys.CreateChildData(1);
        c.id = 1; c.obj = child; c.fMoveSpeed = 400f; c.fRotateSpeed = 360f; c.fCD = 0.2f;
        c.fMoveSpeedBullet = 800f; c.fRotateSpeedBullet = 720f;
        bm.childAirBulletSys.fuPaoHuoLi = BigNumber.New("50");
        List<int> arrived = new List<int>();
        bm.childAirBulletSys.childMoveComplete = id => arrived.Add(id);
        // A line of -9999 lets any virus be chosen. The child arrives, reports id 1 to
        // childMoveComplete, and waits 60 to 70 units from the virus.
        bm.childAirBulletSys.StartMoveToVirus(1, -9999f);
        Host.Run(3f, Frame);
        Assert.Equal(1, arrived.Count > 0 ? arrived[0] : 0);
        Assert.InRange(Vector3.Distance(child.localPosition, v.obj.localPosition), 60f, 70f);

        bm.childAirBulletSys.StopFire(1);
        child.localPosition = new Vector3(0, -300, 0);
        bm.childAirBulletSys.StartFire(1);
        Host.Run(1f, Frame);
        // Restarted 500 below, a second of fire at 50 a hit takes at least 100 off the virus's
        // 500.
        Assert.True(v.blood.Compare(BigNumber.New("400")) <= 0);

        // Sent to the plane, then after a virus when none is above the line, it keeps to the plane
        bm.childAirBulletSys.StopFire(1);
        bm.childAirBulletSys.StartMoveToPlane(1, plane, Vector3.zero);
        bm.childAirBulletSys.StartMoveToVirus(1, 9999f);
        Host.Run(3f, Frame);
        // It ends exactly on the plane's position.
        Assert.Equal(plane.localPosition, child.localPosition);
    }

    [Fact]
    public void ChildFlyerCallsForABigTurnOnlyWhenFacingAway()
    {
        bool big;
        Transform flyer = new GameObject("Flyer").transform;
        Host.Step(Frame);
        // A target straight above calls for no big turn; one straight below, facing away, does.
        bm.childAirBulletSys.FlyToTargetPos(flyer, new Vector3(0, 500, 0), 90f, 100f, 10f, false, out big);
        Assert.False(big);
        bm.childAirBulletSys.FlyToTargetPos(flyer, new Vector3(0, -500, 0), 90f, 100f, 10f, false, out big);
        Assert.True(big);
    }
}

public class PickupTests : BattleTest
{
    [Fact]
    public void PlaneEatsABuffPickup()
    {
        List<string> eaten = new List<string>();
        bm.buffSys.eatBuffCallbck = (id, type) => eaten.Add(id + ":" + type);
        BuffData buff = bm.buffSys.CreateBuff(1, 3, 0, 10f, plane.localPosition + new Vector3(0, 100, 0), new Vector2(0, -1));
        // The pickup's icon sprite is named after its type, 3.
        Assert.Equal("3", buff.spriteIcon.sprite.name);
        Host.Run(1f, Frame);
        // Spawned 100 above the plane and drifting down, it is eaten within a second, and the
        // callback gets "1:3", its id and type.
        Assert.Equal(new[] { "1:3" }, eaten);
    }

    [Fact]
    public void AReusedPickupBlinksAgainBeforeItExpires()
    {
        // Three long-lived pickups hold the rest of the pool, so the second life reuses the first's.
        for (int i = 10; i < 13; i++) bm.buffSys.CreateBuff(i, 1, 0, 100f, new Vector3(-200, 300, 0), Vector2.zero);
        List<int> blinkFrom = new List<int>();
        for (int life = 0; life < 2; life++)
        {
            // Both lives of pickup 1 start blinking (the back's alpha first below 1) on the same
            // frame, between 10 and 20. Each life is gone within 130 frames.
            BuffData buff = bm.buffSys.CreateBuff(1, 2, 1, 4f, new Vector3(200, 300, 0), Vector2.zero);
            int first = -1;
            for (int i = 0; i < 130; i++) { Host.Step(Frame); if (first < 0 && buff.spriteBack.color.a < 1f) first = i; }
            blinkFrom.Add(first);
            Assert.Null(bm.buffSys.GetBuffDataById(1));
        }
        Assert.InRange(blinkFrom[0], 10, 20);
        Assert.Equal(blinkFrom[0], blinkFrom[1]);
    }

    [Fact]
    public void SilverCoinFliesToTheCounter()
    {
        SliverCoinManager.getInstance().ResetEndPos(new Vector3(-280, 520, 0));
        SliverCoinManager.getInstance().CoinBorn(Vector3.zero, new Vector3(0, 60, 0), 0f, 9, "coin");
        Host.Run(0.5f, Frame);
        // The coin worth 9 has not reached the counter at 0.5 s but has by 4.5 s, when coins lists
        // 9.
        Assert.Empty(coins);
        Host.Run(4f, Frame);
        Assert.Equal(new[] { 9 }, coins);

        // A far first stage and a counter speed of 40 units a frame still arrive
        SliverCoinManager.getInstance().InitSpeed(1f, 30f, 1200f);
        SliverCoinManager.getInstance().CoinBorn(Vector3.zero, new Vector3(0, 400, 0), 0f, 7, "coin");
        Host.Run(13f, Frame);
        Assert.Equal(new[] { 9, 7 }, coins);
    }
}

public class EffectMonoTests : BattleTest
{
    [Fact]
    public void RotationTurnsWithItsDirectionAndPausesEitherWayRound()
    {
        RotationMono spin = new GameObject("Spin").AddComponent<RotationMono>();
        spin.SetChangeSpeed(1000f);
        spin.SetSpeed(-90f);
        // At -90 degrees a second with a sleep after 45 degrees, the angle stops at 315 (-45)
        // within 0.7 s, where free turning would reach -63. It then holds for the next 0.3 s.
        spin.SetSleepTime(45f, 1f, 1);
        Host.Run(0.7f, 0.05f);
        float paused = spin.transform.localEulerAngles.z;
        Assert.Equal(315f, paused, 0);
        Host.Run(0.3f, 0.05f);
        Assert.Equal(paused, spin.transform.localEulerAngles.z, 2);

        spin.SetSleepTime(100000f, 1f, 1);
        // With sleeps pushed out to 100000 degrees, ChangeDir turns it the other way at 90 degrees
        // a second: +18 in 0.2 s.
        spin.ChangeDir();
        Host.Run(0.5f, 0.05f);
        float before = spin.transform.localEulerAngles.z;
        Host.Run(0.2f, 0.05f);
        Assert.Equal(Mathf.Repeat(before + 18f, 360f), spin.transform.localEulerAngles.z, 0);
    }

    [Fact]
    public void FrameAnimationPlaysItsCountThenFinishes()
    {
        GameObject fx = Object.Instantiate(Resources.Load<GameObject>("UI/Battle/Fire"));
        PListMonoSpriteRender anim = fx.GetComponent<PListMonoSpriteRender>();
        anim.frameSpeed = 0.1f;
        float finishedAt = -1f;
        anim.onFinish = (go, i) => finishedAt = Time.time;
        float start = Time.time;
        // Two plays at 0.1 s a frame end with onFinish between 0.9 and 1.2 s.
        anim.Play(false, 2);
        Host.Run(1.2f, 0.05f);
        Assert.InRange(finishedAt - start, 0.9f, 1.2f);

        // The renderer of prepared frame objects plays its count too
        GameObject frames = new GameObject("Frames");
        // The object is kept inactive while its frames and flags are set. Unity holds back the
        // component's Awake until the object is active, so Awake sees them.
        frames.SetActive(false);
        PListSimpleSpriteRender simple = frames.AddComponent<PListSimpleSpriteRender>();
        for (int i = 0; i < 3; i++)
        {
            GameObject frame = new GameObject("Frame" + i, typeof(SpriteRenderer));
            frame.transform.SetParent(frames.transform, false);
            simple._PList.Add(frame);
        }
        simple.bLoop = false; simple.bStartOnAwake = false; simple.frameSpeed = 0.1f;
        frames.SetActive(true);
        finishedAt = -1f;
        simple.onFinish = (go, i) => finishedAt = Time.time;
        start = Time.time;
        simple.Play(false, 2);
        Host.Run(1.2f, 0.05f);
        // Three frames played twice at 0.1 s end between 0.7 and 0.9 s.
        Assert.InRange(finishedAt - start, 0.7f, 0.9f);
    }

    [Fact]
    public void FrameAnimationBlinksTheFrameOnScreen()
    {
        GameObject fx = Object.Instantiate(Resources.Load<GameObject>("UI/Battle/Fire"));
        PListMonoSpriteRender anim = fx.GetComponent<PListMonoSpriteRender>();
        anim.bLoop = true;
        anim.frameSpeed = 0.1f;
        anim.Play(false, 1);
        Host.Run(0.35f, 0.05f);
        // A frameSpeed of 10 holds one frame on screen while StartBlink runs. Renderers at x 1000
        // or beyond are skipped, so only that frame's alpha counts, and it must fall below 0.5.
        anim.frameSpeed = 10f;
        Host.Run(0.2f, 0.05f);
        anim.StartBlink(-2f, 6);
        float min = 1f;
        for (int i = 0; i < 20; i++)
        {
            Host.Step(0.05f);
            foreach (SpriteRenderer r in fx.GetComponentsInChildren<SpriteRenderer>())
                if (r.transform.localPosition.x < 1000f) min = Mathf.Min(min, r.color.a);
        }
        Assert.True(min < 0.5f);
    }
}

public class CollisionGridTests : BattleTest
{
    [Fact]
    public void AStillVirusIsHitAndAFastBulletCannotPassThroughASmallOne()
    {
        VirusData still = Spawn(1, 1, "5000", new Vector3(0, 100, 0));
        bm.bulletSys.FireBulletArray(1, 1, BigNumber.New("100"), new Vector3(0, -200, 0), Vector3.zero);
        Host.Run(1f, Frame);
        // Fired from 300 below, the row hits the still virus once: 5000 - 100 = 4900.
        Assert.Equal("4900", still.blood.PrintString(2));

        VirusData small = bm.virusSys.CreateVirus(2, 1, BigNumber.New("100"), 1, 20f, new Vector3(-160, 300, 0), new Vector2(0, -1), 0f, 10, 0);
        Host.Run(0.3f, Frame);
        // The 20-radius virus moves down from (-160, 300). After 0.3 s, GetCollisionTarget(-160,
        // -500, 600) returns its id 2 and (-160, 600, 700) finds none.
        Assert.Equal(2, bm.bulletCollisionDetection.GetCollisionTarget(-160f, -500f, 600f));
        Assert.Equal(0, bm.bulletCollisionDetection.GetCollisionTarget(-160f, 600f, 700f));
    }

    [Fact]
    public void TheGridIsEmptyAfterTheBattleEnds()
    {
        Spawn(1, 1, "5000", new Vector3(0, 100, 0));
        Spawn(2, 1, "5000", new Vector3(-200, 300, 0), 5f);
        bm.BattleEnd();
        Host.Run(3f, Frame);
        // Every cell of the 80 by 160 grid has mask 0 three seconds after BattleEnd, the moving
        // virus's cells included.
        for (int i = 0; i < 80; i++)
            for (int j = 0; j < 160; j++)
                Assert.Equal(0, bm.bulletCollisionDetection.GetMask(i, j));
    }
}

public class BattleJoinTests : BattleTest
{
    [Fact]
    public void HelperPlaneComesBesideThePlaneFiresFromThereAndLeaves()
    {
        Transform helper = GameObject.Find("Battle").transform.Find("HelpPlane");
        Assert.False(helper.gameObject.activeSelf);
        // After 8 s of the buff the helper is 99 to 201 units beside the plane and within 61 of
        // its height. At least one active bullet sits within 1 unit of its x.
        bm.HelpAirPlainBuff(true);
        Host.Run(8f, Frame);
        float side = Mathf.Abs(helper.localPosition.x - plane.localPosition.x);
        Assert.InRange(side, 99f, 201f);
        Assert.InRange(helper.localPosition.y, plane.localPosition.y - 61f, plane.localPosition.y + 61f);
        bool fromHelper = false;
        Transform rows = GameObject.Find("Bullets").transform;
        for (int i = 0; i < rows.childCount; i++)
            fromHelper |= rows.GetChild(i).gameObject.activeSelf && Mathf.Abs(rows.GetChild(i).localPosition.x - helper.localPosition.x) < 1f;
        Assert.True(fromHelper);

        bm.HelpAirPlainBuff(false);
        Host.Run(15f, Frame);
        // 15 s after the buff ends it is inactive again.
        Assert.False(helper.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldOnItsTemplateFillsItsSlotsAndBlastsAVirusAway()
    {
        Transform bind = plane.Find("Skills/Shield");
        SkillBulletData shield = bm.skillBulletSys.GetOne();
        // A fresh skill bullet comes from the template with SmallHole at 40 and BigBlackHole at 15
        // in x.
        Assert.Equal((40f, 15f), (shield.obj.Find("SmallHole").localScale.x, shield.obj.Find("BigBlackHole").localScale.x));
        shield.id = 5; shield.nFlyType = 11; shield.bind = bind; shield.radius = 60f; shield.power = BigNumber.New("10");
        bm.skillBulletSys.SkillBullet_Param1 = 500f;
        shield.obj.SetParent(GameObject.Find("Bullets").transform);
        bm.skillBulletSys.Add(shield);
        Host.Run(1.5f, Frame);
        Assert.True(bind.Find("1").gameObject.activeSelf);
        Assert.True(bind.Find("2").gameObject.activeSelf);
        // Bound to the plane's Skills/Shield, within 1.5 s the shield shows slots 1 and 2 and
        // reaches state 4.
        Assert.Equal(4, shield.state);

        VirusData v = Spawn(1, 1, "5000", plane.localPosition + new Vector3(0, 50, 0), 1f);
        // A virus spawned 50 above the plane drops the shield below state 4 at once. It also puts
        // a SkillExplode object under the bind and sends the virus upward.
        Assert.True(shield.state < 4);
        bool blast = false;
        for (int i = 0; i < bind.childCount; i++) blast |= bind.GetChild(i).name.StartsWith("SkillExplode");
        Assert.True(blast);
        Assert.True(v.GetMoveDir().y > 0);

        // A hit after the first blasts are over: every finished blast goes back to its pool once
        Host.Run(3f, Frame);
        bm.virusSys.KillVirus(1);
        bm.BattleRelive();
        Spawn(2, 1, "5000", plane.localPosition + new Vector3(0, 90, 0), 1f);
        Host.Run(1.5f, Frame);
        HashSet<GameProg.SkillExplodeData> handedOut = new HashSet<GameProg.SkillExplodeData>();
        // HashSet.Add fails on a repeat, so four distinct objects from GetExplodeOne(1) show that
        // no blast sits in the pool twice.
        for (int i = 0; i < 4; i++) Assert.True(handedOut.Add(bm.skillBulletSys.GetExplodeOne(1)));
    }

    [Fact]
    public void SawsFlyOutBesideThePlaneAndCutAVirusThere()
    {
        SkillBulletSys skills = bm.skillBulletSys;
        skills.SpiningCut_Param2 = 10000f;
        skills.SpiningCut_Param4 = 80f;
        foreach (bool left in new[] { true, false })
        {
            SkillBulletData saw = skills.GetOne();
            saw.id = left ? 6 : 7; saw.nFlyType = 5; saw.isLeft = left; saw.power = BigNumber.New("10");
            saw.obj.SetParent(GameObject.Find("Bullets").transform);
            skills.Add(saw);
        }
        // Two saws, left and right, run with SpiningCut_Param2 at 10000 and SpiningCut_Param4 at
        // 80. After 3.5 s they sit 2 × 158 = 316 apart and 191 above the plane.
        skills.StartAction();
        Host.Run(3.5f, Frame);
        Vector3 spot = skills.rightSawtooth.position;
        Assert.Equal(2 * 158f, spot.x - skills.leftSawtooth.position.x, 0);
        Assert.Equal(plane.localPosition.y + 191f, spot.y, 0);

        VirusData v = Spawn(1, 1, "4000", spot);
        Host.Run(1f, Frame);
        // A virus spawned at the right saw's spot loses health within a second.
        Assert.True(v.blood.Compare(BigNumber.New("4000")) < 0);
    }

    [Fact]
    public void EveryFinishedBoomIsRecoveredInTheFrameItFinishes()
    {
        Transform booms = GameObject.Find("Booms").transform;
        for (int i = 0; i < 20; i++) bm.bulletBoomSys.PlayBoom(new Vector3(i, 0, 0));
        Host.Run(0.3f, Frame);
        // Twenty booms are all back in the pool within 0.3 s, with none left under Booms.
        Assert.Equal(0, booms.childCount);

        for (int i = 0; i < 20; i++) bm.bulletBoomSys.PlayDeadBoom(new Vector3(i, 0, 0), 1f);
        // A dead boom has a sprite on each of its five line frames as soon as it is played.
        Assert.All(new[] { 1, 2, 3, 4, 5 }, i => Assert.NotNull(booms.GetChild(0).Find("Lines/Line" + i + "/Frame").GetComponent<SpriteRenderer>().sprite));
        Host.Run(1.2f, Frame);
        Assert.Equal(0, booms.childCount);
    }

    [Fact]
    public void VirusBodiesTurnTheWaySetDirSays()
    {
        VirusData a = Spawn(1, 1, "100", new Vector3(-100, 200, 0));
        VirusData b = Spawn(2, 1, "100", new Vector3(100, 200, 0));
        foreach (VirusData v in new[] { a, b })
            foreach (int dir in new[] { -1, 1 })
            {
                v.mono2.SetChangeSpeed(10000f);
                v.mono2.SetDir(dir);
                Host.Step(Frame);
                float before = v.mono2.target1.localEulerAngles.z;
                Host.Run(0.5f, Frame);
                // Each virus turns 50 × dir degrees in 0.5 s, so 100 degrees a second, first one
                // way and then the other.
                Assert.Equal(Mathf.Repeat(before + 50f * dir, 360f), v.mono2.target1.localEulerAngles.z, 0);
            }

        // SetCurSpeed (with no easing), then SetSpeed, turn in the current direction
        a.mono2.SetDir(-1);
        a.mono2.SetSpeed(60f);
        a.mono2.SetCurSpeed(60f);
        foreach (float change in new[] { 0f, 10000f })
        {
            a.mono2.SetChangeSpeed(change);
            float start = a.mono2.target1.localEulerAngles.z;
            Host.Run(0.3f, Frame);
            // At 60 degrees a second in direction -1, 0.3 s turns it back 18 degrees at either
            // change speed.
            Assert.Equal(Mathf.Repeat(start - 18f, 360f), a.mono2.target1.localEulerAngles.z, 0);
        }
    }
}

