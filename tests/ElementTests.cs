/*
 * Builds small scenes of level elements and checks what each one does once the engine has run.
 * Every test starts from Game.Fresh and places tagged objects that carry box colliders through
 * Put. Engine.Run then delivers the contacts and timers, and the asserts read destroyed objects,
 * particle counts, animator triggers and physics values. The static helpers at the end build the
 * shared pieces: prefabs kept under inactive holders, a tribble pool, and a hero whose root
 * carries a chosen MinimanDeath subclass. Objects whose scripts must see their fields set are
 * built inactive and switched on last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 16 to 22: the elements a level places on land pieces, each laid out with the few objects it
/// needs in the engine stand-in, the physics step delivering the contact; then the rules they rest on.
/// </summary>
public class ElementTests
{
    // A death that records its animation, for the hazards.
    class Probe : MinimanDeath
    {
        /// <summary>
        /// Counts calls to DeathAnimation, and the hazard tests read it as the number of deaths.
        /// The override does not call the base, so no real death animation plays.
        /// </summary>
        public int deaths;

        protected override void DeathAnimation()
        {
            deaths++;
        }
    }


    /// <summary>
    /// Each hazard is a 3 by 3 trigger, and they stand 20 units apart, so one hazard covers x plus
    /// or minus 1.5 and never reaches the 1 by 1 targets of its neighbours. One Run then serves
    /// every hazard at once.
    /// </summary>
    [Fact]
    public void Job16_HazardsRemoveOrKillWhatTheyTouch()
    {
        Game.Fresh();
        Probe hero = Hero<Probe>(0);
        // The Destroyer at the origin reaches the box, the tribble and the hero, who also stands
        // at x 0. The test expects the box to be destroyed, the tribble only to be deactivated,
        // and the hero to die once.
        Put("Untagged", 0, 0, true, 3, 3).AddComponent<Destroyer>();
        GameObject box = Put("GroundBox", 0), tribble = Put("Tribble", 0);

        Put("Untagged", 20, 0, true, 3, 3).AddComponent<Destroer_player>();
        // Both targets, at 19.3 and 20.7, lie inside the hazard's span of 18.5 to 21.5. Only the
        // one with DestructableObject is expected to survive, as a hidden wreck: sprite and
        // collider off, body kinematic and 10 particles emitted.
        GameObject wreck = Put("Destructible", 19.3f), plain = Put("Destructible", 20.7f);
        Rigidbody2D wreckBody = Body(wreck);
        SpriteRenderer wreckSprite = wreck.AddComponent<SpriteRenderer>();
        DestructableObject destructable = wreck.AddComponent<DestructableObject>();
        destructable.deathEmitter = Particles();

        Put("Untagged", 40, 0, true, 3, 3).AddComponent<Destroyer_object>();
        GameObject box2 = Put("GroundBox", 40);

        GameObject flame = Put("Untagged", 60, 0, true, 3, 3);
        flame.AddComponent<DeathPiro_destr>().coll = flame.GetComponent<Collider2D>();
        GameObject burnt = Put("ground", 60);

        // The meteor starts 2.6 above the ground row, has no gravity (from Body) and falls at 20
        // per second. Near, at 82, is 2 from the meteor's x and so inside destroyRadius 3; far, at
        // 90, is 10 away and must remain.
        GameObject meteor = Put("Untagged", 80, 2.6f, true, 2, 2);
        Body(meteor).velocity = new Vector2(0, -20);
        meteor.AddComponent<SpriteRenderer>();
        ParticleSystem blast = meteor.AddComponent<ParticleSystem>();
        AudioSource boom = meteor.AddComponent<AudioSource>();
        meteor.AddComponent<meteor_booming>().destroyRadius = 3f;
        GameObject hit = Put("ground", 80), near = Put("ground", 82), far = Put("ground", 90);

        Put("Untagged", 100, 0, true, 3, 3).AddComponent<meteor_destroy_notboom>();
        GameObject crushed = Put("ground", 100);
        Put("Untagged", 120, 0, true, 3, 3).AddComponent<destroyer_secret>();
        GameObject secret = Put("secretground", 120);
        // The 21 wide trigger spans 129.5 to 150.5, so all ten grounds at 131, 133 and so on up to
        // 149 lie inside it. The assert only bounds how many go: at least one, and not all ten.
        Put("Untagged", 140, 0, true, 21, 3).AddComponent<ElectroDestoyer>();
        GameObject[] zapped = Enumerable.Range(0, 10).Select(i => Put("ground", 131 + 2 * i)).ToArray();

        Engine.Run(0.5f);

        // A destroyed UnityEngine.Object compares equal to null through its overloaded operator
        // while the reference itself remains. That is why these checks use == null and not
        // Assert.Null.
        Assert.True(box == null);
        Assert.False(tribble.activeSelf);
        Assert.Equal(1, hero.deaths);
        Assert.True(plain == null);
        Assert.False(wreck == null);
        Assert.False(wreckSprite.enabled);
        Assert.False(wreck.GetComponent<Collider2D>().enabled);
        Assert.True(wreckBody.isKinematic);
        Assert.Equal(10, destructable.deathEmitter.EmittedCount);
        Assert.True(box2 == null);
        Assert.True(burnt == null);
        Assert.Equal(5, blast.EmittedCount);
        Assert.Equal(1, boom.PlayCount);
        Assert.True(hit == null && near == null && meteor == null);
        Assert.False(far == null);
        Assert.True(crushed == null);
        Assert.True(secret == null);
        Assert.InRange(zapped.Count(g => g == null), 1, 9);
    }

    /// <summary>
    /// All five switches share one 2 by 2 trigger that sits under a land piece with an Instantiator
    /// that is not inverted.
    /// </summary>
    [Fact]
    public void Job17_SwitchesChangeGravityTimeAndTheHerosMotion()
    {
        Game.Fresh();
        jumping run = Hero<Probe>(0).GetComponentInChildren<jumping>();
        Rigidbody2D body = run.GetComponent<Rigidbody2D>();
        GameObject land = new GameObject("land");
        land.AddComponent<Instantiator>();
        GameObject zone = Put("Untagged", 0, 0, true, 2, 2);
        zone.transform.SetParent(land.transform);
        zone.AddComponent<GravitySwitch>();
        zone.AddComponent<SpeedSwitch>().speedChange = 0.5f;
        zone.AddComponent<speedcorrection>();
        zone.AddComponent<Wind>().windCoeff = 15f;
        WaterPusher water = zone.AddComponent<WaterPusher>();
        water.waterCoeff = 4f;
        water.waterSplashes = Particles();

        // On the first entry the test expects gravity of +9.81 in both Physics2D and Physics,
        // timeScale 1.5, and move lowered from the 10 that Hero set to 2. Wind sets the body's
        // vertical speed to windCoeff 15, and water gives a positive push and splashes.
        Engine.Run(0.05f);
        Assert.Equal(9.81f, Physics2D.gravity.y);
        Assert.Equal(9.81f, Physics.gravity.y);
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal(2f, run.move);
        Assert.Equal(15f, body.velocity.y);
        Assert.True(run.push > 0f);
        Assert.True(water.waterSplashes.EmittedCount > 0);

        // At x 30 the hero is out of the zone and move is back to 10. Coming back flips gravity to
        // -9.81 again while timeScale rises by another 0.5 to 2, so gravity toggles on each entry
        // and the speed switch adds on each one.
        run.transform.position = new Vector3(30, 0, 0);
        Engine.Run(0.05f);
        Assert.Equal(10f, run.move);
        run.transform.position = Vector3.zero;
        Engine.Run(0.05f);
        Assert.Equal(-9.81f, Physics2D.gravity.y);
        Assert.Equal(2f, Time.timeScale);
    }

    [Fact]
    public void Job18_SecretsTrapsAndTribblesAnswerTheHero()
    {
        Game.Fresh();
        // OpenCage is added before Game.StartGame raises gameStartEvent, and the joint is expected
        // to be off once that event has fired.
        DistanceJoint2D joint = new GameObject("cage").AddComponent<DistanceJoint2D>();
        joint.gameObject.AddComponent<OpenCage>();
        Game.StartGame();
        Assert.False(joint.enabled);

        // The hero here is only a solid 1 by 1 box tagged Miniman, not the Hero rig; that is
        // enough for the zone's contacts.
        GameObject hero = Put("Miniman", 0);
        GameObject zone = Put("Untagged", 0, 0, true, 2, 2);
        creator_secret creator = zone.AddComponent<creator_secret>();
        // With ch set to 1, the test expects exactly one secret ground.
        creator.ch = 1;
        creator.secret = Prefab("secretground");
        Animator animator = zone.AddComponent<Animator>();
        zone.AddComponent<anim_secret>().anim = animator;
        zone.AddComponent<spike_trap>().anim = animator;
        zone.AddComponent<TribbleEmitter>().emitterPos = zone.transform;
        Holder(7f);
        GameObject rock = Prefab("Rock");
        Body(rock);
        new GameObject("fountain").AddComponent<testtesttest>().rockTribble = rock;

        Engine.Run(0.05f);
        Assert.Single(GameObject.FindGameObjectsWithTag("secretground"));
        // The expected order matches the order in which anim_secret and spike_trap were added to
        // the zone.
        Assert.Equal(new[] { "activ1", "Activ" }, animator.Triggers);
        GameObject first = GameObject.FindGameObjectsWithTag("Tribble")[0];
        // The first tribble starts with its collider off. TribbleCollider's enableDelay of 0.2
        // from Holder passes within the next 0.3 seconds.
        Assert.False(first.GetComponent<Collider2D>().enabled);
        Engine.Run(0.3f);
        Assert.True(first.GetComponent<Collider2D>().enabled);
        GameObject[] rocks = GameObject.FindGameObjectsWithTag("Rock");
        Assert.InRange(rocks.Length, 3, 5);
        Assert.Equal(new Vector2(0, 20), rocks[0].GetComponent<Rigidbody2D>().velocity);

        // About 6 seconds in, all 110 tribbles are still within the 7 second lifetime given to
        // Holder.
        Engine.Run(5.65f);
        Assert.Equal(110, GameObject.FindGameObjectsWithTag("Tribble").Length);
        // Stepping the hero out to x 10 and back gives the zone an exit and a new entry. The final
        // 7 second run matches the tribble lifetime, after which nothing tagged Tribble may
        // remain.
        hero.transform.position = new Vector3(10, 0, 0);
        Engine.Run(0.05f);
        hero.transform.position = Vector3.zero;
        Engine.Run(7f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tribble"));
    }

    [Fact]
    public void Job19_EffectsRunInTheScene()
    {
        Game.Fresh();
        // The 2 by 2 sensor trigger at the origin carries three scripts. The GroundBox,
        // ShadowGround and CaveLightOn objects placed on it are what they react to: the animation
        // is enabled, the shadow gets layer 8, and the light is changed.
        GameObject sensor = Put("Untagged", 0, 0, true, 2, 2);
        sensor.AddComponent<AnimationEnabler>();
        sensor.AddComponent<ShadowActivator>();
        sensor.AddComponent<CaveLightSwither>().step = 30f;
        // The light starts disabled with radius 80. Afterwards the component is expected to be
        // enabled (through EnableLight) while LightEnabled is false and the radius is 20.
        Light2D light = new GameObject("light").AddComponent<Light2D>();
        light.transform.SetParent(sensor.transform);
        light.LightRadius = 80f;
        light.enabled = false;
        light.gameObject.AddComponent<EnableLight>();
        Animation rise = Put("GroundBox", 0).AddComponent<Animation>();
        rise.enabled = false;
        GameObject shadow = Put("ShadowGround", 0);
        Put("CaveLightOn", 0);

        // The rock starts 1.2 above a solid 4 by 1 ground and moves down at 50 per second, and the
        // impact is expected to emit 20 particles. The follower tracks the rock's x of 20 plus
        // x_corr 1, which gives 21.
        GameObject rock = Put("Untagged", 20, 1.2f);
        rock.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -50);
        GroundImpact impact = rock.AddComponent<GroundImpact>();
        impact.rocks = Particles();
        Put("ground", 20, 0, false, 4, 1);
        following follower = new GameObject("follower").AddComponent<following>();
        follower.ball = rock.transform;
        follower.x_corr = 1f;

        ParticleSystem burst = Particles();
        burst.gameObject.AddComponent<DeathEmitter>();
        GameObject temp = new GameObject("temp");
        temp.AddComponent<SelfDestruct>().selfDestructTime = 1f;
        // The ui holder gets "first" and then the particle object. ParticleOrder is expected to
        // move the particle object to index 0 and set its sorting layer to "middlelayer".
        Transform ui = new GameObject("ui").transform;
        new GameObject("first").transform.SetParent(ui);
        ParticleSystem ordered = Particles();
        ordered.transform.SetParent(ui);
        ordered.gameObject.AddComponent<ParticleOrder>();
        Box2_move belt = new GameObject("belt").AddComponent<Box2_move>();
        belt.gameObject.AddComponent<SpriteRenderer>();
        belt.speed = 0.1f;
        Rotor rotor = new GameObject("rotor").AddComponent<Rotor>();

        // With a single colour in fonColors, the background must be that red. CameraAspect is
        // expected to put the camera at x 0.5.
        GameObject camera = new GameObject("camera");
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<camerafon>().fonColors = new[] { new Color32(255, 0, 0, 255) };
        camera.AddComponent<CameraAspect>();
        Text fps = new GameObject("fps").AddComponent<Text>();
        fps.gameObject.AddComponent<DisplayFPS>();
        // The sweep moves its own transform, with xmax 10, xdelta 4 and speed 30. Its local x is
        // expected to be 6 after 0.6 seconds, and 10, the xmax, after the game starts.
        InitialSweep sweep = new GameObject("sweep").AddComponent<InitialSweep>();
        sweep.creator = sweep.transform;
        sweep.xmax = 10f;
        sweep.xdelta = 4f;
        sweep.speed = 30f;
        // The object stays inactive until its velocity and Rigidbody2D are in place, so
        // RelentlessMove wakes with both. At 3 per second over 0.6 seconds it should pass x 1 even
        // before the start.
        GameObject moverObj = new GameObject("mover");
        moverObj.SetActive(false);
        RelentlessMove mover = moverObj.AddComponent<RelentlessMove>();
        mover.velocity = new Vector2(3, 0);
        Rigidbody2D moverBody = Body(moverObj);
        moverObj.SetActive(true);
        // RelentlessMove2 is expected to hold the rig at x 0 until StartGame. After that, at 10
        // per second, the rig passes x 5 within the 1.6 second run.
        GameObject rigObj = new GameObject("rig");
        rigObj.SetActive(false);
        rigObj.AddComponent<RelentlessMove2>().velocity = new Vector2(10, 0);
        rigObj.SetActive(true);
        BackgroundParallax back = new GameObject("back").AddComponent<BackgroundParallax>();
        // The sky's texture offset must stay at 0 before the start and grow after it. After Stop,
        // a further 0.1 seconds must leave it unchanged.
        Material sky = back.gameObject.AddComponent<SpriteRenderer>().material;

        Engine.Run(0.6f);
        Assert.True(rise.enabled);
        Assert.Equal(8, shadow.layer);
        Assert.True(light.enabled);
        Assert.False(light.LightEnabled);
        Assert.Equal(20f, light.LightRadius);
        Assert.Equal(20, impact.rocks.EmittedCount);
        Assert.Equal(21f, follower.transform.position.x);
        Assert.Equal(100, burst.EmittedCount);
        Assert.Equal("middlelayer", ordered.GetComponent<Renderer>().sortingLayerName);
        Assert.Same(ordered.transform, ui.GetChild(0));
        Assert.Equal(Time.time * 0.1f, belt.GetComponent<Renderer>().material.mainTextureOffset.x);
        Assert.Equal(-15f * Time.time, rotor.transform.eulerAngles.z, 3);
        Assert.Equal((Color)new Color32(255, 0, 0, 255), cam.backgroundColor);
        Assert.Equal(0.5f, camera.transform.position.x, 3);
        Assert.StartsWith("60 FPS", fps.text);
        Assert.Equal(6f, sweep.transform.localPosition.x);
        Assert.True(mover.transform.position.x > 1f);
        Assert.Equal(0f, rigObj.transform.position.x);
        Assert.Equal(0f, sky.mainTextureOffset.x);

        Game.StartGame();
        Engine.Run(1.6f);
        Assert.True(temp == null);
        // After the 100 particle burst, DeathEmitter is expected to have removed itself from the
        // object.
        Assert.Null(burst.GetComponent<DeathEmitter>());
        Assert.Equal(10f, sweep.transform.localPosition.x);
        Assert.True(rigObj.transform.position.x > 5f);
        Assert.Equal(3f, moverBody.velocity.x);
        float scrolled = sky.mainTextureOffset.x;
        Assert.True(scrolled > 0f);
        back.Stop();
        Engine.Run(0.1f);
        Assert.Equal(scrolled, sky.mainTextureOffset.x);
    }

    /// <summary>
    /// Each row gives a death type, the total particles over its ParticleSystem fields, and its one
    /// animator trigger or null for none. For example, DeathPiro emits 100 particles with "Death",
    /// while DeathIddqd emits 0 with no trigger.
    /// </summary>
    [Theory]
    [InlineData(typeof(DeathMiniman), 20, null)]
    [InlineData(typeof(DeathPiro), 100, "Death")]
    [InlineData(typeof(DeathSmocky), 50, null)]
    [InlineData(typeof(DeathSnowy), 1, null)]
    [InlineData(typeof(DeathRocky), 100, null)]
    [InlineData(typeof(DeathTaddy), 100, null)]
    [InlineData(typeof(DeathSunny), 0, "Activ")]
    [InlineData(typeof(DeathGydro), 25, null)]
    [InlineData(typeof(DeathMihanic), 20, null)]
    [InlineData(typeof(DeathElectro), 20, null)]
    [InlineData(typeof(DeathIddqd), 0, null)]
    public void Job20_EachDeathShowsItsAnimation(Type kind, int particles, string trigger)
    {
        Game.Fresh();
        // The land piece is tagged GroundBox and inverted, with a Base/BaseBox/Block chain under
        // it. Only DeathIddqd is expected to give Block a Rigidbody2D.
        GameObject land = new GameObject("land") { tag = "GroundBox" };
        land.AddComponent<Instantiator>().selfInverted = true;
        Transform baseBox = Child("BaseBox", Child("Base", land.transform));
        GameObject block = Child("Block", baseBox).gameObject;
        MinimanDeath death = Hero(kind, 0);
        Animator animator = death.gameObject.AddComponent<Animator>();
        var systems = new List<ParticleSystem>();
        var renderers = new List<Renderer>();
        // DeclaredOnly limits the loop to the fields each type declares itself, so inherited
        // fields such as deathSound are skipped. Bools become true and Animator fields get the
        // animator. Each ParticleSystem field gets a new system that is summed, and each sprite or
        // trail renderer is collected so the test can check it was switched off. Fields of any
        // other type are left as they are.
        foreach (FieldInfo f in kind.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            object value = null;
            if (f.FieldType == typeof(bool))
                value = true;
            else if (f.FieldType == typeof(Animator))
                value = animator;
            else if (f.FieldType == typeof(ParticleSystem))
                systems.Add((ParticleSystem)(value = Particles()));
            else if (f.FieldType == typeof(SpriteRenderer))
                renderers.Add((Renderer)(value = Child("sprite", death.transform).gameObject.AddComponent<SpriteRenderer>()));
            else if (f.FieldType == typeof(TrailRenderer))
                renderers.Add((Renderer)(value = death.gameObject.AddComponent<TrailRenderer>()));
            if (value != null)
                f.SetValue(death, value);
        }

        // Die is called directly, so no contact is needed.
        death.Die(false);

        Assert.Equal(particles, systems.Sum(s => s.EmittedCount));
        Assert.All(renderers, r => Assert.False(r.enabled));
        Assert.Equal(trigger == null ? new string[0] : new[] { trigger }, animator.Triggers);
        Assert.Equal(kind == typeof(DeathIddqd), block.GetComponent<Rigidbody2D>() != null);
    }

    [Fact]
    public void Job21_ReverterRewindsAndTheReloadReplaysTheSameLand()
    {
        Game.Fresh();
        // These start values are set before the scene is built: lastXPos is -45 and
        // lastLandIndexNumber is 10.
        RandomProvider.lastXPos = -45f;
        RandomProvider.lastLandIndexNumber = 10;
        int builds = 0;
        Reverter reverter = null;
        // The builder counts its runs, so the reload shows up as builds equal to 2. reverter
        // always holds the reverter of the latest build. Each build places three disabled
        // GroundBox slopes, each with a 2 second "rise" clip.
        Engine.RegisterScene(90, "reverter-test", () =>
        {
            builds++;
            new GameObject("random").AddComponent<RandomProvider>();
            GameObject creator = new GameObject("creator");
            creator.AddComponent<CaveLand>().caveSet = new GameObject[0];
            GameObject end = Put("Endswitch", -140, 0, true, 1, 10);
            end.transform.SetParent(creator.transform);
            GameObject r = Put("Untagged", 0, 0, true, 1, 10);
            r.transform.SetParent(creator.transform);
            reverter = r.AddComponent<Reverter>();
            reverter.endSwitch = end.transform;
            foreach (float x in new[] { -20f, -40f, -60f })
            {
                Animation a = Put("GroundBox", x).AddComponent<Animation>();
                a.clip = new AnimationClip { name = "rise", length = 2f };
                a.enabled = false;
            }
        });
        Application.LoadLevel(90);
        Engine.Frame();
        RandomProvider.Instance.RandomInit(0, 10, true, 20);
        // Six draws are recorded after RandomInit(0, 10, true, 20). After the reload, the next
        // three draws must repeat draws 4 to 6.
        int[] drawn = Enumerable.Range(0, 6).Select(_ => RandomProvider.Instance.Range()).ToArray();
        Animation[] slopes = UnityEngine.Object.FindObjectsOfType<Animation>();

        // After Revert and 4 seconds, each slope found in the first build must be enabled and
        // playing "rise" backwards at speed -1.5 from time 2, the clip's end. The index must have
        // gone from 10 to 7 and caveLengthLeft must be 1.
        reverter.Revert();
        Engine.Run(4f);

        Assert.Equal(2, builds);
        Assert.Equal(3, slopes.Length);
        foreach (Animation a in slopes)
        {
            Assert.True(a.enabled);
            Assert.Equal("rise", a.LastPlayed);
            Assert.Equal(-1.5f, a["rise"].speed);
            Assert.Equal(2f, a["rise"].time);
        }
        Assert.Equal(7, RandomProvider.lastLandIndexNumber);
        Assert.Equal(1, RandomProvider.caveLengthLeft);
        Assert.Equal(drawn.Skip(3), Enumerable.Range(0, 3).Select(_ => RandomProvider.Instance.Range()));
    }

    /// <summary>
    /// SetItem(3, 1234.6f, man, 4) must print "3." and the distance rounded to 1235 followed by
    /// "(4)". man sits under an inactive holder, so the test checks for a separate copy under the
    /// row that is active, anchored at (150, 0).
    /// </summary>
    [Fact]
    public void Job22_HighScoreRowShowsNumberDistanceAndCharacter()
    {
        Game.Fresh();
        GameObject row = new GameObject("row");
        row.AddComponent<RectTransform>();
        ListItem item = row.AddComponent<ListItem>();
        item.number = new GameObject("number").AddComponent<Text>();
        item.text = new GameObject("text").AddComponent<Text>();
        GameObject man = Prefab("Untagged");
        man.AddComponent<RectTransform>();

        item.SetItem(3, 1234.6f, man, 4);

        Assert.Equal("3.", item.number.text);
        Assert.Equal("1235 (4)", item.text.text);
        Assert.Equal(1, row.transform.childCount);
        RectTransform copy = (RectTransform)row.transform.GetChild(0);
        Assert.NotSame(man.transform, copy);
        Assert.True(copy.gameObject.activeInHierarchy);
        Assert.Equal(new Vector2(150, 0), copy.anchoredPosition);
    }

    /// <summary>
    /// With destroyGroundBox off, the box at the origin stays while the Destructible beside it is
    /// still removed.
    /// </summary>
    [Fact]
    public void DestroyerRemovesDestructiblesEvenWithGroundBoxesOff()
    {
        Game.Fresh();
        Put("Untagged", 0, 0, true, 3, 3).AddComponent<Destroyer>().destroyGroundBox = false;
        GameObject box = Put("GroundBox", 0), debris = Put("Destructible", 0);
        Engine.Run(0.05f);
        Assert.False(box == null);
        Assert.True(debris == null);
    }

    /// <summary>
    /// While the flame's collider is solid, the Destructible it touches stays. Once isTrigger is
    /// set, a ShadowGround placed at x 1 must burn.
    /// </summary>
    [Fact]
    public void DeathPiroDestrBurnsOnlyWhileItsColliderIsATrigger()
    {
        Game.Fresh();
        GameObject flame = Put("Untagged", 0, 0, false, 3, 3);
        DeathPiro_destr piro = flame.AddComponent<DeathPiro_destr>();
        piro.coll = flame.GetComponent<Collider2D>();
        GameObject kept = Put("Destructible", 0, 0, true);
        Engine.Run(0.05f);
        Assert.False(kept == null);
        piro.coll.isTrigger = true;
        GameObject burnt = Put("ShadowGround", 1);
        Engine.Run(0.05f);
        Assert.True(burnt == null);
    }

    /// <summary>
    /// The 200 creators stand 3 apart, from x 0 to 597, and a single hero box 610 wide centred at
    /// 300 (spanning -5 to 605) touches every one. With ch 4, the bounds of 38 to 62 sit around 200
    /// / 4 = 50.
    /// </summary>
    [Fact]
    public void CreatorSecretSpawnsOnceInCh()
    {
        Game.Fresh();
        Put("Miniman", 300, 0, false, 610, 1);
        GameObject secret = Prefab("secretground");
        for (int i = 0; i < 200; i++)
        {
            creator_secret creator = Put("Untagged", 3 * i, 0, true).AddComponent<creator_secret>();
            creator.ch = 4;
            creator.secret = secret;
        }
        Engine.Run(0.05f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("secretground").Length, 38, 62);
    }

    /// <summary>
    /// The first 400 requests must return 400 different tribbles, all parented to the holder. A
    /// deactivated one must come back first and be reactivated. When none is free, the new tribble
    /// must be tagged Destructible and take the mass and position it was asked for.
    /// </summary>
    [Fact]
    public void TribbleHolderReusesFreedTribblesAndTagsOverflowDestructible()
    {
        Game.Fresh();
        TribbleHolder holder = Holder(7f);
        var pooled = new List<GameObject>();
        for (int i = 0; i < 400; i++)
            pooled.Add(holder.GetTribble(Vector3.zero, 0.1f, Vector2.up).tribble);
        Assert.Equal(400, pooled.Distinct().Count());
        Assert.All(pooled, t => Assert.Same(holder.transform, t.transform.parent));

        pooled[0].SetActive(false);
        Assert.Same(pooled[0], holder.GetTribble(Vector3.zero, 0.1f, Vector2.up).tribble);
        Assert.True(pooled[0].activeSelf);

        TribbleData extra = holder.GetTribble(new Vector3(5, 0, 0), 0.2f, Vector2.up);
        Assert.DoesNotContain(extra.tribble, pooled);
        Assert.Equal("Destructible", extra.tribble.tag);
        Assert.Equal(0.2f, extra.rigidBody.mass);
        Assert.Equal(5f, extra.transform.position.x);
    }

    /// <summary>
    /// Under an inverted piece, windCoeff 15 is expected to drive both the debris and the tribble
    /// downward at -15.
    /// </summary>
    [Fact]
    public void WindBlowsDownUnderAnInvertedPieceForDebrisAndTribbles()
    {
        Game.Fresh();
        GameObject land = new GameObject("land");
        land.AddComponent<Instantiator>().selfInverted = true;
        GameObject wind = Put("Untagged", 0, 0, true, 4, 2);
        wind.transform.SetParent(land.transform);
        wind.AddComponent<Wind>().windCoeff = 15f;
        Rigidbody2D debris = Body(Put("Destructible", -1)), tribble = Body(Put("Tribble", 1));
        Engine.Run(0.05f);
        Assert.Equal(-15f, debris.velocity.y);
        Assert.Equal(-15f, tribble.velocity.y);
    }

    /// <summary>
    /// A negative waterCoeff of -3 must give a negative push and negative x velocities. The
    /// splashes are expected to sit at the hero's x, which is 1.
    /// </summary>
    [Fact]
    public void WaterPushesTheHeroAndDebrisAlongTheFlow()
    {
        Game.Fresh();
        jumping run = Hero<Probe>(1).GetComponentInChildren<jumping>();
        WaterPusher water = Put("Untagged", 0, 0, true, 8, 2).AddComponent<WaterPusher>();
        water.waterCoeff = -3f;
        water.waterSplashes = Particles();
        Rigidbody2D debris = Body(Put("Destructible", 3)), tribble = Body(Put("Tribble", -2));
        Engine.Run(0.1f);
        Assert.True(run.push < 0f);
        Assert.Equal(1f, water.waterSplashes.transform.position.x);
        Assert.True(debris.velocity.x < 0f);
        Assert.True(tribble.velocity.x < 0f);
    }

    /// <summary>
    /// Creates an object named and tagged with tag at (x, y) with one BoxCollider2D of w by h. The
    /// collider is solid unless trigger is set.
    /// </summary>
    static GameObject Put(string tag, float x, float y = 0f, bool trigger = false, float w = 1f, float h = 1f)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Zero gravity means only the element under test changes the body's velocity.
    /// </summary>
    static Rigidbody2D Body(GameObject go)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        return body;
    }

    static ParticleSystem Particles()
    {
        return new GameObject("particles").AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// worldPositionStays is false, so the local position stays zero and the child sits exactly at
    /// its parent.
    /// </summary>
    static Transform Child(string name, Transform parent)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    // A prefab under an inactive holder, as scenes keep them.
    static GameObject Prefab(string tag)
    {
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject prefab = new GameObject(tag) { tag = tag };
        prefab.transform.SetParent(holder.transform);
        return prefab;
    }

    /// <summary>
    /// The prefab tribble falls under gravity and starts with its circle collider off, which
    /// TribbleCollider turns on after 0.2 seconds; lifetime sets its self destruct. The holder
    /// stays inactive until tribbleObj is assigned, so TribbleHolder wakes with the prefab in
    /// place.
    /// </summary>
    static TribbleHolder Holder(float lifetime)
    {
        GameObject tribble = Prefab("Tribble");
        Body(tribble).gravityScale = 1f;
        tribble.AddComponent<CircleCollider2D>().radius = 0.3f;
        tribble.GetComponent<CircleCollider2D>().enabled = false;
        tribble.AddComponent<TribbleCollider>().enableDelay = 0.2f;
        tribble.AddComponent<TribbleDestroy>().selfDestructTime = lifetime;
        GameObject go = new GameObject("holder");
        go.SetActive(false);
        TribbleHolder holder = go.AddComponent<TribbleHolder>();
        holder.tribbleObj = tribble;
        go.SetActive(true);
        return holder;
    }

    static T Hero<T>(float x) where T : MinimanDeath
    {
        return (T)Hero(typeof(T), x);
    }

    // The hero as the scene holds it: root with the death and its sound, the kinematic `circle`;
    // and what Die reaches: the camera rig, the music and the meteor spawner.
    static MinimanDeath Hero(Type kind, float x)
    {
        // The rig, music and meteor spawner are built once per fresh engine; a second Hero call in
        // the same test reuses them.
        if (UnityEngine.Object.FindObjectOfType<RelentlessMove2>() == null)
        {
            GameObject rig = new GameObject("rig");
            rig.AddComponent<RelentlessMove2>();
            Child("camera", rig.transform).gameObject.tag = "MainCamera";
            new GameObject("music") { tag = "Music" }.AddComponent<AudioSource>();
            new GameObject("meteors").AddComponent<MeteorSpawner>();
        }
        GameObject root = new GameObject("hero");
        // The root stays inactive until the death component and its sound are set, so the scripts
        // wake with those fields in place.
        root.SetActive(false);
        root.transform.position = new Vector3(x, 0, 0);
        root.AddComponent<AudioSource>();
        GameObject circle = Child("circle", root.transform).gameObject;
        circle.tag = "Miniman";
        circle.AddComponent<Rigidbody2D>().isKinematic = true;
        circle.AddComponent<CircleCollider2D>();
        circle.AddComponent<jumping>().move = 10f;
        // AddComponent is called through reflection because kind is known only at run time.
        var death = (MinimanDeath)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(root, null);
        death.deathSound = new[] { new AudioClip() };
        root.SetActive(true);
        return death;
    }
}
